/*
 * Value struct with an object identity and separate server and client SM IDs.
 */
using System;
using UnityEngine;

public struct NTS_SMRemove
{
    public Int32     NTIdentityIDObject;
    public Int32     SMIDServer;
    public Int32     SMIDClient;
}
