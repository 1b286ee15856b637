using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A finished build component. Next to what every build component has (BuildComponentBase) it
/// carries its modules (BCM: power, fuel, effects, priority...), its repair state (BCR), its item
/// slots (BCI), its health (BuildComponentStatusController) and its look
/// (BuildComponentTransparentConroller). Subclasses hook into the virtual calls the modules and
/// the managers make on it.
/// </summary>
public class BuildComponent : BuildComponentBase
{
    /// <summary>
    /// What a build component is mainly made of; read from json keys, "undefined" gives UNDEFINED.
    /// </summary>
    public enum CONSTRUCTION_MATERIAL { UNDEFINED, WOOD, STONE, METAL, CONCRETE }

    /// <summary>
    /// Material of a fence; the fence meshes of the mesh manager exist for wood, stone, metal and
    /// barbed wire.
    /// </summary>
    public enum FENCE_MATERIAL { UNDEFINED, WOOD, STONE, METAL, BARBED_WIRE }

    /// <summary>
    /// Effect shown on a damaged build component (PSIBCEffectTypeInfo).
    /// </summary>
    public enum BC_EFFECT_TYPE { NULL, SMOKE, SPARKS, FIRE }

    public BCM BCM = new BCM();
    public BCR BCR = new BCR();
    [SerializeField]
    public BCI BCI = new BCI();

    [SerializeField]
    public BuildComponentStatusController BuildComponentStatusController;

    [SerializeField]
    public BuildComponentTransparentConroller BuildComponentTransparentConroller;

    /// <summary>
    /// Shape info of the kinds that join their neighbours (floors and roofs, walls, fences, power
    /// cables); each kind fills its own in its constructor or init.
    /// </summary>
    public BuildConstructionInfoSingle BuildConstructionInfoSingle;
    public BuildWallInfoSingle BuildWallInfoSingle;
    public BuildFenceInfoSingle BuildFenceInfoSingle;
    public BuildPowerCableInfoSingle BuildPowerCableInfoSingle;

    /// <summary>
    /// Angle range of a moving part (a lever, a door wing), set by the kinds that have one.
    /// </summary>
    protected Vector2 rotationBorders;

    /// <summary>
    /// Last game speed handed to SetAllSpeeds.
    /// </summary>
    public float SpeedModifier = 1f;

    #region Init

    /// <summary>
    /// Sets up a component placed (or loaded) with its item, block and rotation already set: the
    /// footprint from the item's blueprint prefab, health, modules, item slots, repair state and
    /// look, then registers it with the building manager. Called by whoever creates build
    /// components, before the kind's own Init.
    /// </summary>
    public void InitBuildComponent(long timeStamp)
    {
        GameObject prefabPre = this.ItemBuildComponent.PSIBuildGeneral.PrefabBuildComponentPre;
        BuildComponentPre buildComponentPre = prefabPre == null ? null : prefabPre.GetComponent<BuildComponentPre>();
        if (buildComponentPre != null && buildComponentPre.TerrainBlockBuildInfo != null)
        {
            TerrainBlockBuildResultInfo.CreateTerrainBlockBuildResultInfo(buildComponentPre.TerrainBlockBuildInfo, this.TerrainBlockBuildResultInfo, this.TerrainBlock, this.RotationType);
            TerrainBlockBuildResultInfo.CreateTerrrainBlocksAffected(buildComponentPre.TerrainBlockBuildInfo, this.TerrainBlockBuildResultInfo, this.TerrainBlock, this.RotationType);
        }

        if (this.BuildComponentStatusController == null)
        {
            this.BuildComponentStatusController = GetComponent<BuildComponentStatusController>();
        }
        if (this.BuildComponentStatusController != null)
        {
            this.BuildComponentStatusController.Init(this, timeStamp);
        }

        this.BCM.Init(this);
        if (this.BCI != null && this.BCI.BCItemSlots != null)
        {
            this.BCI.Init(this);
        }
        if (this.BuildComponentStatusController != null)
        {
            this.BCR.Init(this, this.ItemBuildComponent.PSIBuildRepairInfo.RepairInvalidTime, timeStamp);
        }

        if (this.BuildComponentTransparentConroller != null)
        {
            this.BuildComponentTransparentConroller.Init(this, this.gameObject, this.TerrainBlock, false);
            this.BuildComponentTransparentConroller.SetIsFoundation(CheckIsFoundation());
            ResetTransparency();
        }
        this.SetAllSpeeds(NTTimeManager.SPEED_MODIFIER);

        if (MainManager.BuildingManager != null)
        {
            MainManager.BuildingManager.AddBuildComponent(this);
        }
    }

