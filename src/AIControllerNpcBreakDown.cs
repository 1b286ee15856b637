/*
 * Steers an NPC through a mental breakdown on the server. Each job search picks one job according
 * to the breakdown TYPE and sends it through the network NPC job manager. When the chosen
 * behaviour finds nothing, it falls back to an idle go-to-terrain-block job. Init or Load must
 * bind the Npc and type before any search runs, and Save/Load round-trip the Npc ID, type and
 * relationship event ID. Construction targets are sampled at random per category in a fixed
 * priority order, while creature targets are tried nearest first.
 */
using System;
using System.Collections.Generic;

public class AIControllerNpcBreakDown : AIControllerBase {
    /// <summary>
    /// Breakdown behaviours. GetTypeOfKey parses these names after upper-casing the key, so save
    /// data or config keys must spell them exactly, apart from letter case.
    /// </summary>
    public enum TYPE {
        DEFAULT,
        DESTROY_CONSTRUCTIONS,
        ATTACK_MELEE_COLONISTS,
        ATTACK_MELEE_ANIMALS,
        DRINK_AND_EAT,
        RS_FIGHT
    };
    public Npc Npc = null;
    public TYPE Type = TYPE.DEFAULT;
    /// <summary>
    /// A value of -1 means no relationship event. Only Init (for RS_FIGHT with at least one
    /// referenced ID) or Load set it. If it never resolves, CreateBreakDownJobRSFight returns
    /// false.
    /// </summary>
    public int AIEventRelationShipID = -1;
    /// <summary>
    /// Caps how many random same-owner components of one category are tried per category in a
    /// destroy search.
    /// </summary>
    private static int MAX_BUILDCOMPONENTS_CHECK = 5;
    public List<BuildComponentPowerSolarGenerator> BuildComponentsSolarGenerator = new List<BuildComponentPowerSolarGenerator>();
    public List<BuildComponentGrave> BuildComponentsGrave = new List<BuildComponentGrave>();
    public List<BuildComponentWeatherForecastMachine> BuildComponentsWeatherForecastMachine = new List<BuildComponentWeatherForecastMachine>();
    /// <summary>
    /// Static scratch list shared by every instance and rewritten by each CreateOwnerList call. Its
    /// contents are only valid until the next call, from any instance.
    /// </summary>
    private static List<BuildComponent> bsOwner = new List<BuildComponent>();
    /// <summary>
    /// Per-instance scratch list holding the random sample for the category being checked. It is
    /// cleared at the start of every SearchBuildComponentToDestroy call.
    /// </summary>
    private List<BuildComponent> buildComponentsCheck = new List<BuildComponent>();

    public AIControllerNpcBreakDown() {
    }

    /// <summary>
    /// Example: "rs_fight" becomes "RS_FIGHT", which parses to TYPE.RS_FIGHT. An unknown name makes
    /// Enum.Parse throw, and a null key makes ToUpper throw. The bare catch maps both cases to
    /// DEFAULT.
    /// </summary>
    public static TYPE GetTypeOfKey(string key) {
        try {
            return (TYPE)Enum.Parse(typeof(TYPE), key.ToUpper());
        }
        catch {
            return TYPE.DEFAULT;
        }
    }

    /// <summary>
    /// The relationship event ID is taken only for RS_FIGHT. Thanks to short-circuiting,
    /// referencedIDs is not touched for other types, so it may be null there. For RS_FIGHT it must
    /// be non-null, and only its first entry is used.
    /// </summary>
    public void Init(Npc npc, TYPE type, List<int> referencedIDs) {
        Npc = npc;
        Type = type;
        if (type == TYPE.RS_FIGHT && referencedIDs.Count > 0) {
            AIEventRelationShipID = referencedIDs[0];
        }
    }

    /// <summary>
    /// The base state loads first. The Npc is then resolved by ID, so that object must already be
    /// registered with NTIdentityManager. Finally the Npc is linked back to this controller so it
    /// points at the restored instance.
    /// </summary>
    public void Load(SaveAIControllerNpcBreakDown save) {
        base.Load(save);
        Npc = NTIdentityManager.GetObjectAs<Npc>(save.NpcID);
        Type = save.Type;
        AIEventRelationShipID = save.AIEventRelationShipID;
        Npc.AIControllerMentalBreakDown = this;
    }

