using System.Collections.Generic;

/// <summary>
/// A furniture piece being placed in build mode: the item, its rotation and owner, and one
/// BuildModeInfoSingle per block it covers. Kind-specific checks (BuildReactorManager) read the
/// item from here.
/// </summary>
public class BuildFurnitureInfoTotal
{
    public ItemBuildComponent ItemBuildComponent;

    public BuildComponentBase.ROATATION_TYPE RotationType;

    public int OwnerID;

    public List<BuildModeInfoSingle> BuildModeInfosSingle = new List<BuildModeInfoSingle>();

    /// <summary>
    /// The piece may be placed when it has blocks and every one of them is valid.
    /// </summary>
    public bool IsBuildingValid()
    {
        if (ItemBuildComponent == null || BuildModeInfosSingle.Count == 0)
        {
            return false;
        }
        foreach (BuildModeInfoSingle info in BuildModeInfosSingle)
        {
            if (!info.IsBuildingValid)
            {
                return false;
            }
        }
        return true;
    }
}
