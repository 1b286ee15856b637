/// <summary>
/// Window set into a window frame.
/// </summary>
public class BuildComponentWindow : BuildComponent
{
}
