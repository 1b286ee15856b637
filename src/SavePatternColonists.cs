using System;

/// <summary>
/// A stored colonist pattern (file ending .acpcol): its name, when it was saved and the init infos
/// of the start colonists.
/// </summary>
[Serializable]
public class SavePatternColonists
{
	public string Name;
	public long SaveTime;
	public SaveNpcInitInfo[] SaveNpcInitInfos;
}
