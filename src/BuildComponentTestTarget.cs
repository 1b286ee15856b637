/// <summary>
/// Target colonists train their shooting on; it may be attacked by its own colony.
/// </summary>
public class BuildComponentTestTarget : BuildComponent
{
}
