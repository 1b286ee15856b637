using System;
using UnityEngine;

/// <summary>
/// Start of a job in which an npc medicates a creature, by the network id of its status controller.
/// </summary>
public struct NTS_NpcJobMedicateInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public byte MedicateType;   // NpcJobMedicate.MEDICATE_TYPE
    public byte JobType;   // NpcJobMedicate.JOB_TYPE
    public NTS_ItemContainerCollector NTS_ItemContainerCollector;
    public Int32 NTIdentityIDStatusControllerMedicate;
}
