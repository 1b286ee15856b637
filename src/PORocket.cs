using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A rocket from the pool: it flies straight from where it was fired at its speed (scaled by the
/// game speed) until it hits something - then it explodes through CombatManager and leaves any
/// radiation its rocket item carries - or until its time is up.
/// </summary>
public class PORocket : PoolObject
{
    /// <summary>
    /// Units flown per second at normal game speed.
    /// </summary>
    [SerializeField]
    public float Speed = 30f;

    [SerializeField]
    public NTTimerCoolDown ntTimerCoolDown = new NTTimerCoolDown(15000);

    [SerializeField]
    public TParticleSystem TParticleSystemTrail;

    [SerializeField]
    public List<Renderer> Renderers = new List<Renderer>();

    private object damageDealer;
    private Item itemRocket;
    private PSIExplosion psiExplosion;

    public override void InitPoolObject(PoolObjectManager.ObjectPool linkedObjectPool)
    {
        base.InitPoolObject(linkedObjectPool);
        if (TParticleSystemTrail != null)
        {
            TParticleSystemTrail.Init();
        }
    }

    /// <summary>
    /// Sets the rocket off from position along direction; a rocket spawned late (timeStamp in the
    /// past) makes up the distance it would have flown on its first step.
    /// </summary>
    public void ReInit(object damageDealer, Item itemRocket, Vector3 position, Vector3 direction, PSIExplosion psiExplosion, long timeStamp)
    {
        this.damageDealer = damageDealer;
        this.itemRocket = itemRocket;
        this.psiExplosion = psiExplosion;
        this.direction = direction.normalized;
        transform.position = position;
        nextPosition = position;
        firstoffSet = this.direction * Speed * ((NTTimeManager.NTTimeGame - timeStamp) / 1000f);
        if (this.direction != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(this.direction, Vector3.up);
        }
    }

    private void Update()
    {
        if (!IsActive)
        {
            return;
        }
        ntTimerCoolDown.Update();
        if (ntTimerCoolDown.Check())
        {
            DeActivateObject();
            return;
        }
        if (TryHit())
        {
            return;
        }
        transform.position = nextPosition;
        nextPosition += direction * Time.deltaTime * NTTimeManager.SPEED_MODIFIER * Speed + firstoffSet;
        firstoffSet = Vector3.zero;
    }

    /// <summary>
    /// Explodes on anything between the rocket and its next position.
    /// </summary>
    private bool TryHit()
    {
        if (nextPosition == transform.position)
        {
            return false;
        }
        if (!CombatManager.TryHitFromRocket(transform.position, nextPosition, damageDealer, 1f, psiExplosion))
        {
            return false;
        }
        DeActivateObject();
        ItemRocket rocket = itemRocket as ItemRocket;
        if (rocket != null && rocket.AmmoPSIRadiationExplosion.Itensity != 0)
        {
            RadiationManager.NTSpawnRadiationExplosionServer(rocket.AmmoPSIRadiationExplosion, CombatManager.LastRocketHitPoint, damageDealer);
        }
        if (rocket != null && rocket.AmmoPSIRadiationSource.Itensity != 0)
        {
            CombatManager.TrySpawnPOProjectileStayServer(itemRocket, CombatManager.LastRocketHitPoint, CombatManager.LastRocketHitDirection);
        }
        return true;
    }

    public override void SetAllSpeeds(float speed)
    {
        if (TParticleSystemTrail != null)
        {
            TParticleSystemTrail.SetSimulationSpeed(speed);
        }
        base.SetAllSpeeds(speed);
    }

    public override void ActivateObject()
    {
        IsActive = true;
        base.ActivateObject();
        ntTimerCoolDown.SetMin();
        if (TParticleSystemTrail != null)
        {
            TParticleSystemTrail.StopStart();
        }
        SetVisible(true);
    }

    public override void DeActivateObject()
    {
        IsActive = false;
        base.DeActivateObject();
        if (TParticleSystemTrail != null)
        {
            TParticleSystemTrail.Stop();
        }
        SetVisible(false);
    }

    private void SetVisible(bool isVisible)
    {
        if (TParticleSystemTrail != null)
        {
            TParticleSystemTrail.SetVisible(isVisible);
        }
        for (int i = 0; i < Renderers.Count; i++)
        {
            Renderers[i].enabled = isVisible;
        }
    }

    public SavePORocket Save()
    {
        return new SavePORocket
        {
            Position = transform.position,
            Rotation = transform.rotation,
            Direction = direction,
            NextPosition = nextPosition,
            DamageDealer = NTIdentityManager.GetIDOfObject(damageDealer),
            ItemRocket = itemRocket == null ? -1 : itemRocket.PSIItem.ID,
            SaveNTTimer = ntTimerCoolDown.Save(),
        };
    }

    /// <summary>
    /// Continues a saved rocket (after it was taken from the pool and activated).
    /// </summary>
    public void Load(SavePORocket save)
    {
        transform.position = save.Position;
        transform.rotation = save.Rotation;
        direction = save.Direction;
        nextPosition = save.NextPosition;
        firstoffSet = Vector3.zero;
        damageDealer = NTIdentityManager.GetObjectAs<object>(save.DamageDealer);
        itemRocket = ItemDataBase.GetItemByID(save.ItemRocket);
        ItemCreature itemCreature = itemRocket as ItemCreature;
        if (itemRocket is ItemRocket)
        {
            psiExplosion = ((ItemRocket)itemRocket).PSIExplosion;
        }
        else if (itemCreature != null)
        {
            psiExplosion = itemCreature.PSICreatureCombatInfo.PSIExplosion;
        }
        ntTimerCoolDown.Load(save.SaveNTTimer);
    }
}
