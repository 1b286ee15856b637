/*
 * Default-kind container that adds an initially empty list of default spawn settings.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIHerdSpawnInfoContainerDefault : AIHerdSpawnInfoContainer
{
	public List<AIHerdSpawnInfoDefault> AIHerdSpawnInfoDefaults = new List<AIHerdSpawnInfoDefault>();
}
