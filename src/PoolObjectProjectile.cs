/*
 * Flies a pooled projectile in a straight line and tests each fixed step for a hit along the
 * segment from its position to nextPosition through CombatManager. ReInit sets the flight and
 * places it; FixedUpdate tries a hit first and then advances. Without a trail, a hit or exceeding
 * maxDistance deactivates it at once. With a trail, it pins at the hit point and shrinks the trail
 * as nextPosition keeps moving, until the gap reaches trailScale.x. A despawn timer checked in
 * Update also deactivates it, and Save/Load copy the flight state.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolObjectProjectile : PoolObject
{
    [SerializeField]
    public PROJECTILE_TYPE ProjectileType = PROJECTILE_TYPE.BOW_ARROW;
    /// <summary>
    /// Created with 5000, restarted by SetMin on activation; once Check is true the projectile is
    /// deactivated.
    /// </summary>
    NTTimerCoolDown ntTimerDespawn;
    [SerializeField]
    public CombatInfoRange CombatInfo;
    [SerializeField]
    public bool IsUseTrail; // Bullet 
    [SerializeField]
    public Transform transformTrail;
    [SerializeField]
    float speed;

    /// <summary>
    /// Before a hit this holds the distance flown. After a hit with a trail it is reused as the
    /// distance from hitPosition to nextPosition.
    /// </summary>
    float flightDistance;
    bool isHit;
    float maxDistance;
    Item itemWeapon; //ItemRocket, ItemBow, ItemGun
    object damageDealer;
    int seed;
    string projectileType;
    ProjectileAimHitInfo pahi;
    [SerializeField]
    public List<Renderer> Renderers;


    public PoolObjectProjectile()
    {
        ntTimerDespawn = new NTTimerCoolDown(5000);
        trailScale = new Vector3(1.5f, 0.08f, 0.08f);
        speed = 2f;
        hitPosition = new Vector3();
        maxDistance = 25f;

    }

    /// <summary>
    /// firstoffSet makes up for time already passed since timeStamp: with speed 2 and 250 ms
    /// elapsed it is direction times 0.5. It is added once, in the FixedUpdateTransform call here,
    /// which also moves the transform to position.
    /// </summary>
    public void ReInit(object damageDealer, Item itemWeapon, Vector3  position, Vector3 direction, int seed, float maxDistance, long timeStamp,string projectileType,  ProjectileAimHitInfo pahi = null)
    {
        this.seed = seed;
        this.damageDealer = damageDealer;
        this.itemWeapon = itemWeapon;
        this.direction = direction;
        this.maxDistance = maxDistance;
        this.projectileType = projectileType;
        this.pahi = pahi;
        nextPosition = position;
        firstoffSet = direction * speed * ((NTTimeManager.NTTimeGame - timeStamp) / 1000.0f);
        FixedUpdateTransform();



    }


    /// <summary>
    /// CombatInfo is rebuilt from the loaded item rather than read from the save.
    /// </summary>
    public void Load(SavePOProjectile save)
    {
        direction = save.Direction;
        transform.position = save.Position;
        transform.rotation = save.Rotation;
        nextPosition = save.NextPosition;
        flightDistance = save.FlightDistance;
        isHit = save.IsHit;
        hitPosition = save.HitPosition;
        maxDistance = save.MaxDistance;
        seed = save.Seed;
        damageDealer = NTIdentityManager.GetObjectAs<object>(save.DamageDealer);
        itemWeapon = ItemDataBase.GetItemByID(save.ItemRocket);
        CombatInfo = CombatInfoRange.LoadFromItem(itemWeapon);
        ntTimerDespawn.Load(save.SaveNTTimer);
        projectileType = save.projectileType;
    }
    public SavePOProjectile Save()
    {
        SavePOProjectile save = new SavePOProjectile
        {
            Direction = direction,
            Position = transform.position,
            Rotation = transform.rotation,
            NextPosition = nextPosition,
            FlightDistance = flightDistance,
            IsHit = isHit,
            HitPosition = hitPosition,
            MaxDistance = maxDistance,
            Seed = seed,
            DamageDealer = NTIdentityManager.GetIDOfObject(damageDealer),
            ItemRocket = itemWeapon.PSIItem.ID,
            SaveNTTimer = ntTimerDespawn.Save(),
            projectileType = projectileType,
        };

        return save;
    }

    /// <summary>
    /// Runs the same despawn check as Update.
    /// </summary>
    public void UpdateProjectile()
    {
        if(!IsActive)
        {
            return;
        }

        ntTimerDespawn.Update();
        if (ntTimerDespawn.Check())
        {
            DeActivateObject();
        }
    }

    private void Update()
    {
        if (!IsActive)
        {
            return;
        }

        ntTimerDespawn.Update();
        if (ntTimerDespawn.Check())
        {
            DeActivateObject();
        }
    }

    private void FixedUpdate()
    {
        if (!IsActive)
        {
            return;
        }

        TryHit();

        // TryHit can deactivate the projectile through SetHit when there is no trail, so moving it
        // afterwards is skipped.
        if (!IsActive)
        {
            return;
        }

        FixedUpdateTransform();
    }

    /// <summary>
    /// Once isHit is set no further hits are tested, so a trailing projectile damages at most once.
    /// </summary>
    protected void TryHit()
    {
        if (isHit)
        {
            return;
        }

        RaycastHit raycastHitInfo;
        bool isHitNow = CombatManager.TryHitStatusControllerFromProjectile(transform.position, nextPosition, CombatInfo, ProjectileType, damageDealer, seed, out raycastHitInfo, projectileType, pahi);

        
        if (isHitNow)
        {
            SetHit(raycastHitInfo.point);
            
        }
    }

    public void SetHit(Vector3 position)
    {
        
        // Without a trail there is nothing left to draw after impact, so the projectile is
        // returned to its pool immediately.
        if (!IsUseTrail)
        {
            DeActivateObject();
            return;
        }
        
        hitPosition = position;
        
        // flightDistance is reset here because CaluclateHitTrail reuses it as the distance past
        // the hit point.
        isHit = true;
        flightDistance = 0f;
        transform.position = hitPosition;

    }

    protected void FixedUpdateTransform()
    {
        
        transform.position = nextPosition;

        // The step is direction × fixedDeltaTime × SPEED_MODIFIER × speed; for a unit direction, a
        // 0.02 s step, a modifier of 1 and speed 2 it moves 0.04 units.
        nextPosition += direction * Time.fixedDeltaTime * NTTimeManager.SPEED_MODIFIER * speed + firstoffSet;
        firstoffSet = Vector3.zero;
        transform.rotation = Quaternion.LookRotation(direction, Vector3.up);

        if (isHit)
        {
            CaluclateHitTrail();
        }
        else
        {
            // The check uses the distance up to the current position, because the new segment is
            // added only afterwards. With 25.3 flown and a maxDistance of 25, the end point is
            // placed 0.3 back along direction.
            if (flightDistance > maxDistance)
            {
                SetHit(transform.position - direction * (flightDistance - maxDistance));
                if (IsActive)
                {
                    CaluclateHitTrail();
                }

                return;
            }

            if (transformTrail != null)
            {
                // The trail grows with the distance flown, capped at trailScale.x (1.5 by
                // default).
                transformTrail.localScale = new Vector3(Mathf.Min(flightDistance, trailScale.x), trailScale.y, trailScale.z);
            }
            flightDistance = flightDistance + Vector3.Distance(transform.position, nextPosition);


        }
    }


    /// <summary>
    /// The transform stays at hitPosition while nextPosition moves on, and the trail length is
    /// trailScale.x minus that gap. With the default 1.5 and a gap of 0.5 the trail is 1.0 long;
    /// once the gap reaches 1.5 the projectile is deactivated.
    /// </summary>
    void CaluclateHitTrail()
    {
        transform.position = hitPosition;
        flightDistance = Vector3.Distance(transform.position, nextPosition);

        if (transformTrail != null)
        {
            transformTrail.localScale = new Vector3(Mathf.Min(trailScale.x - flightDistance, trailScale.x), trailScale.y, trailScale.z);
        }

        if (flightDistance >= trailScale.x)
        {
            DeActivateObject();
        }
    }

    /// <summary>
    /// Activates the objects
    /// </summary>
    public override void ActivateObject()
    {
        IsActive = true;
        base.ActivateObject();
        ntTimerDespawn.SetMin();
        SetVisible(true);


    }

    /// <summary>
    /// Deactiavtes the object and reinserts it in the object pool
    /// </summary>
    public override void DeActivateObject()
    {
        // Clearing isHit and flightDistance here lets a reused instance start a fresh flight.
        IsActive = false;
        base.DeActivateObject();


        transform.position = Vector3.zero;
        if (transformTrail != null)
        {
            transformTrail.localScale = new Vector3(0, 0, 0);
        }
        flightDistance = 0f;
        isHit = false;
        transform.position = Vector3.zero;
        SetVisible(false);


    }

    void SetVisible(bool isVisible)
    {
        foreach (Renderer itemRenderer in Renderers)
        {
            itemRenderer.enabled = isVisible;
        }
    }

    public enum PROJECTILE_TYPE
    {
        NULL,
        BOW_ARROW,
        BULLET_9MM
    }
}
