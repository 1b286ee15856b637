/*
 * MonoBehaviour whose save and load hooks both have empty bodies.
 */
using UnityEngine;
public class CreatureEffectController : MonoBehaviour
{
	public void LoadBase(SaveCreatureEffectController save)
	{
	}

	public void SaveBase(SaveCreatureEffectController save)
	{
	}
}
