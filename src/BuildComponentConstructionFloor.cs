/*
 * Floor-type construction component whose constructor gives each instance a fresh
 * BuildConstructionInfoSingle.
 */
using UnityEngine;

public class BuildComponentConstructionFloor : BuildComponent
{
    public BuildComponentConstructionFloor()
    {
        BuildConstructionInfoSingle = new BuildConstructionInfoSingle();
    }
}
