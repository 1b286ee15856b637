using System;

/// <summary>
/// Saved state of NpcJobEquip.
/// NpcJobEquip.Save fills it and NpcJobEquip.Load reads it back.
/// </summary>
[Serializable]
public class SaveNpcJobEquip : SaveJobBase
{
	public NpcJobEquip.PROGESSSTATE ProgressState;
	public SaveItemContainerCollector SaveItemContainerCollector;
	public byte Type;
}
