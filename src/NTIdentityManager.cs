using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Names objects on the network. Every terrain block has a fixed id made from its index in the
/// terrain; all other objects (creatures, build components, item containers, trees, zones...) get
/// the next free id from a counter above the terrain ids. Server and clients run the same create
/// calls in the same order, and a client takes the server's counter before a spawn
/// (SetNTIdentityID_CLIENT), so the same object gets the same id everywhere.
/// </summary>
public static class NTIdentityManager
{
	/// <summary>
	/// The next id handed out to a new object. Saved in the save head.
	/// </summary>
	public static int NT_IDENTITY_ID = 0;

	/// <summary>
	/// Size of the terrain block grid; ids below x*y*z name terrain blocks.
	/// </summary>
	private static Vector3Int terrainBlocksSize = Vector3Int.zero;

	private static readonly Dictionary<int, object> objectsByID = new Dictionary<int, object>();
	private static readonly Dictionary<object, NTIdentity> identitiesByObject = new Dictionary<object, NTIdentity>(ReferenceEqualityComparer.Instance);

	#region Calls_Load_Save
	/// <summary>
	/// Empties the table for a new world of the given terrain size; new ids start right above the
	/// terrain block ids.
	/// </summary>
	public static void ReInit(Vector3Int terrainBlocksSize)
	{
		NTIdentityManager.terrainBlocksSize = terrainBlocksSize;
		objectsByID.Clear();
		identitiesByObject.Clear();
		NT_IDENTITY_ID = GetTerrainBlockCount();
	}

	/// <summary>
	/// Empties the table for a loaded world. The loaded objects register their saved ids through
	/// LoadNTIdentiy, which also moves the counter above the highest id read.
	/// </summary>
	public static void Load(Vector3Int terrainBlocksSize)
	{
		ReInit(terrainBlocksSize);
	}

	public static SaveNTIdentity ConvertToSaveNTIdentity(NTIdentity ntIdentity)
	{
		return new SaveNTIdentity
		{
			ID = ntIdentity.ID,
			OwnerID = ntIdentity.OwnerID
		};
	}

	/// <summary>
	/// Registers the object under its saved id. The owner goes through the load owner mapping, since
	/// players may take other seats than in the saved game.
	/// </summary>
	public static NTIdentity LoadNTIdentiy(SaveNTIdentity save, object obj)
	{
		NTIdentity ntIdentity = new NTIdentity(save.ID, NTSettings.GetLoadMappedOwnerID(save.OwnerID));
		Register(ntIdentity, obj);
		if (ntIdentity.ID >= NT_IDENTITY_ID)
		{
			NT_IDENTITY_ID = ntIdentity.ID + 1;
		}
		return ntIdentity;
	}

	/// <summary>
	/// The id to save for a link to a build component; -1 when there is none.
	/// </summary>
	public static int SaveBuildComponent(BuildComponentBase buildComponent)
	{
		return buildComponent == null ? -1 : buildComponent.NTIdentity.ID;
	}
	#endregion Calls_Load_Save

	#region Calls_Create_Destroy
	/// <summary>
	/// The server's next id, sent along with a spawn so the clients can take it over.
	/// </summary>
	public static int GetNTIdentityID_SERVER()
	{
		return NT_IDENTITY_ID;
	}

	/// <summary>
	/// A client takes the server's counter before repeating a spawn, so the spawned objects get the
	/// server's ids.
	/// </summary>
	public static void SetNTIdentityID_CLIENT(int ntIdentityID)
	{
		NT_IDENTITY_ID = ntIdentityID;
	}

	/// <summary>
	/// Gives the object the next id and registers it.
	/// </summary>
	public static NTIdentity CreateNEWNTIdentity(object obj, int ownerID)
	{
		NTIdentity ntIdentity = new NTIdentity(NT_IDENTITY_ID, ownerID);
		NT_IDENTITY_ID++;
		Register(ntIdentity, obj);
		return ntIdentity;
	}

	/// <summary>
	/// Server and client in one call: the server makes a new id and writes it into ntIdentityID for
	/// the message it sends; a client registers the object under the id it received, or, given none
	/// (-1: a spawn that every machine repeats, as the start items of a new world), makes the next one.
	/// </summary>
	public static void CreateNTId_SC(ref NTIdentity ntIdentity, object obj, int ownerID, ref int ntIdentityID)
	{
		if (NTSettings.IsServer() || ntIdentityID < 0)
		{
			ntIdentity = CreateNEWNTIdentity(obj, ownerID);
			ntIdentityID = ntIdentity.ID;
			return;
		}
		ntIdentity = new NTIdentity(ntIdentityID, ownerID);
		Register(ntIdentity, obj);
		if (ntIdentityID >= NT_IDENTITY_ID)
		{
			NT_IDENTITY_ID = ntIdentityID + 1;
		}
	}

