/*
 * Holds an identity, first and last name strings, a byte Type and a nested TYPE enum. TYPE is
 * int-based by default, so a TYPE value needs an explicit cast to be stored in Type.
 */
using UnityEngine;
using System;

public struct NTS_StateUpdateChangeName
{
    public Int32 NTIdentityID;
    public string FirstName;
    public string LastName;

    public byte Type;

    public enum TYPE
    {
        DEFAULT = 0,
        COLONYNAME = 1,
    }
}
