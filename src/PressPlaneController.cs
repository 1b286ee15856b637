/*
 * Holds the start and end blocks of a press and a flag for it, and Clear resets only the flag.
 */
using UnityEngine;

public class PressPlaneController
{
    public PressPlaneController()
    {
        // An up normal through the origin gives the horizontal y = 0 plane.
        PlaneTerrainArea = new Plane(Vector3.up, Vector3.zero);
    }
    public bool IsPressingValidJobFire1;

    public TerrainBlock TerrainBlockStart;
    public TerrainBlock TerrainBlockEnd;
    public Plane PlaneTerrainArea;
    public void Clear()
    {
        IsPressingValidJobFire1 = false;
    }
}
