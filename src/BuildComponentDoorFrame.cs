/// <summary>
/// Wall block with an opening for a door.
/// </summary>
public class BuildComponentDoorFrame : BuildComponentConstructionWall
{
}
