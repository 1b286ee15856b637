using UnityEngine;

/// <summary>
/// A point on the border ring where visitors come into the map: its block, the direction they face
/// when they appear (towards the middle of the map), and whether the block can be walked at the
/// moment (a tree or rock may have come onto it).
/// </summary>
public class AIMapPointStart
{
    public TerrainBlock TerrainBlock;

    public Vector3 LookDirection;

    public bool IsValid = true;
}
