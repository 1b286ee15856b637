using System;
using UnityEngine;

/// <summary>
/// Stay jobs of several animals that are converted at once.
/// </summary>
public struct NTS_CreatureJobStayAnimalConvertTotalInit
{
    public NTS_CreatureJobStayAnimalConvertPartInit[] NTS_CreatureJobStayAnimalConvertPartInit;
}
