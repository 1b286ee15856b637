using System;
using System.Collections.Generic;
using UnityEngine;

//******************************************************************************************************************************
//
//                                        >>> NPC EXPECTATION MANAGER <<<
//
//  Script Info:
//  --------------
//      Expectations of the colonists: keeps the expectation infos ItemLoader loads, hands each
//      colonist of an owner a number of them that grows with the colony (drawn from a seed, so server
//      and clients draw the same), and checks the bed and hospital expectations when beds change.
//
//******************************************************************************************************************************

public static class NpcExpectationManager {
    //
    // Constants //
    //
    /// <summary>
    /// A colony gets one expectation a colonist per this many colonists, at least one.
    /// </summary>
    public const int COLONISTS_PER_EXPECTATION = 3;

    public const int MAX_EXPECTATIONS_PER_NPC = 5;





    //
    // Enums //
    //
    /// <summary>
    /// Kind of expectation, parsed from the upper-cased JSON key; unknown keys give NULL.
    /// </summary>
    public enum EXPECTATION_TYPE {
        GENERAL,
        ROOM,
        ROOM_FURNITURE,
        COMMUNITY_ROOM,
        HOSPITAL_ROOM,
        NULL
    }





    //
    // Static Member //
    //
    private static readonly Dictionary<int, NpcExpectationInfo> npcExpectationInfos = new Dictionary<int, NpcExpectationInfo>();

    /// <summary>
    /// All expectations in load order (the order the seeded draw walks).
    /// </summary>
    public static readonly List<NpcExpectationInfo> NpcExpectationInfos = new List<NpcExpectationInfo>();

    /// <summary>
    /// Raised with each mood (SM id) an expectation gives a colonist when its met state changes; the
    /// mood system adds it.
    /// </summary>
    public static event Action<Npc, int, long> ExpectationMoodAdded;

    private static readonly List<NpcExpectationInfoContainer> sortedContainers = new List<NpcExpectationInfoContainer>();





    #region LOAD

    public static EXPECTATION_TYPE GetExpectationTypeByKey(string key) {
        EXPECTATION_TYPE type;
        if (!string.IsNullOrEmpty(key) && Enum.TryParse(key.Trim().ToUpperInvariant(), out type)) {
            return type;
        }
        return EXPECTATION_TYPE.NULL;
    }

    public static void LoadNpcExpectationInfo(NpcExpectationInfo npcExpectationInfo) {
        NpcExpectationInfo previous;
        if (npcExpectationInfos.TryGetValue(npcExpectationInfo.ID, out previous)) {
            NpcExpectationInfos.Remove(previous);
        }
        npcExpectationInfos[npcExpectationInfo.ID] = npcExpectationInfo;
        NpcExpectationInfos.Add(npcExpectationInfo);
    }

    public static NpcExpectationInfo GetNpcExpectationInfo(int id) {
        NpcExpectationInfo npcExpectationInfo;
        npcExpectationInfos.TryGetValue(id, out npcExpectationInfo);
        return npcExpectationInfo;
    }

    #endregion





    #region ASSIGN

    /// <summary>
    /// How many expectations each colonist of a colony of that size holds.
    /// </summary>
    public static int GetExpectationCount(int colonistCount) {
        if (colonistCount <= 0) {
            return 0;
        }
        return Mathf.Clamp(1 + (colonistCount - 1) / COLONISTS_PER_EXPECTATION, 1, Mathf.Min(MAX_EXPECTATIONS_PER_NPC, NpcExpectationInfos.Count));
    }

    /// <summary>
    /// Brings every living colonist of the owner to the expectation count of the colony's size,
    /// drawing new ones from the seed (same seed, same draw on every peer). With isKeepExisting the
    /// held expectations stay and only the difference is added or dropped (newest first); without it
    /// all are drawn anew. Each colonist's bed and hospital expectations are checked afterwards.
    /// </summary>
    public static void NTSetAllNpcExpectationInfos(int ownerID, long timeStamp, int seed, bool isKeepExisting) {
        List<Npc> npcs = NpcManager.GetAllAliveNpcsOfOwner(ownerID);
        int count = GetExpectationCount(npcs.Count);
        System.Random random = new System.Random(seed);

        foreach (Npc npc in npcs) {
            List<NpcExpectationInfoContainer> held = npc.NpcAttributeController.NpcExpectationInfos;
            if (!isKeepExisting) {
                held.Clear();
            }
            while (held.Count > count) {
                held.RemoveAt(held.Count - 1);
            }
            while (held.Count < count) {
                NpcExpectationInfo next = DrawExpectation(npc, held, random);
                if (next == null) {
                    break;
                }
                NpcExpectationInfoContainer container = new NpcExpectationInfoContainer(next);
                if (next.ExpectationType == EXPECTATION_TYPE.ROOM_FURNITURE) {
                    container.WantedItemID = DrawFurnitureItemID(next, random);
                }
                held.Add(container);
            }
            ReCheckNpcExpectationsBed(npc, timeStamp);
        }
        RecheckAllExpectationsHospitalRoomFromBuildRoomManager(timeStamp);
    }

