/*
 * Value struct with a build-component identity and four search flags, split by NPCs versus animals
 * and by Main versus Hostile.
 */
using System;

public struct NTS_StateUpdateBuildComponentTurret
{
    public Int32    NTIdentityIDBuildComponent;
    public Boolean  IsSearchNpcsMain;
    public Boolean  IsSearchNpcsHostile;
    public Boolean  IsSearchAnimalMain;
    public Boolean  IsSearchAnimalsHostile;
}
