/*
 * Two-field struct pairing an object identity with a Single value.
 */
using System;
using UnityEngine;

public struct NTS_SEPoisiningInfoMassSingle
{
    public Int32    NTIdentityIDObject;
    public Single   Value;
}
