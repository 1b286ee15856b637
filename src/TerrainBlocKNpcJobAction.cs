using UnityEngine;

/// <summary>
/// A block a creature stands on to work at something, the direction it faces there, and the point
/// it looks at, relative to the top middle of the object's own block.
/// </summary>
public class TerrainBlocKNpcJobAction
{
    public TerrainBlock TerrainBlock;
    public Vector3 EndRotation;
    public Vector3 LookPoint;
}
