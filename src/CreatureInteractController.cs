/*
 * MonoBehaviour whose save and load hooks both have empty bodies.
 */
using UnityEngine;
public class CreatureInteractController : MonoBehaviour
{
	public void LoadBase(SaveCreatureInteractController save)
	{
	}

	public void SaveBase(SaveCreatureInteractController save)
	{
	}
}
