using System;
using System.Collections.Generic;

/// <summary>
/// Saved state of AINpcManager.
/// AINpcManager.Save fills it and AINpcManager.Load reads it back.
/// </summary>
[Serializable]
public class SaveAINpcManager
{
	public List<SaveAIControllerNpcGroup> SaveAIControllerNpcGroups = new List<SaveAIControllerNpcGroup>();
	public List<SaveAIControllerNpcBreakDown> SaveAIControllerNpcBreakDown = new List<SaveAIControllerNpcBreakDown>();
	public List<SaveAIControllerNpcAttack> SaveAIControllerNpcAttack = new List<SaveAIControllerNpcAttack>();
	public List<SaveAIControllerNpcPlayerGroup> SaveAIControllerNpcPlayerGroup = new List<SaveAIControllerNpcPlayerGroup>();
}
