/// <summary>
/// Base of the terrain jobs the player marks on the map (cut a tree, mine a block, hunt an animal,
/// destroy a build component). The npc working on a job holds its lock; when the job is cancelled
/// NpcJobManager.GetAllNpcsAffectedByTerrainJob reads the holder to stop that npc's job.
/// </summary>
public abstract class TerrainJobBase
{
    /// <summary>
    /// The job's network identity; its OwnerID is the player who marked the job.
    /// </summary>
    public NTIdentity NTIdentity = new NTIdentity();

    /// <summary>
    /// Taken by the creature that works on the job, free while nobody does.
    /// </summary>
    public TProgressLock ProgressLock = new TProgressLock();

    /// <summary>
    /// Locks the job for the worker (an npc) or frees it again; set alike on server and clients
    /// from the job sync.
    /// </summary>
    public void SetLockedNT(object worker, bool isLock, int ownerID)
    {
        ProgressLock.SetLockedNT(worker, isLock, ownerID);
    }

    /// <summary>
    /// The creature working on the job, or null when nobody holds it.
    /// </summary>
    public object GetLockObject()
    {
        return ProgressLock.GetReferencedObject();
    }
}
