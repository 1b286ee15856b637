/// <summary>
/// Wall block with an opening for a window.
/// </summary>
public class BuildComponentWindowFrame : BuildComponentConstructionWall
{
}
