/// <summary>
/// Wall block; its shape (BuildWallInfoSingle) joins the neighbouring walls.
/// </summary>
public class BuildComponentWall : BuildComponentConstructionWall
{
}
