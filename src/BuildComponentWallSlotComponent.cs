/// <summary>
/// A part set into a wall slot (e.g. a cooling unit); it takes the place of a wall block.
/// </summary>
public class BuildComponentWallSlotComponent : BuildComponent
{
}
