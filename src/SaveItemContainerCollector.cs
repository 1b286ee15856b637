using System;

/// <summary>
/// Saved state of ItemContainerCollector.
/// ItemContainerCollector.Save fills it and ItemContainerCollector.Load reads it back.
/// </summary>
[Serializable]
public class SaveItemContainerCollector
{
	public int RemoveCount;
	public int SaveItemID;
	public bool IsIgnoreForbid;
	public int[] SaveItemContainersIDs;
}
