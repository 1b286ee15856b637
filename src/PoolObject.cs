using UnityEngine;

/// <summary>
/// Base of every pooled effect object (projectiles, shells, explosions). It knows the pool it
/// belongs to; activating shows it, deactivating hides it and hands it back to the pool's
/// inactive list so PoolObjectManager can give it out again.
/// </summary>
public class PoolObject : MonoBehaviour
{
    public bool IsActive;

    /// <summary>
    /// The pool this object was created for.
    /// </summary>
    public PoolObjectManager.ObjectPool LinkedObjectPool;

    /// <summary>
    /// The game speed factor last applied (1 is normal speed, 0 paused).
    /// </summary>
    public float GameSpeed = 1f;

    // Motion state of the moving pool objects (projectiles, shells, stuck arrows), which their
    // classes read and write and save.

    /// <summary>
    /// Where a flying object moves to in its next step.
    /// </summary>
    protected Vector3 nextPosition;

    /// <summary>
    /// Flight direction, scaled by the speed when stepping.
    /// </summary>
    protected Vector3 direction;

    /// <summary>
    /// One-time catch-up of a late spawn, added to the first step.
    /// </summary>
    protected Vector3 firstoffSet;

    /// <summary>
    /// Where the object hit something.
    /// </summary>
    protected Vector3 hitPosition;

    /// <summary>
    /// Full size of the trail behind a flying object.
    /// </summary>
    protected Vector3 trailScale;

    /// <summary>
    /// The curve an artillery shell flies on.
    /// </summary>
    protected TFlightPath FlightPath;

    /// <summary>
    /// Position and rotation of a stuck object relative to what it sticks in.
    /// </summary>
    protected Vector3 LocalStickPosition;
    protected Quaternion LocalStickRoattion = Quaternion.identity;

    /// <summary>
    /// Called once right after the object is instantiated for its pool.
    /// </summary>
    public virtual void InitPoolObject(PoolObjectManager.ObjectPool linkedObjectPool)
    {
        LinkedObjectPool = linkedObjectPool;
        GameSpeed = NTTimeManager.SPEED_MODIFIER;
    }

    /// <summary>
    /// Shows the object; the pool has already moved it to its active list.
    /// </summary>
    public virtual void ActivateObject()
    {
        gameObject.SetActive(true);
        SetAllSpeeds(NTTimeManager.SPEED_MODIFIER);
    }

    /// <summary>
    /// Hides the object and moves it from the pool's active to its inactive list (once).
    /// </summary>
    public virtual void DeActivateObject()
    {
        gameObject.SetActive(false);
        if (LinkedObjectPool == null)
        {
            return;
        }
        LinkedObjectPool.ActiveObjects.Remove(this);
        if (!LinkedObjectPool.InActiveObjects.Contains(this))
        {
            LinkedObjectPool.InActiveObjects.Add(this);
        }
    }

    /// <summary>
    /// Applies the game speed (fast forward, pause) to the object's own timing.
    /// </summary>
    public virtual void SetAllSpeeds(float speed)
    {
        GameSpeed = speed;
    }

    /// <summary>
    /// Hides or shows the object for the current cave layer; plain pool objects are always shown,
    /// subclasses that can sit inside caves override this.
    /// </summary>
    public virtual void ResetTransparency()
    {
    }
}
