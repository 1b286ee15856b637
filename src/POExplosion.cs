using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An explosion effect from the pool: activated where something explodes, it plays its particle
/// effects and goes back to the pool after its life time in game ms.
/// </summary>
public class POExplosion : PoolObject
{
    [SerializeField]
    public long LifeTime = 5000;

    [SerializeField]
    public List<TParticleSystem> TParticleSystems = new List<TParticleSystem>();

    private long timeStampStart;

    public override void InitPoolObject(PoolObjectManager.ObjectPool linkedObjectPool)
    {
        base.InitPoolObject(linkedObjectPool);
        for (int i = 0; i < TParticleSystems.Count; i++)
        {
            TParticleSystems[i].Init();
        }
    }

    private void Update()
    {
        if (!IsActive)
        {
            return;
        }
        if (NTTimeManager.NTTimeGame - timeStampStart >= LifeTime)
        {
            DeActivateObject();
        }
    }

    /// <summary>
    /// Starts the explosion now, at the position already set.
    /// </summary>
    public override void ActivateObject()
    {
        IsActive = true;
        base.ActivateObject();
        timeStampStart = NTTimeManager.NTTimeGame;
        for (int i = 0; i < TParticleSystems.Count; i++)
        {
            TParticleSystems[i].StopStart();
            TParticleSystems[i].SetVisible(true);
        }
    }

    /// <summary>
    /// Shows an explosion restored from a save; Load then sets where and since when it runs.
    /// </summary>
    public void ActivateObjectFromLoad()
    {
        IsActive = true;
        base.ActivateObject();
    }

    public override void DeActivateObject()
    {
        IsActive = false;
        base.DeActivateObject();
        for (int i = 0; i < TParticleSystems.Count; i++)
        {
            TParticleSystems[i].Stop();
        }
    }

    public override void SetAllSpeeds(float speed)
    {
        for (int i = 0; i < TParticleSystems.Count; i++)
        {
            TParticleSystems[i].SetSimulationSpeed(speed);
        }
        base.SetAllSpeeds(speed);
    }

    public SavePOExplosion Save()
    {
        return new SavePOExplosion
        {
            Position = transform.position,
            TimeStampStart = timeStampStart,
        };
    }

    public void Load(SavePOExplosion save)
    {
        transform.position = save.Position;
        timeStampStart = save.TimeStampStart;
        for (int i = 0; i < TParticleSystems.Count; i++)
        {
            TParticleSystems[i].Play();
            TParticleSystems[i].SetVisible(true);
        }
    }
}
