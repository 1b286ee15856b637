/*
 * Cooling component derived from BuildComponentWallSlotComponent. Its init and load do nothing,
 * and its save returns an empty SaveBuildComponentCooling, so it keeps no state of its own.
 */
using UnityEngine;

public class BuildComponentCooling : BuildComponentWallSlotComponent
{
    public BuildComponentCooling() { }

    public void InitBuildComponentCooling()
    {
    }

    public void Load(SaveBuildComponentCooling save)
    {
    }

    public SaveBuildComponentCooling Save()
    {
        return new SaveBuildComponentCooling() { };
    }
}