	/// <summary>
	/// Forgets the object with this id; its id is not handed out again.
	/// </summary>
	public static void DestroyNTIdentity(int ntIdentityID)
	{
		object obj;
		if (!objectsByID.TryGetValue(ntIdentityID, out obj))
		{
			return;
		}
		objectsByID.Remove(ntIdentityID);
		if (obj != null)
		{
			identitiesByObject.Remove(obj);
		}
	}

	/// <summary>
	/// An object has one id at a time: an id it had before (e.g. a fresh one replaced by a loaded one)
	/// is dropped.
	/// </summary>
	private static void Register(NTIdentity ntIdentity, object obj)
	{
		if (obj == null)
		{
			return;
		}
		NTIdentity old;
		if (identitiesByObject.TryGetValue(obj, out old) && old.ID != ntIdentity.ID)
		{
			objectsByID.Remove(old.ID);
		}
		objectsByID[ntIdentity.ID] = obj;
		identitiesByObject[obj] = ntIdentity;
	}
	#endregion Calls_Create_Destroy

	#region Calls_Get
	/// <summary>
	/// The object with this id as a T; null for -1, an id nobody has or an object of another type
	/// (a message's id field may name a table or a colonist, and each reading takes its own).
	/// </summary>
	public static T GetObjectAs<T>(int ntIdentityID) where T : class
	{
		return GetObject(ntIdentityID) as T;
	}

	/// <summary>
	/// The object with this id if it is a T, otherwise null.
	/// </summary>
	public static T GetObjectOfType<T>(int ntIdentityID) where T : class
	{
		return GetObject(ntIdentityID) as T;
	}

	/// <summary>
	/// The id of a registered object or terrain block; -1 for null or an unknown object.
	/// </summary>
	public static int GetIDOfObject(object obj)
	{
		if (obj == null)
		{
			return -1;
		}
		TerrainBlock terrainBlock = obj as TerrainBlock;
		if (terrainBlock != null)
		{
			return GetTerrainBlockNTID(terrainBlock);
		}
		NTIdentity ntIdentity;
		return identitiesByObject.TryGetValue(obj, out ntIdentity) ? ntIdentity.ID : -1;
	}

	/// <summary>
	/// The owner of a registered object; -1 when nobody owns it, -2 when the object is null or has no
	/// identity, so there is no owner to credit at all.
	/// </summary>
	public static int GetOwnerIDOfObject(object obj)
	{
		if (obj == null)
		{
			return -2;
		}
		NTIdentity ntIdentity;
		return identitiesByObject.TryGetValue(obj, out ntIdentity) ? ntIdentity.OwnerID : -2;
	}

	/// <summary>
	/// A terrain block's id is its index in the grid, x fastest, then y, then z; -1 for null.
	/// </summary>
	public static int GetTerrainBlockNTID(TerrainBlock terrainBlock)
	{
		if (terrainBlock == null)
		{
			return -1;
		}
		Vector3Int index = terrainBlock.TerrainBlockIndex;
		return index.x + terrainBlocksSize.x * (index.y + terrainBlocksSize.y * index.z);
	}

	private static object GetObject(int ntIdentityID)
	{
		if (ntIdentityID < 0)
		{
			return null;
		}
		if (ntIdentityID < GetTerrainBlockCount())
		{
			return GetTerrainBlock(ntIdentityID);
		}
		object obj;
		return objectsByID.TryGetValue(ntIdentityID, out obj) ? obj : null;
	}

	private static TerrainBlock GetTerrainBlock(int ntIdentityID)
	{
		TerrainBlock[,,] terrainBlocks = MainManager.TerrainManager.TerrainBlocks;
		if (terrainBlocks == null)
		{
			return null;
		}
		int x = ntIdentityID % terrainBlocksSize.x;
		int rest = ntIdentityID / terrainBlocksSize.x;
		int y = rest % terrainBlocksSize.y;
		int z = rest / terrainBlocksSize.y;
		return terrainBlocks[x, y, z];
	}

	private static int GetTerrainBlockCount()
	{
		return terrainBlocksSize.x * terrainBlocksSize.y * terrainBlocksSize.z;
	}
	#endregion Calls_Get
}
