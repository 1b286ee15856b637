/*
 * Serializable pair of an Animal and a validity flag.
 */
using UnityEngine;
using System;

[Serializable]
public struct TerrainJobHuntAnimalInfoSingle
{
    public Animal Animal;
    public Boolean IsValid;
}
