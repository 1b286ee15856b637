using System;
using UnityEngine;

/// <summary>
/// Saved state of AICLocationController.
/// AICLocationController.Save fills it and AICLocationController.Load reads it back.
/// </summary>
[Serializable]
public class SaveAICLocationController
{
	public int TerrainBlockTarget;
	public Vector2 WaitTimes;
	public Vector2 WaitTimesCaptive;
}
