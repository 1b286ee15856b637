using System;

/// <summary>
/// A stored start item pattern (file ending .acpite): its name, when it was saved and the start
/// item units.
/// </summary>
[Serializable]
public class SavePatternStartItems
{
	public string Name;
	public long SaveTime;
	public SaveItemUnitResource[] SaveItemUnits;
}