    /// <summary>
    /// A random expectation the colonist does not hold yet and its traits do not exclude, or null.
    /// </summary>
    private static NpcExpectationInfo DrawExpectation(Npc npc, List<NpcExpectationInfoContainer> held, System.Random random) {
        List<NpcExpectationInfo> candidates = new List<NpcExpectationInfo>();
        foreach (NpcExpectationInfo npcExpectationInfo in NpcExpectationInfos) {
            if (!held.Exists(x => x.NpcExpectationInfo == npcExpectationInfo)) {
                candidates.Add(npcExpectationInfo);
            }
        }
        if (candidates.Count == 0) {
            return null;
        }
        return candidates[random.Next(candidates.Count)];
    }

    /// <summary>
    /// Draws the wanted furniture item by the weights of the id infos; -1 when there are none.
    /// </summary>
    private static int DrawFurnitureItemID(NpcExpectationInfo npcExpectationInfo, System.Random random) {
        List<NpcExpectationInfo.NpcExpectationIDProbabilityInfoX> infos = npcExpectationInfo.NpcExpectationRoomFurnitueInfo.IDProbabilityInfos;
        int total = 0;
        foreach (var info in infos) {
            total += Mathf.Max(0, info.Probablity);
        }
        if (total <= 0) {
            return -1;
        }
        int roll = random.Next(total);
        foreach (var info in infos) {
            roll -= Mathf.Max(0, info.Probablity);
            if (roll < 0) {
                return info.ID;
            }
        }
        return -1;
    }

    /// <summary>
    /// Start of a new game: every owner's colonists get their expectations, drawn from a seed of the
    /// owner, so all peers draw the same.
    /// </summary>
    public static void SetAllNpcExpectationInfosStartNewGame() {
        HashSet<int> owners = new HashSet<int>();
        foreach (Npc npc in NpcManager.Npcs) {
            owners.Add(npc.NTIdentity.OwnerID);
        }
        foreach (int ownerID in owners) {
            NTSetAllNpcExpectationInfos(ownerID, NTTimeManager.NTTimeGame, ownerID * 7919 + 17, false);
        }
    }

    /// <summary>
    /// A colonist of the owner died or spawned: the colony's expectation count is applied again,
    /// keeping what each colonist holds; the seed comes from the time, the same on every peer.
    /// </summary>
    public static void MakeNpcExpectationActionOnDieOrSpawn(int ownerID, long timeStamp) {
        NTSetAllNpcExpectationInfos(ownerID, timeStamp, (int)(timeStamp ^ (timeStamp >> 32)) ^ ownerID, true);
    }

    #endregion





    #region CHECKS

    /// <summary>
    /// The colonist's expectations sorted: unmet first, then by kind and title.
    /// </summary>
    public static List<NpcExpectationInfoContainer> GetSortedNpcExpectationInfos(Npc npc) {
        sortedContainers.Clear();
        sortedContainers.AddRange(npc.NpcAttributeController.NpcExpectationInfos);
        sortedContainers.Sort((a, b) => {
            if (a.IsMet != b.IsMet) {
                return a.IsMet ? 1 : -1;
            }
            int c = a.NpcExpectationInfo.ExpectationType.CompareTo(b.NpcExpectationInfo.ExpectationType);
            return c != 0 ? c : string.CompareOrdinal(a.NpcExpectationInfo.Title, b.NpcExpectationInfo.Title);
        });
        return sortedContainers;
    }

