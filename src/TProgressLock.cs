/// <summary>
/// A lock one object (an npc, a creature) holds on something while it works on it: a bed slot, a
/// table seat, a build component, a patient. Server and clients set it alike from the job sync
/// (hence NT), so every side knows who is using the thing.
/// </summary>
public class TProgressLock
{
    private object referencedObject;
    private int ownerID = -1;

    /// <summary>
    /// Locks for referencedObject (which replaces any former holder) or frees the lock. Callers
    /// that must not free another holder's lock check GetReferencedObject first.
    /// </summary>
    public void SetLockedNT(object referencedObject, bool isLock, int ownerID)
    {
        if (isLock)
        {
            this.referencedObject = referencedObject;
            this.ownerID = ownerID;
        }
        else
        {
            this.referencedObject = null;
            this.ownerID = -1;
        }
    }

    public bool IsLocked()
    {
        return referencedObject != null;
    }

    /// <summary>
    /// The object that holds the lock, or null when free.
    /// </summary>
    public object GetReferencedObject()
    {
        return referencedObject;
    }

    /// <summary>
    /// The owner (player) of the holder, -1 when free.
    /// </summary>
    public int GetOwnerID()
    {
        return ownerID;
    }
}
