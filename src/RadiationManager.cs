using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Radiation in the world: the sources objects give off (radioactive items in containers or
/// carried, projectiles left on the ground), listed through their RadiationSourceInfo, plus the
/// short-lived sources radiation explosions leave behind. Explosions (radiation ones and the status
/// effects of normal ones) also shock the build components around them: damage and, for a while,
/// an overloaded state. A source's Range is (x) the radius of full strength and (y) the radius
/// where it has faded to nothing.
/// </summary>
public static class RadiationManager
{
    /// <summary>
    /// How long the radiation of a radiation explosion stays, in seconds.
    /// </summary>
    public const float EXPLOSION_RADIATION_TIME = 60f;

    private static List<RadiationSourceInfo> radiationSources = new List<RadiationSourceInfo>();

    /// <summary>
    /// Game time at which a timed source ends (PSIRadiationSource.Time above zero).
    /// </summary>
    private static Dictionary<RadiationSourceInfo, long> radiationSourcesEnd = new Dictionary<RadiationSourceInfo, long>();

    /// <summary>
    /// Components overloaded by a shock, with the game time the overload ends.
    /// </summary>
    private static Dictionary<BuildComponent, long> buildComponentsOverPowered = new Dictionary<BuildComponent, long>();

    private static List<RadiationSourceInfo> sourcesScratch = new List<RadiationSourceInfo>();
    private static List<BuildComponent> buildComponentsScratch = new List<BuildComponent>();

    #region Init_Load
    public static void Init()
    {
        DestroyAll();
    }

    /// <summary>
    /// The sources come back with the objects that give them off when those are loaded; the save
    /// carries nothing of its own, so loading starts from an empty list.
    /// </summary>
    public static void Load(SaveRadiationManager save)
    {
        DestroyAll();
    }

    public static SaveRadiationManager Save()
    {
        return new SaveRadiationManager();
    }

    public static void DestroyAll()
    {
        foreach (RadiationSourceInfo info in radiationSources)
        {
            info.IsActive = false;
        }
        radiationSources.Clear();
        radiationSourcesEnd.Clear();
        buildComponentsOverPowered.Clear();
    }
    #endregion Init_Load

    #region Sources
    /// <summary>
    /// Lists the source (again, if it was listed already) with the object's values. A source
    /// linked to a transform follows it; otherwise it stays at position.
    /// </summary>
    public static void AddRadiationSource(RadiationSourceInfo radiationSourceInfo, PSIRadiationSource psiRadiationSource, Vector3 position, Transform linkedTransform)
    {
        if (radiationSourceInfo == null || psiRadiationSource == null)
        {
            return;
        }
        radiationSourceInfo.PSIRadiationSource = psiRadiationSource;
        radiationSourceInfo.LinkedObject = linkedTransform;
        radiationSourceInfo.Position = linkedTransform != null ? linkedTransform.position : position;
        radiationSourceInfo.IsActive = true;
        if (!radiationSources.Contains(radiationSourceInfo))
        {
            radiationSources.Add(radiationSourceInfo);
        }
        radiationSourcesEnd.Remove(radiationSourceInfo);
        if (psiRadiationSource.Time > 0f)
        {
            radiationSourcesEnd[radiationSourceInfo] = NTTimeManager.NTTimeGame + (long)(psiRadiationSource.Time * 1000f);
        }
    }

    public static void RemoveRadiationSource(RadiationSourceInfo radiationSourceInfo)
    {
        if (radiationSourceInfo == null)
        {
            return;
        }
        radiationSourceInfo.IsActive = false;
        radiationSources.Remove(radiationSourceInfo);
        radiationSourcesEnd.Remove(radiationSourceInfo);
    }

    /// <summary>
    /// The summed strength of all sources at the position.
    /// </summary>
    public static float GetRadiationAt(Vector3 position)
    {
        float sum = 0f;
        foreach (RadiationSourceInfo info in radiationSources)
        {
            sum += info.PSIRadiationSource.Itensity * GetFalloff(info.PSIRadiationSource.Range, Vector3.Distance(info.Position, position));
        }
        return sum;
    }

    /// <summary>
    /// 1 within range.x, fading linearly to 0 at range.y.
    /// </summary>
    private static float GetFalloff(Vector2 range, float distance)
    {
        if (distance <= range.x)
        {
            return 1f;
        }
        if (distance >= range.y || range.y <= range.x)
        {
            return 0f;
        }
        return 1f - (distance - range.x) / (range.y - range.x);
    }

    private static void UpdateLinkedPositions()
    {
        foreach (RadiationSourceInfo info in radiationSources)
        {
            Transform linkedTransform = info.LinkedObject as Transform;
            if (linkedTransform != null)
            {
                info.Position = linkedTransform.position;
            }
        }
    }

    /// <summary>
    /// Server, each frame: sources follow what carries them, timed sources run out and shock
    /// overloads end.
    /// </summary>
    public static void UpdateRadiationManagerServer()
    {
        UpdateLinkedPositions();

        long timeStamp = NTTimeManager.NTTimeGame;
        sourcesScratch.Clear();
        foreach (KeyValuePair<RadiationSourceInfo, long> kvp in radiationSourcesEnd)
        {
            if (kvp.Value <= timeStamp)
            {
                sourcesScratch.Add(kvp.Key);
            }
        }
        foreach (RadiationSourceInfo info in sourcesScratch)
        {
            RemoveRadiationSource(info);
        }

        buildComponentsScratch.Clear();
        foreach (KeyValuePair<BuildComponent, long> kvp in buildComponentsOverPowered)
        {
            if (kvp.Value <= timeStamp)
            {
                buildComponentsScratch.Add(kvp.Key);
            }
        }
        foreach (BuildComponent buildComponent in buildComponentsScratch)
        {
            buildComponentsOverPowered.Remove(buildComponent);
            if (buildComponent != null)
            {
                buildComponent.BCM.SetOverPowered(false, timeStamp);
            }
        }
    }

    /// <summary>
    /// Clients, each frame: sources follow what carries them.
    /// </summary>
    public static void UpdateRadiationManagerClient()
    {
        UpdateLinkedPositions();
    }
    #endregion Sources

    #region Explosions
    /// <summary>
    /// A radiation explosion: its radiation stays at the place for EXPLOSION_RADIATION_TIME, and
    /// the build components around it are shocked.
    /// </summary>
    public static void NTSpawnRadiationExplosionServer(PSIRadiationExplosion psiRadiationExplosion, Vector3 position, object damageDealer)
    {
        if (psiRadiationExplosion == null)
        {
            return;
        }
        PSIRadiationSource psiRadiationSource = new PSIRadiationSource
        {
            Position = position,
            Range = psiRadiationExplosion.Range,
            Itensity = psiRadiationExplosion.Itensity,
            Time = EXPLOSION_RADIATION_TIME
        };
        AddRadiationSource(new RadiationSourceInfo(), psiRadiationSource, position, null);
        ShockBuildComponents(position, psiRadiationExplosion.ComponentShockRange, psiRadiationExplosion.ComponentShockDamage, psiRadiationExplosion.ComponentShockOverPoweredValue, damageDealer);
    }

    /// <summary>
    /// The status effects of an explosion: each one with a component shock range shocks the build
    /// components around the explosion.
    /// </summary>
    public static void NTSpawnSEExplosionServer(PSIExplosion psiExplosion, Vector3 position, object damageDealer, Collider hitCollider)
    {
        if (psiExplosion == null)
        {
            return;
        }
        foreach (PSIExplosionSE psiExplosionSE in psiExplosion.PSIExplosionSEs)
        {
            ShockBuildComponents(position, psiExplosionSE.ComponentShockRange, psiExplosionSE.ComponentShockDamage, psiExplosionSE.ComponentShockOverPoweredValue, damageDealer);
        }
    }

    /// <summary>
    /// Every build component on a block within shockRange.y of the position loses a share of
    /// shockDamage (drawn between x and y, full within shockRange.x, fading to nothing at
    /// shockRange.y) and is overloaded for overPoweredTime seconds (drawn the same way).
    /// </summary>
    private static void ShockBuildComponents(Vector3 position, Vector2 shockRange, Vector2 shockDamage, Vector2 overPoweredTime, object damageDealer)
    {
        if (shockRange.y <= 0f)
        {
            return;
        }
        TerrainBlock terrainBlockCentre = TF.GetTerrainBlockByGlobalPosition(position);
        if (terrainBlockCentre == null)
        {
            return;
        }

        long timeStamp = NTTimeManager.NTTimeGame;
        int radius = Mathf.Max(0, (int)System.Math.Ceiling(shockRange.y / TerrainManager.BLOCK_SIZE));
        HashSet<BuildComponent> shocked = new HashSet<BuildComponent>();
        for (int x = -radius; x <= radius; x++)
        {
            for (int y = -radius; y <= radius; y++)
            {
                for (int z = -radius; z <= radius; z++)
                {
                    TerrainBlock terrainBlock = TF.GetTerrainBlockAtIndex(terrainBlockCentre.TerrainBlockIndex + new Vector3Int(x, y, z));
                    if (terrainBlock == null)
                    {
                        continue;
                    }
                    BuildComponent buildComponent = MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponent>(terrainBlock);
                    if (buildComponent == null || !shocked.Add(buildComponent))
                    {
                        continue;
                    }
                    float falloff = GetFalloff(shockRange, Vector3.Distance(TF.GetTerrainBlockGlobalMiddlePosition(terrainBlock), position));
                    if (falloff <= 0f)
                    {
                        continue;
                    }

                    if (buildComponent.BuildComponentStatusController != null)
                    {
                        float damage = TRandom.Range(shockDamage) * falloff;
                        float health = Mathf.Max(0f, buildComponent.BuildComponentStatusController.CurrentHealth - damage);
                        buildComponent.BCR.DamageBuildComponent(health, timeStamp, damageDealer);
                    }

                    float overPoweredSeconds = TRandom.Range(overPoweredTime) * falloff;
                    if (overPoweredSeconds > 0f)
                    {
                        long end = timeStamp + (long)(overPoweredSeconds * 1000f);
                        long current;
                        if (!buildComponentsOverPowered.TryGetValue(buildComponent, out current) || current < end)
                        {
                            buildComponentsOverPowered[buildComponent] = end;
                        }
                        buildComponent.BCM.SetOverPowered(true, timeStamp);
                    }
                }
            }
        }
    }
    #endregion Explosions
}
