using System;

/// <summary>
/// Saved form of an NTIdentity. NTIdentityManager.ConvertToSaveNTIdentity writes it and
/// NTIdentityManager.LoadNTIdentiy registers the object under the saved id again.
/// </summary>
[Serializable]
public class SaveNTIdentity
{
	public int ID = -1;
	public int OwnerID = -1;
}
