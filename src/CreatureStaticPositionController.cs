/*
 * Moves a burrowing animal by sinking it into the ground at one terrain block and bringing it up
 * at another, keeping the hole mesh, dust particles, grass and a shared occupancy registry in
 * step. The server starts a jump through an NTJumpToPosition method, which builds a start message,
 * applies it locally through CreatureJobGoToTerrainBlock and sends it to clients. NTJumpStart and
 * NTJumpFinish apply the start and end of a jump to this controller's flags, timers and effects.
 * UpdateServer ticks the jump timer and, when it fires, builds and sends the finish message.
 * AICSPManager is a static map from terrain block to the controllers registered there, and this
 * controller keeps its TerrainBlockCSP entry in it. Init must run first, because InitAfter, Load
 * and the query methods read Animal and PSICreatureStaticPositionInfo.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class CreatureStaticPositionController : MonoBehaviour
{
    public Creature Creature;
    public Animal Animal;

    public PSICreatureStaticPositionInfo PSICreatureStaticPositionInfo;

    /// <summary>
    /// These durations are only starting values; NTJumpStart calls ReInit on all three with the
    /// message's seconds times 1000, so a WaitTimeJump of 60 becomes 60000.
    /// </summary>
    public NTTimerCoolDown NTTimerJump = new NTTimerCoolDown(5000);
    public NTTimerCoolDown NTTimerActiveJump = new NTTimerCoolDown(1200);
    public NTTimerCoolDown NTTimerTriggerUnderGound = new NTTimerCoolDown(2500);
    /// <summary>
    /// Re-initialised in Init with the dismantle progress time only for items flagged
    /// IsButcherStatic; it is saved and loaded with the rest of the state.
    /// </summary>
    public NTProgressController NTProgressControllerButcher = new NTProgressController();

    /// <summary>
    /// Set by NTJumpStart and cleared when NTTimerJump fires in UpdateServer or when NTJumpFinish
    /// runs; IsInUnderGround also requires it.
    /// </summary>
    private bool isInJump;
    /// <summary>
    /// Set both at jump start and at jump finish, and cleared in UpdateServer only once
    /// NTTimerActiveJump checks true while no jump is running, so it also spans the surfacing
    /// period.
    /// </summary>
    [SerializeField]
    private bool isInActiveJump;
    
    /// <summary>
    /// 0 when the block is dirt or grass and 1 otherwise; it selects both the particle and the hole
    /// materials, and setters ignore indexes outside their lists.
    /// </summary>
    public int MaterialIndex;

    /// <summary>
    /// Current is where the last jump began or ended and Target is where the running or last jump
    /// lands; NTJumpStart shifts Target into Current before reading the new target.
    /// </summary>
    public TerrainBlock TerrainBlockJumpCurrent;
    public TerrainBlock TerrainBlockJumpTarget;
    /// <summary>
    /// The block registered in AICSPManager; it moves to the landing block only in NTJumpFinish, so
    /// during a jump the start block stays occupied.
    /// </summary>
    public TerrainBlock TerrainBlockCSP;

    /// <summary>
    /// Only the despawn jump sends true here; while it is set, UpdateServer tries to remove the
    /// creature from the map each time the trigger timer fires.
    /// </summary>
    public bool IsDespawnOnTrigger;

    /// <summary>
    /// Yaw forwarded in the finish message; the attack variant leaves it at -1 when no target is
    /// given.
    /// </summary>
    public float EndRotationJumpTarget;
    /// <summary>
    /// Overwritten from each start message and forwarded as WaitTime in the finish message.
    /// </summary>
    public float WaitTimeJobAfter = 20f;

    /// <summary>
    /// Fixed in Init from IsSpawnDespawn; when false, UpdateServer and ResetJump do nothing, while
    /// UpdateClient still runs the hole effects.
    /// </summary>
    public bool IsUpdate;

    [SerializeField]
    public TParticleSystem TParticleSystemUnderGround;

    [SerializeField]
    private UndergroundHoleController undergroundHoleMeshController;

    [SerializeField]
    private ParticleSystemMaterialChanceController particleSystemMaterialChanceController;

    public TProgressLock TProgressLockButcher = new TProgressLock();

    /// <summary>
    /// Requires ItemCreature to be an ItemAnimal, because the as-cast gives null otherwise and the
    /// property read then throws.
    /// </summary>
    public void Init(Animal animal)
    {
        Creature = animal;
        Animal = animal;

        PSICreatureStaticPositionInfo = (Animal.ItemCreature as ItemAnimal).PSICreatureStaticPositionInfo;

        TParticleSystemUnderGround.Init();
        undergroundHoleMeshController.Init();

        IsUpdate = IsStaticSpawnDespawn();

        if (animal.ItemCreature.PSICreatureAsItemInfo.IsButcherStatic)
        {
            NTProgressControllerButcher.ReInit(animal.ItemCreature.PSIDismantle.ProgressTime);
        }
    }
    /// <summary>
    /// Runs on first placement only for spawn-despawn creatures, so all three blocks start at the
    /// spawn block and the creature is registered there.
    /// </summary>
    public void InitAfter(TerrainBlock terrainBlockCurrent, bool isNewGame)
    {
        if (!IsStaticSpawnDespawn())
        {
            return;
        }

        TerrainBlockJumpCurrent = terrainBlockCurrent;
        TerrainBlockJumpTarget = terrainBlockCurrent;
        TerrainBlockCSP = terrainBlockCurrent;

        ReInitIndexByTerrainBlock(TerrainBlockJumpTarget);

        EndRotationJumpTarget = Animal.AnimalMoveController.GetCurrentRoatationY();
        if (IsRemoveTerrainGrass())
        {
            TerrainGrassManager.TryRemoveTerrainGrassBuildComponent(TerrainBlockCSP);
        }
        // Set even when grass removal is disabled, so TriggerRemoveTerrainGrass, which needs the
        // flag false, does not fire again for this block.
        undergroundHoleMeshController.IsTerrainGrassRemoved = true;

        // On a loaded or later placement the creature is shown already surfaced: particles replay
        // and the emerge animation jumps to offset 0.
        if (IsStaticSpawnDespawn() && !isNewGame)
        {
            TParticleSystemUnderGround.StopStart();
            Animal.AnimalAnimationContoller.SetInstantFromUnderGroundWithOffset(Animal.AnimalAnimationContoller.GetFromUnderGroundIndex(), 0);
        }

        AddCSPBlock();
    }
    /// <summary>
    /// Reads Animal, so Init must already have run; it restores every field that Save writes,
    /// looking blocks up again by their saved identity IDs.
    /// </summary>
    public void Load(SaveCreatureStaticPositionController save)
    {
        PSICreatureStaticPositionInfo = (Animal.ItemCreature as ItemAnimal).PSICreatureStaticPositionInfo;

        isInJump = save.IsInJump;
        isInActiveJump = save.IsInActiveJump;

        MaterialIndex = save.MaterialIndex;

        TerrainBlockJumpCurrent = NTIdentityManager.GetObjectAs<TerrainBlock>(save.TerrainBlockJumpCurrent);
        TerrainBlockJumpTarget = NTIdentityManager.GetObjectAs<TerrainBlock>(save.TerrainBlockJumpTarget);
        TerrainBlockCSP = NTIdentityManager.GetObjectAs<TerrainBlock>(save.TerrainBlockCSP);

        EndRotationJumpTarget = save.EndRotationJumpTarget;
        IsDespawnOnTrigger = save.IsDespawnOnTrigger;
        WaitTimeJobAfter = save.WaitTimeJobAfter;

        NTTimerJump.Load(save.NTTimerJump);
        NTTimerActiveJump.Load(save.NTTimerActiveJump);
        NTTimerTriggerUnderGound.Load(save.NTTimerTriggerUnderGound);

        undergroundHoleMeshController.Load(save.UndergroundHoleController);

        TParticleSystemUnderGround.Load(save.TParticleSystemUnderGound);
        NTProgressControllerButcher.Load(save.NTProgressControllerButcher);

        // When surfaced with grass marked removed, the removal is applied to the terrain again and
        // the chunks are rebuilt so the terrain matches the restored flag.
        if (!isInJump && undergroundHoleMeshController.IsTerrainGrassRemoved)
        {
            if (IsRemoveTerrainGrass())
            {
                TerrainGrassManager.TryRemoveTerrainGrassBuildComponent(TerrainBlockCSP);
                TerrainMeshChunkRecreator.ExecuteTerrainChunkRecreation();
            }
            undergroundHoleMeshController.IsTerrainGrassRemoved = true;
        }

        // Uses the saved MaterialIndex rather than ReInitIndexByTerrainBlock, so the restored
        // materials follow the save even if the block type has changed since.
        AddCSPBlock();
        SetUnderGroundMaterialIndex(MaterialIndex);
    }
    /// <summary>
    /// Counterpart of Load; IsUpdate and the static-position info are not saved, because Init
    /// rebuilds them from the animal's item.
    /// </summary>
    public SaveCreatureStaticPositionController Save()
    {
        SaveCreatureStaticPositionController save = new SaveCreatureStaticPositionController()
        {
            IsInJump = isInJump,
            IsInActiveJump = isInActiveJump,

            MaterialIndex = MaterialIndex,

            TerrainBlockJumpCurrent = NTIdentityManager.GetTerrainBlockNTID(TerrainBlockJumpCurrent),
            TerrainBlockJumpTarget = NTIdentityManager.GetTerrainBlockNTID(TerrainBlockJumpTarget),
            TerrainBlockCSP = NTIdentityManager.GetTerrainBlockNTID(TerrainBlockCSP),

            EndRotationJumpTarget = EndRotationJumpTarget,
            IsDespawnOnTrigger = IsDespawnOnTrigger,
            WaitTimeJobAfter = WaitTimeJobAfter,

            NTTimerJump = NTTimerJump.Save(),
            NTTimerActiveJump = NTTimerActiveJump.Save(),
            NTTimerTriggerUnderGound = NTTimerTriggerUnderGound.Save(),

            UndergroundHoleController = undergroundHoleMeshController.Save(),

            TParticleSystemUnderGound = TParticleSystemUnderGround.Save(false),

            NTProgressControllerButcher = NTProgressControllerButcher.Save(),
        };

        return save;
    }

    /// <summary>
    /// A null block leaves MaterialIndex and the materials unchanged.
    /// </summary>
    private void ReInitIndexByTerrainBlock(TerrainBlock t)
    {
        if (t == null)
        {
            return;
        }

        // Example: a grass block gives 0 and any block type that is neither dirt nor grass gives
        // 1.
        MaterialIndex = TerrainBlockManager.IsTerrainBlockInfoDirtOrGrass(t.TerrainBlockTypeInfo.ID) ? 0 : 1;

        SetUnderGroundMaterialIndex(MaterialIndex);
    }
    /// <summary>
    /// Pushes the same index to every particle renderer entry and to the hole mesh so their looks
    /// match.
    /// </summary>
    private void SetUnderGroundMaterialIndex(int index)
    {
        particleSystemMaterialChanceController.ReInitOnIndex(index);
        undergroundHoleMeshController.ReInitOnIndex(index);
    }

    public bool IsStatic()
    {
        return PSICreatureStaticPositionInfo.IsStatic;
    }
    public bool IsStaticSpawnDespawn()
    {
        return PSICreatureStaticPositionInfo.IsSpawnDespawn;
    }
    public bool IsRemoveTerrainGrass()
    {
        return PSICreatureStaticPositionInfo.IsRemoveTerrainGrass;
    }
    public bool IsCanBreakThroughConstruction()
    {
        return PSICreatureStaticPositionInfo.IsCanBreakThroughConstructions;
    }
    /// <summary>
    /// Static creatures can always jump, whatever IsCanMakeJump holds.
    /// </summary>
    public bool IsCanJump()
    {
        return IsStatic() || PSICreatureStaticPositionInfo.IsCanMakeJump;
    }
    public float GetJumpProbabilityNormal()
    {
        return PSICreatureStaticPositionInfo.JumpProbabilityNormal;
    }
    public float GetJumpProbabilityCombat()
    {
        return PSICreatureStaticPositionInfo.JumpProbabilityCombat;
    }
    public int GetRangeNavSearch()
    {
        return PSICreatureStaticPositionInfo.RangeNavSearch;
    }
    public int GetRangeDefaultSearch()
    {
        return PSICreatureStaticPositionInfo.RangeDefaultSearch;
    }

    /// <summary>
    /// Only the underground particle system follows the speed change; the hole timers are left as
    /// they are.
    /// </summary>
    public void SetAllSpeeds(float speed)
    {
        TParticleSystemUnderGround.SetSimulationSpeed(speed);
    }

    /// <summary>
    /// The despawn check runs first and returns early once the creature has left the map, so no
    /// effects or timers are touched afterwards.
    /// </summary>
    public void UpdateServer()
    {
        if (!IsUpdate)
        {
            return;
        }

        if (UpdateDespawnOnTriggerServer())
        {
            return;
        }

        UpdateHoleEffects();

        // Only one of the two jump timers ticks at a time: the active-jump timer while surfaced
        // and the jump timer while underground.
        if (!isInJump)
        {
            if (isInActiveJump)
            {
                NTTimerActiveJump.Update();

                if (NTTimerActiveJump.Check())
                {
                    NTTimerActiveJump.SetMin();
                    isInActiveJump = false;
                }
            }
        }
        else
        {
            NTTimerJump.Update();

            if (NTTimerJump.CheckWithReset())
            {
                // isInJump is cleared before the finish message goes out; NTJumpFinish clears it
                // again when the message is applied.
                isInJump = false;
                FinishJumpJobServer();
            }
        }
    }
    /// <summary>
    /// Returns true only when the trigger timer fires and AICF_OnLeaveMapServer reports success;
    /// any other outcome lets the tick continue normally.
    /// </summary>
    private bool UpdateDespawnOnTriggerServer()
    {
        if (!IsDespawnOnTrigger)
        {
            return false;
        }

        NTTimerTriggerUnderGound.Update();

        if (NTTimerTriggerUnderGound.CheckWithReset())
        {
            if (AICF.AICF_OnLeaveMapServer(Animal))
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Clients run only the hole effects; their jump state changes arrive through NTJumpStart and
    /// NTJumpFinish.
    /// </summary>
    public void UpdateClient()
    {
        UpdateHoleEffects();
    }
    /// <summary>
    /// While underground only the grass-add timer runs, so grass returns at TerrainBlockCSP, still
    /// the start block; after NTJumpFinish moves CSP, only the remove timer runs and clears grass
    /// at the landing block.
    /// </summary>
    private void UpdateHoleEffects()
    {
        undergroundHoleMeshController.Update();

        if (undergroundHoleMeshController.TriggerRemoveTerrainGrass())
        {
            if (IsRemoveTerrainGrass())
            {
                TerrainGrassManager.TryRemoveTerrainGrassBuildComponent(TerrainBlockCSP);
                TerrainMeshChunkRecreator.ExecuteTerrainChunkRecreation();
            }
            // The flag flips even when grass removal is disabled, so the trigger does not fire
            // again on every following tick.
            undergroundHoleMeshController.IsTerrainGrassRemoved = true;
        }
        if (undergroundHoleMeshController.TriggerAddTerrainGrass())
        {
            if (IsRemoveTerrainGrass())
            {
                TerrainGrassManager.TryAddTerrainGrassBuildComponent(TerrainBlockCSP);
                TerrainMeshChunkRecreator.ExecuteTerrainChunkRecreation();
            }

            undergroundHoleMeshController.IsTerrainGrassRemoved = false;
        }
    }

    /// <summary>
    /// Server and client both keep the hole mesh's world rotation fixed after animation has moved
    /// the creature.
    /// </summary>
    public void LateUpdateServer()
    {
        LateUpdateEffects();
    }
    public void LateUpdateClient()
    {
        LateUpdateEffects();
    }
    private void LateUpdateEffects()
    {
        undergroundHoleMeshController.LateUpdate();
    }

    /// <summary>
    /// Grass is restored here without checking IsRemoveTerrainGrass, then the controller leaves the
    /// occupancy registry.
    /// </summary>
    public void DestroyCreature()
    {
        TerrainGrassManager.TryAddTerrainGrassBuildComponent(TerrainBlockCSP);
        TerrainMeshChunkRecreator.ExecuteTerrainChunkRecreation();

        RemoveCSPBlock();
    }

    public bool IsInActiveJump()
    {
        return isInActiveJump;
    }
    public bool IsInJump()
    {
        return isInJump;
    }
    /// <summary>
    /// True only during a jump once the trigger timer checks true; both start messages set that
    /// timer from a WaitTimeTrigger of 3 seconds.
    /// </summary>
    public bool IsInUnderGround()
    {
        return isInJump && NTTimerTriggerUnderGound.Check();
    }

    /// <summary>
    /// Destroys any build component at the landing block, but only for creatures allowed to break
    /// through constructions.
    /// </summary>
    private void TryDestroyBuildComponentOnJumpFinish()
    {
        if (!IsCanBreakThroughConstruction())
        {
            return;
        }

        BuildComponent bc = MainManager.TerrainBlockInfoDataBase.GetEntryAsType<BuildComponent>(TerrainBlockJumpTarget);
        if (bc != null)
        {
            BuildStructureManager.DestroyBuildComponentServer(bc);
        }
    }
    /// <summary>
    /// Only static creatures respawn an item container at the landing block, and the job of any
    /// creature locked onto that container is finished.
    /// </summary>
    private void TryRespawnItemContainerAtPositionServer(TerrainBlock terrainBlock)
    {
        if (!IsStatic())
        {
            return;
        }

        ItemContainer itemContainer = MainManager.ItemContainerManager.GetItemContainerAtTerrainBlock(terrainBlock);
        if (itemContainer != null)
        {
            ItemCreator.RespawnItemContainerServer(itemContainer);

            NpcJobManager.TryFinishJobServer(itemContainer.GetLockedObject() as Creature, JobBase.JOB_FINISHREASON_ITEMCONTAINER_RESPAWNED);
        }
    }

    /// <summary>
    /// The old entry is removed before TerrainBlockCSP changes; reversing the order would try to
    /// remove from the new block and leave the old one registered.
    /// </summary>
    private void ResetCSPBlock(TerrainBlock terrainBlock)
    {
        RemoveCSPBlock();
        TerrainBlockCSP = terrainBlock;
        AddCSPBlock();
    }
    /// <summary>
    /// Non-static creatures never register, so they never mark a block as blocked.
    /// </summary>
    public void RemoveCSPBlock()
    {
        if (!IsStatic())
        {
            return;
        }

        AICSPManager.RemoveCSPBlock(TerrainBlockCSP, this);
    }
    public void AddCSPBlock()
    {
        if (!IsStatic())
        {
            return;
        }
        AICSPManager.AddCSPBlock(TerrainBlockCSP, this);
    }

    /// <summary>
    /// Returns the creature to a surfaced, idle state: no jump, active period restarted, despawn
    /// cancelled, grass cleared and the hole shown at full scale.
    /// </summary>
    public void ResetJump()
    {
        if (!IsUpdate)
        {
            return;
        }

        isInJump = false;
        NTTimerJump.SetMin();

        isInActiveJump = true;
        NTTimerActiveJump.SetMin();

        IsDespawnOnTrigger = false;
        NTTimerTriggerUnderGound.SetMin();

        if (IsRemoveTerrainGrass())
        {
            TerrainGrassManager.TryRemoveTerrainGrassBuildComponent(TerrainBlockCSP);
            TerrainMeshChunkRecreator.ExecuteTerrainChunkRecreation();
        }

        undergroundHoleMeshController.ResetController();

        // Only creatures that can jump get the emerge animation, set at offset 1 rather than the 0
        // used after a normal landing.
        if (!IsCanJump())
        {
            return;
        }
        Animal.AnimalAnimationContoller.SetInstantFromUnderGroundWithOffset(Animal.AnimalAnimationContoller.GetFromUnderGroundIndex(), 1);
    }

    /// <summary>
    /// AIAT may replace the landing block, and the message takes the result; the construction and
    /// container side effects then run before the finish is applied locally and sent.
    /// </summary>
    private void FinishJumpJobServer()
    {
        TerrainBlockJumpTarget = AIAT.AIC_SMP_CheckTerrainBlockStillValidOnFinishJump(Animal, TerrainBlockJumpTarget);

        NTS_JobGoToTerrainBlockJumpFinish m = new NTS_JobGoToTerrainBlockJumpFinish()
        {
            NTIdentityIDCreature = Animal.NTIdentity.ID,

            CommandType = (byte)(Animal.CreatureCombatController.IsInCombatState ? CreatureJobGoToTerrainBlock.COMMAND_TYPE.COMBAT : CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL),

            TerrainBlockJumpTarget = NTIdentityManager.GetTerrainBlockNTID(TerrainBlockJumpTarget),

            TimeStamp = NTTimeManager.NTTimeGame,
            WaitTime = WaitTimeJobAfter,

            EndRotation = EndRotationJumpTarget,
        };

        TryDestroyBuildComponentOnJumpFinish();
        TryRespawnItemContainerAtPositionServer(TerrainBlockJumpTarget);

        CreatureJobGoToTerrainBlock.NTJumpFinish(m);
        MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlockJumpFinishServer(m);
    }
    public void NTJumpFinish()
    {
        Animal.AnimalAnimationContoller.SetInstantFromUnderGroundWithOffset(Animal.AnimalAnimationContoller.GetFromUnderGroundIndex(), 0);

        isInJump = false;
        NTTimerJump.SetMin();

        NTTimerActiveJump.SetMin();
        isInActiveJump = true;

        TerrainBlockJumpCurrent = TerrainBlockJumpTarget;
        ReInitIndexByTerrainBlock(TerrainBlockJumpTarget);

        TParticleSystemUnderGround.StopStart();
        AudioManager.PlayTSfxInfo((Animal.ItemCreature as ItemAnimal).PSICreatureStaticPositionInfo.AudioKeyFromUnderGround, transform.position);

        undergroundHoleMeshController.SetToUnderGround(false);
        ResetCSPBlock(TerrainBlockJumpTarget);
    }

    /// <summary>
    /// The stored yaw faces from the landing block toward the target's block, or stays -1 without a
    /// target; the start message itself carries the current yaw.
    /// </summary>
    public void NTJumpToPositionAttackServer(TerrainBlock terrainBlock, StatusController statusControllerTarget, float waitTimeJob)
    {
        float effRot = -1;

        if (statusControllerTarget != null)
        {
            effRot = TF.GetRotationBetweenTerrainBlocks(terrainBlock, statusControllerTarget.GetTerrainBlockOfStatusController());
        }

        EndRotationJumpTarget = effRot;

        NTJumpToPositionServer(terrainBlock, waitTimeJob, PSICreatureStaticPositionInfo.TimeJump, PSICreatureStaticPositionInfo.TimeActiveJump, Creature.GetCommandType(Animal), Animal.AnimalMoveController.GetCurrentRoatationY());
    }
    /// <summary>
    /// -1 means no rotation was given: the yaw is then taken from the direction from the current
    /// block to the target, or from the present yaw when both are the same block.
    /// </summary>
    public void NTJumpToPositionServer(TerrainBlock terrainBlock, float waitTimeJob, float endRotation = -1)
    {
        float effRot;

        if (endRotation == -1)
        {
            if (TerrainBlockJumpCurrent != terrainBlock)
            {
                effRot = MathFunctions.MapEndRotationOfY(TF.GetRotationBetweenTerrainBlocks(TerrainBlockJumpCurrent, terrainBlock));
            }
            else
            {
                effRot = MathFunctions.MapEndRotationOfY(Animal.AnimalMoveController.GetCurrentRoatationY());
            }
        }
        else
        {
            effRot = endRotation;
        }

        EndRotationJumpTarget = effRot;

        NTJumpToPositionServer(terrainBlock, waitTimeJob, PSICreatureStaticPositionInfo.TimeJump, PSICreatureStaticPositionInfo.TimeActiveJump, Creature.GetCommandType(Animal), Animal.AnimalMoveController.GetCurrentRoatationY());
    }
    /// <summary>
    /// Every normal jump uses a fixed job wait of 120 and a trigger time of 3 seconds, with despawn
    /// turned off.
    /// </summary>
    private void NTJumpToPositionServer(TerrainBlock terrainBlock, float waitTimeJobAfter, float waitTimeJump, float waitTimeJumpActive, CreatureJobGoToTerrainBlock.COMMAND_TYPE commandType, float endRotation)
    {
        NTS_JobGoToTerrainBlockJumpStart m = new NTS_JobGoToTerrainBlockJumpStart()
        {
            NTIdentityIDCreature = Animal.NTIdentity.ID,

            CommandType = (byte)commandType,

            TerrainBlockJobCurrent = NTIdentityManager.GetTerrainBlockNTID(Creature.TryGetMoveControllerOfCreature(Creature).GetCurrentTerrainBlock()),
            TerrainBlockJumpTarget = NTIdentityManager.GetTerrainBlockNTID(terrainBlock),

            TimeStamp = NTTimeManager.NTTimeGame,

            WaitTimeJobAfter = waitTimeJobAfter,
            WaitTimeJob = 120f,
            WaitTimeJump = waitTimeJump,
            WaitTimeJumpActive = waitTimeJumpActive,
            WaitTimeTrigger = 3f,

            IsDespawnOnTrigger = false,

            EndRotation = endRotation,
        };

        CreatureJobGoToTerrainBlock.NTJumpStart(m);
        MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlockJumpStartServer(m);
    }

    /// <summary>
    /// The 60-second jump timer outlasts the 3-second trigger, so UpdateServer attempts the
    /// leave-map call while the creature is still underground; combat state selects the COMBAT
    /// command type.
    /// </summary>
    public void NTJumpToPositionDespawnServer(TerrainBlock terrainBlock)
    {
        NTS_JobGoToTerrainBlockJumpStart m = new NTS_JobGoToTerrainBlockJumpStart()
        {
            NTIdentityIDCreature = Animal.NTIdentity.ID,
            CommandType = (byte)(Animal.CreatureCombatController.IsInCombatState ? CreatureJobGoToTerrainBlock.COMMAND_TYPE.COMBAT : CreatureJobGoToTerrainBlock.COMMAND_TYPE.NORMAL),

            TerrainBlockJobCurrent = NTIdentityManager.GetTerrainBlockNTID(Creature.TryGetMoveControllerOfCreature(Creature).GetCurrentTerrainBlock()),
            TerrainBlockJumpTarget = NTIdentityManager.GetTerrainBlockNTID(terrainBlock),

            TimeStamp = NTTimeManager.NTTimeGame,
            WaitTimeJobAfter = 60f,
            WaitTimeJob = 120f,
            WaitTimeJump = 60f,
            WaitTimeJumpActive = PSICreatureStaticPositionInfo.TimeActiveJump,
            WaitTimeTrigger = 3f,

            IsDespawnOnTrigger = true,

            EndRotation = Creature.TryGetMoveControllerOfCreature(Creature).GetCurrentRoatationY(),
        };

        CreatureJobGoToTerrainBlock.NTJumpStart(m);
        MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlockJumpStartServer(m);
    }
    /// <summary>
    /// The message's seconds become timer durations times 1000, for example a WaitTimeJumpActive of
    /// 1.2 becomes 1200, and every timer restarts from its minimum.
    /// </summary>
    public void NTJumpStart(NTS_JobGoToTerrainBlockJumpStart nts)
    {
        Animal.AnimalAnimationContoller.SetInstantToUnderGroundWIthOffset(Animal.AnimalAnimationContoller.GetToUnderGroundIndex(), 0);

        isInJump = true;

        isInActiveJump = true;

        IsDespawnOnTrigger = nts.IsDespawnOnTrigger;
        NTTimerTriggerUnderGound.ReInit((long)(nts.WaitTimeTrigger * 1000));
        NTTimerTriggerUnderGound.SetMin();

        NTTimerJump.ReInit((long)(nts.WaitTimeJump * 1000));
        NTTimerJump.SetMin();

        NTTimerActiveJump.ReInit((long)(nts.WaitTimeJumpActive * 1000));
        NTTimerActiveJump.SetMin();

        WaitTimeJobAfter = nts.WaitTimeJobAfter;

        // Current comes from the previous target, so the message's TerrainBlockJobCurrent is not
        // read here.
        TerrainBlockJumpCurrent = TerrainBlockJumpTarget;
        TerrainBlockJumpTarget = NTIdentityManager.GetObjectAs<TerrainBlock>(nts.TerrainBlockJumpTarget);

        TParticleSystemUnderGround.StopStart();
        AudioManager.PlayTSfxInfo((Animal.ItemCreature as ItemAnimal).PSICreatureStaticPositionInfo.AudioKeyToUnderGround, transform.position);

        undergroundHoleMeshController.SetToUnderGround(true);
    }

    /// <summary>
    /// Searches the blocks around the animal's own block; on success endRotation becomes the yaw
    /// facing outDir, and on failure it is left unchanged and null is returned.
    /// </summary>
    public TerrainBlock GetValidTerrainBlockForNpcJobActionCut(MoveController moveController, ref float endRotation)
    {
        Vector3 outDir = Vector3.zero;

        TerrainBlock tb = TF.SearchTerrainBlocksAroundTerrainBlockForMoveControllerOnNav(moveController, Animal.AnimalMoveController.GetCurrentTerrainBlock(), ref outDir);
        if (tb != null)
        {
            endRotation = Quaternion.LookRotation(outDir, Vector3.up).eulerAngles.y;
            return tb;
        }

        return null;
    }

    [System.Serializable]
    public partial class UndergroundHoleController
    {
        /// <summary>
        /// The mesh is scaled only on Y, between 0 and the scale captured in Init, to grow or
        /// shrink the hole.
        /// </summary>
        [SerializeField]
        private MeshFilter MeshFilter;
        [SerializeField]
        private MeshRenderer MeshRenderer;

        [SerializeField]
        private List<Material> Materials = new List<Material>();

        [SerializeField]
        public NTTimerCoolDown NTTimerFromUnderGround = new NTTimerCoolDown(1400);
        [SerializeField]
        public NTTimerCoolDown NTTimerToUnderGround = new NTTimerCoolDown(1400);
        /// <summary>
        /// Offsets are passed to GetValue01WithStartMap when the scale is computed from the
        /// matching hole timer.
        /// </summary>
        [SerializeField]
        private long offSetFromUnderGround = 400;
        [SerializeField]
        private long offSetToUnderGround = 400;
        /// <summary>
        /// Captured from the transform in Init; every scale write multiplies its components, so
        /// Init must run before Update.
        /// </summary>
        private Vector3 meshScale = Vector3.one;

        /// <summary>
        /// Only one of these ticks per state: add while underground, remove while surfaced.
        /// </summary>
        [SerializeField]
        public NTTimerCoolDown NTTimerTerrainGrassRemove = new NTTimerCoolDown(600);
        [SerializeField]
        public NTTimerCoolDown NTTimerTerrainGrassAdd = new NTTimerCoolDown(600);

        /// <summary>
        /// Marks whether grass at the hole is treated as removed; the two triggers read it so that
        /// each fires only once per state change.
        /// </summary>
        public bool IsTerrainGrassRemoved;
        public bool IsUnderGround;

        /// <summary>
        /// Both hole timers start at their maximum, so the first Update scales from already
        /// finished timers.
        /// </summary>
        public void Init()
        {
            NTTimerFromUnderGround.SetMax();
            NTTimerToUnderGround.SetMax();

            if (MeshFilter != null)
            {
                meshScale = MeshFilter.transform.localScale;
            }
        }
        /// <summary>
        /// Restores the surfaced, full-size, visible hole with grass marked removed, and restarts
        /// both grass timers.
        /// </summary>
        public void ResetController()
        {
            NTTimerFromUnderGround.SetMax();
            NTTimerToUnderGround.SetMax();

            NTTimerTerrainGrassRemove.SetMin();
            NTTimerTerrainGrassAdd.SetMin();

            IsTerrainGrassRemoved = true;
            IsUnderGround = false;

            if (MeshFilter != null)
            {
                MeshFilter.transform.localScale = new Vector3(meshScale.x, 1f * meshScale.y, meshScale.z);
            }
            if (MeshRenderer != null)
            {
                MeshRenderer.enabled = true;
            }
        }

        /// <summary>
        /// The mesh scale is not written here; the next Update computes it from the restored timers
        /// and state.
        /// </summary>
        public void Load(SaveUndergroundHoleController save)
        {
            NTTimerFromUnderGround.Load(save.NTTimerFromUnderGround);
            NTTimerToUnderGround.Load(save.NTTimerToUnderGround);
            NTTimerTerrainGrassAdd.Load(save.NTTimerTerrainGrassAdd);
            NTTimerTerrainGrassRemove.Load(save.NTTimerTerrainGrassRemove);
            IsTerrainGrassRemoved = save.IsTerrainGrassRemoved;
            IsUnderGround = save.IsUnderGround;
        }
        public SaveUndergroundHoleController Save()
        {
            SaveUndergroundHoleController save = new SaveUndergroundHoleController()
            {
                NTTimerFromUnderGround = NTTimerFromUnderGround.Save(),
                NTTimerToUnderGround = NTTimerToUnderGround.Save(),
                NTTimerTerrainGrassAdd = NTTimerTerrainGrassAdd.Save(),
                NTTimerTerrainGrassRemove = NTTimerTerrainGrassRemove.Save(),
                IsTerrainGrassRemoved = IsTerrainGrassRemoved,
                IsUnderGround = IsUnderGround
            };

            return save;
        }

        /// <summary>
        /// Underground the Y scale is one minus the timer value, so 0.25 gives 0.75 of the original
        /// height; surfaced it is the value itself, so the hole grows back.
        /// </summary>
        public void Update()
        {
            if (IsUnderGround)
            {
                NTTimerTerrainGrassAdd.Update();

                NTTimerToUnderGround.Update();

                if (MeshFilter != null)
                {
                    MeshFilter.transform.localScale = new Vector3(meshScale.x, (1f - NTTimerToUnderGround.GetValue01WithStartMap(offSetToUnderGround)) * meshScale.y, meshScale.z);
                }
            }
            else
            {
                NTTimerTerrainGrassRemove.Update();
                
                NTTimerFromUnderGround.Update();

                if (MeshFilter != null)
                {
                    MeshFilter.transform.localScale = new Vector3(meshScale.x, NTTimerFromUnderGround.GetValue01WithStartMap(offSetFromUnderGround) * meshScale.y, meshScale.z);
                }
            }

            // The renderer is hidden only when the Y scale is exactly zero.
            if (MeshRenderer != null)
            {
                MeshRenderer.enabled = MeshFilter.transform.localScale.y != 0;
            }
        }
        /// <summary>
        /// Setting the world rotation to identity each frame keeps the hole from turning with the
        /// creature.
        /// </summary>
        public void LateUpdate()
        {
            if (MeshFilter != null)
            {
                MeshFilter.transform.rotation = Quaternion.LookRotation(Vector3.forward, Vector3.up);
            }
        }

        /// <summary>
        /// All four timers restart together, so the scale animation and the grass timer count from
        /// the same state change.
        /// </summary>
        public void SetToUnderGround(bool isUnderGround)
        {
            NTTimerFromUnderGround.SetMin();
            NTTimerToUnderGround.SetMin();

            NTTimerTerrainGrassRemove.SetMin();
            NTTimerTerrainGrassAdd.SetMin();

            IsUnderGround = isUnderGround;
        }

        /// <summary>
        /// Requires grass not yet removed, so this trigger and TriggerAddTerrainGrass cannot both
        /// be true at once.
        /// </summary>
        public bool TriggerRemoveTerrainGrass()
        {
            return !IsTerrainGrassRemoved && NTTimerTerrainGrassRemove.Check();
        }
        public bool TriggerAddTerrainGrass()
        {
            return IsTerrainGrassRemoved && NTTimerTerrainGrassAdd.Check();
        }

        /// <summary>
        /// Skips silently without a renderer or when the index falls outside Materials.
        /// </summary>
        public void ReInitOnIndex(int index)
        {
            if (MeshRenderer == null)
            {
                return;
            }
            if (index < 0 || index >= Materials.Count)
            {
                return;
            }

            MeshRenderer.sharedMaterial = Materials[index];
        }
    }

    [System.Serializable]
    public class ParticleSystemMaterialChanceController
    {
        /// <summary>
        /// Each entry pairs one particle renderer with its own material list indexed by
        /// MaterialIndex.
        /// </summary>
        [SerializeField]
        private List<MaterialChanceInfo> MaterialChanceInfos = new List<MaterialChanceInfo>();

        [System.Serializable]
        private class MaterialChanceInfo
        {
            public ParticleSystemRenderer ParticleSystemRenderer;
            public List<Material> Materials = new List<Material>();

            /// <summary>
            /// Leaves the renderer unchanged when it is missing or the index is out of range.
            /// </summary>
            public void SetOnIndex(int index)
            {
                if (ParticleSystemRenderer == null || index < 0 || index >= Materials.Count)
                {
                    return;
                }

                ParticleSystemRenderer.sharedMaterial = Materials[index];
            }
        }

        public void ReInitOnIndex(int index)
        {
            foreach (MaterialChanceInfo msp in MaterialChanceInfos)
            {
                msp.SetOnIndex(index);
            }
        }
    }
}

/// <summary>
/// A static registry of which terrain blocks are held by registered controllers; its Init does
/// nothing and DestroyAll empties it.
/// </summary>
public static class AICSPManager
{
    public class CSPBlock
    {
        public List<CreatureStaticPositionController> CSPCs = new List<CreatureStaticPositionController>();
    }
    /// <summary>
    /// An entry exists only while its list is non-empty; lists allow duplicates, so a controller
    /// added twice needs two removals.
    /// </summary>
    public static Dictionary<TerrainBlock, CSPBlock> CSPBlocks = new Dictionary<TerrainBlock, CSPBlock>();

    public static void Init()
    {

    }
    public static void DestroyAll()
    {
        CSPBlocks.Clear();
    }

    /// <summary>
    /// Null blocks or controllers are ignored, and the entry is created on first use.
    /// </summary>
    public static void AddCSPBlock(TerrainBlock terrainBlock, CreatureStaticPositionController cspc)
    {
        if (terrainBlock == null || cspc == null)
        {
            return;
        }

        if (!CSPBlocks.ContainsKey(terrainBlock))
        {
            CSPBlocks.Add(terrainBlock, new CSPBlock());
        }

        CSPBlocks[terrainBlock].CSPCs.Add(cspc);
    }
    /// <summary>
    /// List.Remove drops one occurrence, and the entry disappears when its last controller goes,
    /// which is what IsCSPBlocked relies on.
    /// </summary>
    public static void RemoveCSPBlock(TerrainBlock terrainBlock, CreatureStaticPositionController cspc)
    {
        if (terrainBlock == null || cspc == null)
        {
            return;
        }

        if (!CSPBlocks.ContainsKey(terrainBlock))
        {
            return;
        }

        CSPBlocks[terrainBlock].CSPCs.Remove(cspc);
        if (CSPBlocks[terrainBlock].CSPCs.Count == 0)
        {
            CSPBlocks.Remove(terrainBlock);
        }
    }

    /// <summary>
    /// A block counts as blocked while any controller is registered on it; a null block must not be
    /// passed, because Dictionary.ContainsKey throws on a null key.
    /// </summary>
    public static bool IsCSPBlocked(TerrainBlock terrainBlock)
    {
        return CSPBlocks.ContainsKey(terrainBlock);
    }
}
