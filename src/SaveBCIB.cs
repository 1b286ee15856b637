using System;

/// <summary>
/// Saved state of BCIB: one entry per slot in parallel arrays (item id or -1, count and required
/// count) and whether it is full.
/// </summary>
[Serializable]
public class SaveBCIB
{
	public bool IsFull;
	public int[] ItemIDs;
	public int[] Counts;
	public int[] RequiredCounts;
}
