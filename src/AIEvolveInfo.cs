/*
 * Constructor gives the serializable AIEvolveInfo default Vector2 pairs for its three timing
 * fields.
 */
using System;
using UnityEngine;

[Serializable]
public partial class AIEvolveInfo
{
	public AIEvolveInfo()
	{
		TimeEvolveNext = new Vector2(10f, 60f);
		TimeEvolveCheck = new Vector2(5f, 10f);
		TimeEvolveAfterAttack = new Vector2(60f, 120f);
	}
}
