using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of BCI.
/// BCI.Save fills it and BCI.Load reads it back.
/// </summary>
[Serializable]
public class SaveBCI
{
	public List<SaveItemUnitResource> SaveItemSlots = new List<SaveItemUnitResource>();
}
