/// <summary>
/// Blueprint of a part set into or onto a wall (Window).
/// </summary>
public class BuildComponentPreWindow : BuildComponentPre
{
}
