/*
 * Four Boolean visibility flags, suffixed F, B, R and L.
 */
using UnityEngine;
using System;

public struct RoofTileBaseVisibleInfo
{
    public Boolean IsVisibleF;
    public Boolean IsVisibleB;
    public Boolean IsVisibleR;
    public Boolean IsVisibleL;
}
