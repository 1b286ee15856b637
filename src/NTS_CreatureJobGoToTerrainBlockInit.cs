using System;
using UnityEngine;

/// <summary>
/// Start of a job that walks a creature to a terrain block (also used to break up or redirect
/// jobs).
/// </summary>
public class NTS_CreatureJobGoToTerrainBlockInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public byte                   CommandType;
    public byte                   JobType;
    public Single                 WaitTime;
    public Boolean                IsInstantForce;
}
