using System;
using UnityEngine;

/// <summary>
/// Mode change of animal herds: the type byte and the seed apply to every listed AI controller.
/// </summary>
public struct NTS_AIAnimalHerdUpdateMode
{
    public Int64   TimeStamp;
    public byte    Type;
    public Int32   RandomSeem;
    public Int32[] AIControllerIDs;
}
