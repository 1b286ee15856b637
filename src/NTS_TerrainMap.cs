/*
 * Serializable terrain map settings. It holds a name, a main seed, a map size and a hill-border
 * flag, plus four extra seeds and four STANDARD_*_TYPE bytes. It then holds density, range,
 * thickness, iteration and factor parameters for hills and cliffs, and for chunk, ground and
 * mineral resources. It ends with an animal-group count and AI difficulty and peace-day values.
 * The struct is marked [Serializable], so serializers that honor that attribute store it field by
 * field; renaming or retyping a field changes which stored data it matches.
 */
using System;
using UnityEngine;

[Serializable]
public struct NTS_TerrainMap
{
    public string Name;
    public Int32 Seed;
    public TerrainMapManager.MAPSIZE MapSize;
    public Boolean IsHillBorder;

    public Int32 SeedHills;
    public Int32 SeedCliffs;
    public Int32 SeedCaves;
    public Int32 SeedRes0;

    public byte STANDARD_HILL_TYPE;
    public byte STANDARD_CLIFF_TYPE;
    public byte STANDARD_RESOURCE_TYPE;
    public byte STANDARD_ANIMALS_TYPE;

    public Int32 HillDensity;
    public Int32 HillRange;
    public Int32 HillThicknessIterations;
    public Single HillThicknessFactor;
    public Int32 HillHeight;
    public Single HillHeightFactor;
    public Int32 HillFragmentIterations; 
    public Single HillFragmentFactor;
    public Int32 HillEdgeSmoothIterations;
    public Int32 HillSmoothIterations;

    public Int32 CliffDensity;
    public Int32 CliffRange;
    public Int32 CliffSmoothIterations;

    public Int32 ResChunkDensity;
    public Int32 ResChunkRange;
    public Int32 ResChunkThickness;

    public Int32 ResGroundDensity;
    public Int32 ResGroundRange;
    public Int32 ResGroundThickness;

    public Int32 ResMineralDensity;
    public Int32 ResMineralRange;
    public Int32 ResMineralThickness;

    public Int32 AnimalGroups;

    public Int32 AIDifficulty;
    public Int32 AIPeaceDays;
}
