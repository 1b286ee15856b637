/// <summary>
/// Foundation block under floors and walls; its shape joins the neighbouring foundations like a
/// floor.
/// </summary>
public class BuildComponentFoundation : BuildComponentConstructionFloor
{
}
