/// <summary>
/// Roof tile; its shape (BuildConstructionInfoSingle) joins the neighbouring roofs.
/// </summary>
public class BuildComponentRoof : BuildComponentConstructionFloor
{
}
