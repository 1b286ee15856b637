using UnityEngine;

/// <summary>
/// Base of the effect parts of a build component's modules (turning wheels, moving pistons,
/// panels...). An effect runs while the component is in use, at the game speed, and can be linked
/// to one item slot of the component (LinkedID). The transform settings below are shared by the
/// effects that move transforms.
/// </summary>
public class BCMEffectBase : MonoBehaviour
{
    /// <summary>
    /// Index of the item slot the effect belongs to (e.g. a pan on a stove slot).
    /// </summary>
    [SerializeField]
    public int LinkedID;

    /// <summary>
    /// Axis a rotating effect turns around.
    /// </summary>
    [SerializeField]
    protected Vector3 axies = Vector3.up;

    /// <summary>
    /// End positions a shifting effect moves between.
    /// </summary>
    [SerializeField]
    protected Vector3 positionStart;
    [SerializeField]
    protected Vector3 positionEnd;

    public BCM BCM { get; private set; }

    public bool IsInUse { get; private set; }

    public float Speed { get; private set; } = 1f;

    public virtual void Init(BCM bcm)
    {
        this.BCM = bcm;
    }

    public virtual void SetInUse(bool isInUse)
    {
        this.IsInUse = isInUse;
    }

    public virtual void SetSpeed(float speed)
    {
        this.Speed = speed;
    }

    public void Load(SaveBCMEffectBase save)
    {
        this.LinkedID = save.LinkedID;
        this.IsInUse = save.IsInUse;
        this.Speed = save.Speed;
    }

    /// <summary>
    /// Fills the base part of a save made by a subclass.
    /// </summary>
    public void Save(SaveBCMEffectBase save)
    {
        save.LinkedID = this.LinkedID;
        save.IsInUse = this.IsInUse;
        save.Speed = this.Speed;
    }
}
