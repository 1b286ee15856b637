using System;
using UnityEngine;

/// <summary>
/// Start of a job in which an npc carries an item to a planned build component. No caller reads a
/// field of it yet.
/// </summary>
public struct NTS_NpcJobTransportItemToBuildComponentPreInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public NTS_ItemContainerCollector NTS_ItemContainerCollector;
    public NTS_BuildComponentsPreNpcTargets NTS_BuildComponentsPreNpcTargets;
}
