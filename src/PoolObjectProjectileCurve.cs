/*
 * Moves a pooled projectile along a TFlightPath by sampling the path at a time taken from an
 * NTTimerCount. Each frame Update checks a despawn timer, then tests the segment from the current
 * position to the next path sample with CombatManager.TryHitFromRocket, and only then moves. A hit
 * deactivates it and, for items with radiation settings, spawns a radiation explosion or a staying
 * projectile at CombatManager.LastRocketHitPoint. The particle burst, light and renderers follow
 * activation, and Save/Load carry the path and both timers.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolObjectProjectileCurve : PoolObject
{

    
    [SerializeField]
    public TParticleSystem TParicleSystemBurst;
    [SerializeField]
    public Light Light; 
    [SerializeField]
    public List<Renderer> Renderers;

    Item itemRocket;

    


    object damageDealer;
    PSIExplosion psiExplosion;
    List<Collider> collidersToIgnore;

    
    [SerializeField]
    public NTTimerCoolDown ntTimerCoolDown = new NTTimerCoolDown(15000);

    /// <summary>
    /// The path is sampled at the timer value times SpeedModifier / FlightPath.Speed; with 20 and a
    /// path speed of 10 the sample time runs at twice the timer value.
    /// </summary>
    [SerializeField]
    public float SpeedModifier = 20f;

    NTTimerCount ntTimerCount = new NTTimerCount();


    /// <summary>
    /// The light starts off so freshly created, inactive instances give no light.
    /// </summary>
    public override void InitPoolObject(PoolObjectManager.ObjectPool linkedObjectPool)
    {
        base.InitPoolObject(linkedObjectPool);
        TParicleSystemBurst.Init();
        if (Light != null)
        {
            Light.enabled = false;
        }
    }

    /// <summary>
    /// nextPosition is computed first, so FixedUpdateTransform places the transform on the path at
    /// the current time and then samples the next point.
    /// </summary>
    public void ReInit(object damageDealer, Item itemRocket, TFlightPath flightPath,  PSIExplosion psiExplosion, long timeStampStart, long offset, List<Collider> collidersToIgnore = null)
    {

        this.damageDealer = damageDealer;
        this.itemRocket = itemRocket;
        this.psiExplosion = psiExplosion;
        this.collidersToIgnore = collidersToIgnore;
        FlightPath = flightPath;
        ntTimerCount.ReInit(timeStampStart, offset);


        nextPosition = TFlightPath.GetGlobalPositionAtTime(FlightPath, ntTimerCount.GetTimeF()*(SpeedModifier / FlightPath.Speed));
        FixedUpdateTransform();
        SetStartRotation();


    }

    /// <summary>
    /// Samples the path 100 timer units ahead so the projectile faces along its flight right away.
    /// LookRotation is skipped when both points match, because a zero direction has no rotation.
    /// </summary>
    void SetStartRotation()
    {
        Vector3 position = TFlightPath.GetGlobalPositionAtTime(FlightPath, (ntTimerCount.GetTimeF() + 100)  * (SpeedModifier / FlightPath.Speed));
        if (position != transform.position)
        {
            transform.rotation = Quaternion.LookRotation(position - transform.position, Vector3.up);
        }
    }

    public void Load(SavePOArtilleryProjectile save)
    {
        transform.position = save.Position;
        transform.rotation = save.Rotation;
        nextPosition = save.NextPosition;




        damageDealer = NTIdentityManager.GetObjectAs<object>(save.DamageDealer);
        itemRocket = ItemDataBase.GetItemByID(save.ItemWeapon);
        // The explosion settings come from the item, which is cast to ItemRocket, since they are
        // not stored in the save.
        psiExplosion = ((ItemRocket)itemRocket).PSIExplosion;

        ntTimerCoolDown.Load(save.SaveNTTimer);
        ntTimerCount.Load(save.SaveNTTimerCount);
        FlightPath.Load(save.SaveFlightPath);
        if (Light != null)
        {
            Light.enabled = true;
        }
    }

    public SavePOArtilleryProjectile Save()
    {

        SavePOArtilleryProjectile save = new SavePOArtilleryProjectile
        {
            
            Position = transform.position,
            Rotation = transform.rotation,
            NextPosition = nextPosition,
            DamageDealer = NTIdentityManager.GetIDOfObject(damageDealer),
            ItemWeapon = itemRocket.PSIItem.ID,
            SaveNTTimer = ntTimerCoolDown.Save(),
            SaveNTTimerCount = ntTimerCount.Save(),
            SaveFlightPath = FlightPath.Save()
        };

        return save;
    }


    // Update is called once per frame
    void Update()
    {
        if (!IsActive)
        {
            return;
        }

        ntTimerCoolDown.Update();
        if (ntTimerCoolDown.Check())
        {
            DeActivateObject();
        }

        Update2();
    }

    /// <summary>
    /// The hit test runs before the move, and a hit deactivates the projectile, so the second check
    /// prevents moving it afterwards.
    /// </summary>
    void Update2()
    {
        if (!IsActive)
        {
            return;
        }

        TryHit();

        if (!IsActive)
        {
            return;
        }

        FixedUpdateTransform();
    }

    protected void FixedUpdateTransform()
    {

        transform.position = nextPosition;
        // The rotation is updated only when the position changed, avoiding a zero-length look
        // direction.
        nextPosition = TFlightPath.GetGlobalPositionAtTime(FlightPath, ntTimerCount.GetTimeF()*(SpeedModifier/FlightPath.Speed));
        if(nextPosition != transform.position)
            transform.rotation = Quaternion.LookRotation(nextPosition - transform.position, Vector3.up);
    }

    protected void TryHit()
    {

        // CombatManager records the hit point and direction in static fields during this call, and
        // the lines below read them.
        if(CombatManager.TryHitFromRocket(transform.position, nextPosition, damageDealer, 1f, psiExplosion, collidersToIgnore))
        {
            DeActivateObject();

            ItemRocket itemRocket2 = itemRocket as ItemRocket;

            // Radiation follow-ups apply only when the item is an ItemRocket, and each one only
            // when its Itensity is non-zero.
            if (itemRocket2 != null && itemRocket2.AmmoPSIRadiationExplosion.Itensity != 0)
            {
                RadiationManager.NTSpawnRadiationExplosionServer(itemRocket2.AmmoPSIRadiationExplosion, CombatManager.LastRocketHitPoint, damageDealer);
            }

            if (itemRocket2 != null && itemRocket2.AmmoPSIRadiationSource.Itensity != 0)
            {
                CombatManager.TrySpawnPOProjectileStayServer(itemRocket, CombatManager.LastRocketHitPoint, CombatManager.LastRocketHitDirection);
            }

        }
    }

    /// <summary>
    /// Sets the particle burst's simulation speed as well as the base speeds.
    /// </summary>
    public override void SetAllSpeeds(float speed)
    {
        TParicleSystemBurst.SetSimulationSpeed(speed);
        base.SetAllSpeeds(speed);
    }

    public override void ActivateObject()
    {
        IsActive = true;
        base.ActivateObject();
        ntTimerCoolDown.SetMin();
        // Stopping before playing restarts the burst from its beginning on every activation.
        TParicleSystemBurst.Stop();
        TParicleSystemBurst.Play();
        if(Light != null)
        {
            Light.enabled = true;
        }
        SetVisible(true);
    }

    public override void DeActivateObject()
    {
        IsActive = false;

        base.DeActivateObject();
        transform.position = Vector3.zero;
        TParicleSystemBurst.Stop();
        
        

        if (Light != null)
        {
            Light.enabled = false;
        }

        SetVisible(false);

    }

    void SetVisible(bool isVisible)
    {
        TParicleSystemBurst.SetVisible(isVisible);

        foreach (Renderer itemRenderer in Renderers)
        {
            itemRenderer.enabled = isVisible;
        }
    }
}
