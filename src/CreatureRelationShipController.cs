/*
 * MonoBehaviour whose virtual Init hook has an empty body.
 */
using UnityEngine;
public class CreatureRelationShipController : MonoBehaviour
{
	public virtual void Init(object referencedObject, long timeStamp)
	{
	}
}
