using UnityEngine;

/// <summary>
/// Notice board; what it serves for is set on the prefab (DefineType).
/// </summary>
public class BuildComponentNoticeBoard : BuildComponent
{
    public enum NOTICE_BOARD_TYPE { NORMAL, MEDICAL, COMMUNITY_ROOM }

    [SerializeField]
    public NOTICE_BOARD_TYPE DefineType;
}
