using System;
using UnityEngine;

/// <summary>
/// Saved state of AIEventLightingStrike.
/// AIEventLightingStrike.Save fills it and AIEventLightingStrike.Load reads it back.
/// </summary>
[Serializable]
public class SaveAIEventLightingStrike : SaveAIEvent
{
	public AIEventLightingStrike.TYPE Type;
	public SaveAIEventEffectInfos SaveAIEventBCEffectInfos;
	public Vector3 Position;
}
