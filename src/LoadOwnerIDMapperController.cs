using System.Collections.Generic;

/// <summary>
/// Seats the players of a loaded save: the host picks which connected player takes over each saved
/// player, and everything loaded with an owner id goes through GetMappedOwnerID.
/// </summary>
public class LoadOwnerIDMapperController
{
	/// <summary>
	/// One entry per saved player, in the order of the save head.
	/// </summary>
	public List<LoadNetworkOwnerMapper> LoadNetworkOwnerMappers = new List<LoadNetworkOwnerMapper>();

	/// <summary>
	/// Starts with the saved players seated on the connected players in pool order.
	/// </summary>
	public void ReInit(SaveFileInfo saveInfo)
	{
		LoadNetworkOwnerMappers.Clear();
		List<int> clientIDs = new List<int>();
		foreach (KeyValuePair<int, NTClient> client in MainManager.NetworkMainManager.NetworkMainServer.NTClientPool.NTClients)
		{
			clientIDs.Add(client.Value.ID);
		}
		for (int i = 0; i < saveInfo.SaveHead.SaveNTPlayers.Length; i++)
		{
			int mappedOwnerID = i < clientIDs.Count ? clientIDs[i] : -1;
			LoadNetworkOwnerMappers.Add(new LoadNetworkOwnerMapper(saveInfo.SaveHead.SaveNTPlayers[i].OwnerID, mappedOwnerID));
		}
	}

	/// <summary>
	/// Seats mappedOwnerID on the saved player loadOwnerID. A player sits on one saved player only, so
	/// whoever had that seat before gets the seat mappedOwnerID is leaving.
	/// </summary>
	public void ReSetOwner(int loadOwnerID, int mappedOwnerID)
	{
		LoadNetworkOwnerMapper target = GetMapper(loadOwnerID);
		if (target == null)
		{
			return;
		}
		int previousOwnerID = target.MappedOwnerID;
		foreach (LoadNetworkOwnerMapper mapper in LoadNetworkOwnerMappers)
		{
			if (mapper != target && mapper.MappedOwnerID == mappedOwnerID)
			{
				mapper.MappedOwnerID = previousOwnerID;
			}
		}
		target.MappedOwnerID = mappedOwnerID;
	}

	/// <summary>
	/// The owner id in this session for an owner id read from the save. Ids that are no saved player
	/// (AI factions, -1) stay as they are.
	/// </summary>
	public int GetMappedOwnerID(int loadOwnerID)
	{
		LoadNetworkOwnerMapper mapper = GetMapper(loadOwnerID);
		return mapper == null ? loadOwnerID : mapper.MappedOwnerID;
	}

	private LoadNetworkOwnerMapper GetMapper(int loadOwnerID)
	{
		foreach (LoadNetworkOwnerMapper mapper in LoadNetworkOwnerMappers)
		{
			if (mapper.LoadOwnerID == loadOwnerID)
			{
				return mapper;
			}
		}
		return null;
	}
}
