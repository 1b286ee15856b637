/*
 * Wall-type construction component whose constructor gives each instance a fresh
 * BuildWallInfoSingle.
 */
using UnityEngine;

public class BuildComponentConstructionWall : BuildComponent
{
    public BuildComponentConstructionWall()
    {
        BuildWallInfoSingle = new BuildWallInfoSingle();
    }
}
