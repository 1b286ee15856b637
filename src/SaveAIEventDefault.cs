using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of AIEventDefault.
/// AIEventDefault.Save fills it and AIEventDefault.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIEventDefault : SaveAIEvent
{
	public AIEventDefault.TYPE Type;
	/// <summary>
	/// -1 for none.
	/// </summary>
	public int NTIdentityNpc = -1;
	public List<int> BuildComponents = new List<int>();
}
