using System;
using UnityEngine;

/// <summary>
/// Start of a job in which a creature interacts with another one, e.g. talks or trades at a market
/// table.
/// </summary>
public struct NTS_CreatureJobInteractInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public byte                   Type;   // CreatureJobInteract.TYPE
    public byte                   SubType;   // CreatureJobInteract.SUB_TYPE
    public Int32                  NTIdentityIDObjectInteract;
    public Int32                  NTIdentityIDBuildComponentInteract;
    public Boolean                IsInteract;
    public Boolean                IsInteractor;
    public Int32                  EventID;
    public Boolean                IsBackToTable;
    public Boolean                IsForced;
}
