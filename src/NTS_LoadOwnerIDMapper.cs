/*
 * Two-field struct pairing a LoadOwnerID with the MappedOwnerID it maps to.
 */
using UnityEngine;
using System;

public struct NTS_LoadOwnerIDMapper
{
    public Int32    LoadOwnerID;
    public Int32    MappedOwnerID;
}
