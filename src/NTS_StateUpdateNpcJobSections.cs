using System;
using UnityEngine;

/// <summary>
/// State update of the job priorities of an npc, also for the doctor sub jobs.
/// </summary>
public struct NTS_StateUpdateNpcJobSections
{
    public Int32     NpcID;
    public byte[]    Priorities;
    public Boolean[] IsOn;
    public byte[]    PrioritiesSubDoctor;
    public Boolean[] IsOnSubDoctor;

    /// <summary>
    /// Takes the priority and on flag of every job section and doctor sub section, in list order.
    /// </summary>
    public static NTS_StateUpdateNpcJobSections ConvertFrom(NpcJobController npcJobController)
    {
        int count = npcJobController.NpcJobSections.Count;
        int countDoctor = npcJobController.NpcJobSubSectionsDoctor.Count;
        NTS_StateUpdateNpcJobSections nts = new NTS_StateUpdateNpcJobSections
        {
            NpcID = npcJobController.Npc.NTIdentity.ID,
            Priorities = new byte[count],
            IsOn = new Boolean[count],
            PrioritiesSubDoctor = new byte[countDoctor],
            IsOnSubDoctor = new Boolean[countDoctor],
        };
        for (int i = 0; i < count; i++)
        {
            nts.Priorities[i] = npcJobController.NpcJobSections[i].Priority;
            nts.IsOn[i] = npcJobController.NpcJobSections[i].IsOn;
        }
        for (int j = 0; j < countDoctor; j++)
        {
            nts.PrioritiesSubDoctor[j] = npcJobController.NpcJobSubSectionsDoctor[j].Priority;
            nts.IsOnSubDoctor[j] = npcJobController.NpcJobSubSectionsDoctor[j].IsOn;
        }
        return nts;
    }
}
