/*
 * Serializable pair of a RoofTileBaseInfo base-tile type value and a base-height type value.
 */
using UnityEngine;
using System;

[Serializable]
public struct RoofConnectorInfo
{
    public RoofTileBaseInfo.BASETILETYPE BASETILETYPE;
    public RoofTileBaseInfo.BASEHEIGHTTYPE BaseHeightType;
}