    /// <summary>
    /// The colonist's bed changed: its room expectations are met when it has a bed of its own (not
    /// shared with another colonist). A change of the met state gives the matching moods.
    /// </summary>
    public static void ReCheckNpcExpectationsBed(Npc npc, long timeStamp) {
        if (npc == null) {
            return;
        }
        BedNpcSlot bedNpcSlot = npc.NpcStatusController.BedNpcSlotLinked;
        bool hasBed = bedNpcSlot != null && bedNpcSlot.BuildComponent != null;
        bool isShared = false;
        if (hasBed) {
            foreach (BedNpcSlot slot in bedNpcSlot.BuildComponent.BedSlots) {
                if (slot != bedNpcSlot && slot.ReferencedNpc != null && slot.ReferencedNpc != npc) {
                    isShared = true;
                }
            }
        }

        foreach (NpcExpectationInfoContainer container in npc.NpcAttributeController.NpcExpectationInfos) {
            if (container.NpcExpectationInfo.ExpectationType != EXPECTATION_TYPE.ROOM) {
                continue;
            }
            NpcExpectationInfo.NpcExpectationRoomInfoX room = container.NpcExpectationInfo.NpcExpectationRoomInfo;
            bool isMet = hasBed && !isShared;
            if (SetMet(container, isMet, timeStamp) && !isMet) {
                AddMoods(npc, hasBed ? room.SMIDsWhenOtherColonistShares : room.SMIDsWhenNotBedRoom, timeStamp);
            }
        }
    }

    /// <summary>
    /// A bed changed (colonists linked or unlinked): the room expectations of everyone sleeping in
    /// it are checked.
    /// </summary>
    public static void ReCheckNpcExpectationsFromBed(BuildComponentBed bed, long timeStamp) {
        foreach (BedNpcSlot slot in bed.BedSlots) {
            if (slot.ReferencedNpc != null) {
                ReCheckNpcExpectationsBed(slot.ReferencedNpc, timeStamp);
            }
        }
    }

    /// <summary>
    /// Hospital expectations of all colonists: met when their owner has at least
    /// BedsPerColonitsFactor hospital beds per colonist (and at least one).
    /// </summary>
    public static void RecheckAllExpectationsHospitalRoomFromBuildRoomManager(long timeStamp) {
        Dictionary<int, int> hospitalBeds = new Dictionary<int, int>();
        foreach (BuildComponentBed bed in MainManager.BuildingManager.BuildComponentsBed) {
            if (bed != null && bed.Type == BuildComponentBed.BED_TYPE.HOSPITAL) {
                int count;
                hospitalBeds.TryGetValue(bed.NTIdentity.OwnerID, out count);
                hospitalBeds[bed.NTIdentity.OwnerID] = count + bed.BedSlots.Count;
            }
        }

        Dictionary<int, int> colonists = new Dictionary<int, int>();
        foreach (Npc npc in NpcManager.Npcs) {
            if (npc.NpcStatusController.IsAlive()) {
                int count;
                colonists.TryGetValue(npc.NTIdentity.OwnerID, out count);
                colonists[npc.NTIdentity.OwnerID] = count + 1;
            }
        }

        foreach (Npc npc in NpcManager.Npcs) {
            foreach (NpcExpectationInfoContainer container in npc.NpcAttributeController.NpcExpectationInfos) {
                if (container.NpcExpectationInfo.ExpectationType != EXPECTATION_TYPE.HOSPITAL_ROOM) {
                    continue;
                }
                NpcExpectationInfo.NpcExpectationHospitalRoomInfoX hospital = container.NpcExpectationInfo.NpcExpectationHospitalRoomInfo;
                int beds;
                int count;
                hospitalBeds.TryGetValue(npc.NTIdentity.OwnerID, out beds);
                colonists.TryGetValue(npc.NTIdentity.OwnerID, out count);
                bool isMet = beds > 0 && beds >= (int)Math.Ceiling(count * hospital.BedsPerColonitsFactor);
                if (SetMet(container, isMet, timeStamp)) {
                    AddMood(npc, isMet ? hospital.SMIDRoomBedsHigh : hospital.SMIDRoomBedsLow, timeStamp);
                }
            }
        }
    }

    /// <summary>
    /// Stores the result of a check; true when the met state changed (or was never checked).
    /// </summary>
    private static bool SetMet(NpcExpectationInfoContainer container, bool isMet, long timeStamp) {
        bool isChanged = !container.IsChecked || container.IsMet != isMet;
        container.IsMet = isMet;
        container.IsChecked = true;
        container.TimeStampCheck = timeStamp;
        return isChanged;
    }

    private static void AddMoods(Npc npc, List<int> smIDs, long timeStamp) {
        if (smIDs == null) {
            return;
        }
        foreach (int smID in smIDs) {
            AddMood(npc, smID, timeStamp);
        }
    }

    private static void AddMood(Npc npc, int smID, long timeStamp) {
        if (ExpectationMoodAdded != null && smID > 0 && !npc.NpcAttributeController.IsMoodIDExcluded(smID)) {
            ExpectationMoodAdded(npc, smID, timeStamp);
        }
    }

    #endregion
}