    #endregion Init

    #region Keys

    /// <summary>
    /// The key is matched after upper-casing. A null or unknown key gives UNDEFINED.
    /// </summary>
    public static CONSTRUCTION_MATERIAL GetConstructionMaterialOfKey(string key)
    {
        try
        {
            return (CONSTRUCTION_MATERIAL)Enum.Parse(typeof(CONSTRUCTION_MATERIAL), key.ToUpper());
        }
        catch
        {
            return CONSTRUCTION_MATERIAL.UNDEFINED;
        }
    }

    /// <summary>
    /// The key is matched after upper-casing. A null or unknown key gives UNDEFINED.
    /// </summary>
    public static FENCE_MATERIAL GetFenceMaterialOfKey(string key)
    {
        try
        {
            return (FENCE_MATERIAL)Enum.Parse(typeof(FENCE_MATERIAL), key.ToUpper());
        }
        catch
        {
            return FENCE_MATERIAL.UNDEFINED;
        }
    }

    /// <summary>
    /// The key is matched after upper-casing. A null or unknown key gives NULL.
    /// </summary>
    public static BC_EFFECT_TYPE GetBCEffectTypeOfKey(string key)
    {
        try
        {
            return (BC_EFFECT_TYPE)Enum.Parse(typeof(BC_EFFECT_TYPE), key.ToUpper());
        }
        catch
        {
            return BC_EFFECT_TYPE.NULL;
        }
    }

    #endregion Keys

    #region Destroy

    /// <summary>
    /// Base removal of a finished component: it stops being a target, drops the items of its slots
    /// onto its block, frees the colonist working on it and leaves the building manager's lists.
    /// Subclasses call this first and then undo their own links.
    /// </summary>
    public virtual void DestroyBuildComponent(long timeStamp)
    {
        if (this.BuildComponentStatusController != null)
        {
            this.BuildComponentStatusController.IsDestroyed = true;
        }
        if (this.BCI != null && this.BCI.BCItemSlots != null)
        {
            this.BCI.DestroyBCI();
        }
        if (this.ProgressLockInNpcProgress.IsLocked())
        {
            this.ProgressLockInNpcProgress.SetLockedNT(null, false, this.NTIdentity.OwnerID);
        }
        if (MainManager.BuildingManager != null)
        {
            MainManager.BuildingManager.RemoveBuildComponent(this);
        }
    }

    #endregion Destroy

    #region BCM

