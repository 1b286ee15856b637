using System.Collections.Generic;

/// <summary>
/// The medical settings of each player: his medical board (a notice board of type MEDICAL, around
/// which doctors look for patients), for each diplomacy type whether his doctors treat its colonists
/// and in which range around the board, and the colonists he made doctors (their doctor job comes
/// first). The owner sets them in his panel; the other peers take them from the state update
/// (NTStateUpdateFromNTSDI).
/// </summary>
public static class AIMedicalManager
{
    /// <summary>
    /// Range around the board (blocks) while the player has set none.
    /// </summary>
    public const float DEFAULT_SEARCH_RANGE = 30f;

    public class AIMedicalDiplomacyInfo
    {
        public float Range = DEFAULT_SEARCH_RANGE;

        public bool IsAllowed;
    }

    public class AIMedicalInfo
    {
        public bool IsAllowedMedicateAllied;

        public Dictionary<AIPlayerManager.DIPLOMACY_TYPE, AIMedicalDiplomacyInfo> AIMedicalDiplomacyInfos = new Dictionary<AIPlayerManager.DIPLOMACY_TYPE, AIMedicalDiplomacyInfo>();

        /// <summary>
        /// Network IDs of the colonists made doctors.
        /// </summary>
        public HashSet<int> NpcDoctorIDs = new HashSet<int>();

        public BuildComponentNoticeBoard MedicalBoard;

        /// <summary>
        /// The player's own colonists are treated unless he says otherwise; the others only when he
        /// allows it.
        /// </summary>
        public AIMedicalInfo()
        {
            AIMedicalDiplomacyInfos.Add(AIPlayerManager.DIPLOMACY_TYPE.MAINPLAYER, new AIMedicalDiplomacyInfo { IsAllowed = true });
            AIMedicalDiplomacyInfos.Add(AIPlayerManager.DIPLOMACY_TYPE.ALLIED, new AIMedicalDiplomacyInfo());
            AIMedicalDiplomacyInfos.Add(AIPlayerManager.DIPLOMACY_TYPE.NEUTRAL, new AIMedicalDiplomacyInfo());
        }
    }

    private static Dictionary<int, AIMedicalInfo> aiMedicalInfos = new Dictionary<int, AIMedicalInfo>();

    public static AIMedicalInfo GetAIMedicalInfo(int ownerID)
    {
        AIMedicalInfo info;
        if (!aiMedicalInfos.TryGetValue(ownerID, out info))
        {
            info = new AIMedicalInfo();
            aiMedicalInfos.Add(ownerID, info);
            FindMedicalBoard(ownerID, info);
        }
        return info;
    }

    /// <summary>
    /// The standing medical board of the player; null when he has none.
    /// </summary>
    public static BuildComponentNoticeBoard GetMedicalBoard(int ownerID)
    {
        AIMedicalInfo info = GetAIMedicalInfo(ownerID);
        if (info.MedicalBoard == null || info.MedicalBoard.BuildComponentStatusController.IsDestroyed)
        {
            FindMedicalBoard(ownerID, info);
        }
        return info.MedicalBoard;
    }

    /// <summary>
    /// Looks the player's medical board up again, e.g. after his doctors changed.
    /// </summary>
    public static void TryReInitBuildComponents(int ownerID)
    {
        FindMedicalBoard(ownerID, GetAIMedicalInfo(ownerID));
    }

    private static void FindMedicalBoard(int ownerID, AIMedicalInfo info)
    {
        info.MedicalBoard = null;
        if (MainManager.BuildingManager == null)
        {
            return;
        }

        foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
        {
            BuildComponentNoticeBoard board = buildComponent as BuildComponentNoticeBoard;
            if (board != null && board.DefineType == BuildComponentNoticeBoard.NOTICE_BOARD_TYPE.MEDICAL && board.NTIdentity.OwnerID == ownerID && !board.BuildComponentStatusController.IsDestroyed)
            {
                info.MedicalBoard = board;
                return;
            }
        }
    }

    public static bool IsDiplomacyTypeMedicateJobAllowed(int ownerID, AIPlayerManager.DIPLOMACY_TYPE diplomacyType)
    {
        AIMedicalDiplomacyInfo diplomacyInfo;
        return GetAIMedicalInfo(ownerID).AIMedicalDiplomacyInfos.TryGetValue(diplomacyType, out diplomacyInfo) && diplomacyInfo.IsAllowed;
    }

    public static float GetAIDiplomacyInfoSearchRange(int ownerID, AIPlayerManager.DIPLOMACY_TYPE diplomacyType)
    {
        AIMedicalDiplomacyInfo diplomacyInfo;
        return GetAIMedicalInfo(ownerID).AIMedicalDiplomacyInfos.TryGetValue(diplomacyType, out diplomacyInfo) ? diplomacyInfo.Range : DEFAULT_SEARCH_RANGE;
    }

    /// <summary>
    /// True when the colonist was made a doctor by his player.
    /// </summary>
    public static bool IsContainNpcDoctor(Npc npc)
    {
        return npc != null && GetAIMedicalInfo(npc.NTIdentity.OwnerID).NpcDoctorIDs.Contains(npc.NTIdentity.ID);
    }

    /// <summary>
    /// A colonist made a doctor does the doctor job before any other.
    /// </summary>
    public static bool IsNpcDoctorJobForced(Npc npc)
    {
        return IsContainNpcDoctor(npc) && !npc.NpcStatusController.IsDead();
    }

    /// <summary>
    /// Takes the settings of the player from his state update.
    /// </summary>
    public static void NTStateUpdateFromNTSDI(NTS_StateUpdateAIMedicalManagerDI nts, int ownerID)
    {
        AIMedicalInfo info = GetAIMedicalInfo(ownerID);
        info.IsAllowedMedicateAllied = nts.IsAllowedMedicateAllied;

        if (nts.NTS_StateUpdateAIMedicalManagerDIInfos != null)
        {
            foreach (NTS_StateUpdateAIMedicalManagerDIInfo diInfo in nts.NTS_StateUpdateAIMedicalManagerDIInfos)
            {
                AIPlayerManager.DIPLOMACY_TYPE diplomacyType = (AIPlayerManager.DIPLOMACY_TYPE)diInfo.DiplomacyType;
                AIMedicalDiplomacyInfo diplomacyInfo;
                if (!info.AIMedicalDiplomacyInfos.TryGetValue(diplomacyType, out diplomacyInfo))
                {
                    diplomacyInfo = new AIMedicalDiplomacyInfo();
                    info.AIMedicalDiplomacyInfos.Add(diplomacyType, diplomacyInfo);
                }
                diplomacyInfo.Range = diInfo.Range;
                diplomacyInfo.IsAllowed = diInfo.IsAllowed;
            }
        }

        if (nts.NTS_StateUpdateAIMedicalDoctorInfos != null)
        {
            foreach (NTS_StateUpdateAIMedicalDoctorInfo doctorInfo in nts.NTS_StateUpdateAIMedicalDoctorInfos)
            {
                if (doctorInfo.IsEnabled)
                {
                    info.NpcDoctorIDs.Add(doctorInfo.NTIDNpc);
                }
                else
                {
                    info.NpcDoctorIDs.Remove(doctorInfo.NTIDNpc);
                }
            }
        }
    }

    public static void DestroyAll()
    {
        aiMedicalInfos.Clear();
    }
}
