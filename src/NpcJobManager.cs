/*
 * Chooses and dispatches work for npcs on the server, and ends or reroutes jobs that stop being
 * valid. SearchNpcJobServer first fills a shared static list with the npc's enabled job sections
 * in priority order. It then runs the free-time and work searches in that order, and the first
 * valid job is either sent through the network job manager or handed to NpcJobsSelectInfo. A
 * second path collects creatures whose jobs broke (destroyed containers, no fuel or power, lost
 * paths, falling) into a NpcJobFinishController, and ExecuteNpcJobFinishController finishes or
 * reroutes them and then clears that controller. The class also keeps the loaded section
 * descriptions and maps icon types to inspector-assigned infos, and its static lists are scratch
 * state that holds only until the next call that refills them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//******************************************************************************************************************************
//
//                                        >>> NPC JOB MANAGER <<<
//
//  Script Info:
//  --------------
//      Globale Klasse zum erstellen, verwalten und ausführen von Npc Jobs/Aufgaben
//
//******************************************************************************************************************************

public partial class NpcJobManager : MonoBehaviour {
    //
    // Constants //
    //
    public const byte MAX_PRIORITIES = 6;





    //
    // Class //
    //
    public class NpcJobSectionInfo {

        ////
        // Public Member //
        ////
        // Type
        public NPCJOB_SECTION Type;

        // Priority
        public int Priority;

        // Title
        public string Title;

        // Description
        public string Description;

        // Sprite (On)
        public Sprite SpriteOn;

        // Sprite (Off)
        public Sprite SpriteOff;
    }





    //
    // Class //
    //
    public class NpcJobSection {
        ////
        // Public Member //
        ////
        public NpcJobSectionInfo NpcJobSectionInfo;

        // Type
        public NPCJOB_SECTION Type;

        // Priority
        public byte Priority;

        // IsOn
        public bool IsOn;

        // Talent Level
        public int TalentLevel;

        // SkillRelationValue
        public float SkillRelationValue;

        // IsSkillRelationSet
        public bool IsSkillRelationSet;
    }





    //
    // Class //
    //
    public class NpcJobSubSection {

        ////
        // Public Member //
        ////
        // Subtype
        public NPCJOB_SUB_SECTION SubType;

        // Priority
        public byte Priority;

        // IsOn
        public bool IsOn;

        // Title
        public string Title;

        // Description
        public string Description;

        // Sprite (On)
        public Sprite SpriteOn;

        // Sprite (Off)
        public Sprite SpriteOff;
    }





    //
    // Enums //
    //
    public enum NPCJOB_SECTION {
        /// <summary>
        /// DOCTOR has value 0. CreateNpcJobSectionsList casts list indices straight to these
        /// values, so DOCTOR ends up at index 0 of an npc's list, and CheckRestMustCreateDoctorJob
        /// reads that index. NULL is what GetNpcJobSectionByKey returns for a key it does not know.
        /// </summary>
        DOCTOR,
        FOREST,
        MINER,
        COOK,
        CRAFT,
        PLANTER,
        MACHINE_OPERATOR,
        BUILDER,
        TRANSPORTER,
        HUNTER,
        SCIENCE,
        NULL,
    }

    /// <summary>
    /// Doctor sub-jobs. TrySearchDoctorJob has one switch case for each value, and
    /// GetNpcJobSubSectionDoctorTypeOfKey parses keys against these exact names after upper-casing
    /// them.
    /// </summary>
    public enum NPCJOB_SUB_SECTION {
        DOCTOR_MEDICATE,
        DOCTOR_TRANSPORT,
        DOCTOR_FEED,
    }

    /// <summary>
    /// Read from the npc's job controller by CreateNpcJobSectionForLook, where both values produce
    /// the same descending-priority order. Any other value leaves the order list empty except for a
    /// forced DOCTOR.
    /// </summary>
    public enum JOB_SELECTION_TYPE {
        BY_IS_ON,
        BY_PRIORITY
    }

    /// <summary>
    /// Icon kinds that GetJobTypeInfo resolves to the matching inspector field; NULL, and any value
    /// without its own branch there, resolves to NpcJobIconTypeInfoNull.
    /// </summary>
    public enum NPCJOB_ICONTYPE {
        NULL,
        DOCTOR,
        FOREST,
        MINER,
        COOK,
        CRAFT,
        PLANTER,
        BUILDER,
        CARRIER,
        HUNTER,
        SCIENCE,
        GO_THERE,
        KEEP_WATCH,
        EQUIP,
        EAT,
        DRINK,
        ATTACK_MELEE,
        ATTACK_RANGE,
        ATTACK_BURN,
        REFUEL,
        BUTCHER,
        CHANGE_CLOTHES,
        BUILD_CLEAR,
        DESTROY_BUILDCOMPONENT,
        MINE_CAVE,
        BASIC_SCIENCE,
        MODERN_SCIENCE,
        COMPUTER_SCIENCE,
        NUCLEAR_SCIENCE,
        CHANGE_STATE,
        STAY_IN_BED,
        REST_IN_BED,
        CARRIER_REMOVE,
        POWER_ON,
        POWER_OFF,
        GRAVE,
        FLEE,
        BUTCHER_TRANSPORTTO,
        GRAVE_TRANSPORTTO,
        REPAIR,
        REPAIR_TRANSPORTTO,
        RESOURCE_BURN,
        RESOURCE_BURN_TRANSPORTTO,
        INTERACT_TALK,
        SUPPLYBAG,
        MEDICATE_RADIATION_POISONING,
        DISPOSAL_TRANSPORTTO,
        DISPOSAL_TRANSPORTFROM,
        FUELROD_INSTALL,
        FUELROD_CHANGE,
        FUELROD_R_INSTALL,
        FUELROD_R_CHANGE,
        FUELROD_REMOVE,
        LOOT,
        ENTERTAINMENT,
        MAKE_RADIOCALL,
        BUTCHER_STATIC,
        ARTILLERY_RELOAD,
        RS_PARTNER,
        RS_MARRIAGE,
        RS_BREAKUP,
        SPACEPROGRAM_ENTER,
        MOVE_BUILDCOMPONENT,
        ANIMAL_BUILDER,
        ANIMAL_REPAIR,
        ANIMAL_ATTACK_MELEE,
    }


    /// <summary>
    /// Filled with one entry per call to LoadNpcJobSectionInfo and then sorted by Type in
    /// FinishLoading; CreateNpcJobSectionsList links each npc's section at index i to the entry at
    /// index i.
    /// </summary>
    public static List<NpcJobSectionInfo> NpcJobSectionInfos = new List<NpcJobSectionInfo>();
    /// <summary>
    /// Doctor sub-section templates, kept in load order; CreateNpcJobSubSectionsDoctorList copies
    /// their text, sprites and subtype into new per-npc entries instead of sharing these objects.
    /// </summary>
    public static List<NpcJobSubSection> NpcJobSubSectionsDoctor = new List<NpcJobSubSection>();

    /// <summary>
    /// Scratch order rebuilt by CreateNpcJobSectionForLook for the npc currently being searched.
    /// The disposal check and the free-time and work searches all read it, so it has to be rebuilt
    /// at the start of every search before any of them runs.
    /// </summary>
    private static List<NPCJOB_SECTION> npcJobSectionsLook = new List<NPCJOB_SECTION>();
    /// <summary>
    /// Scratch order of doctor sub-sections, rebuilt for the given npc at the start of every
    /// TrySearchDoctorJob call and then walked front to back.
    /// </summary>
    private static List<NPCJOB_SUB_SECTION> npcJobSubSectionsLook = new List<NPCJOB_SUB_SECTION>();

    /// <summary>
    /// Cleared at the start of RecaluclateSkillRelationValues; the relation values themselves are
    /// stored on each NpcJobSection.
    /// </summary>
    private static Dictionary<NpcJobSection, float> skillRelations = new Dictionary<NpcJobSection, float>();

    /// <summary>
    /// Filled by SearchBuildComponentsPreByPriority with unlocked blueprints that belong to the
    /// npc's owner and have a non-zero priority, highest priority first. TrySearchBuildPriorityJob
    /// then passes it to the build, transport and clear searches.
    /// </summary>
    private static List<BuildComponentPre> buildComponentsPrePriority = new List<BuildComponentPre>();

    /// <summary>
    /// True only while SelectNpcJobFromUI is running SelectJob, so code reached from that call can
    /// tell a player order from an automatic selection. LateUpdate also forces it back to false
    /// every frame.
    /// </summary>
    public static bool IS_PLAYER_COMMAND = false;
    /// <summary>
    /// LateUpdate resets this to false every frame after UpdateJobs, so a true value set elsewhere
    /// lasts at most until this manager's next LateUpdate.
    /// </summary>
    public static bool IS_PLAYER_COMMAND_STOP_DISABLED = false;





    //
    // Public Member (Unity Editor) //
    //
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoNull;
    /// <summary>
    /// One NpcJobIconTypeInfo per NPCJOB_ICONTYPE value, assigned in the inspector. GetJobTypeInfo
    /// is the only lookup from the enum to these fields, so a new icon type needs both a field here
    /// and a branch there.
    /// </summary>
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoDoctor;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoForest;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoMiner;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoCook;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoCraft;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoPlanter;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoBuilder;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoCarrier;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoHunter;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoScience;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoGoThere;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoKeepWatch;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoEquip;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoEat;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoDrink;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoAttackMelee;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoAttackRange;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoAttackBurn;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoRefuel;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoButcher;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoChangeChlothes;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoBuildClear;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoDestroyhBuildComponent;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoMineCave;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoBasicScience;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoModernScience;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoComputerScience;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoNuclearScience;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoChangeState;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoStayInBed;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoRestInBed;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoCarrierRemove;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoPowerOn;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoPowerOff;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoGrave;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoFlee;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoButcherTransportTo;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoGraveTransportTo;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoRepair;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoRepairTransportTo;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoResourceBurn;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoResourceBurnTransportTo;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoInteractTalk;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoSupplyBag;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoMedicateRadiationPoisoning;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoDisposalTransportTo;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoDisposalTransportFrom;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoInstallFuelRod;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoChangeFuelRod;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoInstallFuelRodR;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoChangeFuelRodR;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoRemoveFuelRod;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoLoot;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoEntertainment;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoMakeRadioCall;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoButcherStatic;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoArtilleryReload;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoRSPartner;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoRSMarriage;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoRSBreakUp;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoSpaceProgramEnter;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoMoveBuildComponent;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoAnimalBuilder;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoAnimalRepair;
    [SerializeField]
    public NpcJobIconTypeInfo NpcJobIconTypeInfoAnimalAttackMelee;

    // Npc Jobs Select Info
    public NpcJobsSelectInfo NpcJobsSelectInfo = new NpcJobsSelectInfo();

    //
    // Static Member To Jobs //
    //

    public static NpcJobFinishController NpcJobFinishControllerServer = new NpcJobFinishController();
    /// <summary>
    /// Turns a key into a doctor sub-section by upper-casing it and parsing it as an enum name, so
    /// "doctor_feed" gives DOCTOR_FEED. Enum.Parse also accepts numeric strings, so "2" gives
    /// DOCTOR_FEED as well.
    /// </summary>
    public static NPCJOB_SUB_SECTION GetNpcJobSubSectionDoctorTypeOfKey(string key) {
        try {
            return (NPCJOB_SUB_SECTION)Enum.Parse(typeof(NPCJOB_SUB_SECTION), key.ToUpper());
        } catch {
            // Any exception ends here and falls back to the first sub-section. This covers a null
            // key (ToUpper throws) and a name that is not in the enum.
            return NPCJOB_SUB_SECTION.DOCTOR_MEDICATE;
        }
    }







    //
    // Static Member To Jobs //
    //
    public static void LoadNpcJobSectionInfo(NpcJobSectionInfo n) {
        // Only appends; ordering by type happens later in FinishLoading, so entries may arrive in
        // any order.
        NpcJobSectionInfos.Add(n);
    }

    /// <summary>
    /// Appends in load order, and this list is never sorted, so each npc's copy keeps exactly this
    /// order until priorities differ.
    /// </summary>
    public static void LoadNpcJobSubSectionDoctor(NpcJobSubSection n) {
        NpcJobSubSectionsDoctor.Add(n);
    }

    /// <summary>
    /// Must run after every LoadNpcJobSectionInfo call and before any CreateNpcJobSectionsList
    /// call. Sorting by Type puts the info for section value i at index i, which is the pairing
    /// CreateNpcJobSectionsList assumes.
    /// </summary>
    public static void FinishLoading() {
        // Enum CompareTo compares the underlying integers, so the order is ascending from DOCTOR
        // (0) to the last section that has an info.
        NpcJobSectionInfos.Sort(delegate (NpcJobSectionInfo x, NpcJobSectionInfo y) {
            return x.Type.CompareTo(y.Type);
        });
    }

    /// <summary>
    /// Exact, case-sensitive comparison of lowercase keys. Several keys differ from the enum names
    /// ("mine" gives MINER, "plant" gives PLANTER, "build" gives BUILDER, "hunt" gives HUNTER,
    /// "transport" gives TRANSPORTER).
    /// </summary>
    public static NPCJOB_SECTION GetNpcJobSectionByKey(string type) {
        if (type == "doctor")
            return NPCJOB_SECTION.DOCTOR;
        else if (type == "forest")
            return NPCJOB_SECTION.FOREST;
        else if (type == "mine")
            return NPCJOB_SECTION.MINER;
        else if (type == "cook")
            return NPCJOB_SECTION.COOK;
        else if (type == "craft")
            return NPCJOB_SECTION.CRAFT;
        else if (type == "plant")
            return NPCJOB_SECTION.PLANTER;
        else if (type == "machineoperator")
            return NPCJOB_SECTION.MACHINE_OPERATOR;
        else if (type == "build")
            return NPCJOB_SECTION.BUILDER;
        else if (type == "transport")
            return NPCJOB_SECTION.TRANSPORTER;
        else if (type == "hunt")
            return NPCJOB_SECTION.HUNTER;
        else if (type == "science")
            return NPCJOB_SECTION.SCIENCE;

        // Reached for null, mixed-case or unknown keys; for example "Doctor" or "miner" both end
        // up here.
        return NPCJOB_SECTION.NULL;
    }

    /// <summary>
    /// Appends one section per loaded info to the caller's list without clearing it first. Every
    /// new section starts off with priority 0, so CreateNpcJobSectionForLook leaves it out until a
    /// priority is set.
    /// </summary>
    public static void CreateNpcJobSectionsList(List<NpcJobSection> npcJobSection) {
        for (int i = 0; i < NpcJobSectionInfos.Count; i++) {
            npcJobSection.Add(new NpcJobSection() {
                NpcJobSectionInfo = NpcJobSectionInfos[i],
                Type = (NPCJOB_SECTION)i,
                IsOn = false,
                Priority = 0
            });
        }
    }

    /// <summary>
    /// Appends an enabled copy of every doctor template at priority 3 without clearing the target
    /// list. Because the priorities are equal, CreateNpcJobSubSectionForDoctorLook keeps template
    /// order until a player changes one.
    /// </summary>
    public static void CreateNpcJobSubSectionsDoctorList(List<NpcJobSubSection> npcJobSection) {
        for (int i = 0; i < NpcJobSubSectionsDoctor.Count; i++) {
            npcJobSection.Add(new NpcJobSubSection() {
                Title = NpcJobSubSectionsDoctor[i].Title,
                Description = NpcJobSubSectionsDoctor[i].Description,
                SpriteOn = NpcJobSubSectionsDoctor[i].SpriteOn,
                SpriteOff = NpcJobSubSectionsDoctor[i].SpriteOff,
                SubType = NpcJobSubSectionsDoctor[i].SubType,
                IsOn = true,
                Priority = 3
            });
        }
    }








    //////////////////////////////////////////////
    //
    // Search Jobsection and (if found) New Job
    //
    private static void CreateNpcJobSectionForLook(Npc npc) {
        // Cleared first, because the list is shared by all npcs and would otherwise still hold the
        // previous npc's order.
        npcJobSectionsLook.Clear();

        if (npc.NpcJobController.JobSelectionType == JOB_SELECTION_TYPE.BY_IS_ON) {
            // Walks priorities from MAX_PRIORITIES (6) down to 1, keeping the npc's list order
            // within one priority. For example DOCTOR 2, FOREST 5, MINER 2 gives FOREST, DOCTOR,
            // MINER, and a section at 0 never appears.
            for (int i = MAX_PRIORITIES; i > 0; i--) {
                foreach (var npcJobSectionCheck in npc.NpcJobController.NpcJobSections) {
                    if (npcJobSectionCheck.Priority == i) {
                        npcJobSectionsLook.Add(npcJobSectionCheck.Type);
                    }
                }
            }

        } else if (npc.NpcJobController.JobSelectionType == JOB_SELECTION_TYPE.BY_PRIORITY) {
            for (int i = MAX_PRIORITIES; i > 0; i--) {
                foreach (var npcJobSectionCheck in npc.NpcJobController.NpcJobSections) {
                    if (npcJobSectionCheck.Priority == i) {
                        npcJobSectionsLook.Add(npcJobSectionCheck.Type);
                    }
                }
            }
        }


        // A forced doctor job moves DOCTOR to the front. Remove is a no-op when DOCTOR was absent,
        // so the Insert also adds DOCTOR for a section at priority 0.
        if (AIMedicalManager.IsNpcDoctorJobForced(npc)) {
            npcJobSectionsLook.Remove(NPCJOB_SECTION.DOCTOR);
            npcJobSectionsLook.Insert(0, NPCJOB_SECTION.DOCTOR);
        }
    }

    private static void CreateNpcJobSubSectionForDoctorLook(Npc npc) {
        // Same descending priority walk as the section order, but over the npc's own doctor
        // sub-section copies; a sub-section at priority 0 is never tried.
        npcJobSubSectionsLook.Clear();

        for (int i = MAX_PRIORITIES; i > 0; i--) {
            foreach (var npcJobSectionCheck in npc.NpcJobController.NpcJobSubSectionsDoctor) {
                if (npcJobSectionCheck.Priority == i) {
                    npcJobSubSectionsLook.Add(npcJobSectionCheck.SubType);
                }
            }
        }
    }








    //////////////////////////////////////////////
    //
    // Print job priorities
    //
    public static void PrintJobPriorities(Npc npc) {
        // Rebuilds the shared order first, so the log lists exactly what a job search for this npc
        // would iterate at this moment.
        CreateNpcJobSectionForLook(npc);

        Log.Writeln("JOBSECTIONS ----------");
        foreach (var item in npcJobSectionsLook) {
            Log.Writeln(" - " + item.ToString());
        }
    }




    //////////////////////////////////////////////
    //
    //  Is Called if npc lacks a job.
    //  Sends the npc to stay nearby.
    //  
    public static void TryCreateDefaultJobForNpc(object referencedObject) {
        // Takes a plain object; null or anything that is not a Creature returns without any job
        // being created.
        if (referencedObject is Creature == false) {
            return;
        }

        Creature creature = (Creature)referencedObject;

        // The combat state picks the stay mode: STAY while the creature is in combat,
        // STAY_DEFENCIVE otherwise.
        CreatureCombatController cC = Creature.TryGetCombatControllerOfCreature(creature);

        JobSelectInfo jobSelectInfo = CreatureJobGoToTerrainBlock.CreateJobSelectInfoNpc(creature,
            (cC.IsInCombatState ? CreatureJobGoToTerrainBlock.COMMAND_TYPE.STAY : CreatureJobGoToTerrainBlock.COMMAND_TYPE.STAY_DEFENCIVE),
            0,
            CreatureJobGoToTerrainBlock.WAITTIME_DONOTHING,
            8);

        // The regular stay job is sent only if its select info is valid; otherwise the forced
        // fallback below is used.
        if (!jobSelectInfo.IsInvalid()) {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock((NTS_CreatureJobGoToTerrainBlockInit)jobSelectInfo.NTS);
            return;
        }

        // Fallback when no regular stay target was found. Its result is sent without a validity
        // check, so every creature that gets here ends up with a go-to job.
        jobSelectInfo = CreatureJobGoToTerrainBlock.CreateJobSelectInfoForced(creature, 2f);
        MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock((NTS_CreatureJobGoToTerrainBlockInit)jobSelectInfo.NTS);
    }






    /// <summary>
    /// Server entry for an npc's next job, returning true once a search has sent or selected one.
    /// The order is a destroyed-disposal transport when TRANSPORTER is in the list, then free-time
    /// searches during FREETIME hours, then the work sections. Work also runs during free time when
    /// no free-time job applied. checkScienceContinue is passed through so that a continuing
    /// research job is reported as found without being sent again.
    /// </summary>
    public bool SearchNpcJobServer(Npc npc, bool checkScienceContinue = false) {
        // Must come first, because every search below iterates the shared npcJobSectionsLook built
        // for this npc.
        CreateNpcJobSectionForLook(npc);

        //
        // Destroyed Disposal
        //
        if (npcJobSectionsLook.Contains(NPCJOB_SECTION.TRANSPORTER)) {
            // Checked ahead of the priority order, so this disposal transport beats every other
            // section whenever TRANSPORTER is in the list, at any priority from 1 to 6.
            JobSelectInfo jobSelectInfo = NpcJobTransportItemToBuildComponent.SearchNpcJobDisposal(npc);
            if (jobSelectInfo.IsValid) {
                if (npc.IS_DEBUG_JOBSECTIONS) {
                    Log.Writeln("- Disposal found (checked at first)");
                }
                MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemToBuildComponent((NTS_NpcJobTransportItemToBuildComponentInit)jobSelectInfo.NTS);
                return true;
            }
        }


        //
        // Free Time
        //
        StatusScheduleController.HOUR_TYPE hourType = npc.NpcStatusController.StatusScheduleController.GetHourTypeAtTimeStamp(NTTimeManager.NTTimeGame);
        // The npc's own schedule decides what kind of hour the current game time is.
        if (hourType == StatusScheduleController.HOUR_TYPE.FREETIME) {
            bool freeTime = SearchNpcJobFreeTime(npc, checkScienceContinue);
            if (freeTime) {
                return true;
            }
        }



        //
        // Work
        //
        bool work = SearchNpcJobWork(npc, checkScienceContinue);
        return work;
    }



    //
    // SEARCH METHODS ////////////////////////////////////////////////////////////////
    //

    //
    // FREETIME
    //
    private bool SearchNpcJobFreeTime(Npc npc, bool checkScienceContinue = false) {
        JobSelectInfo jobSelectInfo = JobSelectInfo.Null();
        // During free time only the DOCTOR section is searched, at its place in the priority
        // order; all other sections are passed over, and entertainment is only tried after the
        // loop.
        foreach (var jobsection in npcJobSectionsLook) {

            if (npc.IS_DEBUG_JOBSECTIONS) {
                Log.Writeln("----- Jobsection: " + jobsection + " -----");
            }

            //
            // D
            //
            switch (jobsection) {
                case NpcJobManager.NPCJOB_SECTION.DOCTOR:
                if (TrySearchDoctorJob(npc)) {
                    return true;
                }
                break;
            }
        }


        // Entertainment runs only after no doctor job was found.
        bool jobfound = SearchJobFreeTimeDirect(npc);

        return jobfound;
    }

    /// <summary>
    /// Tries entertainment in a fixed order (community room, free, own room) and stops at the first
    /// one that reports a job. The first two are limited to the npc's owner id. No FREETIME check
    /// is made here, so callers decide when it applies.
    /// </summary>
    public static bool SearchJobFreeTimeDirect(Npc npc) {
        bool jobfound = false;

        jobfound = AIAT.SearchEntertainmentJobCommunityRoom(npc, npc.NTIdentity.OwnerID);
        if (jobfound)
            return true;

        jobfound = AIAT.SearchEntertainmentJobFree(npc, npc.NTIdentity.OwnerID);
        if (jobfound)
            return true;

        jobfound = AIAT.SearchEntertainmentJobOwnRoom(npc);
        if (jobfound)
            return true;

        return false;
    }

    /// <summary>
    /// Runs the same three entertainment searches, but only outside FREETIME hours. During free
    /// time it returns false at once, leaving that case to SearchNpcJobServer.
    /// </summary>
    public bool SearchNpcJobFreeTimeOutSide(Npc npc) {
        StatusScheduleController.HOUR_TYPE hourType = npc.NpcStatusController.StatusScheduleController.GetHourTypeAtTimeStamp(NTTimeManager.NTTimeGame);
        if (hourType == StatusScheduleController.HOUR_TYPE.FREETIME) {
            return false;
        }

        bool jobfound = false;

        jobfound = AIAT.SearchEntertainmentJobCommunityRoom(npc, npc.NTIdentity.OwnerID);
        if (jobfound)
            return true;

        jobfound = AIAT.SearchEntertainmentJobFree(npc, npc.NTIdentity.OwnerID);
        if (jobfound)
            return true;

        jobfound = AIAT.SearchEntertainmentJobOwnRoom(npc);
        if (jobfound)
            return true;

        return false;
    }

    //
    // WORK
    //
    private bool SearchNpcJobWork(Npc npc, bool checkScienceContinue = false) {
        JobSelectInfo jobSelectInfo = JobSelectInfo.Null();
        // Walks the sections in priority order. Each case tries its job kinds in a fixed internal
        // order and returns on the first hit, and a section that finds nothing falls through to
        // the next. NULL has no case and is skipped.
        foreach (var jobsection in npcJobSectionsLook) {

            if (npc.IS_DEBUG_JOBSECTIONS) {
                Log.Writeln("----- Jobsection: " + jobsection + " -----");
            }


            //
            // Setup: Jobs Ans List
            //
            switch (jobsection) {
                // Doctor work uses the same sub-section search as free time, so its sub-section
                // priorities apply here too.
                case NpcJobManager.NPCJOB_SECTION.DOCTOR:
                if (TrySearchDoctorJob(npc)) {
                    return true;
                }
                break;

                //
                // F
                //
                case NpcJobManager.NPCJOB_SECTION.FOREST:
                // Tree cutting. A valid result is sent as a build-component-action init; the
                // search itself decides the target.
                jobSelectInfo = NpcJobBuildComponentAction.SearchNpcJobCutTree(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Forester found");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobBuildComponentAction((NTS_NpcJobBuildComponentActionInit)jobSelectInfo.NTS);
                    return true;
                }
                break;

                //
                // M
                //
                case NpcJobManager.NPCJOB_SECTION.MINER:
                // Mining uses the same action message type as forestry, only with a different
                // search.
                jobSelectInfo = NpcJobBuildComponentAction.SearchNpcJobMineBlocks(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Miner found");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobBuildComponentAction((NTS_NpcJobBuildComponentActionInit)jobSelectInfo.NTS);
                    return true;
                }
                break;

                //
                // S
                //
                case NpcJobManager.NPCJOB_SECTION.SCIENCE:
                // The science search sends or selects its own job and applies
                // checkScienceContinue.
                if (SearchJobScience(npc, checkScienceContinue)) {
                    return true;
                }
                break;


                //
                // C
                //
                case NpcJobManager.NPCJOB_SECTION.COOK:
                if (SearchJobCook(npc)) {
                    return true;
                }
                break;


                //
                // P
                //
                case NpcJobManager.NPCJOB_SECTION.PLANTER:
                //
                //  terrainplant harvest priority class, override existing jobs as well
                //
                if (TrySearchPlanterPriorityJob(npc)) {
                    return true;
                }
                break;

                //
                // M
                //
                case NpcJobManager.NPCJOB_SECTION.MACHINE_OPERATOR:
                //
                // change state
                //
                jobSelectInfo = NpcJobBuildComponentAction.SearchNpcJobChangeState(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Machine operator found | change state");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobBuildComponentAction((NTS_NpcJobBuildComponentActionInit)jobSelectInfo.NTS);
                    return true;
                }

                //
                // make radio call
                //
                jobSelectInfo = NpcJobBuildComponentAction.SearchNpcJobMakeRadioCall(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Machine operator found | make radio call");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobBuildComponentAction((NTS_NpcJobBuildComponentActionInit)jobSelectInfo.NTS);
                    return true;
                }

                //
                // reload
                //
                jobSelectInfo = NpcJobUseArtillery.SearchJobSelectInfoReload(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Machine operator found | reload (artillery)");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobUseArtilleryInit((NTS_NpcJobUseArtilleryInit)jobSelectInfo.NTS);
                    return true;
                }

                //
                // transport 
                //
                jobSelectInfo = NpcJobTransportItemToBuildComponent.CreateJobSelectInfoArtilleryServer(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Machine operator found | transport to (artillery)");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemToBuildComponent((NTS_NpcJobTransportItemToBuildComponentInit)jobSelectInfo.NTS);
                    return true;
                }

                //
                // transport an item or trash from
                //
                jobSelectInfo = NpcJobTransportItemFromBuildComponent.CreateJobSelectInfoArtilleryServer(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Machine operator found | transport from (artillery)");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemFromBuildComponent((NTS_NpcJobTransportItemFromBuildComponentInit)jobSelectInfo.NTS);
                    return true;
                }

                break;


                //
                // T
                //
                case NpcJobManager.NPCJOB_SECTION.TRANSPORTER:
                //
                // transport fuelrod to nuleardevice
                //
                jobSelectInfo = NpcJobTransportFuelToBuildComponent.SearchNpcJobFuelRodServer(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Transporter found | fuelrod");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportFuelToBuildComponent((NTS_NpcJobTransportFuelToBuildComponentInit)jobSelectInfo.NTS);
                    return true;
                }

                //
                // transport trash to a discard
                //
                jobSelectInfo = NpcJobTransportItemFromBuildComponent.SearchNpcJobDisposal(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Transporter found | transport from (disposal)");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemFromBuildComponent((NTS_NpcJobTransportItemFromBuildComponentInit)jobSelectInfo.NTS);
                    return true;
                }


                jobSelectInfo = NpcJobTransportItemFromBuildComponent.SearchNpcJobDeepDrilling(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Transporter found | transport from (deepdrilling)");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemFromBuildComponent((NTS_NpcJobTransportItemFromBuildComponentInit)jobSelectInfo.NTS);
                    return true;
                }

                //
                // transport fuel
                //
                jobSelectInfo = NpcJobTransportFuelToBuildComponent.SearchNpcJobServer(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Transporter found | refuel");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportFuelToBuildComponent((NTS_NpcJobTransportFuelToBuildComponentInit)jobSelectInfo.NTS);
                    return true;
                }

                //
                // transport fuel: spaceprogram
                //
                jobSelectInfo = NpcJobTransportFuelToBuildComponent.SearchNpcJobSpaceProgramServer(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Transporter found | spaceprogram");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportFuelToBuildComponent((NTS_NpcJobTransportFuelToBuildComponentInit)jobSelectInfo.NTS);
                    return true;
                }

                //
                // transport to spaceprogram construction site
                //
                jobSelectInfo = NpcJobTransportItemToBuildComponent.SearchNpcJobSpaceProgramServer(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Transporter found | transport to (space program)");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemToBuildComponent((NTS_NpcJobTransportItemToBuildComponentInit)jobSelectInfo.NTS);
                    return true;
                }

                //
                // transport the butchered skeleton to the grave
                //
                jobSelectInfo = NpcJobTransportItemToBuildComponent.SearchNpcJobGrave(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Transporter found | transport to (grave)");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemToBuildComponent((NTS_NpcJobTransportItemToBuildComponentInit)jobSelectInfo.NTS);
                    return true;
                }

                //
                // transport the butchered skeleton from the grave to burn it
                //
                jobSelectInfo = NpcJobTransportItemFromBuildComponent.SearchNpcJobGrave(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Transporter found | transport from (grave)");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemFromBuildComponent((NTS_NpcJobTransportItemFromBuildComponentInit)jobSelectInfo.NTS);
                    return true;
                }

                //
                // burn the skeleton in the grave
                //
                jobSelectInfo = NpcJobBuildComponentAction.SearchNpcJobGrave(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Transporter found | grave");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobBuildComponentAction((NTS_NpcJobBuildComponentActionInit)jobSelectInfo.NTS);
                    return true;
                }

                //
                // transport items or trash to zone
                //
                jobSelectInfo = NpcJobTransportItemToZone.SearchNpcJob(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Transporter found | item to zone");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemToZone((NTS_NpcJobTransportItemToZoneInit)jobSelectInfo.NTS);
                    return true;
                }

                break;


                //
                // H
                //
                case NpcJobManager.NPCJOB_SECTION.HUNTER:
                //
                // defend range
                //
                jobSelectInfo = NpcJobCombatRange.SearchJobHunt(npc);

                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Hunter found | combat range");
                    }
                    NpcJobsSelectInfo.SelectNpcJob(jobSelectInfo);
                    return true;
                }


                //
                // defend melee
                //
                jobSelectInfo = CreatureJobCombatMelee.SearchJobHunt(npc);

                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Hunter found | combat melee");
                    }
                    NpcJobsSelectInfo.SelectNpcJob(jobSelectInfo);
                    return true;
                }
                break;


                //
                // C
                //
                case NpcJobManager.NPCJOB_SECTION.CRAFT:
                // The craft search covers craft and dismantle buildings and resource burners, with
                // a priority order of its own.
                if (SearchJobCraft(npc)) {
                    return true;
                }
                break;


                //
                // B
                //
                case NpcJobManager.NPCJOB_SECTION.BUILDER:
                //
                // TerrainBlockPriority class
                //
                if (TrySearchBuildPriorityJob(npc)) {
                    return true;
                }


                //
                // Destroy Buildcomponent
                //
                jobSelectInfo = NpcJobBuildComponentAction.SearchNpcJobDestroyBuildComponentServer(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Builder found | action");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobBuildComponentAction((NTS_NpcJobBuildComponentActionInit)jobSelectInfo.NTS);
                    return true;
                }


                //
                // Repair Buildcomponent
                //
                jobSelectInfo = NpcJobBuildComponentAction.SearchNpcJobRepairServer(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Builder found | action");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobBuildComponentAction((NTS_NpcJobBuildComponentActionInit)jobSelectInfo.NTS);
                    return true;
                }


                //
                // spaceprogram
                //
                jobSelectInfo = NpcJobBuildComponentAction.SearchNpcJobSpaceProgramBuildServer(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Builder found | space program");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobBuildComponentAction((NTS_NpcJobBuildComponentActionInit)jobSelectInfo.NTS);
                    return true;
                }

                //
                // build blueprint
                //
                if (SearchNpcJobBuildServer(npc)) {
                    return true;
                }


                //
                // Repair transport to buildcomponent
                //
                jobSelectInfo = NpcJobTransportItemToBuildComponent.SearchNpcJobRepairServer(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Builder found | action");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemToBuildComponent((NTS_NpcJobTransportItemToBuildComponentInit)jobSelectInfo.NTS);
                    return true;
                }


                //
                // transport the item to the blueprint object
                //
                jobSelectInfo = NpcJobTransportItemToBuildComponentsPre.SearchNpcJobServer(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Builder found | transport to blueprint");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemToBuildComponentPreInit((NTS_NpcJobTransportItemToBuildComponentPreInit)jobSelectInfo.NTS);
                    return true;
                }

                //
                // clear item off the blueprint
                //
                jobSelectInfo = NpcJobBuildClearItems.SearchNpcJobServer(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Builder found | clear blueprint");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobBuildClearItemsInit((NTS_NpcJobBuildClearItemsInit)jobSelectInfo.NTS);
                    return true;
                }

                break;

        }
        }

        return false;
    }



    //
    // SPECIFIC SEARCH METHODS ////////////////////////////////////////////////////////////////
    //

    //
    // BUILD
    //
    private bool SearchNpcJobBuildServer(Npc npc) {
        // Gets candidate blueprints for the npc's current terrain block and owner, then hands them
        // to the list overload below.
        List<BuildComponentPre> bPres = MainManager.BuildingManager.BuildPreManager.TryCreateForNpcJobBuildBuildComponentPre(npc.NpcMoveController.GetCurrentTerrainBlock(), npc.NTIdentity.OwnerID);
        return SearchNpcJobBuildServer(npc, bPres);
    }

    /// <summary>
    /// Tries the blueprints in list order and sends the first valid build job. Foundations and
    /// roofs use the multi-job selector, and all other blueprints use the single one. When one of
    /// the others yields no build job but belongs to a move, its moved component is repaired or
    /// supplied for repair instead, unless it is already at full health.
    /// </summary>
    private static bool SearchNpcJobBuildServer(Npc npc, List<BuildComponentPre> bPres) {
        foreach (var item in bPres) {
            if (item is BuildComponentPreFoundation ||
                item is BuildComponentPreRoof) {
                JobSelectInfo jobSelectInfo2 = NpcJobBuildBuildComponentPre.CreateJobSelectInfoMulti(
                    npc,
                    item,
                    NpcJobBuildBuildComponentPre.CHECK_TYPE.NORMAL);

                if (!jobSelectInfo2.IsInvalid()) {
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobBuildBuildComponentPreInit((NTS_NpcJobBuildBuildComponentPreInit)jobSelectInfo2.NTS);
                    return true;
                }


            } else {
                JobSelectInfo jobSelectInfo = NpcJobBuildBuildComponentPre.CreateJobSelectInfo(
                    npc,
                    item,
                    NpcJobBuildBuildComponentPre.CHECK_TYPE.NORMAL);

                if (!jobSelectInfo.IsInvalid()) {
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobBuildBuildComponentPreInit((NTS_NpcJobBuildBuildComponentPreInit)jobSelectInfo.NTS);
                    return true;
                }





                BuildMoveManager.BuildMoveInfo buildMoveInfo = BuildMoveManager.GetBuildMoveInfo(item);
                if (buildMoveInfo != null) {
                    if (buildMoveInfo.BuildComponent.BuildComponentStatusController.IsMaxHealth()) {
                        // A moved component at full health needs nothing, so the search goes on to
                        // the next blueprint.
                        continue;
                    }

                    JobSelectInfo jobSelectInfo3 = NpcJobBuildComponentAction.SearchNpcJobRepairServer(npc, buildMoveInfo.BuildComponent);
                    if (jobSelectInfo3.IsValid) {
                        if (npc.IS_DEBUG_JOBSECTIONS) {
                            Log.Writeln("MOVE Builder found | action");
                        }
                        MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobBuildComponentAction((NTS_NpcJobBuildComponentActionInit)jobSelectInfo3.NTS);
                        return true;
                    }


                    //
                    // Repair transport to buildcomponent
                    //
                    jobSelectInfo = NpcJobTransportItemToBuildComponent.SearchNpcJobRepairServer(npc, buildMoveInfo.BuildComponent);
                    if (jobSelectInfo.IsValid) {
                        if (npc.IS_DEBUG_JOBSECTIONS) {
                            Log.Writeln("MOVE Builder found | action");
                        }
                        MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemToBuildComponent((NTS_NpcJobTransportItemToBuildComponentInit)jobSelectInfo.NTS);
                        return true;
                    }


                }
            }
        }

        return false;
    }

    /// <summary>
    /// Priority blueprints get three tries in order: build, transport materials, clear items. An
    /// empty priority list means no priority work, and the builder goes on to its normal searches.
    /// </summary>
    private bool TrySearchBuildPriorityJob(Npc npc) {
        SearchBuildComponentsPreByPriority(npc);
        if (buildComponentsPrePriority.Count == 0) {
            return false;
        }

        if (SearchNpcJobBuildServer(npc, buildComponentsPrePriority)) {
            return true;
        }

        JobSelectInfo jobSelectInfo = NpcJobTransportItemToBuildComponentsPre.SearchNpcJobServer(npc, buildComponentsPrePriority);
        if (jobSelectInfo.IsValid) {
            if (npc.IS_DEBUG_JOBSECTIONS) {
                Log.Writeln("Builder found | transport to blueprint (priority)");
            }
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemToBuildComponentPreInit((NTS_NpcJobTransportItemToBuildComponentPreInit)jobSelectInfo.NTS);
            return true;
        }


        //
        // clear item off the blueprint priority
        //
        jobSelectInfo = NpcJobBuildClearItems.SearchNpcJobServer(npc, buildComponentsPrePriority);
        if (jobSelectInfo.IsValid) {
            if (npc.IS_DEBUG_JOBSECTIONS) {
                Log.Writeln("Builder found | clear blueprint (priority)");
            }
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobBuildClearItemsInit((NTS_NpcJobBuildClearItemsInit)jobSelectInfo.NTS);
            return true;
        }

        return false;
    }

    private void SearchBuildComponentsPreByPriority(Npc npc) {
        // Both the result list and TPrioritySearch are shared, so both are emptied first to drop
        // entries left from an earlier search.
        buildComponentsPrePriority.Clear();
        TPrioritySearch.Clear();

        foreach (var bcItem in MainManager.BuildingManager.BuildPreManager.BuildComponentsPre) {
            // Entries are skipped for priority 0, a different owner, or a lock, so priority 0
            // never reaches the pass at i = 0 below.
            if (bcItem.BCMPriorityController.Priority == 0 ||
                bcItem.NTIdentity.OwnerID != npc.NTIdentity.OwnerID ||
                bcItem.IsLocked())
                continue;

            TPrioritySearch.Add(bcItem, bcItem.BCMPriorityController.Priority, bcItem.transform.position);
        }

        // Appends the highest priority first. Blueprints at 7, 2 and 7 come out as the two 7s,
        // then the 2, with each group in the order the distance query returns.
        for (int i = 9; i >= 0; i--) {
            var endList = TPrioritySearch.GetTPriorityMembersListByDistance(i, npc.transform.position);
            foreach (var item in endList) {
                buildComponentsPrePriority.Add((BuildComponentPre)item.ReferencedObject);
            }
        }

        // Cleared again so later searches start from an empty TPrioritySearch.
        TPrioritySearch.Clear();
    }

    private bool TrySearchPlanterPriorityJob(Npc npc) {
        //
        // TerrainBlockPriority class
        //
        JobSelectInfo jobSelectInfo = JobSelectInfo.Null();
        // A direct harvest job, if there is one, comes before any zone priorities.
        jobSelectInfo = NpcJobTerrainPlantHarvest.SearchNpcJobDirectJob(npc);
        if (!jobSelectInfo.IsInvalid()) {
            if (npc.IS_DEBUG_JOBSECTIONS) {
                Log.Writeln("Plantworker found | harvest direct");
            }
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTerrainPlantHarvest((NTS_NpcJobTerrainPlantHarvestInit)jobSelectInfo.NTS);
            return true;
        }


        TPrioritySearch.Clear();
        // Only plant zones of the npc's owner enter the search, placed at their middle point.
        // Unlike blueprints, zones with priority 0 are kept and reached in the last pass.
        foreach (var terrainZoneItem in MainManager.TerrainZoneManager.TerrainZonesPlants) {
            if (terrainZoneItem.NTIdentity.OwnerID != npc.NTIdentity.OwnerID) {
                continue;
            }

            TPrioritySearch.Add(terrainZoneItem, terrainZoneItem.BCMPriorityController.Priority, terrainZoneItem.MiddlePoint);
        }

        // Within one priority, every zone is tried for harvesting before any zone is tried for
        // preparing. So a harvest at 4 loses to a prepare at 5 but beats a prepare at 4.
        for (int i = 9; i >= 0; i--) {
            var endList = TPrioritySearch.GetTPriorityMembersListByDistance(i, npc.transform.position);
            foreach (var item in endList) {
                TerrainZonePlants tzP = (TerrainZonePlants)item.ReferencedObject;
                jobSelectInfo = NpcJobTerrainPlantHarvest.SearchNpcJob(npc, tzP);
                if (!jobSelectInfo.IsInvalid()) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Plantworker found | harvest");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTerrainPlantHarvest((NTS_NpcJobTerrainPlantHarvestInit)jobSelectInfo.NTS);
                    // TPrioritySearch is cleared on every exit path, so no zone entries are left
                    // for the next search.
                    TPrioritySearch.Clear();
                    return true;
                }
            }

            foreach (var item in endList) {
                TerrainZonePlants tzP = (TerrainZonePlants)item.ReferencedObject;
                jobSelectInfo = NpcJobTerrainPlantPrepare.SearchNpcJob(npc, tzP);
                if (!jobSelectInfo.IsInvalid()) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("PLantworker found | seed");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTerrainPlantPrepare((NTS_NpcJobTerrainPlantPrepareInit)jobSelectInfo.NTS);
                    TPrioritySearch.Clear();
                    return true;
                }
            }
        }
        TPrioritySearch.Clear();
        return false;
    }

    //
    // SCIENCE
    //
    private bool SearchJobScience(Npc npc, bool checkScienceContinue) {
        // Science buildings of every owner enter the search, using their priority controller value
        // and their position.
        TPrioritySearch.Clear();

        foreach (var item in MainManager.BuildingManager.BuildComponentsScience) {
            TPrioritySearch.Add(item, item.BCM.BCMPriorityController.Priority, item.transform.position);
        }

        bool result = false;
        JobSelectInfo jobSelectInfo = new JobSelectInfo();

        // Goes from the highest priority down. For each building, a valid science job is taken; if
        // there is none, a building with invalid fuel gets a refuel job instead. The first hit
        // sets result, which ends both loops.
        for (int i = 9; i >= 0; i--) {
            var endList = TPrioritySearch.GetTPriorityMembersListByDistance(i, npc.transform.position);
            foreach (var item in endList) {
                BuildComponentScience bcS = item.ReferencedObject as BuildComponentScience;
                if (bcS == null) {
                    continue;
                }

                jobSelectInfo = NpcJobMakeScience.CreateJobSelectInfo(npc, bcS);
                if (!jobSelectInfo.IsInvalid()) {
                    result = true;

                    // When checkScienceContinue is set, a job that only continues current research
                    // counts as found but is not sent, so the npc keeps its running job.
                    if (((NTS_NpcJobMakeScienceInit)jobSelectInfo.NTS).IsContinueJob &&
                        checkScienceContinue) {
                        Log.Writeln(Log.INFO, "Continue Research Job: " + npc.CreatureControlInfo.GetFullName());
                        result = true;
                        break;
                    }


                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Science found");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobMakeScienceInit((NTS_NpcJobMakeScienceInit)jobSelectInfo.NTS);
                    break;
                } else if (!bcS.BCM.IsFuelValid()) {
                    jobSelectInfo = NpcJobTransportFuelToBuildComponent.CreateJobSelectInfoServer(npc, bcS, true);
                    if (!jobSelectInfo.IsInvalid()) {
                        result = true;
                        if (npc.IS_DEBUG_JOBSECTIONS) {
                            Log.Writeln("Science found | refuel | " + bcS.ItemBuildComponent.PSIItem.Title);
                        }
                        NpcJobsSelectInfo.SelectJob(npc, jobSelectInfo);
                        break;
                    }
                }
            }

            if (result) {
                break;
            }
        }

        return result;
    }

    //
    // CRAFT
    //
    private bool SearchJobCraft(Npc npc) {
        // Candidates are craft buildings of type CRAFT or DISMANTLE plus every resource burner;
        // cooking and butchering buildings belong to SearchJobCook.
        TPrioritySearch.Clear();

        foreach (var item in MainManager.BuildingManager.BuildComponentsCraft) {
            if (item.GetCraftType() != BuildComponentCraft.CRAFT_TYPE.CRAFT && item.GetCraftType() != BuildComponentCraft.CRAFT_TYPE.DISMANTLE) {
                continue;
            }
            TPrioritySearch.Add(item, item.BCM.BCMPriorityController.Priority, item.transform.position);
        }


        foreach (var item in MainManager.BuildingManager.BuildComponentsResourceBurner) {
            TPrioritySearch.Add(item, item.BCM.BCMPriorityController.Priority, item.transform.position);
        }


        bool result = false;

        // Goes from priority 9 down. Each building is sent to its specific search by its runtime
        // type, and the first success ends both loops.
        for (int i = 9; i >= 0; i--) {
            var endList = TPrioritySearch.GetTPriorityMembersListByDistance(i, npc.transform.position);
            foreach (var item in endList) {
                if (item.ReferencedObject is BuildComponentCraft) {
                    BuildComponentCraft bcC = (BuildComponentCraft)item.ReferencedObject;

                    // i is passed only so the debug lines can show the priority.
                    if (SearchJobCraftSpecific(npc, bcC, i)) {
                        result = true;
                    }

                    if (result) {
                        break;
                    }
                } else if (item.ReferencedObject is BuildComponentResourceBurner) {
                    BuildComponentResourceBurner bcC = (BuildComponentResourceBurner)item.ReferencedObject;
                    if (SearchJobResourceBurnSpecific(npc, bcC, i)) {
                        result = true;
                    }

                    if (result) {
                        break;
                    }
                }
            }

            if (result) {
                break;
            }
        }

        TPrioritySearch.Clear();
        return result;
    }

    //
    // COOK
    //
    private bool SearchJobCook(Npc npc) {
        // Only COOK and BUTCHER buildings enter, which is why the unchecked cast below is always
        // to a craft building.
        TPrioritySearch.Clear();

        foreach (var item in MainManager.BuildingManager.BuildComponentsCraft) {
            if (item.GetCraftType() != BuildComponentCraft.CRAFT_TYPE.COOK &&
                item.GetCraftType() != BuildComponentCraft.CRAFT_TYPE.BUTCHER) {

                continue;
            }
            TPrioritySearch.Add(item, item.BCM.BCMPriorityController.Priority, item.transform.position);
        }
        bool result = false;

        // Within each priority, every cooking building is tried before any butcher building. So
        // cooking at 3 beats butchering at 3, but butchering at 4 beats both.
        for (int i = 9; i >= 0; i--) {
            var endList = TPrioritySearch.GetTPriorityMembersListByDistance(i, npc.transform.position);
            foreach (var item in endList) {
                BuildComponentCraft bc = (BuildComponentCraft)item.ReferencedObject;

                if (bc.GetCraftType() != BuildComponentCraft.CRAFT_TYPE.COOK) {
                    continue;
                }

                if (SearchJobCraftSpecific(npc, bc, i)) {
                    result = true;
                }

                if (result) {
                    break;
                }
            }

            if (result) {
                break;
            }


            foreach (var item in endList) {
                BuildComponentCraft bc = (BuildComponentCraft)item.ReferencedObject;

                if (bc.GetCraftType() != BuildComponentCraft.CRAFT_TYPE.BUTCHER) {
                    continue;
                }

                if (SearchJobCraftSpecific(npc, bc, i)) {
                    result = true;
                }

                if (result) {
                    break;
                }
            }

            if (result) {
                break;
            }
        }

        TPrioritySearch.Clear();
        return result;
    }

    /// <summary>
    /// Tries one craft building in order: the craft action, then a refuel when a craft job is
    /// chosen but fuel is invalid, then carrying ingredients to it. The first two go through
    /// NpcJobsSelectInfo.SelectJob and the transport is sent directly. priority only appears in
    /// debug lines.
    /// </summary>
    private bool SearchJobCraftSpecific(Npc npc, BuildComponentCraft buildComponent, int priority) {
        JobSelectInfo jobSelectInfo;









        //
        // switch transportECIMActioninit after fuel
        //

        jobSelectInfo = new JobSelectInfo();
        // Runs before the action search, so any switch it makes applies before a new action or
        // transport job is picked.
        NpcJobTransportItemToBuildComponent.CheckCraftJobSwitchTransportServer(npc, buildComponent);





        //
        // action
        // 
        jobSelectInfo = NpcJobBuildComponentAction.CreateJobSelectInfoCraftServer(npc, buildComponent);
        if (!jobSelectInfo.IsInvalid()) {
            if (npc.IS_DEBUG_JOBSECTIONS) {
                Log.Writeln("Crafter found | action | " + buildComponent.GetCraftType() + " | " + buildComponent.ItemBuildComponent.PSIItem.Title + " P: " + priority);
            }
            NpcJobsSelectInfo.SelectJob(npc, jobSelectInfo);
            return true;
        }

        // A refuel is only offered for a building that has a chosen craft job, so idle buildings
        // with empty fuel are left alone.
        if (buildComponent.IsCraftJobSelected() && // double check :-) (to be save)
            !buildComponent.BCM.IsFuelValid()) {
            jobSelectInfo = NpcJobTransportFuelToBuildComponent.CreateJobSelectInfoServer(npc, buildComponent, true);
            if (!jobSelectInfo.IsInvalid()) {
                if (npc.IS_DEBUG_JOBSECTIONS) {
                    Log.Writeln("Crafter found | refuel | " + buildComponent.GetCraftType() + " | " + buildComponent.ItemBuildComponent.PSIItem.Title + " P: " + priority);
                }
                NpcJobsSelectInfo.SelectJob(npc, jobSelectInfo);
                return true;
            }
        }



        //
        // transport ecim
        // 
        jobSelectInfo = NpcJobTransportItemToBuildComponent.SearchNpcJobCraftServer(npc, buildComponent);
        if (!jobSelectInfo.IsInvalid()) {
            if (npc.IS_DEBUG_JOBSECTIONS) {
                Log.Writeln("Crafter found | transport to | " + buildComponent.GetCraftType() + " | " + buildComponent.ItemBuildComponent.PSIItem.Title + " P: " + priority);
            }
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemToBuildComponent((NTS_NpcJobTransportItemToBuildComponentInit)jobSelectInfo.NTS);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same three steps as the craft version, for a resource burner: the burn action, a refuel when
    /// a burn job is chosen and fuel is invalid, then carrying resources to it.
    /// </summary>
    private bool SearchJobResourceBurnSpecific(Npc npc, BuildComponentResourceBurner buildComponent, int priority) {
        JobSelectInfo jobSelectInfo;











        //
        // action
        // 
        jobSelectInfo = new JobSelectInfo();
        jobSelectInfo = NpcJobBuildComponentAction.CreateJobSelectInfoRecourceBurnServer(npc, buildComponent);
        if (!jobSelectInfo.IsInvalid()) {
            if (npc.IS_DEBUG_JOBSECTIONS) {
                Log.Writeln("RecourceBurn found | action | " + buildComponent.ItemBuildComponent.PSIItem.Title + " P: " + priority);
            }
            NpcJobsSelectInfo.SelectJob(npc, jobSelectInfo);
            return true;
        }

        // As with crafting, a refuel is only offered for a burner that has a chosen burn job.
        if (buildComponent.IsRecourceBurnJobSelected() && // double check :-) (to be save)
            !buildComponent.BCM.IsFuelValid()) {
            jobSelectInfo = NpcJobTransportFuelToBuildComponent.CreateJobSelectInfoServer(npc, buildComponent, true);
            if (!jobSelectInfo.IsInvalid()) {
                if (npc.IS_DEBUG_JOBSECTIONS) {
                    Log.Writeln("RecourceBurn found | refuel | " + buildComponent.ItemBuildComponent.PSIItem.Title + " P: " + priority);
                }
                NpcJobsSelectInfo.SelectJob(npc, jobSelectInfo);
                return true;
            }
        }



        //
        // transport ecim
        // 
        jobSelectInfo = NpcJobTransportItemToBuildComponent.SearchNpcJobRecourceBurnServer(npc, buildComponent);
        if (!jobSelectInfo.IsInvalid()) {
            if (npc.IS_DEBUG_JOBSECTIONS) {
                Log.Writeln("RecourceBurn found | transport to | " + buildComponent.ItemBuildComponent.PSIItem.Title + " P: " + priority);
            }
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemToBuildComponent((NTS_NpcJobTransportItemToBuildComponentInit)jobSelectInfo.NTS);
            return true;
        }

        return false;
    }


    /// <summary>
    /// Rebuilds the npc's sub-section order, then tries each sub-section in turn: medicate self and
    /// then others, transport a patient to a bed, or feed someone immobilized. The first valid job
    /// is sent and ends the search; sub-sections at priority 0 are never tried.
    /// </summary>
    private static bool TrySearchDoctorJob(Npc npc) {
        CreateNpcJobSubSectionForDoctorLook(npc);
        JobSelectInfo jobSelectInfo;

        foreach (var item in npcJobSubSectionsLook) {

            if (npc.IS_DEBUG_JOBSECTIONS) {
                Log.Writeln("----- JobSubsection: " + item + " -----");
            }

            switch (item) {
                //
                // D
                //
                // (ADD) heal self, do medication
                case NpcJobManager.NPCJOB_SUB_SECTION.DOCTOR_MEDICATE:
                // Within DOCTOR_MEDICATE, treating itself comes before treating others.
                jobSelectInfo = NpcJobMedicate.CreateJobSelectInfoSelfServer(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Doctor found");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobMedicateInit((NTS_NpcJobMedicateInit)jobSelectInfo.NTS);
                    return true;
                }


                //
                // (ADD) heal other, do medication
                //
                jobSelectInfo = NpcJobMedicate.CreateJobSelectInfoOtherServer(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Doctor found");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobMedicateInit((NTS_NpcJobMedicateInit)jobSelectInfo.NTS);
                    return true;
                }
                break;

                case NpcJobManager.NPCJOB_SUB_SECTION.DOCTOR_TRANSPORT:
                //
                // (ADD) heal other, transport to bed
                //
                jobSelectInfo = NpcJobTransportItemToBuildComponent.CreateJobSelectInfoBedServer(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Doctor found");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendNpcJobTransportItemToBuildComponent((NTS_NpcJobTransportItemToBuildComponentInit)jobSelectInfo.NTS);
                    return true;
                }
                break;


                case NpcJobManager.NPCJOB_SUB_SECTION.DOCTOR_FEED:
                //
                // (ADD) feed immobilized
                //
                jobSelectInfo = CreatureJobConsume.SearchNpcJobFeedImmobilized(npc);
                if (jobSelectInfo.IsValid) {
                    if (npc.IS_DEBUG_JOBSECTIONS) {
                        Log.Writeln("Doctor found");
                    }
                    MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobConsumeInit((NTS_CreatureJobConsumeInit)jobSelectInfo.NTS);
                    return true;
                }

                break;
            }
        }
        return false;

    }

    /// <summary>
    /// Index 0 is DOCTOR when the list came from CreateNpcJobSectionsList. An empty list, or DOCTOR
    /// at priority 0, means no doctor job; otherwise the doctor search runs and may send a job.
    /// </summary>
    public static bool CheckRestMustCreateDoctorJob(Npc npc) {
        if (npc.NpcJobController.NpcJobSections.Count == 0 ||
            npc.NpcJobController.NpcJobSections[0].Priority == 0) {

            return false;
        }


        return TrySearchDoctorJob(npc);
    }





    //
    // Execute
    //
    public void SelectNpcJobFromUI(Npc npc, JobSelectInfo jobSelectInfo) {
        // The flag is true only while SelectJob runs. Resetting it in the catch stops an exception
        // from leaving later automatic selections marked as player commands.
        try {
            IS_PLAYER_COMMAND = true;
            NpcJobsSelectInfo.SelectJob(npc, jobSelectInfo, true); // is player command
            IS_PLAYER_COMMAND = false;

        } catch (Exception e) {
            IS_PLAYER_COMMAND = false;
            throw e;
        }
    }






    //
    // SELECT INIT
    //
    public void ReInitNpcJobsSelectInfo(Npc npc, TerrainBlock terrainBlock, StatusController statusController, BuildComponent buildComponent, BuildComponentPre buildComponentPre, TerrainTree terrainTree) {
        // Also refreshes the face-set panel from this npc, so the panel shows the same npc as the
        // new selection state.
        NpcJobsSelectInfo.ReInit(npc, terrainBlock, statusController, buildComponent, buildComponentPre, terrainTree);
        MainManager.UIManager.UINpcActionPanelScript.UINpcActionJobSelectPanelScript.UINpcFaceSetPanelScript.ReInitFromCreature(npc);
    }

    public void ClearInitNpcJobsSelectInfo() {
        NpcJobsSelectInfo.Clear(true);
    }

    public bool IsNpcJobSelectInfoActive() {
        return NpcJobsSelectInfo.IsActive;
    }






    //
    // Game Update
    //
    private void LateUpdate() {
        // LateUpdate runs after all Update calls in a frame. The two flags are cleared after
        // UpdateJobs, so whatever set them during the frame is undone before the next one.
        NpcJobsSelectInfo.UpdateJobs();
        IS_PLAYER_COMMAND_STOP_DISABLED = false;
        IS_PLAYER_COMMAND = false;
    }






    //
    // GetJobType
    //
    public NpcJobIconTypeInfo GetJobTypeInfo(NPCJOB_ICONTYPE npcJobIconType) {
        // Checks each icon type in turn against its inspector field. A value with no branch falls
        // through to NpcJobIconTypeInfoNull.
        if (npcJobIconType == NPCJOB_ICONTYPE.NULL)
            return NpcJobIconTypeInfoNull;

        else if (npcJobIconType == NPCJOB_ICONTYPE.DOCTOR)
            return NpcJobIconTypeInfoDoctor;

        else if (npcJobIconType == NPCJOB_ICONTYPE.FOREST)
            return NpcJobIconTypeInfoForest;

        else if (npcJobIconType == NPCJOB_ICONTYPE.MINER)
            return NpcJobIconTypeInfoMiner;

        else if (npcJobIconType == NPCJOB_ICONTYPE.COOK)
            return NpcJobIconTypeInfoCook;

        else if (npcJobIconType == NPCJOB_ICONTYPE.CRAFT)
            return NpcJobIconTypeInfoCraft;

        else if (npcJobIconType == NPCJOB_ICONTYPE.PLANTER)
            return NpcJobIconTypeInfoPlanter;

        else if (npcJobIconType == NPCJOB_ICONTYPE.BUILDER)
            return NpcJobIconTypeInfoBuilder;

        else if (npcJobIconType == NPCJOB_ICONTYPE.CARRIER)
            return NpcJobIconTypeInfoCarrier;

        else if (npcJobIconType == NPCJOB_ICONTYPE.HUNTER)
            return NpcJobIconTypeInfoHunter;

        else if (npcJobIconType == NPCJOB_ICONTYPE.SCIENCE)
            return NpcJobIconTypeInfoScience;

        else if (npcJobIconType == NPCJOB_ICONTYPE.GO_THERE)
            return NpcJobIconTypeInfoGoThere;

        else if (npcJobIconType == NPCJOB_ICONTYPE.KEEP_WATCH)
            return NpcJobIconTypeInfoKeepWatch;

        else if (npcJobIconType == NPCJOB_ICONTYPE.EQUIP)
            return NpcJobIconTypeInfoEquip;

        else if (npcJobIconType == NPCJOB_ICONTYPE.EAT)
            return NpcJobIconTypeInfoEat;

        else if (npcJobIconType == NPCJOB_ICONTYPE.DRINK)
            return NpcJobIconTypeInfoDrink;

        else if (npcJobIconType == NPCJOB_ICONTYPE.ATTACK_MELEE)
            return NpcJobIconTypeInfoAttackMelee;

        else if (npcJobIconType == NPCJOB_ICONTYPE.ATTACK_RANGE)
            return NpcJobIconTypeInfoAttackRange;

        else if (npcJobIconType == NPCJOB_ICONTYPE.ATTACK_BURN)
            return NpcJobIconTypeInfoAttackBurn;

        else if (npcJobIconType == NPCJOB_ICONTYPE.REFUEL)
            return NpcJobIconTypeInfoRefuel;

        else if (npcJobIconType == NPCJOB_ICONTYPE.BUTCHER)
            return NpcJobIconTypeInfoButcher;

        else if (npcJobIconType == NPCJOB_ICONTYPE.CHANGE_CLOTHES)
            return NpcJobIconTypeInfoChangeChlothes;

        else if (npcJobIconType == NPCJOB_ICONTYPE.BUILD_CLEAR)
            return NpcJobIconTypeInfoBuildClear;

        else if (npcJobIconType == NPCJOB_ICONTYPE.DESTROY_BUILDCOMPONENT)
            return NpcJobIconTypeInfoDestroyhBuildComponent;

        else if (npcJobIconType == NPCJOB_ICONTYPE.MINE_CAVE)
            return NpcJobIconTypeInfoMineCave;


        else if (npcJobIconType == NPCJOB_ICONTYPE.BASIC_SCIENCE)
            return NpcJobIconTypeInfoBasicScience;

        else if (npcJobIconType == NPCJOB_ICONTYPE.MODERN_SCIENCE)
            return NpcJobIconTypeInfoModernScience;

        else if (npcJobIconType == NPCJOB_ICONTYPE.COMPUTER_SCIENCE)
            return NpcJobIconTypeInfoComputerScience;

        else if (npcJobIconType == NPCJOB_ICONTYPE.NUCLEAR_SCIENCE)
            return NpcJobIconTypeInfoNuclearScience;


        else if (npcJobIconType == NPCJOB_ICONTYPE.CHANGE_STATE)
            return NpcJobIconTypeInfoChangeState;

        else if (npcJobIconType == NPCJOB_ICONTYPE.STAY_IN_BED)
            return NpcJobIconTypeInfoStayInBed;

        else if (npcJobIconType == NPCJOB_ICONTYPE.REST_IN_BED)
            return NpcJobIconTypeInfoRestInBed;

        else if (npcJobIconType == NPCJOB_ICONTYPE.CARRIER_REMOVE)
            return NpcJobIconTypeInfoCarrierRemove;

        else if (npcJobIconType == NPCJOB_ICONTYPE.POWER_ON)
            return NpcJobIconTypeInfoPowerOn;

        else if (npcJobIconType == NPCJOB_ICONTYPE.POWER_OFF)
            return NpcJobIconTypeInfoPowerOff;

        else if (npcJobIconType == NPCJOB_ICONTYPE.GRAVE)
            return NpcJobIconTypeInfoGrave;

        else if (npcJobIconType == NPCJOB_ICONTYPE.FLEE)
            return NpcJobIconTypeInfoFlee;

        else if (npcJobIconType == NPCJOB_ICONTYPE.BUTCHER_TRANSPORTTO)
            return NpcJobIconTypeInfoButcherTransportTo;

        else if (npcJobIconType == NPCJOB_ICONTYPE.GRAVE_TRANSPORTTO)
            return NpcJobIconTypeInfoGraveTransportTo;

        else if (npcJobIconType == NPCJOB_ICONTYPE.REPAIR)
            return NpcJobIconTypeInfoRepair;

        else if (npcJobIconType == NPCJOB_ICONTYPE.REPAIR_TRANSPORTTO)
            return NpcJobIconTypeInfoRepairTransportTo;

        else if (npcJobIconType == NPCJOB_ICONTYPE.RESOURCE_BURN)
            return NpcJobIconTypeInfoResourceBurn;

        else if (npcJobIconType == NPCJOB_ICONTYPE.RESOURCE_BURN_TRANSPORTTO)
            return NpcJobIconTypeInfoResourceBurnTransportTo;

        else if (npcJobIconType == NPCJOB_ICONTYPE.INTERACT_TALK)
            return NpcJobIconTypeInfoInteractTalk;

        else if (npcJobIconType == NPCJOB_ICONTYPE.SUPPLYBAG)
            return NpcJobIconTypeInfoSupplyBag;

        else if (npcJobIconType == NPCJOB_ICONTYPE.MEDICATE_RADIATION_POISONING)
            return NpcJobIconTypeInfoMedicateRadiationPoisoning;

        else if (npcJobIconType == NPCJOB_ICONTYPE.DISPOSAL_TRANSPORTTO)
            return NpcJobIconTypeInfoDisposalTransportTo;

        else if (npcJobIconType == NPCJOB_ICONTYPE.DISPOSAL_TRANSPORTFROM)
            return NpcJobIconTypeInfoDisposalTransportFrom;

        else if (npcJobIconType == NPCJOB_ICONTYPE.FUELROD_INSTALL)
            return NpcJobIconTypeInfoInstallFuelRod;

        else if (npcJobIconType == NPCJOB_ICONTYPE.FUELROD_CHANGE)
            return NpcJobIconTypeInfoChangeFuelRod;

        else if (npcJobIconType == NPCJOB_ICONTYPE.FUELROD_R_INSTALL)
            return NpcJobIconTypeInfoInstallFuelRodR;

        else if (npcJobIconType == NPCJOB_ICONTYPE.FUELROD_R_CHANGE)
            return NpcJobIconTypeInfoChangeFuelRodR;

        else if (npcJobIconType == NPCJOB_ICONTYPE.FUELROD_REMOVE)
            return NpcJobIconTypeInfoRemoveFuelRod;

        else if (npcJobIconType == NPCJOB_ICONTYPE.LOOT)
            return NpcJobIconTypeInfoLoot;

        else if (npcJobIconType == NPCJOB_ICONTYPE.ENTERTAINMENT)
            return NpcJobIconTypeInfoEntertainment;

        else if (npcJobIconType == NPCJOB_ICONTYPE.MAKE_RADIOCALL)
            return NpcJobIconTypeInfoMakeRadioCall;

        else if (npcJobIconType == NPCJOB_ICONTYPE.BUTCHER_STATIC)
            return NpcJobIconTypeInfoButcherStatic;

        else if (npcJobIconType == NPCJOB_ICONTYPE.ARTILLERY_RELOAD)
            return NpcJobIconTypeInfoArtilleryReload;

        else if (npcJobIconType == NPCJOB_ICONTYPE.RS_PARTNER)
            return NpcJobIconTypeInfoRSPartner;
        
        else if (npcJobIconType == NPCJOB_ICONTYPE.RS_MARRIAGE)
            return NpcJobIconTypeInfoRSMarriage;

        else if (npcJobIconType == NPCJOB_ICONTYPE.RS_BREAKUP)
            return NpcJobIconTypeInfoRSBreakUp;

        else if (npcJobIconType == NPCJOB_ICONTYPE.SPACEPROGRAM_ENTER)
            return NpcJobIconTypeInfoSpaceProgramEnter;

        else if (npcJobIconType == NPCJOB_ICONTYPE.MOVE_BUILDCOMPONENT)
            return NpcJobIconTypeInfoMoveBuildComponent;

        else if (npcJobIconType == NPCJOB_ICONTYPE.ANIMAL_BUILDER)
            return NpcJobIconTypeInfoAnimalBuilder;

        else if (npcJobIconType == NPCJOB_ICONTYPE.ANIMAL_REPAIR)
            return NpcJobIconTypeInfoAnimalRepair;

        else if (npcJobIconType == NPCJOB_ICONTYPE.ANIMAL_ATTACK_MELEE)
            return NpcJobIconTypeInfoAnimalAttackMelee;

        return NpcJobIconTypeInfoNull;
    }






    //
    // Other Searches
    //
    private List<Creature> npcsWithJob = new List<Creature>(8);

    /// <summary>
    /// Collects npcs of one owner whose current job's runtime type equals type exactly, so a job of
    /// a subclass does not match. The returned list is the shared npcsWithJob, which the next call
    /// to this method or the two below overwrites.
    /// </summary>
    public List<Creature> GetAllNpcsWithJobOfType(int ownerID, Type type) {
        npcsWithJob.Clear();

        foreach (var npcItem in NpcManager.Npcs) {
            if (npcItem.NTIdentity.OwnerID == ownerID) {
                if (npcItem.NpcJobController.CurrentJob == null) {
                    continue;
                }

                if (npcItem.NpcJobController.CurrentJob.GetType() == type) {
                    npcsWithJob.Add(npcItem);
                }
            }
        }

        return npcsWithJob;
    }




    ///
    // get all npcs with a job for the specific buildcomponent
    //
    public List<Creature> GetAllNpcsAffectedByBuildComponentCraftJob(BuildComponent buildComponent) {
        // Across all owners, finds npcs that are carrying items to this building or running a
        // craft action on it. Both checks use exact job types and return the shared list.
        npcsWithJob.Clear();

        foreach (var npcItem in NpcManager.Npcs) {
            if (npcItem.NpcJobController.CurrentJob == null) {
                continue;
            }

            if (npcItem.NpcJobController.CurrentJob.GetType() == typeof(NpcJobTransportItemToBuildComponent)) {
                if (((NpcJobTransportItemToBuildComponent)npcItem.NpcJobController.CurrentJob).BuildComponent == buildComponent) {
                    npcsWithJob.Add(npcItem);
                }

            }

            if (npcItem.NpcJobController.CurrentJob.GetType() == typeof(NpcJobBuildComponentAction)) {
                if (((NpcJobBuildComponentAction)npcItem.NpcJobController.CurrentJob).BuildComponentCraft == buildComponent) {
                    npcsWithJob.Add(npcItem);
                }
            }
        }

        return npcsWithJob;
    }

    /// <summary>
    /// Same as the craft version, but the action job is matched by its resource-burner reference.
    /// </summary>
    public List<Creature> GetAllNpcsAffectedByBuildComponentRecourceBurnJob(BuildComponent buildComponent) {
        npcsWithJob.Clear();

        foreach (var npcItem in NpcManager.Npcs) {
            if (npcItem.NpcJobController.CurrentJob == null) {
                continue;
            }

            if (npcItem.NpcJobController.CurrentJob.GetType() == typeof(NpcJobTransportItemToBuildComponent)) {
                if (((NpcJobTransportItemToBuildComponent)npcItem.NpcJobController.CurrentJob).BuildComponent == buildComponent) {
                    npcsWithJob.Add(npcItem);
                }

            }

            if (npcItem.NpcJobController.CurrentJob.GetType() == typeof(NpcJobBuildComponentAction)) {
                if (((NpcJobBuildComponentAction)npcItem.NpcJobController.CurrentJob).BuildComponentRB == buildComponent) {
                    npcsWithJob.Add(npcItem);
                }
            }
        }

        return npcsWithJob;
    }




    /// <summary>
    /// Calls func once per npc, passing the npc's current job cast to CreatureJob. An npc without a
    /// job is passed null, and the callback decides whether anything is cancelled.
    /// </summary>
    public void CancelJob(Action<Npc, CreatureJob> func) {
        foreach (var npcItem in NpcManager.Npcs) {
            func(npcItem, (CreatureJob)npcItem.NpcJobController.CurrentJob);
        }
    }





    //
    // Get / Finish jobs
    // 



    #region ITEMCONTAINER DESTROY (ONLY SERVER)
    public static void CheckItemContainersDestroyServer(List<ItemContainer> itemContainers) {
        // Collects only. The controller is reset and each creature locked on a destroyed container
        // is marked, but nothing is finished until ExecuteNpcJobFinishController runs on
        // NpcJobFinishControllerServer.
        NpcJobFinishControllerServer.Clear();

        foreach (var itemContainer in itemContainers) {
            object refO = itemContainer.GetLockedObject();
            if (refO != null && refO is Creature) {
                NpcJobFinishControllerServer.TryAddInvalid((Creature)refO, JobBase.JOB_FINISHREASON_ITEMCONTAINER_DESTROYED);
            }
        }
    }
    /// <summary>
    /// Same collection across several destroy entries, each carrying its own list of containers.
    /// </summary>
    public static void CheckItemContainersDestroyServer(List<ItemContainerDestroyStruct> icDS) {
        NpcJobFinishControllerServer.Clear();

        foreach (var icDSItem in icDS) {
            foreach (var itemContainer in icDSItem.ItemContainers) {
                object refO = itemContainer.GetLockedObject();
                if (refO != null && refO is Creature) {
                    NpcJobFinishControllerServer.TryAddInvalid((Creature)refO, JobBase.JOB_FINISHREASON_ITEMCONTAINER_DESTROYED);
                }
            }
        }
    }
    /// <summary>
    /// Unlike the list overloads, this finishes jobs at once. The locking creature is executed
    /// first, then each multi-locked creature separately, each time with a freshly cleared
    /// controller. With one invalid and no new path, ExecuteNpcJobFinishController takes its
    /// direct-finish branch.
    /// </summary>
    public static void CheckItemContainerDestroyServer(ItemContainer itemContainer) {
        // Locked Object
        object refO = itemContainer.GetLockedObject();
        if (refO != null && refO is Creature) {
            NpcJobFinishControllerServer.Clear();

            NpcJobFinishControllerServer.TryAddInvalid((Creature)refO, JobBase.JOB_FINISHREASON_ITEMCONTAINER_DESTROYED);
            ExecuteNpcJobFinishController(NpcJobFinishControllerServer);
        }



        // Multi
        if (itemContainer.ItemContainerMultiLock.ReferencedObjects.Count == 0) {
            return;
        }


        List<object> refOs = itemContainer.ItemContainerMultiLock.GetMultiLockedListCopy();
        foreach (var refOItem in refOs) {
            if (refOItem != null &&
                refOItem is Creature) {

                NpcJobFinishControllerServer.Clear();
                NpcJobFinishControllerServer.TryAddInvalid((Creature)refOItem, JobBase.JOB_FINISHREASON_ITEMCONTAINER_DESTROYED);
                ExecuteNpcJobFinishController(NpcJobFinishControllerServer);
            }
        }
    }
    #endregion





    #region BUILDCOMPONENT Fuel Empty
    /// <summary>
    /// Adds, without executing, the npc held by the building's progress lock when that npc runs an
    /// action or a science job; both cases get NO_FUEL. The caller owns the controller and executes
    /// it later.
    /// </summary>
    public static void GetAllNpcsAffectedByFuelEmpty(
    BuildComponent t,
    NpcJobFinishController n) {

        Npc npc = t.ProgressLockInNpcProgress.GetReferencedObject() as Npc;
        if (npc != null &&
            npc.NpcJobController.CurrentJob != null &&
            npc.NpcJobController.CurrentJob is NpcJobBuildComponentAction) {

            n.TryAddInvalid(npc, JobBase.JOB_FINISHREASON_NO_FUEL);
        }

        if (npc != null &&
            npc.NpcJobController.CurrentJob != null &&
            npc.NpcJobController.CurrentJob is NpcJobMakeScience) {

            n.TryAddInvalid(npc, JobBase.JOB_FINISHREASON_NO_FUEL);
        }
    }
    #endregion






    #region BUILDCOMPONENT Battery Empty
    /// <summary>
    /// The power version of the fuel check, which also covers artillery jobs. The reason is
    /// OVERPOWERED when the building reports overpower and NO_POWER otherwise.
    /// </summary>
    public static void GetAllNpcsAffectedByPowerEmpty(
    BuildComponent t,
    NpcJobFinishController n) {

        Npc npc = t.ProgressLockInNpcProgress.GetReferencedObject() as Npc;
        if (npc != null &&
            npc.NpcJobController.CurrentJob != null) {

            if (npc.NpcJobController.CurrentJob is NpcJobBuildComponentAction) {
                n.TryAddInvalid(npc, t.BCM.IsOverPowered() ? JobBase.JOB_FINISHREASON_OVERPOWERED : JobBase.JOB_FINISHREASON_NO_POWER);
            }

            if (npc.NpcJobController.CurrentJob is NpcJobMakeScience) {
                n.TryAddInvalid(npc, t.BCM.IsOverPowered() ? JobBase.JOB_FINISHREASON_OVERPOWERED : JobBase.JOB_FINISHREASON_NO_POWER);
            }

            if (npc.NpcJobController.CurrentJob is NpcJobUseArtillery) {
                n.TryAddInvalid(npc, t.BCM.IsOverPowered() ? JobBase.JOB_FINISHREASON_OVERPOWERED : JobBase.JOB_FINISHREASON_NO_POWER);
            }
        } 
    }
    #endregion





    #region BUILDCOMPONENT NOT WORKING
    /// <summary>
    /// Action and science jobs on a building that stopped working are marked NOT_WORKING in the
    /// caller's controller.
    /// </summary>
    public static void GetAllNpcsAffectedByNotFunctional(
        BuildComponent t,
        NpcJobFinishController n) {

        Npc npc = t.ProgressLockInNpcProgress.GetReferencedObject() as Npc;
        if (npc != null &&
            npc.NpcJobController.CurrentJob != null) {

            if (npc.NpcJobController.CurrentJob is NpcJobBuildComponentAction) {
                n.TryAddInvalid(npc, JobBase.JOB_FINISHREASON_NOT_WORKING);
            }

            if (npc.NpcJobController.CurrentJob is NpcJobMakeScience) {
                n.TryAddInvalid(npc, JobBase.JOB_FINISHREASON_NOT_WORKING);
            }
        }
    }
    #endregion





    #region TERRAIN JOB
    /// <summary>
    /// Whatever job the locking npc has, it is marked TERRAINJOB_CANCELED.
    /// </summary>
    public static void GetAllNpcsAffectedByTerrainJob(
        TerrainJobBase t,
        NpcJobFinishController n) {

        Npc npc = t.GetLockObject() as Npc;
        if (npc != null) {

            n.TryAddInvalid(npc, JobBase.JOB_FINISHREASON_TERRAINJOB_CANCELED);
        }
    }
    #endregion






    #region SWITCH STATE
    /// <summary>
    /// Adds to the shared server controller without clearing or executing it, and only for an npc
    /// in the middle of a CHANGE_STATE action.
    /// </summary>
    public static void GetAllNpcsAffectedBySwitchStateServer(
    BuildComponent t) {

        Npc npc = t.GetLockedObject() as Npc;
        if (npc != null &&
            npc.NpcJobController.CurrentJob is NpcJobBuildComponentAction &&
            ((NpcJobBuildComponentAction)npc.NpcJobController.CurrentJob).Type == NpcJobBuildComponentAction.TYPE.CHANGE_STATE) {

            NpcJobFinishControllerServer.TryAddInvalid(npc, JobBase.JOB_FINISHREASON_SWITCHSTATE_INVALID);
        }
    }
    #endregion




    #region ALL JOBS BUILDCOMPONENT DAMAGED
    /// <summary>
    /// Runs the single-component check for each damaged component, and the results pile up in
    /// NpcJobFinishControllerServer.
    /// </summary>
    public static void GetAllNpcsAffectedRepairServer(List<CombatManager.BuildComponentDamageInfo> buildComponentDamageInfos) {
        foreach (var item in buildComponentDamageInfos) {
            GetAllNpcsAffectedRepairServer(item.BuildComponent);
        }
    }

    /// <summary>
    /// Marks the locking creature's REPAIR action, and every slot creature's transport-for-repair
    /// job, as BUILDCOMPONENT_DAMAGED. It only adds, and a null component returns at once.
    /// </summary>
    public static void GetAllNpcsAffectedRepairServer(BuildComponent buildComponent) {
        if (buildComponent == null) {
            return;
        }

        // The slot loop below checks the locked object of each slot.
        Creature npc = buildComponent.GetLockedObject() as Creature;
        CreatureJobController cJC = Creature.TryGetCreatureJobController(npc);
        if (npc != null &&
            cJC.CurrentJob is NpcJobBuildComponentAction &&
            ((NpcJobBuildComponentAction)cJC.CurrentJob).Type == NpcJobBuildComponentAction.TYPE.REPAIR) {

            NpcJobFinishControllerServer.TryAddInvalid(npc, JobBase.JOB_FINISHREASON_BUILDCOMPONENT_DAMAGED);
        }

        foreach (var item in buildComponent.BCR.BCIB.BCIBSlots) {
            Creature npc2 = item.ProgressLock.GetReferencedObject() as Creature;
            CreatureJobController cJC2 = Creature.TryGetCreatureJobController(npc2);
            if (npc2 != null &&
                cJC2.CurrentJob is NpcJobTransportItemToBuildComponent &&
                ((NpcJobTransportItemToBuildComponent)cJC2.CurrentJob).Type == NpcJobTransportItemToBuildComponent.TYPE.BUILDCOMPONENT_REPAIR) {

                NpcJobFinishControllerServer.TryAddInvalid(npc2, JobBase.JOB_FINISHREASON_BUILDCOMPONENT_DAMAGED);
            }
        }
    }
    #endregion







    #region BUILDCOMPONENT FORBID
    private static List<Creature> creaturesWithJob = new List<Creature>();

    /// <summary>
    /// Finishes the job of the creature held by the progress lock right away when the building is
    /// forbidden. A null entry, when the referent is missing or not a creature, is skipped by
    /// FinishJobsServer.
    /// </summary>
    public static void CheckAllNpcsAffectedByBuildComponentForbid(BuildComponent b) {
        creaturesWithJob.Clear();
        if (b.BCM.IsForbid()) {
            creaturesWithJob.Add(b.ProgressLockInNpcProgress.GetReferencedObject() as Creature);

            FinishJobsServer(creaturesWithJob, JobBase.JOB_FINISHREASON_FORBIDDEN);
        }
    }
    #endregion





    /// <summary>
    /// Scratch batches for a single ExecuteNpcJobFinishController run, cleared at its start.
    /// </summary>
    private static List<NTS_CreatureJobGoToTerrainBlockInit> ntsCraetureJobs = new List<NTS_CreatureJobGoToTerrainBlockInit>();
    private static List<NTS_CreatureJobNpcInit> ntsPaths = new List<NTS_CreatureJobNpcInit>();

    /// <summary>
    /// Applies a filled controller in stages: creatures falling out of destroyed beds, then falling
    /// creatures, then invalid jobs and new paths. Bed and falling entries are always handled. With
    /// at most three invalids and no new paths each job is finished directly; otherwise invalids
    /// get forced go-to jobs and paths are rebuilt, and both are sent in one message. The
    /// controller is cleared on both exits.
    /// </summary>
    public static void ExecuteNpcJobFinishController(NpcJobFinishController n) {
        ntsCraetureJobs.Clear();
        ntsPaths.Clear();

        // Falling Bed
        if (n.NpcFallBedStructs.Count != 0) {
            foreach (var cjFSItem in n.NpcFallBedStructs) {
                // The creature drops to the block recorded when its bed was destroyed, and an
                // instant go-to carrying that block's network id is sent.
                TerrainBlock tB = Creature.TryGetStatusControllerOfCreature(cjFSItem.Value.Creature).StatusStayController.TerrainBlockAfterBedDestroyed;
                AIF.ExecuteFallOutBedAfterDestroy(cjFSItem.Value.Creature, Creature.TryGetStatusControllerOfCreature(cjFSItem.Value.Creature).StatusStayController.TerrainBlockAfterBedDestroyed);

                MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlockInstantInitServer(new NTS_JobGoToTerrainBlockInstantInit() {
                    NTIdentityIDCreature = cjFSItem.Value.Creature.NTIdentity.ID,
                    TerrainBlockAfterDestroyed = NTIdentityManager.GetTerrainBlockNTID(tB)
                });
            }
        }






        // If creature is falling
        if (n.NpcFallingStructs.Count != 0) {
            foreach (var cjFSItem in n.NpcFallingStructs) {
                Creature creature2 = cjFSItem.Value.Creature;
                CreatureJobController cJC = Creature.TryGetCreatureJobController(creature2);
                MoveController mC = Creature.TryGetMoveControllerOfCreature(creature2);
                // A creature already in an off state only rechecks its position; no go-to job is
                // created for it.
                if (cJC.CurrentJob is CreatureJobOffState) {
                    ((CreatureJobOffState)cJC.CurrentJob).RecheckPositionServer();
                    continue;
                }

                // Otherwise a landing block is searched from its current block, the finish reason
                // is recorded, and a forced instant go-to is sent.
                TerrainBlock tb = AIF.SearchTerrainBlockFalling(mC.GetCurrentTerrainBlock());
                cJC.LastJobFinishReason = cjFSItem.Value.JobFinishReason;
                JobSelectInfo jSI = CreatureJobGoToTerrainBlock.CreateJobSelectInfoForcedInstant(creature2, tb, NTTimeManager.NTTimeGame, CreatureJobGoToTerrainBlock.WAITTIME_DONOTHING);
                MainManager.NetworkMainManager.NetworkNpcJobManager.SendJobGoToTerrainBlock((NTS_CreatureJobGoToTerrainBlockInit)jSI.NTS);
            }
        }






        // Bulk Executes (INVALIDS)
        if (n.NpcInvalidStructs.Count <= 3 && n.NpcNewPathStructs.Count == 0) {
            foreach (var cjFIItem in n.NpcInvalidStructs) {
                FinishJobServer(cjFIItem.Value.Creature, cjFIItem.Value.JobFinishReason);
            }
            n.Clear();
            return;
        }

        // Invalids
        if (n.NpcInvalidStructs.Count != 0) {
            foreach (var cjFIItem in n.NpcInvalidStructs) {
                Creature creature2 = cjFIItem.Value.Creature;
                CreatureJobController cJC = Creature.TryGetCreatureJobController(creature2);
                cJC.LastJobFinishReason = cjFIItem.Value.JobFinishReason;
                // In the batch path an invalid job is not finished through FinishJobServer. It is
                // replaced by a forced go-to whose init joins the batch.
                JobSelectInfo jSI = CreatureJobGoToTerrainBlock.CreateJobSelectInfoForced(creature2, CreatureJobGoToTerrainBlock.WAITTIME_DONOTHING);
                ntsCraetureJobs.Add((NTS_CreatureJobGoToTerrainBlockInit)jSI.NTS);
            }
        }

        // Path News
        if (n.NpcNewPathStructs.Count != 0) {
            foreach (var cjFNItem in n.NpcNewPathStructs) {
                Creature creature2 = cjFNItem.Value.Creature;
                CreatureJobController cJC = Creature.TryGetCreatureJobController(creature2);
                // The path is rebuilt from the current job's navigator and the targets it has
                // already reached, and then converted for the batch.
                NTS_PathNavigatorInit nTSPN = Creature.TryGetMoveControllerOfCreature(creature2).CreatePathNTS(cJC.CurrentJob.TerrainPathNavigator, ((CreatureJob)cJC.CurrentJob).GetReachedTargets(), cJC.CurrentJob);
                ntsPaths.Add(NTS_CreatureJobNpcInit.ConvertFrom(creature2, nTSPN));
            }
        }

        NTS_CreatureJobBreakUpAndPathInit nCJBAPI = NTS_CreatureJobBreakUpAndPathInit.Convert(ntsCraetureJobs, ntsPaths);
        // Sent only when the batch holds at least one break-up or path entry.
        if (nCJBAPI.NTS_CreatureJobBreakUpInits.Length != 0 ||
            nCJBAPI.NTS_CreatureJobPathReset.Length != 0) {
            MainManager.NetworkMainManager.NetworkNpcJobManager.SendCreatureJobBreakUpAndPathInit(nCJBAPI);
        }

        n.Clear();
    }

    public static void ExecuteNpcJobFinishControllerServer() {
        // Client calls return without doing anything.
        if (!NTSettings.IsServer()) {
            return;
        }

        ExecuteNpcJobFinishController(NpcJobFinishControllerServer);
    }


    #region VALIDS
    /// <summary>
    /// Collects only; ExecuteNpcJobFinishControllerServer must run afterwards for the results to
    /// take effect.
    /// </summary>
    public static void CheckAllJobsValidServer() {
        if (!NTSettings.IsServer()) {
            return;
        }

        CheckAllJobsValid(NpcJobFinishControllerServer);
    }


    /// <summary>
    /// Single-creature variant that also only collects into the server controller.
    /// </summary>
    public static void CheckJobValidServer(Creature creature) {
        if (!NTSettings.IsServer()) {
            return;
        }

        CheckJobValid(NpcJobFinishControllerServer, creature);
    }

    /// <summary>
    /// The full sequence after building: reset, collect falling creatures, collect paths to rebuild
    /// or drop, then execute. Falling is collected before paths.
    /// </summary>
    public static void CheckPathsAfterBuildValidServer() {
        if (!NTSettings.IsServer()) {
            return;
        }

        NpcJobFinishControllerServer.Clear();
        CheckAllJobsFalling(NpcJobFinishControllerServer);
        CheckAllPathsValid(NpcJobFinishControllerServer);
        ExecuteNpcJobFinishController(NpcJobFinishControllerServer);
    }
    #endregion


    #region VALIDS

    /// <summary>
    /// Marks melee and ranged fights whose target has an entry in the ending attack's state
    /// controller, then executes at once. No server check is made here.
    /// </summary>
    public static void CheckAllJobsAfterNpcAttackOver(AIControllerNpcAttack aiController) {
        NpcJobFinishControllerServer.Clear();
        foreach (var npc in NpcManager.Npcs) {
            // Melee
            if (npc.NpcJobController.CurrentJob is CreatureJobCombatMelee && aiController.AICCreatureStateController.HasEntry(((CreatureJobCombatMelee)npc.NpcJobController.CurrentJob).StatusControllerTarget.ReferencedObject as Creature)) {
                NpcJobFinishControllerServer.TryAddInvalid(npc, JobBase.JOB_FINISHREASON_ENEMY_ATTACK_OVER);
            }
            // Range
            if (npc.NpcJobController.CurrentJob is NpcJobCombatRange && aiController.AICCreatureStateController.HasEntry(((NpcJobCombatRange)npc.NpcJobController.CurrentJob).StatusControllerTarget.ReferencedObject as Creature)) {
                NpcJobFinishControllerServer.TryAddInvalid(npc, JobBase.JOB_FINISHREASON_ENEMY_ATTACK_OVER);
            }
        }
        ExecuteNpcJobFinishController(NpcJobFinishControllerServer);
    }

    /// <summary>
    /// Runs before a creature is removed. Npc and animal jobs aimed at it are marked
    /// CREATURE_DESTROYED, it is dropped from every combat view, and turrets aimed at it have their
    /// target cleared with the given time stamp. The collected invalids are executed at the end.
    /// </summary>
    public static void CheckAllJobsBeforeDestroyCreature(Creature creature, long timeStamp) {
        StatusController sC = Creature.TryGetStatusControllerOfCreature(creature);

        NpcJobFinishControllerServer.Clear();
        foreach (var item in NpcManager.Npcs) {
            CheckJobBeforeDestroyCreature(item, item.NpcJobController.CurrentJob, creature);
            item.CreatureCombatController.CombatViewController.TryRemoveDestroyedCreature(sC);
        }

        foreach (var item in NpcManager.Animals) {
            CheckJobBeforeDestroyCreature(item, item.AnimalJobController.CurrentJob, creature);
            item.CreatureCombatController.CombatViewController.TryRemoveDestroyedCreature(sC);
        }

        foreach (var item in MainManager.BuildingManager.BuildComponentsTurret) {
            CheckBuildComponentTurretBeforeDestroyCreature(item, creature, timeStamp);
            item.BCCombatController.CombatViewController.TryRemoveDestroyedCreature(sC);
        }

        ExecuteNpcJobFinishController(NpcJobFinishControllerServer);
    }

    private static void CheckBuildComponentTurretBeforeDestroyCreature(BuildComponentTurret buildCmoponent, Creature creatureToDestroy, long timeStamp) {
        if (buildCmoponent != null &&
            buildCmoponent.BCCombatController.StatusControllerTarget != null &&
            buildCmoponent.BCCombatController.StatusControllerTarget.ReferencedObject == creatureToDestroy) {

            buildCmoponent.NTSetTargetBoth(null, timeStamp, 0);
        }
    }

    /// <summary>
    /// Null jobs are skipped. A melee match returns before the range check, and each match adds the
    /// creature once with CREATURE_DESTROYED.
    /// </summary>
    private static void CheckJobBeforeDestroyCreature(Creature creature, JobBase jobBase, Creature creatureToDestroy) {
        if (jobBase == null) {
            return;
        }

        if (jobBase is CreatureJobCombatMelee &&
                ((CreatureJobCombatMelee)jobBase).StatusControllerTarget != null &&
                ((CreatureJobCombatMelee)jobBase).StatusControllerTarget.ReferencedObject == creatureToDestroy) {

            NpcJobFinishControllerServer.TryAddInvalid(creature, JobBase.JOB_FINISHREASON_CREATURE_DESTROYED);
            return;
        }

        if (jobBase is NpcJobCombatRange &&
            ((NpcJobCombatRange)jobBase).StatusControllerTarget != null &&
            ((NpcJobCombatRange)jobBase).StatusControllerTarget.ReferencedObject == creatureToDestroy) {

            NpcJobFinishControllerServer.TryAddInvalid(creature, JobBase.JOB_FINISHREASON_CREATURE_DESTROYED);
            return;
        }
    }


    /// <summary>
    /// TPNL values are bit masks. An AI player's creatures are rechecked only if its mask
    /// overlapped oldtpnl and no longer overlaps newtpnl. With old 0b0110, player 0b0010 and new
    /// 0b0100, old &amp; player is 0b0010 and new &amp; player is 0, so its creatures are checked.
    /// </summary>
    public static void CheckPathsTPNLValidServer(uint oldtpnl, uint newtpnl) {
        if (!NTSettings.IsServer()) {
            return;
        }


        foreach (var item in AIPlayerManager.AIPlayers) {
            if ((oldtpnl & item.Value.TPNL) == 0)
                continue;

            if ((newtpnl & item.Value.TPNL) == 0) {
                // Owner -1 covers animals only, a player's owner id covers npcs only, and any
                // other owner covers both.
                if (item.Value.OwnerID == -1) {
                    foreach (var animalItem in NpcManager.Animals) {
                        CheckCreatureTPNLPathValid(NpcJobFinishControllerServer, animalItem, -1);
                    }
                } else if (item.Value.IsPlayer) {
                    foreach (var playerItem in NpcManager.Npcs) {
                        CheckCreatureTPNLPathValid(NpcJobFinishControllerServer, playerItem, item.Value.OwnerID);
                    }
                } else {
                    foreach (var animalItem in NpcManager.Animals) {
                        CheckCreatureTPNLPathValid(NpcJobFinishControllerServer, animalItem, item.Value.OwnerID);
                    }

                    foreach (var playerItem in NpcManager.Npcs) {
                        CheckCreatureTPNLPathValid(NpcJobFinishControllerServer, playerItem, item.Value.OwnerID);
                    }
                }

            }
        }

        ExecuteNpcJobFinishController(NpcJobFinishControllerServer);
    }

    /// <summary>
    /// Skips creatures of another owner, creatures without a job, and creatures whose path still
    /// passes the mask check. A rebuilt path that fails validation makes the job invalid with
    /// NOPATH, and one that passes is queued as a new path.
    /// </summary>
    private static void CheckCreatureTPNLPathValid(NpcJobFinishController n, Creature creature, int ownerID) {
        if (creature.NTIdentity.OwnerID != ownerID) {
            return;
        }

        CreatureJobController cJC = Creature.TryGetCreatureJobController(creature);
        MoveController mC = Creature.TryGetMoveControllerOfCreature(creature);
        if (cJC.CurrentJob == null) {
            return;
        }


        bool checkValid = mC.CheckIfPathTPNLIsAlreadyValid(cJC.CurrentJob.TerrainPathNavigator);
        if (checkValid) {
            return;
        }


        NTS_PathNavigatorInit nTSPN = mC.CreatePathNTS(cJC.CurrentJob.TerrainPathNavigator, ((CreatureJob)cJC.CurrentJob).GetReachedTargets(), cJC.CurrentJob);
        if (!JVF.CheckNTSPathNavigatorInitValid(nTSPN, mC.TPNL, ref JVF.DEAD_INVALID)) {
            n.TryAddInvalid(creature, JobBase.JOB_FINISHREASON_NOPATH);
            return;
        }

        n.TryAddNewPath(creature);
    }

    #endregion





    #region Finish Jobs - ScienceContinue

    /// <summary>
    /// Reruns the job search with checkScienceContinue set for each creature, so a research job
    /// that only continues stays running instead of being resent. Each creature is cast to Npc.
    /// </summary>
    public static void FinishJobsScienceContinueServer(List<Creature> creatures, JobFinishReason jobFinishReason) {
        foreach (var item in creatures) {
            MainManager.NpcJobManager.SearchNpcJobServer((Npc)item, true);
        }
    }
    #endregion







    #region Finish Jobs
    // helper
    public static void TryFinishJobServer(Creature creature, JobFinishReason jobFinishReason) {
        // Null-tolerant wrapper around FinishJobServer.
        if (creature == null) {
            return;
        }

        FinishJobServer(creature, jobFinishReason);
    }

    // first
    public static void FinishJobServer(Creature creature, JobFinishReason jobFinishReason) {
        // Records the reason first and then clears the current job with it, so the reason is
        // already in place while SetNewNpcJob runs.
        CreatureJobController cJC = Creature.TryGetCreatureJobController(creature);
        cJC.LastJobFinishReason = jobFinishReason;
        cJC.SetNewNpcJob(null, jobFinishReason);
    }

    // second

    public static void FinishJobsServer<T>(List<T> creatures, JobFinishReason jobFinishReason) where T : Creature {
        // Null entries are skipped, such as the possible null in the list built by
        // CheckAllNpcsAffectedByBuildComponentForbid.
        foreach (var item in creatures) {
            if (item == null) {
                continue;
            }

            FinishJobServer(item, jobFinishReason);
        }
    }
    #endregion






    #region FALLING BED
    /// <summary>
    /// Adds a fall-bed entry for each npc that AIF.CheckFallOutBedAfterDestroy reports; animals are
    /// not checked here.
    /// </summary>
    public static void CheckAllJobsFallBed(NpcJobFinishController n) {
        foreach (var npcItem in NpcManager.Npcs) {
            if (AIF.CheckFallOutBedAfterDestroy(npcItem)) {
                n.TryAddFallingBed(npcItem, JobBase.JOB_FINISHREASON_FALLING_BED);
            }
        }
    }
    #endregion






    #region FALLING
    /// <summary>
    /// Checks both npcs and animals, and the entries are handled by the falling stage of
    /// ExecuteNpcJobFinishController.
    /// </summary>
    public static void CheckAllJobsFalling(NpcJobFinishController n) {
        foreach (var npcItem in NpcManager.Npcs) {
            if (AIF.CheckCreatureFallingAfterDestroy(npcItem)) {
                n.TryAddFalling(npcItem, JobBase.JOB_FINISHREASON_FALLING);
            }
        }

        foreach (var animalItem in NpcManager.Animals) {
            if (AIF.CheckCreatureFallingAfterDestroy(animalItem)) {
                n.TryAddFalling(animalItem, JobBase.JOB_FINISHREASON_FALLING);
            }
        }
    }
    #endregion






    #region VALIDS
    /// <summary>
    /// A null reason from the job's own check means the job is still valid; any other reason is
    /// queued as it is.
    /// </summary>
    public static void CheckJobValid(NpcJobFinishController n, Creature creature) {
        CreatureJobController cJC = Creature.TryGetCreatureJobController(creature);

        if (cJC.CurrentJob == null) {
            return;
        }

        JobFinishReason jFRInvalid = cJC.CurrentJob.CheckIfJobAlreadyValidServer();
        if (jFRInvalid != null) {
            n.TryAddInvalid(creature, jFRInvalid);
        }
    }

    #region ALL JOBS
    /// <summary>
    /// Checks npcs, then animals. Each job checks itself, and an invalid one is queued with the
    /// reason it returned.
    /// </summary>
    public static void CheckAllJobsValid(NpcJobFinishController n) {
        foreach (var npcItem in NpcManager.Npcs) {
            if (npcItem.NpcJobController.CurrentJob == null) {
                continue;
            }

            JobFinishReason jFRInvalid = npcItem.NpcJobController.CurrentJob.CheckIfJobAlreadyValidServer();
            if (jFRInvalid != null) {
                n.TryAddInvalid(npcItem, jFRInvalid);
                continue;
            }
        }

        foreach (var animalItem in NpcManager.Animals) {
            if (animalItem.AnimalJobController.CurrentJob == null) {
                continue;
            }

            JobFinishReason jFRInvalid = animalItem.AnimalJobController.CurrentJob.CheckIfJobAlreadyValidServer();
            if (jFRInvalid != null) {
                n.TryAddInvalid(animalItem, jFRInvalid);
                continue;
            }
        }
    }

    #endregion
    #region ALL JOBS PATHS
    /// <summary>
    /// Npcs in a bed slot are skipped, but animals have no bed check. A still-valid path is left
    /// alone, a rebuilt path that fails validation gives NOPATH, and otherwise the creature is
    /// queued for a new path.
    /// </summary>
    public static void CheckAllPathsValid(NpcJobFinishController n) {
        foreach (var npcItem in NpcManager.Npcs) {
            if (npcItem.NpcJobController.CurrentJob == null ||
                npcItem.NpcStatusController.BedNpcSlotCurrent != null) {
                continue;
            }

            bool checkValid = npcItem.NpcMoveController.CheckIfPathIsAlreadyValid(npcItem.NpcJobController.CurrentJob.TerrainPathNavigator);
            if (checkValid) {
                continue;
            }

            NTS_PathNavigatorInit nTSPN = npcItem.NpcMoveController.CreatePathNTS(npcItem.NpcJobController.CurrentJob.TerrainPathNavigator, ((CreatureJob)npcItem.NpcJobController.CurrentJob).GetReachedTargets(), npcItem.NpcJobController.CurrentJob);
            if (!JVF.CheckNTSPathNavigatorInitValid(nTSPN, npcItem.NpcMoveController.TPNL, ref JVF.DEAD_INVALID)) {
                n.TryAddInvalid(npcItem, JobBase.JOB_FINISHREASON_NOPATH);
                continue;
            }

            n.TryAddNewPath(npcItem);
        }

        foreach (var animalItem in NpcManager.Animals) {
            if (animalItem.AnimalJobController.CurrentJob == null) {
                continue;
            }

            bool checkValid = animalItem.AnimalMoveController.CheckIfPathIsAlreadyValid(animalItem.AnimalJobController.CurrentJob.TerrainPathNavigator);
            if (checkValid) {
                continue;
            }

            NTS_PathNavigatorInit nTSPN = animalItem.AnimalMoveController.CreatePathNTS(animalItem.AnimalJobController.CurrentJob.TerrainPathNavigator, ((CreatureJob)animalItem.AnimalJobController.CurrentJob).GetReachedTargets(), animalItem.AnimalJobController.CurrentJob);
            if (!JVF.CheckNTSPathNavigatorInitValid(nTSPN, animalItem.AnimalMoveController.TPNL, ref JVF.DEAD_INVALID)) {
                n.TryAddInvalid(animalItem, JobBase.JOB_FINISHREASON_NOPATH);
                continue;
            }

            n.TryAddNewPath(animalItem);
        }
    }

    #endregion

    #endregion
}
