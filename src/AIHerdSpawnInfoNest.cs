/*
 * Nest spawn settings that add a nest ID, level, next max health and unit cap. The constructor
 * sets StartSpawnFactor to 0.7–0.9 and gives each instance its own defense-event object and empty
 * slot list.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class AIHerdSpawnInfoNest : AIHerdSpawnInfo
{
	public int ItemNestID;

	public float NextMaxHealth;

	public int Level;

	public int MaxUnits;

	public AIAnimalNestDefenseEventInfo AIAnimalNestDefenseEventInfo;

	public List<AIAnimalNestUnitSlot> AIAnimalNestUnitSlots;

	public AIHerdSpawnInfoNest()
	{
		StartSpawnFactor = new Vector2(0.7f, 0.9f);
		AIAnimalNestDefenseEventInfo = new AIAnimalNestDefenseEventInfo();
		AIAnimalNestUnitSlots = new List<AIAnimalNestUnitSlot>();
	}
}
