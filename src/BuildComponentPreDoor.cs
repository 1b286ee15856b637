/// <summary>
/// Blueprint of a part set into or onto a wall (Door).
/// </summary>
public class BuildComponentPreDoor : BuildComponentPre
{
}
