using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows hits: for a hit of a kind (impact type: "default" for a shot, "melee" for a blow or a tool,
/// "blocked" for a hit a body or shield stopped) on a material (TMaterial type), the impact effect the
/// effect files registered (LoadEffectImpact) is spawned at the hit point, facing back along the hit,
/// with its sound. The material of what was hit comes from its TMaterialSingle (on the hit object or
/// one of its parents); a hit on something without one, or a pair nothing is registered for, shows
/// nothing (a missing pair of another impact type falls back to "default").
/// An arrow (key of its EffectProjectileArrow) stays stuck in the hit object when the effect says so
/// (IsStick), or falls off (IsBlockArrow).
/// </summary>
public static class ImpactManager
{
    public const string IMPACT_TYPE_DEFAULT = "default";
    public const string IMPACT_TYPE_MELEE = "melee";

    /// <summary>
    /// Seconds a spawned impact object lives.
    /// </summary>
    public const float IMPACT_LIFE_TIME = 4.0f;

    /// <summary>
    /// Effects by material type, then by impact type.
    /// </summary>
    private static readonly Dictionary<string, Dictionary<string, ImpactEffect>> impactEffects = new Dictionary<string, Dictionary<string, ImpactEffect>>();

    private static Transform impactParent;

    #region Load / Init
    /// <summary>
    /// Registers an effect under its material and impact type; a later one for the same pair
    /// replaces it.
    /// </summary>
    public static void LoadEffectImpact(ImpactEffect impactEffect)
    {
        if (impactEffect == null || string.IsNullOrEmpty(impactEffect.TMaterialType) || string.IsNullOrEmpty(impactEffect.ImpactType))
        {
            return;
        }
        Dictionary<string, ImpactEffect> byImpactType;
        if (!impactEffects.TryGetValue(impactEffect.TMaterialType, out byImpactType))
        {
            byImpactType = new Dictionary<string, ImpactEffect>();
            impactEffects.Add(impactEffect.TMaterialType, byImpactType);
        }
        byImpactType[impactEffect.ImpactType] = impactEffect;
    }

    /// <summary>
    /// After loading: makes the parent object of spawned impacts and reports effects naming a
    /// material the effect files never registered.
    /// </summary>
    public static void Init()
    {
        if (impactParent == null)
        {
            impactParent = new GameObject("Impacts").transform;
        }
        foreach (string materialType in impactEffects.Keys)
        {
            if (!TMaterial.IsTMaterial(materialType))
            {
                Log.Writeln(Log.WARN, "Impact effects for unknown material: " + materialType);
            }
        }
    }
    #endregion

    #region Combat hits
    /// <summary>
    /// A hit stopped by a shield or by the body: the blocking material (the shield's, or the body's
    /// block material) decides the effect.
    /// </summary>
    public static void SpawnRightShieldBlockImpactStatusController(StatusController statusController, RaycastHit hit, Vector3 direction, PoolObjectProjectile.PROJECTILE_TYPE projectileType, string materialType, string impactType, string key)
    {
        if (string.IsNullOrEmpty(materialType))
        {
            materialType = GetMaterialType(hit.collider, statusController);
        }
        SpawnImpact(materialType, impactType, hit.point, direction, hit.collider != null ? hit.collider.transform : null, projectileType, key);
    }

    public static void SpawnRightImpactStatusControllerMelee(StatusController statusController, RaycastHit hit, Vector3 direction, string key)
    {
        SpawnImpact(GetMaterialType(hit.collider, statusController), IMPACT_TYPE_MELEE, hit.point, direction, hit.collider != null ? hit.collider.transform : null, PoolObjectProjectile.PROJECTILE_TYPE.NULL, key);
    }

    /// <summary>
    /// A plant hit in melee: the impact shows at the plant's aim point.
    /// </summary>
    public static void SpawnRightImpactOnStatusControllerPlant(TerrainPlantStatusController statusController, Vector3 direction)
    {
        if (statusController == null)
        {
            return;
        }
        SpawnImpact(GetMaterialType(null, statusController), IMPACT_TYPE_MELEE, statusController.GetAimMiddlePosition(), direction, null, PoolObjectProjectile.PROJECTILE_TYPE.NULL, null);
    }

    public static void SpawnRightImpactStatusController(StatusController statusController, RaycastHit hit, Vector3 direction, PoolObjectProjectile.PROJECTILE_TYPE projectileType, string key)
    {
        SpawnImpact(GetMaterialType(hit.collider, statusController), IMPACT_TYPE_DEFAULT, hit.point, direction, hit.collider != null ? hit.collider.transform : null, projectileType, key);
    }

    public static void SpawnRightImpactTerrainBlock(TerrainBlock terrainBlock, RaycastHit hit, Vector3 direction, PoolObjectProjectile.PROJECTILE_TYPE projectileType, string key)
    {
        SpawnImpact(GetMaterialType(hit.collider, null), IMPACT_TYPE_DEFAULT, hit.point, direction, hit.collider != null ? hit.collider.transform : null, projectileType, key);
    }
    #endregion

    #region Tool hits (terrain jobs)
    /// <summary>
    /// A colonist's tool hits what the job works on (tree, rock, butchered animal): the impact shows
    /// at the target's aim point, facing the colonist.
    /// </summary>
    public static void TrySpawnRightImactTerrainJob(NpcStatusController npcStatusController, StatusController statusControllerTarget)
    {
        if (npcStatusController == null || statusControllerTarget == null)
        {
            return;
        }
        Vector3 position = statusControllerTarget.GetAimMiddlePosition();
        SpawnImpact(GetMaterialType(null, statusControllerTarget), IMPACT_TYPE_MELEE, position, position - npcStatusController.GetAimMiddlePosition(), null, PoolObjectProjectile.PROJECTILE_TYPE.NULL, null);
    }

    /// <summary>
    /// A tool hit at a point of a tree: the material is the one of the tree object found there.
    /// </summary>
    public static void TrySpawnRightImactTerrainJob(NpcStatusController npcStatusController, Vector3 position)
    {
        if (npcStatusController == null)
        {
            return;
        }
        Vector3 direction = position - npcStatusController.GetAimMiddlePosition();
        RaycastHit hit;
        Collider collider = null;
        if (direction.magnitude > 0.0f && Physics.Raycast(new Ray(npcStatusController.GetAimMiddlePosition(), direction), out hit, direction.magnitude + 0.5f))
        {
            collider = hit.collider;
        }
        SpawnImpact(GetMaterialType(collider, null), IMPACT_TYPE_MELEE, position, direction, null, PoolObjectProjectile.PROJECTILE_TYPE.NULL, null);
    }

    /// <summary>
    /// A mining hit on a block: on its top face when the colonist mines downwards (isTopFace), else
    /// on the side facing the colonist. The material is the one of the block's chunk.
    /// </summary>
    public static void TrySpawnRightImpactTerrainBlock(NpcStatusController npcStatusController, TerrainBlock terrainBlock, string key, bool isTopFace)
    {
        if (npcStatusController == null || terrainBlock == null)
        {
            return;
        }
        Vector3 middle = TF.GetTerrainBlockGlobalMiddlePosition(terrainBlock);
        Vector3 from = npcStatusController.GetAimMiddlePosition();
        Vector3 position;
        if (isTopFace)
        {
            position = TF.GetTerrainBlockGlobalTopMiddlePosition(terrainBlock);
        }
        else
        {
            Vector3 toColonist = from - middle;
            toColonist.y = 0.0f;
            position = middle + (toColonist.magnitude > 0.0f ? toColonist.normalized * (TerrainManager.BLOCK_SIZE * 0.5f) : Vector3.zero);
        }
        Collider collider = terrainBlock.TerrainChunk3Y != null ? terrainBlock.TerrainChunk3Y.MeshColliderBlocks : null;
        SpawnImpact(GetMaterialType(collider, null), IMPACT_TYPE_MELEE, position, position - from, null, PoolObjectProjectile.PROJECTILE_TYPE.NULL, key);
    }
    #endregion

    #region Spawn
    /// <summary>
    /// The material of the hit collider's object (or a parent), else of the status controller's
    /// object (or a parent); null when neither has one.
    /// </summary>
    private static string GetMaterialType(Collider collider, StatusController statusController)
    {
        TMaterialSingle tMaterialSingle = null;
        if (collider != null)
        {
            tMaterialSingle = collider.GetComponentInParent<TMaterialSingle>();
        }
        if (tMaterialSingle == null && statusController != null)
        {
            tMaterialSingle = statusController.GetComponentInParent<TMaterialSingle>();
        }
        return tMaterialSingle != null ? tMaterialSingle.MaterialType : null;
    }

    private static ImpactEffect GetImpactEffect(string materialType, string impactType)
    {
        Dictionary<string, ImpactEffect> byImpactType;
        if (string.IsNullOrEmpty(materialType) || !impactEffects.TryGetValue(materialType, out byImpactType))
        {
            return null;
        }
        ImpactEffect impactEffect;
        if (!string.IsNullOrEmpty(impactType) && byImpactType.TryGetValue(impactType, out impactEffect))
        {
            return impactEffect;
        }
        return byImpactType.TryGetValue(IMPACT_TYPE_DEFAULT, out impactEffect) ? impactEffect : null;
    }

    private static void SpawnImpact(string materialType, string impactType, Vector3 position, Vector3 direction, Transform hitTransform, PoolObjectProjectile.PROJECTILE_TYPE projectileType, string key)
    {
        ImpactEffect impactEffect = GetImpactEffect(materialType, impactType);
        if (impactEffect == null)
        {
            return;
        }

        Quaternion rotation = direction.magnitude > 0.0f ? Quaternion.LookRotation(-direction, Vector3.up) : Quaternion.identity;

        if (impactEffect.Prefab != null)
        {
            if (impactParent == null)
            {
                impactParent = new GameObject("Impacts").transform;
            }
            GameObject go = Object.Instantiate(impactEffect.Prefab, position, rotation, impactParent);
            Object.Destroy(go, IMPACT_LIFE_TIME);
        }

        if (impactEffect.PSIAudioInfo != null && impactEffect.PSIAudioInfo.TAudioClips.Count > 0)
        {
            AudioManager.PlayRandomTAudioClipAt(impactEffect.PSIAudioInfo, position);
        }

        if (projectileType == PoolObjectProjectile.PROJECTILE_TYPE.BOW_ARROW && !string.IsNullOrEmpty(key))
        {
            SpawnArrow(impactEffect, key, position, direction, hitTransform);
        }
    }

    /// <summary>
    /// The arrow stays in what it hit (following it when it moves) or falls off at the hit point.
    /// </summary>
    private static void SpawnArrow(ImpactEffect impactEffect, string key, Vector3 position, Vector3 direction, Transform hitTransform)
    {
        Quaternion rotation = direction.magnitude > 0.0f ? Quaternion.LookRotation(direction, Vector3.up) : Quaternion.identity;
        if (impactEffect.IsStick)
        {
            PoolObjectStickProjectile stick = ProjectileManager.GetPoolObjectArrow(key, EffectProjectileArrow.TYPE.STICK) as PoolObjectStickProjectile;
            if (stick == null)
            {
                return;
            }
            stick.transform.position = position;
            stick.transform.rotation = rotation;
            stick.ReInitStickTransform(hitTransform);
            stick.ActivateObject();
        }
        else if (impactEffect.IsBlockArrow)
        {
            PoolObject blocked = ProjectileManager.GetPoolObjectArrow(key, EffectProjectileArrow.TYPE.BLOCKED);
            if (blocked == null)
            {
                return;
            }
            blocked.transform.position = position;
            blocked.transform.rotation = rotation;
            blocked.ActivateObject();
        }
    }
    #endregion
}
