/// <summary>
/// Stair connecting two levels.
/// </summary>
public class BuildComponentStair : BuildComponent
{
}
