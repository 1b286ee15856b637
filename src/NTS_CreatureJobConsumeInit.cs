using System;
using UnityEngine;

/// <summary>
/// Start of a job in which a creature eats or drinks, or feeds another creature
/// (NTIdentityIDBuildComponent then holds the creature fed).
/// </summary>
public class NTS_CreatureJobConsumeInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public byte Type;   // CreatureJobConsume.TYPE
    public byte CheckType;   // CreatureJobConsume.CHECK_TYPE
    public byte JobType;   // CreatureJobConsume.JOB_TYPE
    public NTS_ItemContainerCollector NTS_ItemContainerCollector;
    public Int32 NTIdentityIDBuildComponent;
    public Int32 SlotIndex;
}
