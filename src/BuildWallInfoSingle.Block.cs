/// <summary>
/// Shape of one wall block (wall, window frame or door frame): where it stands, how it is turned,
/// whether it may be built (or destroyed) there (IsNull, for a missing entry, is declared with Null()).
/// </summary>
public partial struct BuildWallInfoSingle
{
    public TerrainBlock TerrainBlock;

    public BuildComponentBase.ROATATION_TYPE RotationType;

    public bool IsBuildingValid;

    /// <summary>
    /// Which of the four side faces show (in the wall's own frame); a face against a neighbouring
    /// wall or window frame is hidden (BMF.CheckWallVisibility and its kin set them).
    /// </summary>
    public bool IsVisibleF;
    public bool IsVisibleR;
    public bool IsVisibleB;
    public bool IsVisibleL;
}
