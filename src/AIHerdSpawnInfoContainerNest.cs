/*
 * Nest-kind container that adds an initially empty list of nest spawn settings.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIHerdSpawnInfoContainerNest : AIHerdSpawnInfoContainer
{
	public List<AIHerdSpawnInfoNest> AIHerdSpawnInfoNests = new List<AIHerdSpawnInfoNest>();
}
