/*
 * Value struct with a build-component identity and two allied-permission flags, one for trade and
 * one for offers.
 */
using UnityEngine;
using System;

public struct NTS_StateUpdateBuildComponentInteraction
{
    public Int32    NTIdentityIDBuildComponent;
    public Boolean  IsAlliedAllowedTrade;
    public Boolean  IsAlliedAllowedOffers;
}
