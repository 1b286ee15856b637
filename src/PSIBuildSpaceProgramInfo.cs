/*
 * Groups the space program data into one serializable block: three rocket modules of one shared
 * type, plus refuelling and test-launch preparation. Every field starts as a new instance, so a
 * freshly made object holds no null blocks.
 */
using UnityEngine;

/// <summary>
/// The space program: its three modules, refuelling and test preparation.
/// </summary>
[System.Serializable]
public class PSIBuildSpaceProgramInfo
{
    /// <summary>
    /// Thrusters, supply module and cockpit share one type, so each keeps its own cost, build
    /// steps, tech and stage prefabs.
    /// </summary>
    public PSIBuildSpaceProgramBuildModuleInfo PSIBuildSpaceProgramBuildModuleInfoThrusters = new PSIBuildSpaceProgramBuildModuleInfo();
    public PSIBuildSpaceProgramBuildModuleInfo PSIBuildSpaceProgramBuildModuleInfoSupplyModule = new PSIBuildSpaceProgramBuildModuleInfo();
    public PSIBuildSpaceProgramBuildModuleInfo PSIBuildSpaceProgramBuildModuleInfoCockpit = new PSIBuildSpaceProgramBuildModuleInfo();
    public PSIBuildSpaceProgramRefuelInfo PSIBuildSpaceProgramRefuelUpInfo = new PSIBuildSpaceProgramRefuelInfo();
    public PSIBuildSpaceProgramTestPrepareInfo PSIBuildSpaceProgramTestPrepareInfo = new PSIBuildSpaceProgramTestPrepareInfo();
}
