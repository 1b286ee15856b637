using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An entertainment build component: its kind and value, the job icons, and for card tables the
/// seats with their play time, the mood given when finished and the event they may trigger.
/// </summary>
[System.Serializable]
public class PSIBuildEntertainmentInfo
{
    public BuildComponentEntertainment.ENTERTAINMENT_TYPE EntertainmentType;
    public float EntertainmentValue = 1f;
    public Sprite SpriteJobValid;
    public Sprite SpriteJobInvalid;
    public List<PSICardTableSlot> PSICardTableSlots = new List<PSICardTableSlot>();

    [System.Serializable]
    public class PSICardTableSlot
    {
        public string Title;
        public int ID;
        public Sprite SpriteIcon;
        public bool IsDisableMeshWhenNpcLinked;
        public float TimePlayDefault = 30f;
        public int SMIDWhenFinishedDefault = -1;
        public float EventTriggerTime = 10f;
        public float EventAfterBlockedTime = 10f;
        public int EventItemID = -1;
    }
}
