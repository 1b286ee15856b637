using System;
using UnityEngine;

/// <summary>
/// Saved explosion of the pool: where it is and when it started. Key is the id of its
/// EffectExplosion (explosions are keyed by id).
/// </summary>
[Serializable]
public class SavePOExplosion
{
	public int Key;
	public Vector3 Position;
	public long TimeStampStart;
}
