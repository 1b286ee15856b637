using System;
using UnityEngine;

/// <summary>
/// Main status change of a creature (e.g. death): its new state, the items it drops and who killed
/// it.
/// </summary>
public struct NTS_CreatureMainStatusUpdate
{
    public Int32                   NTIdentityIDCreature;
    public NTS_CreatureStatusState NTS_CreatureStatusState;
    public NTS_ItemContainersSpawn NTS_ItemContainersSpawn;
    public NTS_NpcSkillSyncInfo    NTS_NpcSkillSyncInfo;
    public Int32                   NTIdentityIDKiller;
    public Vector3                 ItemContainerRotation;
}
