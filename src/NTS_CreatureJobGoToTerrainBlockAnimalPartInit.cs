using System;
using UnityEngine;

/// <summary>
/// One animal of a herd that walks to a terrain block.
/// </summary>
public struct NTS_CreatureJobGoToTerrainBlockAnimalPartInit
{
    public NTS_CreatureJobNpcInit NTS_NpcJobNpcInit;
    public byte                   CommandType;
    public byte                   JobType;
}
