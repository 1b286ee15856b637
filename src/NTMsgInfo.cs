/*
 * Pairs a Unity networking connection with an integer ID and a name.
 */
using UnityEngine.Networking;

public struct NTMsgInfo
{
	public NetworkConnection NetworkConnection;
	public int ID;
	public string Name;
}