    /// <summary>
    /// Power of the component changed (on, off, overpowered). The base shows the new state in an
    /// open info panel.
    /// </summary>
    public virtual void OnBCMPowerChangeAction(long timeStamp)
    {
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    /// <summary>
    /// Fuel of the component changed. The base shows the new state in an open info panel.
    /// </summary>
    public virtual void OnBCMFuelChangeAction(BCMFuelController bcm)
    {
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    /// <summary>
    /// Game speed changed; the component's effects follow it.
    /// </summary>
    public virtual void SetAllSpeeds(float speedModifier)
    {
        this.SpeedModifier = speedModifier;
        this.BCM.SetBCMEffectSpeeds(speedModifier);
    }

    /// <summary>
    /// A colonist starts or stops working at the component; the effects the component lets take
    /// part run while it works.
    /// </summary>
    public virtual void SetInUseColonist(bool isInUse, long timeStamp)
    {
        this.BCM.IsInUseColonist = isInUse;
        foreach (BCMEffectBase effect in this.BCM.BCMEffects)
        {
            if (effect != null)
            {
                effect.SetInUse(isInUse && OnSetInColonistItemUseActionFromBCM(effect));
            }
        }
    }

    /// <summary>
    /// Asked by an effect module whether it plays while a colonist works here. Every effect does on
    /// the base; subclasses restrict it (for example to the slots of the current recipe).
    /// </summary>
    public virtual bool OnSetInColonistItemUseActionFromBCM(BCMEffectBase b)
    {
        return b != null;
    }

    /// <summary>
    /// Server: sends the component's state to the clients when it changed. The base has no own
    /// state and only refreshes an open info panel.
    /// </summary>
    public virtual void NTSetStateServer()
    {
        if (this.IsStateUpdateRequired())
        {
            PlayerBuildComponentController.TryReInitBuildComponent(this);
        }
    }

    /// <summary>
    /// True when a wanted state differs from the current one. The base has no wanted state.
    /// </summary>
    public virtual bool IsStateUpdateRequired()
    {
        return false;
    }

    #endregion BCM

    #region Items

    /// <summary>
    /// An item was put into one of the slots (BCI).
    /// </summary>
    public virtual void OnAddItem(ItemUnitResource itemUnit)
    {
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    /// <summary>
    /// An item was taken out of one of the slots (BCI).
    /// </summary>
    public virtual void OnRemoveItem(ItemUnitResource itemUnit, long timeStamp)
    {
        PlayerBuildComponentController.TryReInitBuildComponent(this);
    }

    /// <summary>
    /// Where items the component hands out (left-overs of a craft, the contents of a slot) are
    /// spawned: the first walkable block a worker stands on to use it, else the
    /// component's own block (where its slots drop their items when it is destroyed).
    /// </summary>
    public TerrainBlock GetTerrainBlockItemSpawn()
    {
        foreach (TerrainBlocKNpcJobAction jobAction in this.TerrainBlockBuildResultInfo.TerrainBlockNpcJobActionsDo)
        {
            if (jobAction.TerrainBlock != null && jobAction.TerrainBlock.IsWalkable)
            {
                return jobAction.TerrainBlock;
            }
        }
        return this.TerrainBlock;
    }

    #endregion Items

    #region Repair

    /// <summary>
    /// A component cannot be repaired once it is destroyed or while it is being moved.
    /// </summary>
    public virtual bool IsRepairBlocked()
    {
        if (StatusController.IsSCDestroyed(this.BuildComponentStatusController))
        {
            return true;
        }
        return BuildMoveManager.GetBuildMoveInfo(this) != null;
    }

    #endregion Repair

    #region Npc

    /// <summary>
    /// The block a colonist walks to for building work on this component, with the y-angle to face
    /// there.
    /// </summary>
    public TerrainBlock GetValidTerrainBlockForNpcJobActionBuild(MoveController moveController, ref float endRotation)
    {
        Vector3 endRotationV = Vector3.zero;
        TerrainBlock terrainBlock = this.GetValidTerrainBlockForNpcJobActionBuild(moveController, ref endRotationV);
        if (terrainBlock != null && endRotationV != Vector3.zero)
        {
            endRotation = Quaternion.LookRotation(endRotationV, Vector3.up).eulerAngles.y;
        }
        return terrainBlock;
    }

    public virtual TerrainBlock GetValidTerrainBlockForNpcJobActionBuild(MoveController moveController, ref Vector3 endRotation)
    {
        return this.GetValidTerrainBlockForNpcBuild(moveController.GetCurrentTerrainBlock(), moveController.TPNL, ref endRotation, null);
    }

    /// <summary>
    /// The block a colonist walks to for using this component (bed, table, workbench...), with the
    /// y-angle to face there.
    /// </summary>
    public TerrainBlock GetValidTerrainBlockForNpcJobActionDo(MoveController moveController, ref float endRotation)
    {
        Vector3 endRotationV = Vector3.zero;
        TerrainBlock terrainBlock = this.GetValidTerrainBlockForNpcJobActionDo(moveController, ref endRotationV);
        if (terrainBlock != null && endRotationV != Vector3.zero)
        {
            endRotation = Quaternion.LookRotation(endRotationV, Vector3.up).eulerAngles.y;
        }
        return terrainBlock;
    }

    /// <summary>
    /// Nearest job block the creature can reach; job blocks taken by a blueprint are passed over,
    /// but the nearest walkable one is the fallback when all are taken.
    /// </summary>
    public virtual TerrainBlock GetValidTerrainBlockForNpcJobActionDo(MoveController moveController, ref Vector3 endRotation)
    {
        TerrainBlock terrainBlockStart = moveController.GetCurrentTerrainBlock();
        if (terrainBlockStart == null)
        {
            return null;
        }
        TerrainBlock unknownShortest = null;
        TDistanceSearch.Clear();
        foreach (TerrainBlocKNpcJobAction jobAction in this.TerrainBlockBuildResultInfo.TerrainBlockNpcJobActionsDo)
        {
            if (jobAction.TerrainBlock == null || jobAction.TerrainBlock.TerrainNavLevel == null)
            {
                continue;
            }
            TDistanceSearch.Add(jobAction, (Vector3)jobAction.TerrainBlock.TerrainBlockIndex, 0f);
        }
        TDistanceSearch.SearchSL((Vector3)terrainBlockStart.TerrainBlockIndex, TDistanceSearch.MODE.SEARCH_3D, false);

        foreach (TDistanceMember member in TDistanceSearch.TDistanceMembers)
        {
            TerrainBlocKNpcJobAction jobAction = (TerrainBlocKNpcJobAction)member.ReferencedObject;
            if (jobAction == null || !jobAction.TerrainBlock.IsWalkable)
            {
                continue;
            }
            if (!TerrainPathManager.IsTerrainPathValidOnly(terrainBlockStart, jobAction.TerrainBlock, moveController.TPNL))
            {
                continue;
            }
            if (unknownShortest == null)
            {
                unknownShortest = jobAction.TerrainBlock;
                endRotation = jobAction.EndRotation;
            }
            if (MainManager.TerrainBlockInfoDataBase.IsBlockByAnyBuildComponentPre(TF.TerrainBlockTopBlock(jobAction.TerrainBlock)) != null)
            {
                continue;
            }
            endRotation = jobAction.EndRotation;
            return jobAction.TerrainBlock;
        }
        return unknownShortest;
    }

    private static readonly Vector3Int[] ATTACK_DIRECTIONS = { new Vector3Int(1, 0, 0), new Vector3Int(-1, 0, 0), new Vector3Int(0, 0, 1), new Vector3Int(0, 0, -1) };

    /// <summary>
    /// The block a creature stands on to attack the component: beside one of its blocks, walkable
    /// and reachable, nearest to the creature first, with the y-angle to face the component. Without
    /// such a block the build positions are used.
    /// </summary>
    public TerrainBlock GetValidTerrainBlockForAttack(Creature creature, ref float endRotation)
    {
        MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);
        TerrainBlock terrainBlockStart = moveController.GetCurrentTerrainBlock();
        if (terrainBlockStart == null)
        {
            return null;
        }
        List<TerrainBlock> blocksComponent = new List<TerrainBlock>(this.TerrainBlockBuildResultInfo.TerrainBlocksAffected);
        if (blocksComponent.Count == 0 && this.TerrainBlock != null)
        {
            blocksComponent.Add(this.TerrainBlock);
        }
        TerrainBlock best = null;
        Vector3Int bestDirection = Vector3Int.zero;
        int bestDistance = int.MaxValue;
        foreach (TerrainBlock blockComponent in blocksComponent)
        {
            foreach (Vector3Int direction in ATTACK_DIRECTIONS)
            {
                TerrainBlock blockBeside = TF.GetTerrainBlockAtIndex(blockComponent.TerrainBlockIndex + direction);
                if (blockBeside == null || blocksComponent.Contains(blockBeside))
                {
                    continue;
                }
                TerrainBlock ground = TF.TerrainBlockBottomBlock(blockBeside);
                if (ground == null || !ground.IsWalkable)
                {
                    continue;
                }
                Vector3Int d = ground.TerrainBlockIndex - terrainBlockStart.TerrainBlockIndex;
                int distance = d.x * d.x + d.y * d.y + d.z * d.z;
                if (distance >= bestDistance)
                {
                    continue;
                }
                if (!TerrainPathManager.IsTerrainPathValidOnly(terrainBlockStart, ground, moveController.TPNL))
                {
                    continue;
                }
                best = ground;
                bestDirection = new Vector3Int(-direction.x, -direction.y, -direction.z);
                bestDistance = distance;
            }
        }
        if (best == null)
        {
            return this.GetValidTerrainBlockForNpcBuild(creature, ref endRotation, null);
        }
        endRotation = Quaternion.LookRotation((Vector3)bestDirection, Vector3.up).eulerAngles.y;
        return best;
    }

    #endregion Npc

    #region Transparency

    public override void ResetTransparency()
    {
        if (this.BuildComponentTransparentConroller != null)
        {
            this.BuildComponentTransparentConroller.ResetTransparency();
        }
    }

    #endregion Transparency
}
