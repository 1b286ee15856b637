/*
 * Eight Boolean visibility flags: the suffixes F, R, B and L plus the combined FR, BR, BL and FL.
 */
using UnityEngine;
using System;

public struct RoofTileOverVisibleInfo
{
    public Boolean IsVisibleF;
    public Boolean IsVisibleFR;
    public Boolean IsVisibleR;
    public Boolean IsVisibleBR;
    public Boolean IsVisibleB;
    public Boolean IsVisibleBL;
    public Boolean IsVisibleL;
    public Boolean IsVisibleFL;
}