    /// <summary>
    /// Stores IDs, not references, so Npc must be set. The inherited Save(save) fills in the base
    /// fields of the same save object.
    /// </summary>
    public SaveAIControllerNpcBreakDown Save() {
        SaveAIControllerNpcBreakDown save = new SaveAIControllerNpcBreakDown();
        save.NpcID = Npc.NTIdentity.ID;
        save.Type = Type;
        save.AIEventRelationShipID = AIEventRelationShipID;
        Save(save);
        return save;
    }


    /// <summary>
    /// Runs only on the server, and only when AICF reports the job search is valid; otherwise no
    /// job is sent. The static IS_IGNORE_BREAKDOWN_SERVER flag stays raised while the helper
    /// searches run. It is lowered on every exit after being set, including the early returns and
    /// the catch, which lowers it before rethrowing.
    /// </summary>
    public override void SeachNewJobForServer(object referencedObject) {
        if (!NTSettings.IsServer()) {
            return;
        }
        if (!AICF.AICF_IsJobSearchValid(Npc)) {
            return;
        }
        try {
            JVF.IS_IGNORE_BREAKDOWN_SERVER = true;
            if (Type == TYPE.DEFAULT) {
                CreateBreakDownJobDefault();
            }
            else if (Type == TYPE.DESTROY_CONSTRUCTIONS) {
                // Categories are tried in this fixed order, from reactor components down to
                // fences. The first category whose sampled candidates yield a valid melee job
                // wins, and later categories are not examined. Example: if no reactor or power
                // generator qualifies but a power storage does, the storage attack is sent and the
                // remaining searches are skipped.
                bool foundAJob = false;
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentReactorComponent>(MainManager.BuildingManager.BuildComponentsReactorComponent, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentPowerGenerator>(MainManager.BuildingManager.BuildComponentsPowerGenerator, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentPowerStorage>(MainManager.BuildingManager.BuildComponentsPowerStorage, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentPowerSwitch>(MainManager.BuildingManager.BuildComponentsPowerSwitch, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentTurret>(MainManager.BuildingManager.BuildComponentsTurret, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentLightningProtector>(MainManager.BuildingManager.BuildComponentsLightningProtector, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentPowerSolarGenerator>(MainManager.BuildingManager.BuildComponentsSolarGenerator, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentGrave>(MainManager.BuildingManager.BuildComponentsGrave, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentWeatherForecastMachine>(MainManager.BuildingManager.BuildComponentsWeatherForecastMachine, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentCraft>(MainManager.BuildingManager.BuildComponentsCraft, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentScience>(MainManager.BuildingManager.BuildComponentsScience, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentTable>(MainManager.BuildingManager.BuildComponentsTable, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentBed>(MainManager.BuildingManager.BuildComponentsBed, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentDoor>(MainManager.BuildingManager.BuildComponentsDoor, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentWindow>(MainManager.BuildingManager.BuildComponentsWindow, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentClothes>(MainManager.BuildingManager.BuildComponentsClothes, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentBeautification>(MainManager.BuildingManager.BuildComponentsBeautification, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentFoundation>(MainManager.BuildingManager.BuildComponentsFoundation, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentStair>(MainManager.BuildingManager.BuildComponentsStair, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentWall>(MainManager.BuildingManager.BuildComponentsWall, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentRoof>(MainManager.BuildingManager.BuildComponentsRoof, Npc.NTIdentity.OwnerID);
                }
                if (!foundAJob) {
                    foundAJob = SearchBuildComponentToDestroy<BuildComponentFence>(MainManager.BuildingManager.BuildComponentsFence, Npc.NTIdentity.OwnerID);
                }
                // No category produced a job, so the NPC idles instead.
                if (!foundAJob) {
                    CreateBreakDownJobDefault();
                }
            }
            else if (Type == TYPE.ATTACK_MELEE_COLONISTS) {
                // Targets living NPCs with the same owner as this NPC, tried nearest first.
                bool foundAJob = TryAttackColonistsMelee(Npc);
                if (!foundAJob) {
                    CreateBreakDownJobDefault();
                }
            }
            else if (Type == TYPE.ATTACK_MELEE_ANIMALS) {
                bool foundAJob = TryAttackAnimalsMelee(Npc);
                if (!foundAJob) {
                    CreateBreakDownJobDefault();
                }
            }
            else if (Type == TYPE.DRINK_AND_EAT) {
                // Consuming a reachable item is tried first. Only if none is reachable does the
                // code try to attack a closed door blocking the way to one. Each success path
                // lowers the flag before its early return.
                if (SearchDrinkAndEat(Npc)) {
                    JVF.IS_IGNORE_BREAKDOWN_SERVER = false;
                    return;
                }
                if (SearchDrinkAndEatAttack(Npc)) {
                    JVF.IS_IGNORE_BREAKDOWN_SERVER = false;
                    return;
                }
                CreateBreakDownJobDefault();
            }
            else if (Type == TYPE.RS_FIGHT) {
                // Fights another participant of the referenced relationship event.
                bool foundAJob = CreateBreakDownJobRSFight();
                if (!foundAJob) {
                    CreateBreakDownJobDefault();
                }
            }
            JVF.IS_IGNORE_BREAKDOWN_SERVER = false;
        }
        catch (Exception e) {
            JVF.IS_IGNORE_BREAKDOWN_SERVER = false;
            throw e;
        }
    }

    /// <summary>
    /// Returns false if the ID does not resolve to an AIEventRelationShip. Participants are scanned
    /// in the order GetNpcs returns them, skipping this NPC itself. The first one for which a valid
    /// melee breakdown job can be built is attacked.
    /// </summary>
    private bool CreateBreakDownJobRSFight() {
        AIEventRelationShip aiEvent = AIEventManager.GetAIEventByID(AIEventRelationShipID) as AIEventRelationShip;
        if (aiEvent == null) {
            return false;
        }
        List<Npc> npcs = aiEvent.GetNpcs();
        foreach (Npc npc in npcs) {
            if (npc == Npc) {
                continue;
            }
            else {
                JobSelectInfo js1 = CreatureJobCombatMelee.CreateJobSelectInfoBreakDown(Npc, npc.NpcStatusController);
                if (!js1.IsInvalid()) {
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobCombatMeleeInit(js1.NTS as NTS_CreatureJobCombatMeleeInit);
                    return true;
                }
            }
        }
        return false;
    }



    /// <summary>
    /// Fallback idle job built with the lowest priority layer, the do-nothing wait time, idle move
    /// mode and a null last argument. If the result is invalid, nothing is sent and this search
    /// ends without a job.
    /// </summary>
    private void CreateBreakDownJobDefault() {
        JobSelectInfo jobSelectInfo = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpc(Npc, CreatureJob.PRIORITYLAYER_MIN, CreatureJobGoToTerrainBlock.WAITTIME_DONOTHING, CreatureJobGoToTerrainBlock.MOVEMODE_IDLE, null);
        if (!jobSelectInfo.IsInvalid()) {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock(jobSelectInfo.NTS as NTS_CreatureJobGoToTerrainBlockInit);
        }
    }



    /// <summary>
    /// Substance items come first, then food, each in the order ItemFoodManager's sorted lists
    /// give. The first item with a valid breakdown consume job is sent and the method returns true.
    /// False means neither list had a usable item.
    /// </summary>
    private bool SearchDrinkAndEat(Npc npc) {
        List<ItemSubstance> l = ItemFoodManager.CreateSortedSubstanceItemList(npc);
        foreach (ItemResource itemResource in l) {
            
            JobSelectInfo js = CreatureJobConsume.SearchNpcJobServerBreakDown(npc, itemResource, true);
            if (!js.IsInvalid()) {
                MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobConsumeInit(js.NTS as NTS_CreatureJobConsumeInit);
                return true;
            }
        }
        List<ItemFood> list = ItemFoodManager.CreateSortedFoodItemList(npc);
        foreach (ItemResource itemResource in list) {
            
            JobSelectInfo js = CreatureJobConsume.SearchNpcJobServerBreakDown(npc, itemResource, true);
            if (!js.IsInvalid()) {
                MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobConsumeInit(js.NTS as NTS_CreatureJobConsumeInit);
                return true;
            }
        }
        return false;
    }



    /// <summary>
    /// For each substance item, then each food item, the method builds a container collector from
    /// the NPC's current block with the forbid check suspended. It then looks for a closed door on
    /// the path to the first container's block. A ranged attack on that door is tried before a
    /// melee attack. Items with no collector or no door are skipped.
    /// </summary>
    private bool SearchDrinkAndEatAttack(Npc npc) {
        List<ItemSubstance> l = ItemFoodManager.CreateSortedSubstanceItemList(npc);
        
        foreach (ItemResource itemResource in l) {
            // Raised only around collector creation so that forbidden containers count as sources.
            // It is lowered straight after so other callers see the normal rule.
            ItemContainerManager.IC_VALID_ISITEMCONTAINERIGNOREFORBID = true;
            ItemContainerCollector itemCollector = MainManager.ItemContainerManager.TryCreateItemContainerCollectorForConsumableItem(npc.NpcMoveController.GetCurrentTerrainBlock(),
                                                                                                                                       uint.MaxValue,
                                                                                                                                       itemResource, npc.NTIdentity.OwnerID);
            ItemContainerManager.IC_VALID_ISITEMCONTAINERIGNOREFORBID = false;
            if (itemCollector != null) {
                // Only the first container of the collector decides the path checked for a door.
                BuildComponent buildComponent = AIAT.AIC_TryGetClosedDoorOnWay(npc.NpcMoveController.GetCurrentTerrainBlock(), itemCollector.ItemContainers[0].TerrainBlock, npc.NpcMoveController.TPNL);
                if (buildComponent != null) {
                    if (AIAT.TrySearchRangeAttackDirectJobBreakDownServer(npc, null, buildComponent.BuildComponentStatusController)) {
                        return true;
                    }
                }
                if (buildComponent != null) {
                    if (AIAT.TrySearchMeleeAttackDirectJobBreakDownServer(npc, buildComponent.BuildComponentStatusController)) {
                        return true;
                    }
                }
            }
        }
        // Same procedure as the substance loop, applied to food items once no substance led to an
        // attack job.
        List<ItemFood> list = ItemFoodManager.CreateSortedFoodItemList(npc);
        
        foreach (ItemResource itemResource in list) {
            ItemContainerManager.IC_VALID_ISITEMCONTAINERIGNOREFORBID = true;
            ItemContainerCollector itemCollector = MainManager.ItemContainerManager.TryCreateItemContainerCollectorForConsumableItem(npc.NpcMoveController.GetCurrentTerrainBlock(),
                                                                                                                                       uint.MaxValue,
                                                                                                                                       itemResource, npc.NTIdentity.OwnerID);
            ItemContainerManager.IC_VALID_ISITEMCONTAINERIGNOREFORBID = false;
            if (itemCollector != null) {
                BuildComponent buildComponent = AIAT.AIC_TryGetClosedDoorOnWay(npc.NpcMoveController.GetCurrentTerrainBlock(), itemCollector.ItemContainers[0].TerrainBlock, npc.NpcMoveController.TPNL);
                if (buildComponent != null) {
                    if (AIAT.TrySearchRangeAttackDirectJobBreakDownServer(npc, null, buildComponent.BuildComponentStatusController)) {
                        return true;
                    }
                }
                if (buildComponent != null) {
                    if (AIAT.TrySearchMeleeAttackDirectJobBreakDownServer(npc, buildComponent.BuildComponentStatusController)) {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Filters the category to the given owner, then asks TRandom for a random sample capped at
    /// MAX_BUILDCOMPONENTS_CHECK. Each sampled component is tried for a melee breakdown job, and
    /// the first valid one is sent. Example: with twelve owned walls, a sample drawn from those
    /// twelve is tried. With no owned walls the sample is empty and the method returns false.
    /// </summary>
    private bool SearchBuildComponentToDestroy<T>(List<T> bs, int ownerID) where T : BuildComponent {
        buildComponentsCheck.Clear();
        TRandom.GetRandomValuesOfList(CreateOwnerList<T>(bs, ownerID), buildComponentsCheck, MAX_BUILDCOMPONENTS_CHECK);
        //look for jobs for these random buildComponents
        foreach (BuildComponent buildComponent in buildComponentsCheck) {
            JobSelectInfo js1 = CreatureJobCombatMelee.CreateJobSelectInfoBreakDown(this.Npc, buildComponent.BuildComponentStatusController);
            if (!js1.IsInvalid()) {
                MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobCombatMeleeInit(js1.NTS as NTS_CreatureJobCombatMeleeInit);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Keeps components whose OwnerID equals ownerID. The returned list is the shared static
    /// bsOwner, so the caller must use it before the next CreateOwnerList call.
    /// </summary>
    private static List<BuildComponent> CreateOwnerList<T>(List<T> bs, int ownerID) where T : BuildComponent {
        bsOwner.Clear();
        foreach (T buildComponent in bs) {
            if (buildComponent.NTIdentity.OwnerID == ownerID) {
                bsOwner.Add(buildComponent);
            }
        }
        return bsOwner;
    }

    /// <summary>
    /// Gathers this owner's living NPCs that AIF allows to be attacked from a breakdown and
    /// registers them with the static TDistanceSearch. After sorting by 3D distance from the
    /// attacker, the NPCs are tried nearest first. The first one for which a valid melee job can be
    /// built is attacked.
    /// </summary>
    private static bool TryAttackColonistsMelee(Creature creatureAttack) {
        List<Npc> npcs = NpcManager.GetAllAliveNpcsOfOwner(creatureAttack.NTIdentity.OwnerID);
        // TDistanceSearch is shared static state, so it must be cleared before adding candidates.
        TDistanceSearch.Clear();
        foreach (Npc npc in npcs) {
            if (!AIF.IsCreateCombatAttackFromBreakDownAllowed(npc)) {
                continue;
            }
            TDistanceSearch.Add(npc, npc.transform.position);
        }
        TDistanceSearch.SearchSL(creatureAttack.transform.position, TDistanceSearch.MODE.SEARCH_3D, false);
        if (TDistanceSearch.TDistanceMembers.Count == 0) {
            return false;
        }
        // Iterates over a copy of the members, in the order SearchSL left them.
        List<TDistanceMember> sortedDistances = TDistanceSearch.CreateCopyList(); //already sorted

        //look who we can attack
        foreach (TDistanceMember distanceMember in sortedDistances) {
            Npc targetNpc = (Npc)distanceMember.ReferencedObject;

            JobSelectInfo js1 = CreatureJobCombatMelee.CreateJobSelectInfoBreakDown(creatureAttack, targetNpc.NpcStatusController);
            if (!js1.IsInvalid()) {
                MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobCombatMeleeInit(js1.NTS as NTS_CreatureJobCombatMeleeInit);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same nearest-first procedure as TryAttackColonistsMelee, but over every animal in
    /// NpcManager.Animals with no owner filter. The target's AnimalStatusController is used instead
    /// of an NPC status controller.
    /// </summary>
    private static bool TryAttackAnimalsMelee(Creature creatureAttack) {
        List<Animal> animals = NpcManager.Animals;
        TDistanceSearch.Clear();
        foreach (Animal animal in animals) {
            if (!AIF.IsCreateCombatAttackFromBreakDownAllowed(animal)) {
                continue;
            }
            TDistanceSearch.Add(animal, animal.transform.position);
        }
        TDistanceSearch.SearchSL(creatureAttack.transform.position, TDistanceSearch.MODE.SEARCH_3D, false);
        if (TDistanceSearch.TDistanceMembers.Count == 0) {
            return false;
        }
        List<TDistanceMember> sortedDistances = TDistanceSearch.CreateCopyList(); //already sorted

        //look who we can attack
        foreach (TDistanceMember distanceMember in sortedDistances) {
            Animal targetNpc = (Animal)distanceMember.ReferencedObject;

            JobSelectInfo js1 = CreatureJobCombatMelee.CreateJobSelectInfoBreakDown(creatureAttack, targetNpc.AnimalStatusController);
            if (!js1.IsInvalid()) {
                MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobCombatMeleeInit(js1.NTS as NTS_CreatureJobCombatMeleeInit);
                return true;
            }
        }
        return false;
    }




    /// <summary>
    /// Nothing is tracked that a removal would need to update, so this override does nothing.
    /// </summary>
    public override void RemoveSomething(object removeObject, long timeStamp) {
    }

    /// <summary>
    /// Always reports not destroyed.
    /// </summary>
    public override bool IsDestoyed() {
        return false;
    }

    /// <summary>
    /// Reuses the inherited list, clearing it first so that the result holds exactly one ID: this
    /// controller's Npc.
    /// </summary>
    public override List<int> GetCreatureInitIDList() {
        creatureSpawnIdsDontForgetClearAtBegin.Clear();
        creatureSpawnIdsDontForgetClearAtBegin.Add(Npc.NTIdentity.ID);
        return creatureSpawnIdsDontForgetClearAtBegin;
    }

    /// <summary>
    /// True only for RS_FIGHT.
    /// </summary>
    public static bool IsTypeBreakDownRS(TYPE type) {
        return type == TYPE.RS_FIGHT;
    }

    public bool IsBreakDownRS() {
        return IsTypeBreakDownRS(Type);
    }
}
