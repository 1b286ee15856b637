/*
 * Pairs an item-container identity with a type byte.
 */
using UnityEngine;
using System;

public struct NTS_StateUpdateItemContainerTransportType
{
    public Int32 NTIdentityIDItemContainer;
    public byte  Type;
}
