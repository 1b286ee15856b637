using System;

/// <summary>
/// Network settings stored in the save head: the next free NTIdentity id.
/// </summary>
[Serializable]
public class SaveNTSettings
{
	public int NTIdentityID;
}
