/// <summary>
/// Wraps an array of single add-item records; a default instance leaves it null.
/// </summary>
public struct NTS_BuildComponentBCIBAddItems
{
	public NTS_BuildComponentBCIBAddItem[] NTS_BuildComponentBCIBAddItem;
}
