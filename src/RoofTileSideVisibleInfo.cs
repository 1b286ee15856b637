/*
 * Four Boolean visibility flags suffixed F, B, R and L, the same fields as
 * RoofTileBaseVisibleInfo.
 */
using UnityEngine;
using System;

public struct RoofTileSideVisibleInfo
{
    public Boolean IsVisibleF;
    public Boolean IsVisibleB;
    public Boolean IsVisibleR;
    public Boolean IsVisibleL;
}
