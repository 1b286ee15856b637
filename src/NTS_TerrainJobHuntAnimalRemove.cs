/*
 * Owner ID with an identity array and a type-byte array, each of which starts null.
 */
using UnityEngine;
using System;

public struct NTS_TerrainJobHuntAnimalRemove
{
    public Int32  OwnerID;
    public Int32[]  NTIdentityIDs;
    public byte[] Types;
}
