/// <summary>
/// The network name of one object: the id under which server and clients know the same creature,
/// build component, item container, tree or zone, and the player that owns it. Objects keep one in
/// their NTIdentity field; NTIdentityManager hands out the ids and finds objects by them.
/// </summary>
public class NTIdentity
{
	/// <summary>
	/// -1 until the manager gives this identity an id.
	/// </summary>
	public int ID = -1;

	/// <summary>
	/// The owning player (AIPlayer id); -1 means owned by nobody, e.g. a wild animal or a tree.
	/// </summary>
	public int OwnerID = -1;

	public NTIdentity()
	{
	}

	public NTIdentity(int id, int ownerID)
	{
		this.ID = id;
		this.OwnerID = ownerID;
	}

	/// <summary>
	/// True when the player at this machine owns the object.
	/// </summary>
	public bool IsMainOwner()
	{
		return this.OwnerID == NTSettings.MAIN_OWNER_ID;
	}

	public AIPlayer GetAIPlayer()
	{
		return AIPlayerManager.GetAIPlayer(this.OwnerID);
	}

	/// <summary>
	/// Hands the object to another owner; the id stays the same.
	/// </summary>
	public void ResetOwnerID(int ownerID)
	{
		this.OwnerID = ownerID;
	}
}
