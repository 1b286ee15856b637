/// <summary>
/// One player of a loaded save: the owner id it had in the save and the owner id of the player who
/// takes its place in this session.
/// </summary>
public class LoadNetworkOwnerMapper
{
	public int LoadOwnerID;
	public int MappedOwnerID;

	public LoadNetworkOwnerMapper(int loadOwnerID, int mappedOwnerID)
	{
		this.LoadOwnerID = loadOwnerID;
		this.MappedOwnerID = mappedOwnerID;
	}
}
