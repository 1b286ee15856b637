/*
 * Holds an audio playback status enum with values 0 to 3 and a callback message struct with a
 * fixed native layout.
 */
namespace Steamworks {
	public enum AudioPlayback_Status {
		AudioPlayback_Undefined = 0,
		AudioPlayback_Playing = 1,
		AudioPlayback_Paused = 2,
		AudioPlayback_Idle = 3,
	};

	
	/// <summary>
	/// Sequential layout with Pack = 8 keeps the fields in declaration order with alignment capped
	/// at 8 bytes, so reordering or retyping them changes the native memory layout. IntPtr also
	/// makes the struct's size differ between 32-bit and 64-bit processes.
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 8)]
	public struct CallbackMsg_t {
		public System.Int32 m_hSteamUser;
		public System.Int32 m_iCallback;
		public System.IntPtr m_pubParam;
		public System.Int32 m_cubParam;
	}

}
