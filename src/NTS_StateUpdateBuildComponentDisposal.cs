/*
 * Build-component identity plus a Boolean array and a Single array, both null by default, whose
 * lengths the struct does not tie together.
 */
using UnityEngine;
using System;

public struct NTS_StateUpdateBuildComponentDisposal
{
    public Int32 NTIdentityIDBuildComponent;

    public Boolean[] IsValids;
    public Single[] UnderValues;
}
