/*
 * Resolves combat for creatures, build components, terrain plants and terrain as one static hub
 * that both the server and the clients call. Npc combat-state toggles travel as a client request,
 * then server validation, then a broadcast that every side applies through one shared step. Damage
 * is computed only on the server and reaches clients as absolute health values, injury messages or
 * destroy messages. Explosions gather colliders in a sphere, turn each status controller into a
 * per-target damage record, and hand creatures to the status system and build components to the
 * build-structure destroyer. Melee and projectile hits roll force against defence, and raycasts
 * settle line of sight and target search. Many methods reuse static buffers and lists, so calls
 * must not interleave, and collider ignoring must be started and stopped in pairs around a single
 * raycast.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class CombatManager
{
    /// <summary>
    /// Largest straight-line distance, in terrain block index units, between attacker block and
    /// target block for TryForceMeleeCombatCreature to start melee. A diagonal neighbour (about
    /// 1.41) or a 3D corner neighbour (about 1.73) qualifies; a block two steps away (2.0) does
    /// not.
    /// </summary>
    public const float MELEE_ATTACK_RANGE = 1.9f;

    //Semi-public given vars
    public static Vector3 LastRocketHitPoint;
    public static Vector3 LastRocketHitDirection;

    //Private given vars
    private static Collider[] collidersExplosionHit = new Collider[256];
    /// <summary>
    /// Status controllers already handled in the current explosion. A creature or component with
    /// several colliders inside the sphere is therefore damaged only once.
    /// </summary>
    private static List<StatusController> statusControllersExplosionHit = new List<StatusController>();

    /// <summary>
    /// Per-target damage records collected during one explosion, kept separately for creatures and
    /// for build components. Both lists are cleared at the start of each explosion.
    /// </summary>
    private static List<CombatExplosionEffectInfo> combatExplosionEffectInfosCreatures = new List<CombatExplosionEffectInfo>();
    private static List<CombatExplosionEffectInfo> combatExplosionEffectInfosBuildComponents = new List<CombatExplosionEffectInfo>();

    /// <summary>
    /// Build components whose health reaches zero and trees hit directly. Both lists are handed
    /// together to the build-structure destroyer.
    /// </summary>
    private static List<BuildComponent> buildComponentsDestroyed = new List<BuildComponent>();
    private static List<TerrainTree> terrainTreesDestroyed = new List<TerrainTree>();
    /// <summary>
    /// Surviving build components paired with their new absolute health. The server fills this list
    /// from an explosion, and clients fill it from a destroy message. It stays filled only while
    /// the destroy call runs.
    /// </summary>
    private static List<BuildComponentDamageInfo> buildComponentDamageInfos = new List<BuildComponentDamageInfo>();
    /// <summary>
    /// Position and effect id of the explosion being processed. GetExplosionPosition and
    /// GetExplosionID return them while that explosion's status and build damage is handled.
    /// </summary>
    private static Vector3 explosionPosition;
    private static int explosionID;

    /// <summary>
    /// Holds the damage dealer only while a build-structure destroy call runs and is reset to null
    /// right after it. Code reached from that call can read who caused the destruction.
    /// </summary>
    public static object BUILDSTRUCTURE_DAMAGEDEALER = null;

    //NonAlloc
    private static RaycastHit[] rayCastHitsNonAllocA = new RaycastHit[256];
    private static List<RaycastHit> rayCastHitsNonAlloc = new List<RaycastHit>(256);
    /// <summary>
    /// Single-entry list reused by the overloads that take one forbidden owner id.
    /// </summary>
    private static List<int> ownerIdsforbiddenSL = new List<int>();
    /// <summary>
    /// Original enabled flags of the colliders switched off by StartColliderIgnore. The list stays
    /// index-aligned with the ignored list until StopColliderIgnore restores the flags.
    /// </summary>
    private static List<bool> collidersIgnoreOldEnabledStates = new List<bool>();
    /// <summary>
    /// Result list of GetSouroundingReachableTerrainBlocks. The list itself is returned, so its
    /// contents change on the next call.
    /// </summary>
    private static List<TerrainBlock> terrainBlockSourounding = new List<TerrainBlock>();
    /// <summary>
    /// Targets gathered for one area melee attack. The list is cleared at the start of every area
    /// attack.
    /// </summary>
    private static List<StatusController> statusControllersAOE = new List<StatusController>();

    /// <summary>
    /// Accepts any object and does nothing unless it is a creature. Every npc whose combat target
    /// is this creature's status controller has its job finished with the no-longer-to-kill reason.
    /// </summary>
    public static void CheckCombatStopWhenImmobilizeChange(object referencedObject)
    {
        Creature creature = referencedObject as Creature;
        if (creature == null)
        {
            return;
        }
        CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
        foreach (Npc npc in NpcManager.Npcs)
        {
            if (npc.CreatureCombatController.StatusControllerTarget == statusController)
            {
                NpcJobManager.FinishJobServer(npc, JobBase.JOB_FINISHREASON_NO_LONGER_TO_KILL);
            }
        }
    }

    //CombatState
    public static void SetNpcCombatWatchStateClient(Npc npc)
    {
        // The waiting-for-server flag makes repeated requests no-ops while one is pending.
        // NTSetNpcCombatState clears the flag when the server's answer arrives, whether that
        // answer is valid or not.
        if (npc.CreatureCombatController.IsWFSV())
        {
            return;
        }
        npc.CreatureCombatController.SetIsWFSV(true);
        // Requests the opposite of the current state, so each call toggles. An npc in combat asks
        // to leave it, and an npc out of combat asks to enter it.
        bool state = !npc.CreatureCombatController.IsInCombatState;
        MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcSetCombatStateClient(new NTS_NpcSetCombatState() { NTIdentityIDNpc = npc.NTIdentity.ID, IsInCombatState = state });
    }

    /// <summary>
    /// Server side of the toggle. It validates the request and always echoes it back, so the
    /// requesting client clears its waiting flag. On success it also applies the state locally and
    /// starts a job.
    /// </summary>
    public static void NTSetNpcCombatStateServer(NTS_NpcSetCombatState nts)
    {
        Creature creature = NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityIDNpc);
        if (creature == null)
        {
            return;
        }
        CreatureCombatController combatController = Creature.TryGetCombatControllerOfCreature(creature);

        //InvalidTypes
        if (creature.IsInteractionBlocked())
        {
            // Code 1 means interaction is blocked; code 2 means the npc is already in the
            // requested state. When both apply, code 2 is assigned last and wins.
            nts.InvalidType = 1;
        }
        if (combatController.IsInCombatState == nts.IsInCombatState)
        {
            nts.InvalidType = 2;
        }

        // An invalid request is only sent back; nothing changes on the server.
        if (nts.InvalidType != 0)
        {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcSetCombatStateServer(nts);
        }
        else
        {
            NTSetNpcCombatState(nts);
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcSetCombatStateServer(nts);

            TerrainBlock terrainBlock = Creature.TryGetMoveControllerOfCreature(creature).GetCurrentTerrainBlock();
            // After a valid change, the npc is forced onto a go-to-terrain-block job and the job's
            // init message is broadcast. Entering combat passes a wait time of -1, and leaving
            // combat passes WAITTIME_DONOTHING.
            JobSelectInfo jobSelectInfo = CreatureJobGoToTerrainBlock.CreateJobSelectInfoForced(
                creature,
                nts.IsInCombatState ? -1f : CreatureJobGoToTerrainBlock.WAITTIME_DONOTHING);
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock((NTS_CreatureJobGoToTerrainBlockInit)jobSelectInfo.NTS);
        }
    }

    public static void NTSetNpcCombatStateClient(NTS_NpcSetCombatState nts)
    {
        NTSetNpcCombatState(nts);
    }

    /// <summary>
    /// Apply step shared by server and clients. It always clears the waiting flag first. It always
    /// re-initialises the player controller for the creature at the end, even after an invalid
    /// answer.
    /// </summary>
    private static void NTSetNpcCombatState(NTS_NpcSetCombatState nts)
    {
        Creature creature = NTIdentityManager.GetObjectAs<Creature>(nts.NTIdentityIDNpc);
        CreatureCombatController combatController = Creature.TryGetCombatControllerOfCreature(creature);
        combatController.SetIsWFSV(false);

        // Invalid answers only produce a log entry. Codes other than 1 and 2 are logged as
        // unknown.
        if (nts.InvalidType != 0)
        {
            if (nts.InvalidType == 1)
            {
                Log.Writeln(Log.ERROR, "CombatStateSet Invalid: " + creature.CreatureControlInfo.FirstName + " | Interaction blocked");
            }
            else if (nts.InvalidType == 2)
            {
                Log.Writeln(Log.ERROR, "CombatStateSet Invalid: " + creature.CreatureControlInfo.FirstName + " | Same State");
            }
            else
            {
                Log.Writeln(Log.ERROR, "CombatStateSet Invalid: " + creature.CreatureControlInfo.FirstName + " | Unknown");
            }
        }
        else
        {
            combatController.SetCombatState(nts.IsInCombatState);

            // The audio cue and tool refresh run only on the main owner's side and only for npcs,
            // not for other creatures.
            if (creature.NTIdentity.IsMainOwner() && creature is Npc)
            {
                if (nts.IsInCombatState)
                {
                    AudioKeys.Play("aui_ingame_colonist_to_combatstate");
                }
                else
                {
                    AudioKeys.Play("aui_ingame_colonist_from_combatstate");
                }
                ((Npc)creature).UpdateTools();
            }
        }
        PlayerNpcController.TryReInitExistingCreatureS(creature);
    }

    //Called also from JobGuard -> Set Combat CreatureCombatController Data (Client & Server)
    public static void SetCreatureInCombatState(Creature creature, bool value)
    {
        // A missing combat controller is ignored. SetCombatState runs only when the value actually
        // changes, so repeated calls with the same value do not trigger it again.
        CreatureCombatController combatController = Creature.TryGetCombatControllerOfCreature(creature);
        if (combatController != null)
        {
            if (combatController.IsInCombatState != value)
            {
                combatController.SetCombatState(value);
            }
        }
    }

    //Attacking (Client & Server)
    public static bool CheckAttackBuildComponentValid(BuildComponent b, CreatureCombatController cController, int ownerID)
    {
        //Always allowed if AI hostile
        if (AIPlayerManager.IsOwnerConnectionHostile(b.NTIdentity.OwnerID, ownerID))
        {
            return true;
        }
        // Together with the hostile check above, the checks run in order. A hostile or default
        // owner connection always allows the attack. Otherwise a component of another owner is
        // refused, an own test target is allowed, and any other own component depends on the
        // controller's IsAttackingOwnBCs flag.
        if (AIPlayerManager.IsOwnerConnectionDefault(b.NTIdentity.OwnerID, ownerID))
        {
            return true;
        }

        if (b.NTIdentity.OwnerID != ownerID)
        {
            return false;
        }
        if (b is BuildComponentTestTarget)
        {
            return true;
        }
        return cController.IsAttackingOwnBCs;
    }

    //Other damage (Server)
    public static void TryBurnStatusControllerServer(List<ParticleCollisionEvent> burnCollisionEvents, object damageDealer, float damageFactor)
    {
        // Each particle collision is handled on its own, so a creature hit by several particles is
        // burned once per event. Colliders without a status controller are skipped, and so are
        // controllers that are not creature controllers.
        foreach (ParticleCollisionEvent pce in burnCollisionEvents)
        {
            StatusController sc = StatusController.IsHitStatusControllerComponent(pce.colliderComponent);

            if (sc == null)
            {
                continue;
            }
            if (sc is CreatureStatusController)
            {
                CreatureStatusController scc = (CreatureStatusController)sc;
                StatusManager.BurnStatusControllerServer(scc, damageDealer, damageFactor);
            }
        }
    }

    public static void TrySpawnPOProjectileStayServer(Item itemRocket, Vector3 position, Vector3 direction)
    {
        // The server stamps the spawn with game time, sends it, then spawns it locally. Clients
        // spawn from the same message, so every side uses the same position, rotation and
        // timestamp. The object looks back against the flight direction, with world up as up.
        NTS_CombatPOProjectileStay nts = new NTS_CombatPOProjectileStay()
        {
            TimeStamp = NTTimeManager.NTTimeGame,
            Position = position,
            Rotation = Quaternion.LookRotation(-direction, Vector3.up),
            ItemID = itemRocket.PSIItem.ID,
        };
        MainManager.NetworkMainManager.NetworkCombatManager.SendCombatPOProjectileStayServer(nts);
        TrySpawnPOProjectileStay(nts);
    }

    public static void TrySpawnPOProjectileStayClient(NTS_CombatPOProjectileStay nts)
    {
        TrySpawnPOProjectileStay(nts);
    }

    public static void TrySpawnPOProjectileStay(NTS_CombatPOProjectileStay nts)
    {
        // The item id must belong to an ItemRocket, because its KeyRadiationObject selects the
        // pooled stay object. ReInit receives null as its first argument.
        Item i = ItemDataBase.GetItemByID(nts.ItemID);
        POProjectileStay pos = (POProjectileStay)ProjectileManager.GetPoolObjectStay(((ItemRocket)i).KeyRadiationObject);
        pos.ReInit(null, i, nts.Position, nts.Rotation, nts.TimeStamp);
        pos.ActivateObject();
    }

    //BuildComponentDamageInfos
    public static NTS_BuildComponentDamageWT[] GetBuildComponentDamageInfos()
    {
        // The array is sized to the whole list. Entries whose component is missing or already
        // destroyed keep their default value instead of being removed, so receivers see gaps at
        // those indices.
        NTS_BuildComponentDamageWT[] ntss = new NTS_BuildComponentDamageWT[buildComponentDamageInfos.Count];
        for (int i = 0; i < buildComponentDamageInfos.Count; i++)
        {
            if (buildComponentDamageInfos[i].BuildComponent != null)
            {
                if (!buildComponentDamageInfos[i].BuildComponent.BuildComponentStatusController.IsDestroyed)
                {
                    ntss[i] = new NTS_BuildComponentDamageWT()
                    {
                        NTIdentityIDObject = buildComponentDamageInfos[i].BuildComponent.NTIdentity.ID,
                        CurrentHealth = buildComponentDamageInfos[i].Health,
                    };
                }
            }
        }
        return ntss;
    }

    public static Vector3 GetExplosionPosition()
    {
        return explosionPosition;
    }

    public static int GetExplosionID()
    {
        return explosionID;
    }

    /// <summary>
    /// Appends to the shared list without clearing it, so callers clear the list first. Each
    /// component is looked up by its network id at conversion time.
    /// </summary>
    private static void ConvertBuildComponentDamageInfos(NTS_BuildComponentDamageWT[] nts)
    {
        for (int i = 0; i < nts.Length; i++)
        {
            buildComponentDamageInfos.Add(new BuildComponentDamageInfo()
            {
                BuildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(nts[i].NTIdentityIDObject),
                Health = nts[i].CurrentHealth
            });
        }
    }

    //Explosion known from CombatExplosionEffectInfos
    public static void CheckBuildComponentsExplodeServer(List<BuildComponent> buildComponents)
    {
    }

    //Explosion known from BuildComponent directly
    public static void CheckBuildComponentExplodeServer(BuildComponent buildComponent)
    {
        // Components whose item has no active explosion info never explode.
        if (!buildComponent.ItemBuildComponent.PSIBuildExplosionInfo.IsActive)
        {
            return;
        }

        // The explosion point is the item's configured position, converted through the component.
        // The call uses damage factor 1 and passes no hit collider and no damage dealer. The item
        // and owner ids travel with the explosion so its effect can post the machine-exploded log
        // entry.
        Vector3 position = BuildingManager.GetPointOfBuildComponent(buildComponent, buildComponent.ItemBuildComponent.PSIBuildExplosionInfo.Position);
        float damageFactor = 1f;
        PSIExplosion psiExplosion = buildComponent.ItemBuildComponent.PSIBuildExplosionInfo.PSIExplosion;
        NTS_ExplosionInfo ntsei = new NTS_ExplosionInfo()
        {
            ItemID = buildComponent.ItemBuildComponent.PSIItem.ID,
            OwnerID = buildComponent.NTIdentity.OwnerID,
        };
        TryAddCombatExplosionServer(position, null, null, damageFactor, psiExplosion, ntsei);
    }


    //Hit from rocket
    public static bool TryHitFromRocket(Vector3 position, Vector3 nextPosition, object damageDealer, float damageFactor, PSIExplosion psiExplosion, List<Collider> collidersToIgnore = null)
    {
        // Tests only the segment from this frame's position to the next, using the segment length
        // as ray distance. Each step is checked against the combat layer mask alone.
        Vector3 direction = nextPosition - position;
        Ray ray = new Ray(position, direction);
        float length = direction.magnitude;

        //Ignore test
        StartColliderIgnore(collidersToIgnore);

        RaycastHit hit;
        // The given colliders are disabled only for this single raycast and are restored before
        // any further work.
        bool isRaycast = Physics.Raycast(ray, out hit, length, MainManager.Constants.LAYERMASK_COMBAT);

        //Reset ignore
        StopColliderIgnore(collidersToIgnore);

        if (isRaycast)
        {
            // Only the server applies explosion damage. The last hit point and normal are recorded
            // on every side, and the method returns true whenever the segment hit anything.
            if (NTSettings.IsServer())
            {
                TryAddCombatExplosionServer(hit.point, hit.collider, damageDealer, damageFactor, psiExplosion);
            }

            LastRocketHitPoint = hit.point;
            LastRocketHitDirection = hit.normal;
            return true;
        }
        return false;
    }

    public static void TryAddCombatExplosionServer(Vector3 position, Collider hitCollider, object damageDealer, float damageFactor, PSIExplosion psiExplosion, NTS_ExplosionInfo ntsEI = default(NTS_ExplosionInfo))
    {
        // The normal explosion always runs. The status-effect explosion is added only when the
        // explosion defines at least one status effect.
        TryAddCombatExplosionNormalServer(position, hitCollider, damageDealer, damageFactor, psiExplosion, ntsEI);
        if (psiExplosion.PSIExplosionSEs.Count != 0)
        {
            TryAddCombatExplosionSEsServer(position, hitCollider, damageDealer, damageFactor, psiExplosion, ntsEI);
        }
    }

    private static void TryAddCombatExplosionSEsServer(Vector3 position, Collider hitCollider, object damageDealer, float damageFactor, PSIExplosion psiExplosion, NTS_ExplosionInfo ntsEI)
    {
        RadiationManager.NTSpawnSEExplosionServer(psiExplosion, position, damageDealer, hitCollider);
    }

    public static void TryAddCombatExplosionNormalServer(Vector3 position, Collider hitCollider, object damageDealer, float damageFactor, PSIExplosion psiExplosion, NTS_ExplosionInfo ntsEI)
    {
        // Every per-explosion list starts empty. The lists are static, so this method must finish
        // before another explosion starts.
        statusControllersExplosionHit.Clear();
        combatExplosionEffectInfosCreatures.Clear();
        combatExplosionEffectInfosBuildComponents.Clear();
        buildComponentsDestroyed.Clear();
        terrainTreesDestroyed.Clear();

        // The directly hit collider, if there is one, marks the status controller that takes full
        // direct-hit damage. It also marks a tree that is destroyed outright when the explosion
        // destroys trees on hit.
        StatusController statusControllerHit = StatusController.IsHitStatusController(hitCollider);
        TerrainTree terrainTreeHit = TerrainTree.IsHitTerrainTree(hitCollider);

        if (psiExplosion.IsDestroyTreeOnHit && terrainTreeHit != null)
        {
            terrainTreesDestroyed.Add(terrainTreeHit);
        }

        #region Get CombatExplosionEffectInfos
        // The sphere uses the largest of the explosion's ranges, so every damage type can reach
        // its targets. Colliders beyond the 256-slot buffer are not seen.
        int colliderCount = Physics.OverlapSphereNonAlloc(position, psiExplosion.GetHighestRange(), collidersExplosionHit, (int)MainManager.Constants.LAYERMASK_COMBAT);
        for (int i = 0; i < colliderCount; i++)
        {
            StatusController sc = StatusController.IsHitStatusController(collidersExplosionHit[i]);
            // Each overlapped collider is offered to both helpers. Each helper ignores controllers
            // of the other kind and controllers already handled in this explosion.
            TryDamageCreaturesFromExplosion(statusControllerHit, sc, position, psiExplosion, damageFactor);
            TryDamageBuildComponentsFromExplosion(sc, position, psiExplosion, damageFactor);
        }
        #endregion

        // Stored before the status and build steps, so code they call reads this explosion's
        // position and effect id.
        explosionPosition = position;
        explosionID = psiExplosion.ExplosionEffectID;
        StatusManager.ExplodeStatusControllerServer(combatExplosionEffectInfosCreatures, damageDealer);

        #region Destroy Builds + BuildList
        //Build list
        buildComponentDamageInfos.Clear();
        // Build damage is first turned into destroyed components or new health values. Npcs
        // affected by the damage are then checked for repair jobs, and only after that are
        // destroyed components and trees removed.
        TryDamageBuildComponentsFromExplosionServer(NTTimeManager.NTTimeGame);
        NpcJobManager.GetAllNpcsAffectedRepairServer(buildComponentDamageInfos);

        //BuildComponents
        BUILDSTRUCTURE_DAMAGEDEALER = damageDealer;
        // The damage dealer is exposed through the static field only for the duration of this
        // call. buildComponentDamageInfos is still filled during the call and is cleared right
        // after it.
        BuildStructureManager.DestroyBuildComponentsFromExplosionServer(buildComponentsDestroyed, terrainTreesDestroyed);
        BUILDSTRUCTURE_DAMAGEDEALER = null;
        buildComponentDamageInfos.Clear();
        #endregion

        //Clear Collider Buffer
        for (int i = 0; i < colliderCount; i++)
        {
            // Empties the used slots, so the shared buffer holds no references from this explosion
            // afterwards.
            collidersExplosionHit[i] = null;
        }

        #region Explosion Spawn
        // The network spawn message is sent only when no build component was in range. Otherwise
        // clients spawn the effect in NT_BUILDSTRUCTURE_DestroyEClient when they receive the
        // destroy message. The server always spawns the effect locally below.
        if (combatExplosionEffectInfosBuildComponents.Count == 0)
        {
            MainManager.NetworkMainManager.NetworkCombatManager.SendCombatSpawnExplosion(new NTS_CombatSpawnExplosion()
            {
                Position = position,
                ExplosionEffectID = psiExplosion.ExplosionEffectID,
                TimeStamp = NTTimeManager.NTTimeGame,
                NTS_ExplosionInfo = ntsEI,
            });
        }

        //Local
        NTSpawnExplosion(position, psiExplosion.ExplosionEffectID, NTTimeManager.NTTimeGame, ntsEI);
        #endregion
    }

    /// <summary>
    /// Spawns only the visual and audio effect at the position, stamped with the current game time.
    /// No damage is applied and nothing is sent over the network.
    /// </summary>
    public static void TryAddSpawnExplosionDirect(Vector3 position, PSIExplosion psiExplosion, int itemID = -1, int ownerID = -1)
    {
        NTSpawnExplosion(position, psiExplosion.ExplosionEffectID, NTTimeManager.NTTimeGame, new NTS_ExplosionInfo()
        {
            ItemID = itemID,
            OwnerID = ownerID,
        });
    }

    /// <summary>
    /// Client replay of the server's spawn message, using the server's timestamp rather than local
    /// time.
    /// </summary>
    public static void NTSpawnExplosionClient(NTS_CombatSpawnExplosion nts)
    {
        NTSpawnExplosion(nts.Position, nts.ExplosionEffectID, nts.TimeStamp, nts.NTS_ExplosionInfo);
    }

    /// <summary>
    /// Client mirror of the server's explosion handling for build components. The surviving-health
    /// list is rebuilt from the message. The damage dealer is resolved from its network id and
    /// exposed only during NTDestroyClient. The list is then cleared, and the effect is spawned
    /// with a default explosion info.
    /// </summary>
    public static void NT_BUILDSTRUCTURE_DestroyEClient(NTS_BUILDSTRUCTURE_DestroyE nts)   //Wrapper from BuildManager
    {
        //BuildComponent list update
        buildComponentDamageInfos.Clear();
        ConvertBuildComponentDamageInfos(nts.NTS_BuildComponentDamageWTs);

        //BuildComponents
        BUILDSTRUCTURE_DAMAGEDEALER = NTIdentityManager.GetObjectAs<object>(nts.NTIdentityIDDamageDealer);
        BuildStructureManager.NTDestroyClient(nts);
        BUILDSTRUCTURE_DAMAGEDEALER = null;

        //BuildComponent list clear
        buildComponentDamageInfos.Clear();

        //ExplosionEffect
        NTSpawnExplosion(nts.ExplosionPosition, nts.ExplosionEffectID, nts.TimeStamp, default(NTS_ExplosionInfo));
    }

    /// <summary>
    /// explosionID must be valid both for the pool lookup and as an index into EffectsExplosion.
    /// The pooled object is moved to the position before it is activated.
    /// </summary>
    private static void NTSpawnExplosion(Vector3 position, int explosionID, long timeStamp, NTS_ExplosionInfo ntsEI)
    {
        PoolObject pool = ProjectileManager.GetPoolObjectExplosion(explosionID);
        pool.transform.position = position;
        pool.ActivateObject();

        //Audio
        EffectExplosion ee = ProjectileManager.EffectsExplosion[explosionID];
        AudioManager.PlayRandomTAudioClipAt(ee.PSIAudioInfo, position);

        //Logmessage
        if (ntsEI.OwnerID == NTSettings.MAIN_OWNER_ID)
        {
            // Only explosions owned by the main owner whose item is a build component produce the
            // red machine-exploded log entry linked to the position.
            ItemBuildComponent iBC = ItemDataBase.GetItemByID<ItemBuildComponent>(ntsEI.ItemID);
            if (iBC != null)
            {
                LogInfo.AddMsgLinkedPosition(LanguageManager.CreateMsg("ui_ingame_logmsg_machine_exploded",
                    new LMColorMsg[] { new LMColorMsg() { Msg = iBC.PSIItem.Title, Color = MainManager.Constants.COLOR_LM_RED } }), position);
            }
        }
    }

    /// <summary>
    /// Sets every listed component that still exists and is not destroyed to its stored new health.
    /// An empty list returns before anything is logged.
    /// </summary>
    public static void DamageBuildComponents(long timeStamp, object damageDealer)
    {
        if (buildComponentDamageInfos.Count == 0)
        {
            return;
        }

        // The log reports the count of all listed entries, including those skipped below.
        string msg = "Damaged:\n- BuildComponents: " + buildComponentDamageInfos.Count;
        for (int i = 0; i < buildComponentDamageInfos.Count; i++)
        {
            if (buildComponentDamageInfos[i].BuildComponent != null)
            {
                if (!buildComponentDamageInfos[i].BuildComponent.BuildComponentStatusController.IsDestroyed)
                {
                    DamageBuildComponent(buildComponentDamageInfos[i].BuildComponent, buildComponentDamageInfos[i].Health, timeStamp, damageDealer);
                }
            }
        }
        Log.Writeln(Log.INFO, msg);
    }

    //Damage Creatures
    private static void TryDamageCreaturesFromExplosion(StatusController statusControllerDirect, StatusController statusController, Vector3 position, PSIExplosion psi, float damageFactor)
    {
        // Only creature controllers are handled here, and each only once per explosion, because
        // the shared hit list is checked and extended.
        if (!(statusController is CreatureStatusController))
        {
            return;
        }
        if (statusControllersExplosionHit.Contains(statusController))
        {
            return;
        }
        statusControllersExplosionHit.Add(statusController);

        CreatureCombatController ccc = Creature.TryGetCombatControllerOfCreature(statusController.ReferencedObject);
        // Each defence is the shield or overall value picked by CaluclateEffectDefenceDefence,
        // read as a percentage. A defence of 25 becomes 0.25, and the clamp below turns it into a
        // damage multiplier of 0.75. A defence of 100 or more removes that damage type entirely; a
        // negative defence is clamped to full damage.
        float explosionDE = CaluclateEffectDefenceDefence(GetFinalCombatExplosionDefenceValueAll(ccc), GetFinalCombatExplosionDefenceValueShield(ccc),
            statusController.GetAimMiddlePosition() - position, ccc) / 100f;
        float fireDE = CaluclateEffectDefenceDefence(GetFinalCombatFireDefenceValueAll(ccc), GetFinalCombatFireDefenceValueShield(ccc),
            statusController.GetAimMiddlePosition() - position, ccc) / 100f;
        float poisonDE = CaluclateEffectDefenceDefence(GetFinalCombatPoisoningDefenceValueAll(ccc), GetFinalCombatPoisoningDefenceValueShield(ccc),
            statusController.GetAimMiddlePosition() - position, ccc) / 100f;
        explosionDE = Mathf.Clamp01(1f - explosionDE);
        fireDE = Mathf.Clamp01(1f - fireDE);
        poisonDE = Mathf.Clamp01(1f - poisonDE);

        //Direct
        if (statusControllerDirect != null && statusControllerDirect == statusController)
        {
            // A direct hit takes the direct-creature value when one is set; -1 falls back to the
            // maximum (y) of the ranged damage pair. Immobilize time is not reduced by any
            // defence.
            float explosionDamage = (psi.ExplosionDamageDirectCreature == -1) ? psi.ExplosionDamage.y : psi.ExplosionDamageDirectCreature;
            float fireDamage = (psi.FireDamageDirectCreature == -1) ? psi.FireDamage.y : psi.FireDamageDirectCreature;
            float poisonDamage = (psi.AcidDamageDirectCreature == -1) ? psi.AcidDamage.y : psi.AcidDamageDirectCreature;
            float immobilizeTimeDamage = (psi.ImmobilizedTimeDirectCreature == -1) ? psi.ImmobilizedTime.y : psi.ImmobilizedTimeDirectCreature;

            explosionDamage *= explosionDE;
            fireDamage *= fireDE;
            poisonDamage *= poisonDE;

            //Damage full
            combatExplosionEffectInfosCreatures.Add(new CombatExplosionEffectInfo()
            {
                StatusController = statusController,
                ExplosionDamage = explosionDamage,
                FireDamage = fireDamage,
                AcidDamage = poisonDamage,
                ImmobilizedTime = immobilizeTimeDamage,
            });
        }
        else
        {
            // Splash targets lose damage linearly with distance to their aim middle point. With
            // ExplosionRange 5 and distance 2, the factor is 0.6, so damage between x 10 and y 50
            // becomes 10 + 0.6 × 40 = 34. At or beyond the range the factor is 0, and the damage
            // is 0, not x.
            float range = Vector3.Magnitude(position - statusController.GetAimMiddlePosition());
            float rangeFactorExplosion = 1f - Mathf.Clamp01(range / psi.ExplosionRange);
            float rangeFactorFire = 1f - Mathf.Clamp01(range / psi.FireRange);
            float rangeFactorAcid = 1f - Mathf.Clamp01(range / psi.AcidRange);
            float rangeFactorImmobilized = 1f - Mathf.Clamp01(range / psi.ImmobolizedRange);

            float explosionDamage = (rangeFactorExplosion == 0) ? 0 : psi.ExplosionDamage.x + (rangeFactorExplosion * (psi.ExplosionDamage.y - psi.ExplosionDamage.x));
            float fireDamage = (rangeFactorFire == 0) ? 0 : psi.FireDamage.x + (rangeFactorFire * (psi.FireDamage.y - psi.FireDamage.x));
            float acidDamage = (rangeFactorAcid == 0) ? 0 : psi.AcidDamage.x + (rangeFactorAcid * (psi.AcidDamage.y - psi.AcidDamage.x));
            float immobilizedTime = (rangeFactorImmobilized == 0) ? 0 : psi.ImmobilizedTime.x + (rangeFactorImmobilized * (psi.ImmobilizedTime.y - psi.ImmobilizedTime.x));

            // Defence multipliers apply after the distance falloff. Acid damage uses the poisoning
            // defence multiplier.
            explosionDamage *= explosionDE;
            fireDamage *= fireDE;
            acidDamage *= poisonDE;

            //Damage range
            combatExplosionEffectInfosCreatures.Add(new CombatExplosionEffectInfo()
            {
                StatusController = statusController,
                ExplosionDamage = explosionDamage,
                FireDamage = fireDamage,
                AcidDamage = acidDamage,
                ImmobilizedTime = immobilizedTime,
            });
        }
    }

    //Damage BuildComponents
    private static void TryDamageBuildComponentsFromExplosion(StatusController statusController, Vector3 position, PSIExplosion psi, float damageFactor)
    {
        // Build components get explosion and acid damage with the same distance falloff as
        // creatures. They take no fire damage and no defence reduction, and each is handled once
        // per explosion.
        if (!(statusController is BuildComponentStatusController))
        {
            return;
        }
        if (statusControllersExplosionHit.Contains(statusController))
        {
            return;
        }
        statusControllersExplosionHit.Add(statusController);

        //Range
        float range = Vector3.Magnitude(position - statusController.GetAimMiddlePosition());
        float rangeFactorExplosion = 1f - Mathf.Clamp01(range / psi.ExplosionRange);
        float rangeFactorFire = 1f - Mathf.Clamp01(range / psi.FireRange);
        float rangeFactorAcid = 1f - Mathf.Clamp01(range / psi.AcidRange);

        //Damage
        float explosionDamage = (rangeFactorExplosion == 0) ? 0 : psi.ExplosionDamage.x + (rangeFactorExplosion * (psi.ExplosionDamage.y - psi.ExplosionDamage.x));
        float fireDamage = 0f;
        float acidDamage = (rangeFactorAcid == 0) ? 0 : psi.AcidDamage.x + (rangeFactorAcid * (psi.AcidDamage.y - psi.AcidDamage.x));

        combatExplosionEffectInfosBuildComponents.Add(new CombatExplosionEffectInfo()
        {
            StatusController = statusController,
            ExplosionDamage = explosionDamage,
            FireDamage = fireDamage,
            AcidDamage = acidDamage,
        });
    }

    #region TryDamageBuildComponentsFromExplosionServer
    /// <summary>
    /// Turns each build-component record into either a destruction or a new health value. With
    /// health 100 and 34 explosion plus 6 acid damage, the new health is 60. A component whose
    /// health reaches 0 is destroyed, unless destruction is blocked; then it stays listed with
    /// health 0.
    /// </summary>
    private static void TryDamageBuildComponentsFromExplosionServer(long timeStamp)
    {
        for (int i = 0; i < combatExplosionEffectInfosBuildComponents.Count; i++)
        {
            BuildComponentStatusController bcsc = (BuildComponentStatusController)combatExplosionEffectInfosBuildComponents[i].StatusController;
            float damageTotal = combatExplosionEffectInfosBuildComponents[i].ExplosionDamage + combatExplosionEffectInfosBuildComponents[i].AcidDamage;
            float currentHealth = Mathf.Clamp(bcsc.GetCurrentHealth() - damageTotal, 0, float.MaxValue);

            if (currentHealth == 0 && !bcsc.IsDestroyBlocked())
            {
                buildComponentsDestroyed.Add(bcsc.BuildComponent);
            }
            else
            {
                buildComponentDamageInfos.Add(new BuildComponentDamageInfo()
                {
                    BuildComponent = bcsc.BuildComponent,
                    Health = currentHealth
                });
            }
        }
    }
    #endregion

    /// <summary>
    /// Passes an absolute health value, not a damage amount, to the component's BCR.
    /// </summary>
    public static void DamageBuildComponent(BuildComponent buildComponent, float currentHealth, long timeStamp, object damageDealer)
    {
        buildComponent.BCR.DamageBuildComponent(currentHealth, timeStamp, damageDealer);
    }

    /// <summary>
    /// Same absolute-health convention for terrain plants.
    /// </summary>
    public static void DamageTerrainPlant(TerrainPlant terrainPlant, float currentHealth, long timeStamp)
    {
        TerrainPlantManager.DamageTerrainPlant(terrainPlant, currentHealth, timeStamp);
    }

    /// <summary>
    /// Pairs a component with its health after damage. It is used on the server side and when
    /// rebuilding the list from network data.
    /// </summary>
    public struct BuildComponentDamageInfo
    {
        public BuildComponent BuildComponent;
        /// <summary>
        /// Absolute health after damage, not the damage taken.
        /// </summary>
        public float Health;

        /// <summary>
        /// Appends into the caller's list. It mirrors ConvertBuildComponentDamageInfos but leaves
        /// the shared static list alone.
        /// </summary>
        public static void ConvertFromNTS(NTS_BuildComponentDamageWT[] nts, List<BuildComponentDamageInfo> buildComponentDamageInfos)
        {
            for (int i = 0; i < nts.Length; i++)
            {
                buildComponentDamageInfos.Add(new BuildComponentDamageInfo()
                {
                    BuildComponent = NTIdentityManager.GetObjectAs<BuildComponent>(nts[i].NTIdentityIDObject),
                    Health = nts[i].CurrentHealth
                });
            }
        }
    }

    /// <summary>
    /// One target's outcome in an explosion. Creature records fill all four values. Build-component
    /// records set FireDamage to zero and leave ImmobilizedTime at its default.
    /// </summary>
    public struct CombatExplosionEffectInfo
    {
        public StatusController StatusController;
        public float ImmobilizedTime;
        public float ExplosionDamage;
        public float FireDamage;
        public float AcidDamage;
    }

    //Master && Client
    private static void TryAddCombatStatusInjuryServer(StatusController statusControllerTarget, CombatInfo combatInfo, bool isMelee, object damageDealer,
        bool isUseCombatInfoDirect = false, bool isBCReact = false)
    {
        // Does nothing outside the server, so client code can call it unconditionally after
        // playing local impacts.
        if (!NTSettings.IsServer())
        {
            return;
        }

        if (statusControllerTarget is CreatureStatusController)
        {
            AddCombatStatusInjuryServer((CreatureStatusController)statusControllerTarget, combatInfo, isMelee, damageDealer, isUseCombatInfoDirect, isBCReact);
        }
        // These as-casts rely on Unity's object-to-bool conversion, so each branch needs a live
        // controller of that type. Each kind of target has its own damage path.
        if (statusControllerTarget as BuildComponentStatusController)
        {
            DamageBuildComponentFromCombatInfo((BuildComponentStatusController)statusControllerTarget, combatInfo, isMelee, damageDealer);
        }
        if (statusControllerTarget as TerrainPlantStatusController)
        {
            DamageTerrainPlantFromCombatInfo((TerrainPlantStatusController)statusControllerTarget, combatInfo, isMelee, damageDealer);
        }
    }

    /// <summary>
    /// Plant damage is the dealer's final melee or range damage, without the build-component
    /// divisor. Reaching 0 destroys the plant through the build-structure manager, with the dealer
    /// exposed during that call. Otherwise the new health is applied locally and then sent to
    /// clients.
    /// </summary>
    private static void DamageTerrainPlantFromCombatInfo(TerrainPlantStatusController statusControllerTarget, CombatInfo combatInfo, bool isMelee, object damageDealer)
    {
        //Init damages
        float dmg = isMelee ? GetFinalCombatMeleeDamageValue(CombatController.TryGetCombatControllerOfObject(damageDealer)) :
            GetFinalCombatRangeDamageValue(CombatController.TryGetCombatControllerOfObject(damageDealer));

        //Calculate damages
        float healthBefore = statusControllerTarget.CurrentHealth;
        float healthNew = Mathf.Clamp(healthBefore - dmg, 0, float.MaxValue);
        float damageReal = healthBefore - healthNew;

        //Destroy check
        if (healthNew == 0)
        {
            BUILDSTRUCTURE_DAMAGEDEALER = damageDealer;
            BuildStructureManager.DestroyTerrainPlantsServer(statusControllerTarget.TerrainPlant, BuildStructureManager.TYPENORMAL.DEFAULT);
            BUILDSTRUCTURE_DAMAGEDEALER = null;
        }
        else
        {
            NTS_DamageStatusControllerServer nts = new NTS_DamageStatusControllerServer()
            {
                TimeStamp = NTTimeManager.NTTimeGame,
                CurrentHealth = healthNew,
                NTIdentityIDObject = statusControllerTarget.TerrainPlant.NTIdentity.ID
            };
            NT_DamageStatusController(nts);
            MainManager.NetworkMainManager.NetworkStatusManager.SendDamageStatusControllerServer(nts);
        }
    }

    /// <summary>
    /// The order matters here. The test-target check runs before any health change. The objective
    /// count receives the damage actually removed. A destroyed component is checked for its own
    /// explosion only after it has been removed.
    /// </summary>
    private static void DamageBuildComponentFromCombatInfo(BuildComponentStatusController statusControllerTarget, CombatInfo combatInfo, bool isMelee, object damageDealer)
    {
        //Init damages
        float dmg = isMelee ? GetFinalCombatMeleeDamageValue(CombatController.TryGetCombatControllerOfObject(damageDealer)) :
            GetFinalCombatRangeDamageValue(CombatController.TryGetCombatControllerOfObject(damageDealer));
        // The dealer's final damage is divided by 3.25 for build components, so 65 becomes 20.
        dmg /= 3.25f; //Damage factor for balance

        //TestTarget
        if (CheckTestTarget(statusControllerTarget, damageDealer))
        {
            return;
        }

        //Calculate damages
        float healthBefore = statusControllerTarget.GetCurrentHealth();
        float healthNew = Mathf.Clamp(healthBefore - dmg, 0, float.MaxValue);
        // The damage actually removed is capped by the remaining health. Health 10 against 20
        // damage leaves 0 and counts 10.
        float damageReal = healthBefore - healthNew;

        //Objective count
        AIControllerNpcAttack.TryUpdateObjectiveDestructionServer(statusControllerTarget.BuildComponent, damageDealer, damageReal);

        //Destroy check
        if (healthNew == 0 && !statusControllerTarget.IsDestroyBlocked())
        {
            BUILDSTRUCTURE_DAMAGEDEALER = damageDealer;
            BuildStructureManager.DestroyBuildComponentServer(statusControllerTarget.BuildComponent);
            BUILDSTRUCTURE_DAMAGEDEALER = null;
            // The explosion check runs after destruction and reads the component's stored
            // explosion data.
            CheckBuildComponentExplodeServer(statusControllerTarget.BuildComponent); //From BuildComponent directly
        }
        else
        {
            //Repair reaction first
            NpcJobManager.GetAllNpcsAffectedRepairServer(statusControllerTarget.BuildComponent);
            // Repair jobs are evaluated and finished before the new health is applied and sent.
            NpcJobManager.ExecuteNpcJobFinishControllerServer();

            NTS_DamageStatusControllerServer nts = new NTS_DamageStatusControllerServer()
            {
                TimeStamp = NTTimeManager.NTTimeGame,
                CurrentHealth = healthNew,
                NTIdentityIDObject = statusControllerTarget.BuildComponent.NTIdentity.ID,
                NTIdentityIDDamageDealer = NTIdentityManager.GetIDOfObject(damageDealer),
            };
            NT_DamageStatusController(nts);
            MainManager.NetworkMainManager.NetworkStatusManager.SendDamageStatusControllerServer(nts);

            //Melee react
            if (isMelee)
            {
                // Only melee hits by a creature on a component with an active melee reaction make
                // the component strike back. The counter-attack uses a combat info built from the
                // component's reaction settings.
                if (statusControllerTarget.BuildComponent.ItemBuildComponent.PSIBuildAttackReactInfo.IsActiveMelee && damageDealer is Creature)
                {
                    CombatInfoMelee combatInfoMeleeReact = CombatInfoMelee.Create(
                        statusControllerTarget.BuildComponent.ItemBuildComponent.PSIBuildAttackReactInfo.PSICombatInfoMelee);
                    MakeBuildComponentMeleeReact(statusControllerTarget, Creature.TryGetStatusControllerOfCreature(damageDealer), combatInfoMeleeReact);
                }
            }
        }
    }

    /// <summary>
    /// Resolves a build component's strike back against the creature that hit it. The hit and block
    /// rolls and the shield handling happen only when the target has a creature combat controller.
    /// </summary>
    private static void MakeBuildComponentMeleeReact(StatusController statusControllerMain, StatusController statusControllerTarget, CombatInfoMelee combatInfoReactMelee)
    {
        CreatureCombatController cController = Creature.TryGetCombatControllerOfCreature(statusControllerTarget.ReferencedObject);
        Vector3 directionToTarget = statusControllerTarget.GetAimMiddlePosition() - statusControllerMain.GetAimMiddlePosition();
        Ray ray = new Ray(statusControllerMain.GetAimMiddlePosition(), directionToTarget);
        // The ray reaches 1 unit past the target's aim middle point, so the impact point on the
        // creature can be found.
        float rayCastLength = directionToTarget.magnitude + 1f;
        RaycastHit rayCastHit;
        bool raycast = Physics.Raycast(ray, out rayCastHit, rayCastLength, MainManager.Constants.LAYERMASK_COMBAT);

        if (cController != null)
        {
            Vector2 probabilities = CaluclateMeeleForceToDefence(combatInfoReactMelee.WeaponMeleeForce, GetFinalCombatMeleeDefenceValueAll(cController), GetFinalCombatMeleeDefenceValueShield(cController),
                ray.direction, cController);

            if (DebugSettings.IS_ALLOWED_ATTACK_OWN_COLONISTS)
            {
                Log.Writeln("hitpobability " + probabilities.x + " " + probabilities.y + "  " + GetFinalCombatMeleeDefenceValueAll(cController));
            }

            // The roll is seeded from the reacting component's health, truncated to an integer and
            // then multiplied by 100; health 37.8 gives 3700. The previous random state is
            // restored after the two draws.
            TRandom.InitState((int)statusControllerMain.CurrentHealth * 100);
            // The strike lands only if both draws succeed. y is the chance against the shield
            // value, or 1 when no shield applies; x is the chance against the overall defence.
            bool hit = UnityEngine.Random.Range(0f, 1f) <= probabilities.y;
            bool blocked = UnityEngine.Random.Range(0f, 1f) <= probabilities.x;
            TRandom.RestoreState();
            string materialType = null;
            bool isWB = false;
            // An npc holding a weapon-block item shows that item's material on a block. Other npcs
            // and animals show blood.
            if (cController.Creature is Npc)
            {
                Npc targetNpc = (Npc)cController.Creature;
                if (!targetNpc.NpcItemUseController.ItemUnitWeaponBlock.IsNull() && targetNpc.NpcItemUseController.ItemUnitWeaponBlock.Item is ItemWeaponBlock)
                {
                    materialType = ((ItemWeaponBlock)targetNpc.NpcItemUseController.ItemUnitWeaponBlock.Item).PSIWeaponShieldInfo.MaterialType;
                    isWB = true;
                }
                else
                {
                    materialType = "tmaterial_blood";
                }
            }
            else if (cController.Creature is Animal)
            {
                materialType = "tmaterial_blood";
            }

            // A failed roll spawns a shield block impact and ends the reaction without damage. The
            // impact key is melee for a held block weapon and blocked otherwise.
            if (!hit || !blocked)
            {
                if (!hit)
                {
                    Log.Writeln("Hit blocked (S)! (" + ((1f - probabilities.y) * 100f).ToString("0.00") + "%) DamageDealer: " + Creature.TryGetNemeOfCreature(statusControllerMain.ReferencedObject));
                }
                if (!blocked)
                {
                    Log.Writeln("Hit blocked (D)! (" + ((1f - probabilities.x) * 100f).ToString("0.00") + "%) DamageDealer: " + Creature.TryGetNemeOfCreature(statusControllerMain.ReferencedObject));
                }

                //Shield block impact
                ImpactManager.SpawnRightShieldBlockImpactStatusController(statusControllerTarget, rayCastHit, directionToTarget,
                PoolObjectProjectile.PROJECTILE_TYPE.NULL, materialType, isWB ? "melee" : "blocked", null);
                return;
            }
        }

        // When the raycast missed, no impact is spawned, but damage below is still applied.
        if (raycast)
        {
            //Impact
            ImpactManager.SpawnRightImpactStatusControllerMelee(statusControllerTarget, rayCastHit, directionToTarget, null);
        }

        // Damage is taken straight from the reaction's combat info, and the injury is flagged as a
        // build-component reaction for body-part selection.
        if (NTSettings.IsServer())
        {
            //Hide react muss differenz between immobolized melee and normal melee/shooting
            TryAddCombatStatusInjuryServer(statusControllerTarget, combatInfoReactMelee, true, statusControllerMain.ReferencedObject, true, true);
        }
    }

    /// <summary>
    /// Applies a fixed damage amount to a component. It uses the same destroy, explode, repair and
    /// sync steps as a combat hit, but sets no damage-dealer field and triggers no objective count
    /// or melee reaction.
    /// </summary>
    public static void DamageBuildComponentDirectServer(BuildComponent b, float damage, object damageDealer)
    {
        BuildComponentStatusController bcsc = b.BuildComponentStatusController;

        //Calculate damages
        float healthBefore = bcsc.GetCurrentHealth();
        float healthNew = Mathf.Clamp(healthBefore - damage, 0, float.MaxValue);

        //Destroy check
        if (healthNew == 0 && !bcsc.IsDestroyBlocked())
        {
            BuildStructureManager.DestroyBuildComponentServer(bcsc.BuildComponent);
            CheckBuildComponentExplodeServer(bcsc.BuildComponent); //From BuildComponent directly
        }
        else
        {
            //Repair reaction first
            NpcJobManager.GetAllNpcsAffectedRepairServer(bcsc.BuildComponent);
            NpcJobManager.ExecuteNpcJobFinishControllerServer();

            NTS_DamageStatusControllerServer nts = new NTS_DamageStatusControllerServer()
            {
                TimeStamp = NTTimeManager.NTTimeGame,
                CurrentHealth = healthNew,
                NTIdentityIDObject = bcsc.BuildComponent.NTIdentity.ID,
                NTIdentityIDDamageDealer = NTIdentityManager.GetIDOfObject(damageDealer),
            };
            NT_DamageStatusController(nts);
            MainManager.NetworkMainManager.NetworkStatusManager.SendDamageStatusControllerServer(nts);
        }
    }

    //Check target for objective logic
    private static bool CheckTestTarget(BuildComponentStatusController statusControllerTarget, object damageDealer)
    {
        // True for a test target hit by an npc of the same owner; the caller then skips all
        // damage.
        if (statusControllerTarget.BuildComponent is BuildComponentTestTarget && damageDealer is Npc
            && ((Npc)damageDealer).NTIdentity.OwnerID == statusControllerTarget.BuildComponent.NTIdentity.OwnerID)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs on the server for its own changes and on clients for received ones. The health value is
    /// absolute. Objects that are neither build components nor terrain plants are ignored.
    /// </summary>
    public static void NT_DamageStatusController(NTS_DamageStatusControllerServer nts)
    {
        object referencedObject = NTIdentityManager.GetObjectAs<object>(nts.NTIdentityIDObject);
        object referencedObjectOfDamageDealer = NTIdentityManager.GetObjectAs<object>(nts.NTIdentityIDDamageDealer);

        //Build / BCR
        if (referencedObject is BuildComponent)
        {
            BuildComponent buildComponent = (BuildComponent)referencedObject;
            DamageBuildComponent(buildComponent, nts.CurrentHealth, nts.TimeStamp, referencedObjectOfDamageDealer);
        }
        //TerrainPlant
        else if (referencedObject is TerrainPlant)
        {
            TerrainPlant terrainPlant = (TerrainPlant)referencedObject;
            DamageTerrainPlant(terrainPlant, nts.CurrentHealth, nts.TimeStamp);
        }
    }


    //Creature
    private static void AddCombatStatusInjuryServer(CreatureStatusController statusControllerTarget, CombatInfo combatInfo, bool isMelee, object damageDealer,
        bool isUseCombatInfoDirect, bool isBCReact)
    {
        // An injury needs a status-effect id; an id of -1 is logged and nothing is applied.
        PSICombatSEinjuryInfo psiCSeinjuryInfo = combatInfo.GetPSICombatSEinjuryInfo();

        //SEInfo
        if (psiCSeinjuryInfo.SEID == -1)
        {
            Log.Writeln("No SEID assigned - by: " + damageDealer);
            return;
        }
        ItemSEInjury iSEInjury = (ItemSEInjury)ItemDataBase.GetItemSEByID(psiCSeinjuryInfo.SEID);

        //Body parts probabilities
        StatusBodyPartInfo.StatusBodyPart statusBodyPart = statusControllerTarget.StatusBodyPartInfo.GetStatusBodyPartByProbablityAI(statusControllerTarget, damageDealer, isBCReact);

        //Init damages
        float damageBefore = isMelee ? GetFinalCombatMeleeDamageValue(CombatController.TryGetCombatControllerOfObject(damageDealer)) : GetFinalCombatRangeDamageValue(CombatController.TryGetCombatControllerOfObject(damageDealer));
        // Direct use replaces the dealer's final damage with the combat info's own injury damage,
        // as in build-component reactions.
        if (isUseCombatInfoDirect)
        {
            damageBefore = combatInfo.GetPSICombatSEinjuryInfo().Damage;
        }
        // Body-part multipliers apply last. Base damage 20 on a part with multiplier 1.5 gives 30,
        // and a direct bleeding multiplier of 0.2 then adds 6 immediate bleed damage.
        float damageFinal = damageBefore * statusBodyPart.DamageMultipler;
        float directBleedDamage = damageFinal * statusBodyPart.DirectBleedingDamageMultiplier;

        bool bailout = false;
        // Id -1 marks that no skill gain is attached. Only an npc dealer hitting a living target
        // gets one.
        NTS_NpcSkillSyncInfo nts_NpcSSI = new NTS_NpcSkillSyncInfo() { NTIdentityIDNpc = -1 };
        if (damageDealer is Npc && !statusControllerTarget.IsDead())
        {
            int skillValue = combatInfo.GetPSICombatSkillInfo().SkillValueCreature;
            // The skill value is scaled by the target's melee or range hit multiplier and
            // truncated, so 10 × 1.25 gives 12.
            skillValue = isMelee ? (int)(skillValue * statusControllerTarget.SkillValueMeleeHitMultiplier) : (int)(skillValue * statusControllerTarget.SkillValueRangeHitMultiplier);
            nts_NpcSSI = isMelee ? NpcAttributeManager.ASV_CombatMelee((Npc)damageDealer, skillValue) : NpcAttributeManager.ASV_CombatRange((Npc)damageDealer, skillValue);
        }

        //Reaction
        AIAT.AGCheckCreatureActionAfterSEServer(statusControllerTarget.ReferencedObject, damageDealer);

        //Send
        StatusManager.NTSendAddSEInjuryServer(statusControllerTarget,
            iSEInjury,
            damageFinal,
            directBleedDamage,
            psiCSeinjuryInfo.BleedingDamagePerMinute,
            psiCSeinjuryInfo.BleedingTime,
            psiCSeinjuryInfo.RecoverTime,
            psiCSeinjuryInfo.MedicateValue,
            statusBodyPart.ID, isMelee ? StatusManager.KILLTYPE.ATTACK_MELEE : StatusManager.KILLTYPE.ATTACK_RANGE, nts_NpcSSI, damageDealer, bailout);

        //Adding Statuseffect Poisoning caused by attack
        AddCombatStatusInjuryPoisoning(statusControllerTarget, combatInfo);

        //ReactiAction
        AIF.CheckNpcBreakDownFightBackActionSEServer(statusControllerTarget.ReferencedObject, damageDealer);
    }

    /// <summary>
    /// Each poisoning entry is rolled on its own probability, so any number of them, or none, may
    /// apply. A null or empty list does nothing.
    /// </summary>
    private static void AddCombatStatusInjuryPoisoning(CreatureStatusController statusControllerTarget, CombatInfo combatInfo)
    {
        List<PSISEPoisoningInfo> psiSEpoisoningInfos = combatInfo.GetPSISEPoisoningInfos();
        if (psiSEpoisoningInfos == null || psiSEpoisoningInfos.Count == 0)
        {
            return;
        }

        foreach (PSISEPoisoningInfo psiPI in psiSEpoisoningInfos)
        {
            if (TRandom.GetRandomCheck01(psiPI.Probability))
            {
                StatusManager.NTSendAddSEPoisoningsServer(statusControllerTarget, psiPI.SEID, psiPI.Value);
            }
        }

    }

    //Targets
    public static bool CheckStatusControllerTargetAlreadyHostile(CombatViewController combatViewController, StatusController statusControllerTarget)
    {
        // Npc targets are judged with the npc search flags. Every other target, including
        // non-creatures, uses the animal flags.
        if (statusControllerTarget is NpcStatusController)
        {
            return IsHostileOwnerIDs(combatViewController.StatusController.GetOwnerID(), statusControllerTarget.GetOwnerID(), combatViewController.IsSearchNpcsHostile,
                combatViewController.IsSearchNpcsMain);
        }
        else
        {
            return IsHostileOwnerIDs(combatViewController.StatusController.GetOwnerID(), statusControllerTarget.GetOwnerID(), combatViewController.IsSearchAnimalsHostile,
                combatViewController.IsSearchAnimalsMain);
        }
    }
    /// <summary>
    /// With searchMain set, every pair counts as hostile. Otherwise only a hostile owner connection
    /// counts, and only when seachHostile is set.
    /// </summary>
    private static bool IsHostileOwnerIDs(int ownerID0, int ownerID1, bool seachHostile = true, bool searchMain = false)
    {
        if (seachHostile)
        {
            if (AIPlayerManager.IsOwnerConnectionHostile(ownerID0, ownerID1))
            {
                return true;
            }
        }
        if (searchMain)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Same rule as IsHostileOwnerIDs, applied to AI players instead of owner ids.
    /// </summary>
    private static bool IsHostile(AIPlayer aiPlayer0, AIPlayer aiPlayer1, bool seachHostile = true, bool searchMain = false)
    {
        if (seachHostile)
        {
            if (AIPlayerManager.IsOwnerConnectionHostile(aiPlayer0, aiPlayer1))
            {
                return true;
            }
        }
        if (searchMain)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rebuilds the controller's target list from scratch. The list is cleared first and stays
    /// empty when the view is disabled or the owner has no AI player.
    /// </summary>
    public static void UpdateCombatViewController(CombatViewController combatViewController, int ownerID)
    {
        combatViewController.Clear();

        if (combatViewController.IsViewDisabled)
        {
            return;
        }

        AIPlayer aip = AIPlayerManager.GetAIPlayer(ownerID);
        if (aip == null)
        {
            return;
        }

        // TDistanceSearch is shared static state, so it is cleared before candidates are collected
        // and read right after the search.
        TDistanceSearch.Clear();
        // An npc qualifies when it is hostile by the npc flags, alive, in range and visible, not
        // leaving the map, and not after an immobilization. Npcs without an AI player are skipped.
        foreach (Npc npc in NpcManager.Npcs)
        {
            AIPlayer aip1 = npc.NTIdentity.GetAIPlayer();
            if (aip1 == null)
            {
                continue;
            }
            if (!IsHostile(aip, aip1, combatViewController.IsSearchNpcsHostile, combatViewController.IsSearchNpcsMain))
            {
                continue;
            }
            if (npc.NpcStatusController.IsDead())
            {
                continue;
            }
            if (!IsCombatControllerTargetInRangeAndVisible(combatViewController, npc.NpcStatusController))
            {
                continue;
            }
            if (AIControllerNpcAttack.IsNpcLeavingMap(npc))
            {
                continue;
            }
            if (npc.CreatureCombatController.IsAfterImmobilized())
            {
                continue;
            }
            TDistanceSearch.Add(npc.NpcStatusController, npc.transform.position, 0);
        }

        // An animal needs hostility by the animal flags, life, range and visibility.
        foreach (Animal animal in NpcManager.Animals)
        {
            AIPlayer aip1 = animal.NTIdentity.GetAIPlayer();
            if (aip1 == null)
            {
                continue;
            }
            if (!IsHostile(aip, aip1, combatViewController.IsSearchAnimalsHostile, combatViewController.IsSearchAnimalsMain))
            {
                continue;
            }
            if (animal.AnimalStatusController.IsDead())
            {
                continue;
            }
            if (!IsCombatControllerTargetInRangeAndVisible(combatViewController, animal.AnimalStatusController))
            {
                continue;
            }
            TDistanceSearch.Add(animal.AnimalStatusController, animal.transform.position, 0);
        }

        // Turrets are considered only when IsSearchTurrets is set, and they use the npc hostility
        // flags. No life check is made for them.
        foreach (BuildComponentTurret bc in MainManager.BuildingManager.BuildComponentsTurret)
        {
            AIPlayer aip1 = bc.NTIdentity.GetAIPlayer();
            if (aip1 == null)
            {
                continue;
            }
            if (!combatViewController.IsSearchTurrets)
            {
                continue;
            }
            if (!IsHostile(aip, aip1, combatViewController.IsSearchNpcsHostile, combatViewController.IsSearchNpcsMain))
            {
                continue;
            }
            if (!IsCombatControllerTargetInRangeAndVisible(combatViewController, bc.BuildComponentStatusController))
            {
                continue;
            }
            TDistanceSearch.Add(bc.BuildComponentStatusController, bc.transform.position, 0);
        }

        // Candidates are searched in 3D from the controller's position, then copied in the order
        // TDistanceSearch leaves them.
        TDistanceSearch.SearchSL(combatViewController.StatusController.transform.position, TDistanceSearch.MODE.SEARCH_3D, false); // No time cost

        foreach (TDistanceMember distMember in TDistanceSearch.TDistanceMembers)
        {
            combatViewController.StatusControllerTargets.Add((StatusController)distMember.ReferencedObject);
        }
    }

    /// <summary>
    /// Uses the controller's own view range and its own list of colliders to ignore.
    /// </summary>
    public static bool IsCombatControllerTargetInRangeAndVisible(CombatViewController combatViewController, StatusController statusControllerTarget)
    {
        return IsStatusControllerInRangeAndVisible(combatViewController.StatusController, statusControllerTarget, combatViewController.ViewRange, combatViewController.CollidersdIgnoreRayCast);
    }

    /// <summary>
    /// The squared-distance test runs first, so no raycast is made for targets out of range.
    /// </summary>
    public static bool IsStatusControllerInRangeAndVisible(StatusController statusControllerMain, StatusController statusControllerTarget, float viewRange, List<Collider> collidersToIgnore = null)
    {
        if (!IsStatusControllerInRange(statusControllerMain, statusControllerTarget, viewRange))
        {
            return false;
        }
        if (!IsStatusControllerVisible(statusControllerMain, statusControllerTarget, collidersToIgnore))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Compares squared distances to avoid a square root. View range 10 accepts a squared distance
    /// up to 100, so exactly 10 counts as in range.
    /// </summary>
    public static bool IsStatusControllerInRange(StatusController statusControllerMain, StatusController statusControllerTarget, float viewRange)
    {
        float sqrDistance = GetStatusControllersSqrDistance(statusControllerMain, statusControllerTarget);
        if (sqrDistance > viewRange * viewRange)
        {
            return false;
        }
        return true;
    }

    public static bool IsStatusControllerVisible(StatusController statusControllerMain, StatusController statusControllerTarget, List<Collider> collidersToIgnore = null)
    {
        float range;
        return IsStatusControllerVisible(statusControllerMain, statusControllerTarget, out range, collidersToIgnore);
    }

    /// <summary>
    /// The target is visible when the first thing the ray hits belongs to it. The ray runs 3 units
    /// past the target's aim middle point so its collider is reached. range is the distance to the
    /// first hit, or the full ray length when nothing is hit.
    /// </summary>
    public static bool IsStatusControllerVisible(StatusController statusControllerMain, StatusController statusControllerTarget, out float range, List<Collider> collidersToIgnore = null)
    {
        Vector3 directionToTarget = statusControllerTarget.GetAimMiddlePosition() - statusControllerMain.GetAimMiddlePosition();
        Ray ray = new Ray(statusControllerMain.GetAimMiddlePosition(), directionToTarget);
        float rayCastLength = directionToTarget.magnitude + 3f;

        //Ignore test
        StartColliderIgnore(collidersToIgnore);

        RaycastHit rayCastHit;
        bool raycast = Physics.Raycast(ray, out rayCastHit, rayCastLength, MainManager.Constants.LAYERMASK_COMBAT);

        //Reset ignore
        StopColliderIgnore(collidersToIgnore);

        if (raycast)
        {
            range = rayCastHit.distance;
            StatusController statusControllerHit = StatusController.IsHitStatusController(rayCastHit);
            if (statusControllerHit == statusControllerTarget)
            {
                return true;
            }
            return false;
        }
        range = rayCastLength;
        return false;
    }

    /// <summary>
    /// Checks range first, then runs the ray-cast-all visibility test, which may see through
    /// creatures of allowed owners. The hit distance is discarded.
    /// </summary>
    public static bool CheckInRangeAndVisibleRayCastAll(StatusController statusControllerMain, StatusController statusControllerTarget, float viewRange, int ownerIdForbidden, List<Collider> collidersToIgnore = null)
    {
        if (!IsStatusControllerInRange(statusControllerMain, statusControllerTarget, viewRange))
        {
            return false;
        }
        float range; //ignored
        if (!IsStatusControllerVisibleRayCastAll(statusControllerMain, statusControllerTarget, out range, ownerIdForbidden, collidersToIgnore))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same squared-distance test, measured from a fixed world position.
    /// </summary>
    public static bool IsStatusControllerInRange(Vector3 startPosition, StatusController statusControllerTarget, float viewRange)
    {
        float sqrDistance = GetStatusControllersSqrDistance(startPosition, statusControllerTarget);
        if (sqrDistance > viewRange * viewRange)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Visibility from a fixed position, with no ignore list and no range output. The ray again
    /// extends 3 units past the target.
    /// </summary>
    public static bool IsStatusControllerVisible(Vector3 startPosition, StatusController statusControllerTarget)
    {
        Vector3 directionToTarget = statusControllerTarget.GetAimMiddlePosition() - startPosition;
        Ray ray = new Ray(startPosition, directionToTarget);
        float rayCastLength = directionToTarget.magnitude + 3f;

        RaycastHit rayCastHit;
        if (Physics.Raycast(ray, out rayCastHit, rayCastLength, MainManager.Constants.LAYERMASK_COMBAT))
        {
            StatusController statusControllerHit = StatusController.IsHitStatusController(rayCastHit);
            if (statusControllerHit == statusControllerTarget)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Unlike the single raycast, this view can pass through creatures. Hits are examined nearest
    /// first: the target returns true, and anything that is not a creature blocks. A creature
    /// blocks when no forbidden list is given or when its owner is in the list.
    /// </summary>
    public static bool IsStatusControllerVisibleRayCastAll(Vector3 startPosition, StatusController statusControllerTarget, out float range, List<int> ownerIdsForbidden = null, List<Collider> collidersToIgnore = null)
    {
        Vector3 directionToTarget = statusControllerTarget.GetAimMiddlePosition() - startPosition;
        Ray ray = new Ray(startPosition, directionToTarget);
        float rayCastLength = directionToTarget.magnitude + 3f;

        range = 0;

        //Ignore test
        StartColliderIgnore(collidersToIgnore);

        // RaycastNonAlloc fills at most 256 hits in no guaranteed order, hence the copy and the
        // sort by distance.
        int raycastCount = Physics.RaycastNonAlloc(ray, rayCastHitsNonAllocA, rayCastLength, MainManager.Constants.LAYERMASK_COMBAT);

        //Reset ignore
        StopColliderIgnore(collidersToIgnore);

        rayCastHitsNonAlloc.Clear();
        for (int i = 0; i < raycastCount; i++)
        {
            rayCastHitsNonAlloc.Add(rayCastHitsNonAllocA[i]);
        }

        rayCastHitsNonAlloc.Sort((hit1, hit2) => hit1.distance.CompareTo(hit2.distance));

        // Example: hits at distance 2 (a creature of owner 3) and 5 (the target), with forbidden
        // list {1}, pass the creature and return true. With forbidden list {3}, false is returned
        // at distance 2.
        for (int i = 0; i < rayCastHitsNonAlloc.Count; i++)
        {
            // range ends as the distance of the last hit examined. With no hits it stays 0 and is
            // replaced by the full ray length below.
            range = rayCastHitsNonAlloc[i].distance;
            StatusController statusControllerHit = StatusController.IsHitStatusController(rayCastHitsNonAlloc[i]);
            if (statusControllerHit == statusControllerTarget)
            {
                return true;
            }
            else if (statusControllerHit == null || !(statusControllerHit is CreatureStatusController))
            {
                //cannot be a creature from a friendly player
                return false;
            }
            if (ownerIdsForbidden == null)
            {
                return false;
            }
            else
            {
                int ownerHit = statusControllerHit.GetNTIdentity().OwnerID;
                foreach (int ownerIdForbidden in ownerIdsForbidden)
                {
                    if (ownerHit == ownerIdForbidden)
                    {
                        return false;
                    }
                }
            }
        }

        if (range == 0)
        {
            range = rayCastLength;
        }
        return false;
    }

    /// <summary>
    /// The single forbidden owner is wrapped in the shared list, which the next such call
    /// overwrites.
    /// </summary>
    public static bool IsStatusControllerVisibleRayCastAll(StatusController statusControllerMain, StatusController statusControllerTarget, out float range, int ownerIdForbidden, List<Collider> collidersToIgnore = null)
    {
        ownerIdsforbiddenSL.Clear();
        ownerIdsforbiddenSL.Add(ownerIdForbidden);
        return IsStatusControllerVisibleRayCastAll(statusControllerMain.GetAimMiddlePosition(), statusControllerTarget, out range, ownerIdsforbiddenSL, collidersToIgnore);
    }

    public static bool IsStatusControllerVisibleRayCastAll(Vector3 startPosition, StatusController statusControllerTarget, out float range, int ownerIdForbidden, List<Collider> collidersToIgnore = null)
    {
        ownerIdsforbiddenSL.Clear();
        ownerIdsforbiddenSL.Add(ownerIdForbidden);
        return IsStatusControllerVisibleRayCastAll(startPosition, statusControllerTarget, out range, ownerIdsforbiddenSL, collidersToIgnore);
    }

    public static bool IsStatusControllerVisibleRayCastAll(StatusController statusControllerMain, StatusController statusControllerTarget, out float range, List<int> ownerIdsForbidden = null, List<Collider> collidersToIgnore = null)
    {
        return IsStatusControllerVisibleRayCastAll(statusControllerMain.GetAimMiddlePosition(), statusControllerTarget, out range, ownerIdsForbidden, collidersToIgnore);
    }

    /// <summary>
    /// Disables the given colliders and records each one's previous enabled flag by index; null
    /// entries record false so indices stay aligned. StopColliderIgnore with the same list must
    /// follow before another Start, because the saved flags live in one shared list.
    /// </summary>
    public static void StartColliderIgnore(List<Collider> collidersToIgnore)
    {
        if (collidersToIgnore != null && collidersToIgnore.Count != 0)
        {
            collidersIgnoreOldEnabledStates.Clear();
            foreach (Collider c in collidersToIgnore)
            {
                if (c == null)
                {
                    collidersIgnoreOldEnabledStates.Add(false);
                    continue;
                }
                collidersIgnoreOldEnabledStates.Add(c.enabled);
                c.enabled = false;
            }
        }
    }

    /// <summary>
    /// Restores each non-null collider's saved flag by index. The saved list is cleared even when
    /// nothing was ignored.
    /// </summary>
    public static void StopColliderIgnore(List<Collider> collidersToIgnore)
    {
        if (collidersToIgnore != null && collidersToIgnore.Count != 0)
        {
            for (int i = 0; i < collidersToIgnore.Count; i++)
            {
                if (collidersToIgnore[i] == null)
                {
                    continue;
                }
                collidersToIgnore[i].enabled = collidersIgnoreOldEnabledStates[i];
            }
        }
        collidersIgnoreOldEnabledStates.Clear();
    }

    //Distances
    public static float GetStatusControllersDistance(StatusController statusController0, StatusController statusController1)
    {
        // Distances here are measured between aim middle points, not between transforms.
        return Vector3.Distance(statusController0.GetAimMiddlePosition(), statusController1.GetAimMiddlePosition());
    }
    public static float GetStatusControllersSqrDistance(StatusController statusController0, StatusController statusController1)
    {
        return Vector3.SqrMagnitude(statusController0.GetAimMiddlePosition() - statusController1.GetAimMiddlePosition());
    }

    public static float GetStatusControllersSqrDistance(Vector3 position, StatusController statusController1)
    {
        return Vector3.SqrMagnitude(position - statusController1.GetAimMiddlePosition());
    }

    //Range creature attack
    public static Vector3 CreateGunAccuracyDirection(Vector3 direction, float spreadFactor)
    {
        // The direction is normalized, each axis is shifted by an independent random amount within
        // ±spreadFactor, and the result is normalized again. With spreadFactor 0.1, each component
        // of the unit vector moves by at most 0.1 before the renormalization.
        direction.Normalize();
        direction.x += TRandom.Range(-spreadFactor, spreadFactor);
        direction.y += TRandom.Range(-spreadFactor, spreadFactor);
        direction.z += TRandom.Range(-spreadFactor, spreadFactor);
        return direction.normalized; //Settings: AimCorrection
    }

    public static TFlightPath CreateFlightPathAccuracy(BuildComponentArtillery buildComponentArtillery, TFlightPath flightPath, float spreadFactor)
    {
        // The yaw (euler y of the rotation) and the shot angle are each shifted by an independent
        // random amount within ±spreadFactor. The result is written into tFlightPath and returned.
        Vector3 angle = flightPath.Rotation.eulerAngles;
        angle.y += TRandom.Range(-spreadFactor, spreadFactor);

        float angleShot = flightPath.Angle + TRandom.Range(-spreadFactor, spreadFactor); //Settings: AimCorrection - Builder only!
        TFlightPath tFlightPath = flightPath;
        tFlightPath.Angle = angleShot;
        tFlightPath.Rotation = Quaternion.Euler(angle);
        return tFlightPath;
    }

    //Melee Targets
    public static float IsFacingTo(StatusController statusController0, StatusController statusController1)
    {
        // Returns the horizontal angle in degrees, from 0 to 180, between the first controller's
        // forward and the direction to the second; 0 means facing it directly. Both vectors are
        // flattened before the comparison.
        Vector3 directionOfStatusController0 = statusController0.transform.forward;
        Vector3 directionToStatusController1 = statusController1.transform.position - statusController0.transform.position;
        directionOfStatusController0.y = 0;
        directionToStatusController1.y = 0;
        return Vector3.Angle(directionOfStatusController0, directionToStatusController1);
    }

    //Melee HuntingPosition
    public static TerrainBlock CaluclateRangeHuntingPositionMelee(StatusController statusControllerMain, StatusController statusControllerTarget, TerrainBlock terrainBlockMain)
    {
        // Fails fast when no valid path leads to the target's block.
        TerrainBlock targetTerrainBlock = statusControllerTarget.GetTerrainBlockOfStatusController();
        MoveController moveController = Creature.TryGetMoveControllerOfCreature(statusControllerMain.ReferencedObject);

        if (!TerrainPathManager.IsTerrainPathValidOnly(moveController.GetCurrentTerrainBlock(), targetTerrainBlock, moveController.TPNL))
        {
            return null;
        }

        // Candidates are the reachable blocks one link away from the target's block.
        List<TerrainBlock> TerrainBlocksNeighbours = GetSouroundingReachableTerrainBlocks(targetTerrainBlock, 1);

        TDistanceSearch.Clear();
        foreach (TerrainBlock nLink in TerrainBlocksNeighbours)   //Check if huntingTerrainBlock can be reachable
        {
            // Blocks already used as a path end are skipped, unless it is the caller's own end
            // block, which stays usable.
            if (AIPathManager.IsTerrainPathEndUsed(nLink) && nLink != terrainBlockMain)
            {
                continue;
            }
            TDistanceSearch.Add(nLink, (Vector3)nLink.TerrainBlockIndex, 0);
        }

        // Candidates are ordered by block-index distance from the mover's current block, and the
        // first one with a valid path wins. TDistanceSearch is cleared before every return because
        // it is shared.
        TDistanceSearch.SearchSL((Vector3)moveController.GetCurrentTerrainBlock().TerrainBlockIndex, TDistanceSearch.MODE.SEARCH_3D, false); // No time cost
        for (int i = 0; i < TDistanceSearch.TDistanceMembers.Count; i++)
        {
            TerrainBlock candidate = (TerrainBlock)TDistanceSearch.TDistanceMembers[i].ReferencedObject;

            if (!TerrainPathManager.IsTerrainPathValidOnly(moveController.GetCurrentTerrainBlock(), candidate, moveController.TPNL))
            {
                continue;
            }

            TDistanceSearch.Clear();
            return candidate;
        }
        TDistanceSearch.Clear();
        return null;
    }

    //Range HuntingPosition
    public static TerrainBlock CaluclateRangeHuntingPositionRange(Creature creature, StatusController statusController, float huntingRange, float maxRange)
    {
        CreatureStatusController creatureStatusController = Creature.TryGetStatusControllerOfCreature(creature);
        MoveController moveController = Creature.TryGetMoveControllerOfCreature(creature);

        // Both limits get a 0.05 tolerance. maxRange 8 becomes 8.05, and huntingRange 6 becomes
        // 5.95, whose square is about 35.4.
        maxRange += 0.05f; //Set tolerance for chasing to current target
        huntingRange -= 0.05f; //Set tolerance for searching first path blocks

        TerrainBlock targetTerrainBlock = statusController.GetTerrainBlockOfStatusController();
        if (!TerrainPathManager.IsTerrainPathValidOnly(moveController.GetCurrentTerrainBlock(), targetTerrainBlock, moveController.TPNL))
        {
            return null;
        }

        // Builds a full path into TerrainNavigationManager.TerrainPath. The list used below
        // belongs to that manager and is modified in place.
        if (!TerrainNavigationManager.TryCreateValidTerrainPath(moveController.GetCurrentTerrainBlock(), targetTerrainBlock, moveController.TPNL, TerrainNavigationManager.TERRAINPATHSEARCHTYPE.DEFAULT))
        {
            return null;
        }

        List<TerrainNavLevel> TerrainNavLevels_Path = TerrainNavigationManager.TerrainPath.TerrainNavLevelsPath;

        // The final path entry is dropped. If nothing remains, there is no position to shoot from.
        TerrainNavLevels_Path.RemoveAt(TerrainNavLevels_Path.Count - 1);

        if (TerrainNavLevels_Path.Count == 0)
        {
            return null;
        }

        // Walks back from the target end of the path to the first block farther than huntingRange
        // from the target, or stops at index 0.
        int startIndex = TerrainNavLevels_Path.Count - 1;
        for (; startIndex >= 0; startIndex--)
        {
            float sqrDistance = Vector3.SqrMagnitude((Vector3)(TerrainNavLevels_Path[startIndex].TerrainBlock.TerrainBlockIndex - targetTerrainBlock.TerrainBlockIndex));
            if (startIndex == 0 || sqrDistance > (huntingRange* huntingRange))
            {
                break;
            }
        }

        //Range = ViewRang including gun range
        for (int i = startIndex; i < TerrainNavLevels_Path.Count; i++) //Start near at target AND going far away until target is first reachable
        {
            // From that block on toward the target, the first block with line of sight is
            // returned, so positions near the hunting range are preferred over ones close to the
            // target.
            if (CheckIfHuntingPointIsVisible(TerrainNavLevels_Path[i].TerrainBlock, creatureStatusController, statusController))
            {
                return TerrainNavLevels_Path[i].TerrainBlock;
            }
        }

        // Next, blocks up to four links around the target are tried, outermost ring first.
        List<TerrainBlock> TerrainBlocksNeighbours = GetSouroundingReachableTerrainBlocks(targetTerrainBlock, 4);
        foreach (TerrainBlock nLink in TerrainBlocksNeighbours)   //Check if huntingTerrainBlock can be reachable
        {
            if (CheckIfHuntingPointIsVisible(nLink, creatureStatusController, statusController))
            {
                TerrainBlock t = nLink;
                return t;
            }
        }

        // Last resort: up to nine path blocks before startIndex. Each is accepted only if it is
        // visible and within the widened maxRange.
        for (int i = startIndex-1; i >= 0 && i > startIndex-10; i--) //Only allowed in max range + 1
        {
            float sqrDistance = Vector3.SqrMagnitude((Vector3)(TerrainNavLevels_Path[i].TerrainBlock.TerrainBlockIndex - targetTerrainBlock.TerrainBlockIndex));
            if (CheckIfHuntingPointIsVisible(TerrainNavLevels_Path[i].TerrainBlock, creatureStatusController, statusController) && sqrDistance < (maxRange* maxRange))
            {
                return TerrainNavLevels_Path[i].TerrainBlock;
            }
        }
        return null;
    }

    //Sray surounding cirle around terrainblock

    private static List<TerrainBlock> GetSouroundingReachableTerrainBlocks(TerrainBlock terrainBlock, int range)
    {
        // Breadth-first walk over nav links, starting from the block itself. rangeCount counts
        // finished rings, and rangeCount_Max marks the index where the current ring ends.
        terrainBlockSourounding.Clear();
        terrainBlockSourounding.Add(terrainBlock);
        int rangeCount = 0;
        int rangeCount_Max = 1;

        for (int i = 0; i < terrainBlockSourounding.Count; i++)
        {
            TerrainNavLevel terrainNavLevelTarget = terrainBlockSourounding[i].TerrainNavLevel;
            foreach (TerrainNavLevel nLink in terrainNavLevelTarget.TerrainNavLevelLinks)
            {
                if (!terrainBlockSourounding.Contains(nLink.TerrainBlock))
                {
                    terrainBlockSourounding.Add(nLink.TerrainBlock);
                }
            }

            // When the last block of a ring has been processed, everything added so far forms the
            // next ring. For range 1 the loop stops after the start block, leaving only it and its
            // direct links.
            if (i + 1 == rangeCount_Max)
            {
                rangeCount++;
                rangeCount_Max = terrainBlockSourounding.Count;
            }
            if (rangeCount >= range)
            {
                break;
            }
        }
        // The start block is removed and the order reversed, so the blocks found last, the
        // outermost ones, come first.
        terrainBlockSourounding.RemoveAt(0);
        terrainBlockSourounding.Reverse();

        return terrainBlockSourounding;
    }

    //HuntingPositionPredition
    public static bool CheckIfHuntingPointIsInRange(TerrainBlock terrainBlock, StatusController statusControllerMain, StatusController statusControllerTarget, float range)
    {
        // The test point is the block's top middle, raised by the target's local Y offset.
        return IsStatusControllerInRange((TF.GetTerrainBlockGlobalTopMiddlePosition(terrainBlock) + new Vector3(0, statusControllerTarget.GetLocalYOffset(), 0)),
              statusControllerTarget, range);
    }

    public static bool CheckIfHuntingPointIsVisible(TerrainBlock terrainBlock, StatusController statusControllerMain, StatusController statusControllerTarget)
    {
        // Same test point as the range check; this visibility test uses no ignore list.
        return IsStatusControllerVisible((TF.GetTerrainBlockGlobalTopMiddlePosition(terrainBlock) + new Vector3(0, statusControllerTarget.GetLocalYOffset(), 0)),
          statusControllerTarget);
    }

    //Melee Combat
    public static void TryForceMeleeCombat(StatusController statusControllerMain, StatusController statusControllerTarget, TerrainBlock terrainBlockEndMain, CreatureJobCombatMelee.TYPE type)
    {
        //Creature
        if (statusControllerTarget is CreatureStatusController)
        {
            // Only creature targets can be forced into melee; any other target is ignored.
            TryForceMeleeCombatCreature(statusControllerMain, statusControllerTarget, terrainBlockEndMain, type);
        }
    }

    private static void TryForceMeleeCombatCreature(StatusController statusControllerMain, StatusController statusControllerTarget, TerrainBlock terrainBlockEndMain, CreatureJobCombatMelee.TYPE type)
    {
        TerrainBlock terrainBlockMain = statusControllerMain.GetTerrainBlockOfStatusController();
        TerrainBlock terrainBlockTarget = statusControllerTarget.GetTerrainBlockOfStatusController();

        // Any missing block, nav level or end block aborts the attempt.
        if (terrainBlockMain == null || terrainBlockTarget == null || terrainBlockMain.TerrainNavLevel == null || terrainBlockTarget.TerrainNavLevel == null
            || terrainBlockEndMain == null)
        {
            return;
        }
        // The block-index distance must be within MELEE_ATTACK_RANGE.
        if (Vector3.Distance((Vector3)terrainBlockMain.TerrainBlockIndex, (Vector3)terrainBlockTarget.TerrainBlockIndex) > MELEE_ATTACK_RANGE)
        {
            return;
        }

        // The attacker's block is replaced by a free block next to the target. It is null when no
        // candidate has a valid path, and it is passed on unchanged in that case.
        terrainBlockMain = CaluclateRangeHuntingPositionMelee(statusControllerMain, statusControllerTarget, terrainBlockEndMain);

        // Each forced job gets a fresh seed drawn from Unity's random generator over the full int
        // range.
        JobSelectInfo jobSelectInfoMain = CreatureJobCombatMelee.CreateJobSelectInfoForcedMelee((Creature)statusControllerMain.ReferencedObject, statusControllerTarget, terrainBlockMain,
            UnityEngine.Random.Range(int.MinValue, int.MaxValue), type);
        MainManager.NpcJobManager.NpcJobsSelectInfo.SelectNpcJob(jobSelectInfoMain);

        //Option to get attacked by another creature -> check IsMeleeCombatStatic
        if (statusControllerTarget.ReferencedObject is Creature)
        {
            // The target is made to fight back unless it is dead, melee-static, already in melee
            // with a creature target, or an immobilized npc.
            Creature creatureTarget = (Creature)statusControllerTarget.ReferencedObject;
            CreatureStatusController cscTarget = Creature.TryGetStatusControllerOfCreature(statusControllerTarget.ReferencedObject);
            if (cscTarget.IsDead())
            {
                return;
            }
            if (creatureTarget.IsMeleeCombatStatic())
            {
                return;
            }
            CreatureCombatController ccc = Creature.TryGetCombatControllerOfCreature(statusControllerTarget.ReferencedObject);
            if (ccc.IsInMeleeCombat && ccc.StatusControllerTarget is CreatureStatusController)
            {
                return;
            }
            if (statusControllerTarget.ReferencedObject is Npc)
            {
                Npc npcTarget = (Npc)statusControllerTarget.ReferencedObject;
                if (npcTarget.NpcStatusController.IsImmobilized())
                {
                    return;
                }
                if (npcTarget.NpcStatusController.IsInBreakDown())
                {
                    // The breakdown override is raised only while the target npc's job is being
                    // selected.
                    JVF.IS_IGNORE_BREAKDOWN_SERVER = true;
                }
                JobSelectInfo jobSelectInfoTarget = CreatureJobCombatMelee.CreateJobSelectInfoForcedMelee((Creature)statusControllerTarget.ReferencedObject, statusControllerMain, terrainBlockTarget,
                    UnityEngine.Random.Range(int.MinValue, int.MaxValue), CreatureJobCombatMelee.TYPE.COMBAT);
                MainManager.NpcJobManager.NpcJobsSelectInfo.SelectNpcJob(jobSelectInfoTarget);
                if (npcTarget.NpcStatusController.IsInBreakDown())
                {
                    JVF.IS_IGNORE_BREAKDOWN_SERVER = false;
                }
            }
            else
            {
                JobSelectInfo jobSelectInfoTarget = CreatureJobCombatMelee.CreateJobSelectInfoForcedMelee((Creature)statusControllerTarget.ReferencedObject, statusControllerMain, terrainBlockTarget,
                    UnityEngine.Random.Range(int.MinValue, int.MaxValue), CreatureJobCombatMelee.TYPE.COMBAT);
                MainManager.NpcJobManager.NpcJobsSelectInfo.SelectNpcJob(jobSelectInfoTarget);
            }
        }
    }

    public static bool IsCreateFleeAllowedMelee(Creature creature)
    {
        // Fleeing is refused only when all three conditions hold: the creature is in melee, the
        // flee cooldown check fails, and at least one attacker is engaging it in melee.
        CreatureCombatController ccc = Creature.TryGetCombatControllerOfCreature(creature);

        if (ccc.IsInMeleeCombat && !ccc.NTTimerCDFlee.CheckWithMaxSet() && ccc.StatusControllersAttackingThisMelee.Count != 0) //No flee allowed, when someone is CHASING this target
        {
            return false;
        }
        return true;
    }

    //Melee attack
    public static void TryAttackMeleeAOEFromCreature(StatusController statusControllerMain, CombatInfoMelee combatInfo, CombatMeeleController combatMeleeController)
    {
        // Collects every living npc and animal other than the attacker whose transform lies
        // strictly within RangeAOE, compared squared (RangeAOE 2 gives 4), whatever its owner.
        // Each collected target is then attacked in turn.
        statusControllersAOE.Clear();
        float range = combatInfo.RangeAOE * combatInfo.RangeAOE;
        foreach (Npc npc in NpcManager.Npcs)
        {
            if (npc.NpcStatusController.IsAlive() && npc.NpcStatusController != statusControllerMain && Vector3.SqrMagnitude(npc.transform.position - statusControllerMain.transform.position) < range)
            {
                statusControllersAOE.Add(npc.NpcStatusController);
            }
        }
        foreach (Animal animal in NpcManager.Animals)
        {
            if (animal.AnimalStatusController.IsAlive() && animal.AnimalStatusController != statusControllerMain && Vector3.SqrMagnitude(animal.transform.position - statusControllerMain.transform.position) < range)
            {
                statusControllersAOE.Add(animal.AnimalStatusController);
            }
        }

        foreach (StatusController statusController in statusControllersAOE)
        {
            TryAttackMeleeFromCreature(statusControllerMain, statusController, combatInfo, combatMeleeController);
        }

    }

    public static void TryAttackMeleeFromCreature(StatusController statusControllerMain, StatusController statusControllerTarget, CombatInfoMelee combatInfo, CombatMeeleController combatMeleeController)
    {
        // The target may have no creature combat controller, for example a plant. In that case the
        // hit and block rolls are skipped and the attack always proceeds to damage.
        CreatureCombatController cControllerMain = Creature.TryGetCombatControllerOfCreature(statusControllerMain.ReferencedObject);
        CreatureCombatController cControllerTarget = Creature.TryGetCombatControllerOfCreature(statusControllerTarget.ReferencedObject);

        Vector3 directionToTarget = statusControllerTarget.GetAimMiddlePosition() - statusControllerMain.GetAimMiddlePosition();
        Ray ray = new Ray(statusControllerMain.GetAimMiddlePosition(), directionToTarget);
        float rayCastLength = directionToTarget.magnitude + 1f;

        //Ignore creatures provoking areas
        StartColliderIgnore(cControllerMain.CombatViewController.CollidersdIgnoreRayCast);

        RaycastHit rayCastHit;
        // The attacker's own ignore colliders are disabled for this raycast only.
        bool raycast = Physics.Raycast(ray, out rayCastHit, rayCastLength, MainManager.Constants.LAYERMASK_COMBAT);

        //Reset ignore
        StopColliderIgnore(cControllerMain.CombatViewController.CollidersdIgnoreRayCast);

        if (cControllerTarget != null)
        {
            Vector2 probabilities = Vector2.zero;
            // An area attack judges the shield by the actual direction to each target; a single
            // attack judges it by the attacker's forward.
            if (combatInfo.IsAOE)
            {
                //If multi attack, direction ra needed, instead forward
                Vector3 directionFromCombat = cControllerTarget.transform.position - cControllerMain.transform.position;
                directionFromCombat.y = 0;
                if (directionFromCombat == Vector3.zero)
                {
                    directionFromCombat = -cControllerTarget.transform.forward;
                }
                probabilities = CaluclateMeeleForceToDefence(GetFinalCombatMeleeForceValue(cControllerMain), GetFinalCombatMeleeDefenceValueAll(cControllerTarget), GetFinalCombatMeleeDefenceValueShield(cControllerTarget),
                    directionToTarget, cControllerTarget);
            }
            else
            {
                probabilities = CaluclateMeeleForceToDefence(GetFinalCombatMeleeForceValue(cControllerMain), GetFinalCombatMeleeDefenceValueAll(cControllerTarget), GetFinalCombatMeleeDefenceValueShield(cControllerTarget),
                    cControllerMain.transform.forward, cControllerTarget);
            }

            if (DebugSettings.IS_ALLOWED_ATTACK_OWN_COLONISTS)
            {
                Log.Writeln("hitpobability " + probabilities.x + " " + probabilities.y + " " + GetFinalCombatMeleeForceValue(cControllerMain) + " " + GetFinalCombatMeleeDefenceValueAll(cControllerTarget));
            }

            // The draws use the melee controller's CurrentSeed, passed by reference, and the
            // previous random state is restored afterwards.
            TRandom.SaveStateAndInitNew(ref combatMeleeController.CurrentSeed);
            // The attack lands only if both draws succeed. y is the chance against the shield
            // defence, or 1 when the shield does not apply; x is the chance against the overall
            // defence. Force 30 against overall defence 10 gives an x of 0.75.
            bool hit = UnityEngine.Random.Range(0f, 1f) <= probabilities.y;
            bool blocked = UnityEngine.Random.Range(0f, 1f) <= probabilities.x;
            TRandom.RestoreState();
            string materialType = null;
            bool isWB = false;
            if (cControllerTarget.Creature is Npc)
            {
                Npc targetNpc = (Npc)cControllerTarget.Creature;
                if (!targetNpc.NpcItemUseController.ItemUnitWeaponBlock.IsNull() && targetNpc.NpcItemUseController.ItemUnitWeaponBlock.Item is ItemWeaponBlock)
                {
                    materialType = ((ItemWeaponBlock)targetNpc.NpcItemUseController.ItemUnitWeaponBlock.Item).PSIWeaponShieldInfo.MaterialType;
                    isWB = true;
                }
                else
                {
                    // Without a held block weapon, the creature's body-block material is shown.
                    materialType = cControllerTarget.Creature.ItemCreature.PSICreatureStatusInfo.MaterialWhenBodyBlock;
                }
            }
            else if (cControllerTarget.Creature is Animal)
            {
                materialType = cControllerTarget.Creature.ItemCreature.PSICreatureStatusInfo.MaterialWhenBodyBlock;
            }

            if (!hit || !blocked)
            {
                if (!hit)
                {
                    Log.Writeln("Hit blocked (S)! (" + ((1f - probabilities.y) * 100f).ToString("0.00") + "%) DamageDealer: " + Creature.TryGetNemeOfCreature(statusControllerMain.ReferencedObject));
                }
                if (!blocked)
                {
                    Log.Writeln("Hit blocked (D)! (" + ((1f - probabilities.x) * 100f).ToString("0.00") + "%) DamageDealer: " + Creature.TryGetNemeOfCreature(statusControllerMain.ReferencedObject));
                }

                //Shield block impact
                ImpactManager.SpawnRightShieldBlockImpactStatusController(statusControllerTarget, rayCastHit, directionToTarget,
                    PoolObjectProjectile.PROJECTILE_TYPE.NULL, materialType, isWB ? "melee" : "blocked", null);
                return;
            }
        }

        // Plants get their own upward-pointing impact, independent of the raycast.
        if (statusControllerTarget is TerrainPlantStatusController)
        {
            ImpactManager.SpawnRightImpactOnStatusControllerPlant((TerrainPlantStatusController)statusControllerTarget, Vector3.up);
        }

        // An impact is spawned only when the raycast hit; the damage below does not depend on it.
        if (raycast)
        {
            //Impact
            ImpactManager.SpawnRightImpactStatusControllerMelee(statusControllerTarget, rayCastHit, directionToTarget, null);
        }

        // Damage is applied only on the server, from the attacker's final melee damage.
        if (NTSettings.IsServer())
        {
            //Hide react muss differenz between immobolized melee and normal melee/shooting
            TryAddCombatStatusInjuryServer(statusControllerTarget, combatInfo, true, statusControllerMain.ReferencedObject);
        }
    }

    /// <summary>
    /// The shield chance y applies only for certain angles between the attack direction and the
    /// target's forward. In combat state that is a dot product of at most 0.33 (an angle of about
    /// 71° or more); outside combat state it is above 0.25 (about 76° or less). Elsewhere y is 1,
    /// so only the overall chance x matters.
    /// </summary>
    private static Vector2 CaluclateMeeleForceToDefence(float forceValue, float defenceValueAll, float defenceValueShield, Vector3 direction, CreatureCombatController cController)
    {
        Vector2 probabilityHitNBlock = new Vector2();
        float dotCosFactor = Vector3.Dot(direction.normalized, cController.transform.forward.normalized);
        if (cController.IsInCombatState && dotCosFactor <= 0.33f)
        {
            probabilityHitNBlock.y = CaluclateMeeleForceToDefence(forceValue, defenceValueShield);
        }
        else if (!cController.IsInCombatState && dotCosFactor > 0.25f)
        {
            probabilityHitNBlock.y = CaluclateMeeleForceToDefence(forceValue, defenceValueShield);
        }
        else
        {
            probabilityHitNBlock.y = 1;
        }
        probabilityHitNBlock.x = CaluclateMeeleForceToDefence(forceValue, defenceValueAll);
        return probabilityHitNBlock;
    }
    /// <summary>
    /// Chance that force beats defence. Zero force always fails, zero defence always succeeds, and
    /// otherwise the chance is force / (force + defence); force 30 against defence 10 gives 0.75.
    /// </summary>
    private static float CaluclateMeeleForceToDefence(float forceValue, float defenceValue)
    {
        if (forceValue == 0)
        {
            return 0;
        }
        else if (defenceValue == 0)
        {
            return 1f;
        }
        float forceTotal = forceValue + defenceValue;
        return (forceValue / forceTotal);
    }

    //Explosions
    public static float CaluclateEffectDefenceDefence(float defenceValueAll, float defenceValueShield, Vector3 direction, CreatureCombatController cController)
    {
        // The shield value is considered only when it is at least the overall value. It is then
        // picked by the same angle rules as in melee, and otherwise the overall value is returned.
        if (defenceValueShield < defenceValueAll)
        {
            return defenceValueAll;
        }

        float dotCosFactor = Vector3.Dot(direction.normalized, cController.transform.forward.normalized);
        if (cController.IsInCombatState && dotCosFactor <= 0.33f)
        {
            return defenceValueShield;
        }
        else if (!cController.IsInCombatState && dotCosFactor > 0.25f)
        {
            return defenceValueShield;
        }

        return defenceValueAll;
    }

    //Hit Probabilities
    public static bool TryHitStatusControllerFromProjectile(Vector3 position, Vector3 nextPosition, CombatInfoRange combatInfo, PoolObjectProjectile.PROJECTILE_TYPE projectileType,
        object damageDealer, int seed, out RaycastHit hit, string key, ProjectileAimHitInfo pahi = null, bool isFirstCheck = false)
    {
        // Tests the projectile's step from position to nextPosition. True means something was hit
        // and handled; false means nothing was hit or CheckPAHI rejected the hit.
        Vector3 direction = nextPosition - position;
        Ray ray = new Ray(position, direction);
        float rayCastLength = direction.magnitude;
        if (Physics.Raycast(ray, out hit, rayCastLength, MainManager.Constants.LAYERMASK_COMBAT))
        {

            // A single hit can yield both a status controller and a terrain block, and each is
            // handled in turn.
            StatusController sc = StatusController.IsHitStatusController(hit);
            TerrainBlock tb = MainManager.TerrainManager.IsHitTerrainBlockOnChunk(hit);

            if (sc != null)
            {
                if (!CheckPAHI(pahi, sc, hit.point, tb, damageDealer, isFirstCheck))
                {
                    return false;
                }

                CombatController damageDealerCombatController = CombatController.TryGetCombatControllerOfObject(damageDealer);
                CreatureCombatController cController = Creature.TryGetCombatControllerOfCreature(sc.ReferencedObject);

                // Creatures roll against range defence with the supplied seed; other controllers
                // are damaged without a roll.
                if (cController != null)
                {
                    Vector2 probabilities = CaluclateRangeForceToDefence(GetFinalCombatRangeForceValue(damageDealerCombatController), GetFinalCombatRangeDefenceValueAll(cController),
                        GetFinalCombatRangeDefenceValueShield(cController),
                        direction, cController);

                    if (DebugSettings.IS_ALLOWED_ATTACK_OWN_COLONISTS)
                    {
                        Log.Writeln("hitpobability " + probabilities.x + " " + probabilities.y);
                    }

                    TRandom.SaveStateAndInitNew(ref seed);
                    bool hit1 = UnityEngine.Random.Range(0f, 1f) <= probabilities.y;
                    bool blocked = UnityEngine.Random.Range(0f, 1f) <= probabilities.x;
                    TRandom.RestoreState();
                    string materialType = null;
                    bool isWB = false;
                    if (cController.Creature is Npc)
                    {
                        Npc targetNpc = (Npc)cController.Creature;
                        if (!targetNpc.NpcItemUseController.ItemUnitWeaponBlock.IsNull() && targetNpc.NpcItemUseController.ItemUnitWeaponBlock.Item is ItemWeaponBlock)
                        {
                            materialType = ((ItemWeaponBlock)targetNpc.NpcItemUseController.ItemUnitWeaponBlock.Item).PSIWeaponShieldInfo.MaterialType;
                            isWB = true;
                        }
                        else
                        {
                            materialType = cController.Creature.ItemCreature.PSICreatureStatusInfo.MaterialWhenBodyBlock;
                        }
                    }
                    else if (cController.Creature is Animal)
                    {
                        materialType = cController.Creature.ItemCreature.PSICreatureStatusInfo.MaterialWhenBodyBlock;
                    }

                    // A failed roll only spawns a shield impact and still returns true. The impact
                    // key is default for a held block weapon and blocked otherwise.
                    if (!hit1 || !blocked)
                    {
                        if (!hit1)
                        {
                            Log.Writeln("Hit blocked (S)! (" + ((1f - probabilities.y) * 100f).ToString("0.00") + "%) DamageDealer: " + Creature.TryGetNemeOfCreature(damageDealer));
                        }
                        if (!blocked)
                        {
                            Log.Writeln("Hit blocked (D)! (" + ((1f - probabilities.x) * 100f).ToString("0.00") + "%) DamageDealer: " + Creature.TryGetNemeOfCreature(damageDealer));
                        }

                        //Shield block impact
                        ImpactManager.SpawnRightShieldBlockImpactStatusController(sc, hit, direction, projectileType, materialType, isWB ? "default" : "blocked", key);
                        return true;
                    }
                }

                // Damage applies only on the server, but the impact is spawned on every side.
                TryAddCombatStatusInjuryServer(sc, combatInfo, false, damageDealer);

                //Impact
                ImpactManager.SpawnRightImpactStatusController(sc, hit, direction, projectileType, key);
            }
            if (tb != null)
            {
                if (!CheckPAHI(pahi, sc, hit.point, tb, damageDealer, isFirstCheck))
                {
                    return false;
                }
                ImpactManager.SpawnRightImpactTerrainBlock(tb, hit, direction, projectileType, key);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Decides whether a hit counts, given the shot's start, direction and aimed length. False
    /// makes the projectile test report no hit.
    /// </summary>
    private static bool CheckPAHI(ProjectileAimHitInfo pahi, StatusController statusControllerTarget, Vector3 hitPoint, TerrainBlock terrainBlock, object damageDealer, bool isFirstCheck)
    {
        if (pahi == null)
        {
            return true;
        }

        // With a normalized direction, the length of the cross product is the perpendicular
        // distance of the hit point from the aim line. Hits more than 0.295 away always count,
        // except on the first check.
        float distanceRayFromLine = Vector3.Cross(pahi.Direction.normalized, (hitPoint - pahi.StartPosition)).magnitude;

        if (distanceRayFromLine > 0.295f && !isFirstCheck)
        {
            return true;
        }

        // For a creature, a hit at or beyond the aimed length counts. A closer hit counts if a ray
        // along the aim line touches that creature, or if dealer and target are creatures of
        // different owners. A closer creature of the same owner that the aim ray misses is passed
        // over.
        if (statusControllerTarget is CreatureStatusController)
        {
            float distanceV = Vector3.Distance(pahi.StartPosition, statusControllerTarget.GetAimMiddlePosition());
            if (distanceV >= pahi.Length)
            {
                return true;
            }

            Ray ray = new Ray(pahi.StartPosition, pahi.Direction);
            int raycastCount = Physics.RaycastNonAlloc(ray, rayCastHitsNonAllocA, pahi.Length, MainManager.Constants.LAYERMASK_COMBAT);
            for (int i = 0; i < raycastCount; i++)
            {
                if (StatusController.IsHitStatusController(rayCastHitsNonAllocA[i]) == statusControllerTarget)
                {
                    return true;
                }
            }

            //Check enemy npc of creature
            Creature creatureOfDamageDealer = damageDealer as Creature;
            Creature creatureTarget = statusControllerTarget.ReferencedObject as Creature;
            if (creatureOfDamageDealer != null && creatureTarget != null && creatureOfDamageDealer.NTIdentity.OwnerID != creatureTarget.NTIdentity.OwnerID)
            {
                return true;
            }
            return false;
        }
        else if (statusControllerTarget is TerrainTreeStatusController || statusControllerTarget is BuildComponentStatusController
            || statusControllerTarget is TerrainRockStatusController)
        {
            // Trees, build components and rocks get the same test without the owner exception.
            float distanceV = Vector3.Distance(pahi.StartPosition, statusControllerTarget.GetAimMiddlePosition());
            if (distanceV >= pahi.Length)
            {
                return true;
            }

            Ray ray = new Ray(pahi.StartPosition, pahi.Direction);
            int raycastCount = Physics.RaycastNonAlloc(ray, rayCastHitsNonAllocA, pahi.Length, MainManager.Constants.LAYERMASK_COMBAT);
            for (int i = 0; i < raycastCount; i++)
            {
                if (StatusController.IsHitStatusController(rayCastHitsNonAllocA[i]) == statusControllerTarget)
                {
                    return true;
                }
            }
            return false;
        }

        // Terrain blocks use their middle point, and are matched through the block hit on the
        // chunk.
        if (terrainBlock != null) //Surface layers
        {
            float distanceV = Vector3.Distance(pahi.StartPosition, TF.GetTerrainBlockGlobalMiddlePosition(terrainBlock));
            if (distanceV >= pahi.Length)
            {
                return true;
            }

            Ray ray = new Ray(pahi.StartPosition, pahi.Direction);
            int raycastCount = Physics.RaycastNonAlloc(ray, rayCastHitsNonAllocA, pahi.Length, MainManager.Constants.LAYERMASK_COMBAT);
            for (int i = 0; i < raycastCount; i++)
            {
                TerrainBlock tbIs = MainManager.TerrainManager.IsHitTerrainBlockOnChunk(rayCastHitsNonAllocA[i]);
                if (tbIs == terrainBlock)
                {
                    return true;
                }
            }
            return false;
        }
        // Any other hit counts.
        return true;
    }

    /// <summary>
    /// Same shield angle rules and force formula as the melee version, applied to range force and
    /// range defences.
    /// </summary>
    private static Vector2 CaluclateRangeForceToDefence(float forceValue, float defenceValueAll, float defenceValueShield, Vector3 direction, CreatureCombatController cController)
    {
        Vector2 probabilityHitNBlock = Vector2.zero;
        float dotCosFactor = Vector3.Dot(direction.normalized, cController.transform.forward.normalized);
        if (cController.IsInCombatState && dotCosFactor <= 0.33f)
        {
            probabilityHitNBlock.y = CaluclateRangeForceToDefence(forceValue, defenceValueShield);
        }
        else if (!cController.IsInCombatState && dotCosFactor > 0.25f)
        {
            probabilityHitNBlock.y = CaluclateRangeForceToDefence(forceValue, defenceValueShield);
        }
        else
        {
            probabilityHitNBlock.y = 1;
        }
        probabilityHitNBlock.x = CaluclateRangeForceToDefence(forceValue, defenceValueAll);
        return probabilityHitNBlock;
    }
    private static float CaluclateRangeForceToDefence(float forceValue, float defenceValue)
    {
        if (forceValue == 0)
        {
            return 0;
        }
        else if (defenceValue == 0)
        {
            return 1f;
        }
        float forceTotal = forceValue + defenceValue;
        return (forceValue / forceTotal);
    }

    //NPC Reloading
    public static bool CheckAmmoEmpty(Creature creature)
    {
        // Only npcs carry ammo, so other creatures are never empty. An npc without a weapon counts
        // as empty, and a weapon that uses no ammo never does.
        Npc npc = creature as Npc;
        if (npc == null)
        {
            return false;
        }

        ItemUnitResource iUnitWeapon = npc.NpcItemUseController.ItemUnitWeapon;
        if (iUnitWeapon.IsNull())
        {
            return true;
        }

        if (!(iUnitWeapon.Item is ItemWeaponRangeAmmo))
        {
            return false;
        }

        return npc.NpcItemUseController.AmmoUseController.IsAmmoEmpty();
    }

    public static bool CheckAmmoFull(Npc npc, Item item)
    {
        // Full means the loaded ammo is this item and its count equals the count listed for this
        // item in the weapon's ammo list.
        ItemUnitResource iUnitWeapon = npc.NpcItemUseController.ItemUnitWeapon;
        if (iUnitWeapon.IsNull())
        {
            return false;
        }
        if (!(iUnitWeapon.Item is ItemWeaponRangeAmmo))
        {
            return false;
        }
        foreach (ItemUnitResource iUnit in ((ItemWeaponRangeAmmo)iUnitWeapon.Item).PSIWeaponAmmoItemsInfo.AmmoItems)
        {
            if (iUnit.Item == item && npc.NpcItemUseController.AmmoUseController.GetAmmoItem() == item
                && npc.NpcItemUseController.AmmoUseController.GetCurrentCount() == iUnit.Count)
            {
                return true;
            }
        }
        return false;
    }

    //Final values | Modifiers

    //Attack
    public static float GetFinalCombatMeleeDamageValue(CombatController combatController)
    {
        // Final values follow one pattern: a null controller gives 0, and any owner other than an
        // npc uses the base value unchanged. An npc multiplies the base by 1 plus its attribute
        // modifier, so a base of 20 with a modifier of 0.25 gives 25. The getters below all follow
        // this pattern.
        if (combatController == null)
        {
            return 0;
        }
        else if (combatController.CombatViewController.StatusController.ReferencedObject is Npc)
        {
            Npc npc = (Npc)combatController.CombatViewController.StatusController.ReferencedObject;

            return combatController.CombatInfoMeleeFinal.PSICombatSEinjuryInfo.Damage * (1 + NpcAttributeManager.GetFinalNpcAttributeInfosValue(npc, NpcAttributeManager.ATT_MOD.COMBAT_MELEE_DAMAGE));
        }
        return combatController.CombatInfoMeleeFinal.PSICombatSEinjuryInfo.Damage;
    }
    public static float GetFinalCombatMeleeForceValue(CombatController combatController)
    {
        if (combatController == null)
        {
            return 0;
        }
        else if (combatController.CombatViewController.StatusController.ReferencedObject is Npc)
        {
            Npc npc = (Npc)combatController.CombatViewController.StatusController.ReferencedObject;

            return combatController.CombatInfoMeleeFinal.WeaponMeleeForce * (1 + NpcAttributeManager.GetFinalNpcAttributeInfosValue(npc, NpcAttributeManager.ATT_MOD.COMBAT_MELEE_FORCE));
        }
        return combatController.CombatInfoMeleeFinal.WeaponMeleeForce; //Every combat entity can accumulate a force value
    }
    public static float GetFinalCombatRangeDamageValue(CombatController combatController)
    {
        if (combatController == null)
        {
            return 0;
        }
        else if (combatController.CombatViewController.StatusController.ReferencedObject is Npc)
        {
            Npc npc = (Npc)combatController.CombatViewController.StatusController.ReferencedObject;

            return combatController.CombatInfoRangeFinal.PSICombatSEinjuryInfo.Damage * (1 + NpcAttributeManager.GetFinalNpcAttributeInfosValue(npc, NpcAttributeManager.ATT_MOD.COMBAT_RANGE_DAMAGE));
        }
        return combatController.CombatInfoRangeFinal.PSICombatSEinjuryInfo.Damage;
    }
    public static float GetFinalCombatRangeForceValue(CombatController combatController)
    {
        if (combatController == null)
        {
            return 0;
        }
        else if (combatController.CombatViewController.StatusController.ReferencedObject is Npc)
        {
            Npc npc = (Npc)combatController.CombatViewController.StatusController.ReferencedObject;

            return combatController.CombatInfoRangeFinal.WeaponRangeForce * (1 + NpcAttributeManager.GetFinalNpcAttributeInfosValue(npc, NpcAttributeManager.ATT_MOD.COMBAT_RANGE_FORCE));
        }
        return combatController.CombatInfoRangeFinal.WeaponRangeForce;
    }

    //Defence
    public static float GetFinalCombatMeleeDefenceValueAll(CombatController combatController)
    {
        if (combatController == null)
        {
            return 0;
        }
        else if (combatController.CombatViewController.StatusController.ReferencedObject is Npc)
        {
            Npc npc = (Npc)combatController.CombatViewController.StatusController.ReferencedObject;

            return combatController.CombatInfoDefenceFinal.WeaponMeleeDefence * (1 + NpcAttributeManager.GetFinalNpcAttributeInfosValue(npc, NpcAttributeManager.ATT_MOD.COMBAT_MELEE_DEFENCE));
        }
        return combatController.CombatInfoDefenceFinal.WeaponMeleeDefence; //Every combat entity can have an armor (more depend on item quality)
    }
    public static float GetFinalCombatRangeDefenceValueAll(CombatController combatController)
    {
        if (combatController == null)
        {
            return 0;
        }
        else if (combatController.CombatViewController.StatusController.ReferencedObject is Npc)
        {
            Npc npc = (Npc)combatController.CombatViewController.StatusController.ReferencedObject;

            return combatController.CombatInfoDefenceFinal.WeaponRangeDefence * (1 + NpcAttributeManager.GetFinalNpcAttributeInfosValue(npc, NpcAttributeManager.ATT_MOD.COMBAT_RANGE_DEFENCE));
        }
        return combatController.CombatInfoDefenceFinal.WeaponRangeDefence; //Every combat entity can have an armor (more depend on item quality)
    }
    public static float GetFinalCombatExplosionDefenceValueAll(CombatController combatController)
    {
        if (combatController == null)
        {
            return 0;
        }
        else if (combatController.CombatViewController.StatusController.ReferencedObject is Npc)
        {
            Npc npc = (Npc)combatController.CombatViewController.StatusController.ReferencedObject;

            // Explosion, fire and poisoning defences, and every shield value except the range
            // shield, are scaled by the melee defence modifier.
            return combatController.CombatInfoDefenceFinal.WeaponExplosionDefence * (1 + NpcAttributeManager.GetFinalNpcAttributeInfosValue(npc, NpcAttributeManager.ATT_MOD.COMBAT_MELEE_DEFENCE));
        }
        return combatController.CombatInfoDefenceFinal.WeaponExplosionDefence; //Every combat entity can have an armor (more depend on item quality)
    }
    public static float GetFinalCombatFireDefenceValueAll(CombatController combatController)
    {
        if (combatController == null)
        {
            return 0;
        }
        else if (combatController.CombatViewController.StatusController.ReferencedObject is Npc)
        {
            Npc npc = (Npc)combatController.CombatViewController.StatusController.ReferencedObject;

            return combatController.CombatInfoDefenceFinal.WeaponFireDefence * (1 + NpcAttributeManager.GetFinalNpcAttributeInfosValue(npc, NpcAttributeManager.ATT_MOD.COMBAT_MELEE_DEFENCE));
        }
        return combatController.CombatInfoDefenceFinal.WeaponFireDefence; //Every combat entity can have an armor (more depend on item quality)
    }
    public static float GetFinalCombatPoisoningDefenceValueAll(CombatController combatController)
    {
        if (combatController == null)
        {
            return 0;
        }
        else if (combatController.CombatViewController.StatusController.ReferencedObject is Npc)
        {
            Npc npc = (Npc)combatController.CombatViewController.StatusController.ReferencedObject;

            return combatController.CombatInfoDefenceFinal.WeaponPoisoningDefence * (1 + NpcAttributeManager.GetFinalNpcAttributeInfosValue(npc, NpcAttributeManager.ATT_MOD.COMBAT_MELEE_DEFENCE));
        }
        return combatController.CombatInfoDefenceFinal.WeaponPoisoningDefence; //Every combat entity can have an armor (more depend on item quality)
    }

    //Shield
    public static float GetFinalCombatMeleeDefenceValueShield(CombatController combatController)
    {
        if (combatController == null)
        {
            return 0;
        }
        else if (combatController.CombatViewController.StatusController.ReferencedObject is Npc)
        {
            Npc npc = (Npc)combatController.CombatViewController.StatusController.ReferencedObject;

            return combatController.CombatInfoDefenceFinal.WeaponMeleeShieldDefence * (1 + NpcAttributeManager.GetFinalNpcAttributeInfosValue(npc, NpcAttributeManager.ATT_MOD.COMBAT_MELEE_DEFENCE));
        }
        return combatController.CombatInfoDefenceFinal.WeaponMeleeShieldDefence; //Every combat entity can have an armor (more depend on item quality)
    }
    public static float GetFinalCombatRangeDefenceValueShield(CombatController combatController)
    {
        if (combatController == null)
        {
            return 0;
        }
        else if (combatController.CombatViewController.StatusController.ReferencedObject is Npc)
        {
            Npc npc = (Npc)combatController.CombatViewController.StatusController.ReferencedObject;

            return combatController.CombatInfoDefenceFinal.WeaponRangeShieldDefence * (1 + NpcAttributeManager.GetFinalNpcAttributeInfosValue(npc, NpcAttributeManager.ATT_MOD.COMBAT_RANGE_DEFENCE));
        }
        return combatController.CombatInfoDefenceFinal.WeaponRangeShieldDefence; //Every combat entity can have an armor (more depend on item quality)
    }
    public static float GetFinalCombatExplosionDefenceValueShield(CombatController combatController)
    {
        if (combatController == null)
        {
            return 0;
        }
        else if (combatController.CombatViewController.StatusController.ReferencedObject is Npc)
        {
            Npc npc = (Npc)combatController.CombatViewController.StatusController.ReferencedObject;

            return combatController.CombatInfoDefenceFinal.WeaponExplosionShieldDefence * (1 + NpcAttributeManager.GetFinalNpcAttributeInfosValue(npc, NpcAttributeManager.ATT_MOD.COMBAT_MELEE_DEFENCE));
        }
        return combatController.CombatInfoDefenceFinal.WeaponExplosionShieldDefence; //Every combat entity can have an armor (more depend on item quality)
    }
    public static float GetFinalCombatFireDefenceValueShield(CombatController combatController)
    {
        if (combatController == null)
        {
            return 0;
        }
        else if (combatController.CombatViewController.StatusController.ReferencedObject is Npc)
        {
            Npc npc = (Npc)combatController.CombatViewController.StatusController.ReferencedObject;

            return combatController.CombatInfoDefenceFinal.WeaponFireShieldDefence * (1 + NpcAttributeManager.GetFinalNpcAttributeInfosValue(npc, NpcAttributeManager.ATT_MOD.COMBAT_MELEE_DEFENCE));
        }
        return combatController.CombatInfoDefenceFinal.WeaponFireShieldDefence; //Every combat entity can have an armor (more depend on item quality)
    }
    public static float GetFinalCombatPoisoningDefenceValueShield(CombatController combatController)
    {
        if (combatController == null)
        {
            return 0;
        }
        else if (combatController.CombatViewController.StatusController.ReferencedObject is Npc)
        {
            Npc npc = (Npc)combatController.CombatViewController.StatusController.ReferencedObject;

            return combatController.CombatInfoDefenceFinal.WeaponPoisoningShieldDefence * (1 + NpcAttributeManager.GetFinalNpcAttributeInfosValue(npc, NpcAttributeManager.ATT_MOD.COMBAT_MELEE_DEFENCE));
        }
        return combatController.CombatInfoDefenceFinal.WeaponPoisoningShieldDefence; //Every combat entity can have an armor (more depend on item quality)
    }

    /// <summary>
    /// Without a creature or an attribute controller, the given range is returned unchanged.
    /// </summary>
    public static float GetFinalMaxRange(Creature creature, float range)
    {
        if (creature == null || creature.LinkedCreatureAttributeController == null)
        {
            return range;
        }
        return creature.LinkedCreatureAttributeController.GetViewRange(range);
    }
}
