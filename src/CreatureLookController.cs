/*
 * Owns a creature's blood and burn effect controllers and saves and loads both through one
 * SaveLookController. SetVisible switches the listed mesh renderers on or off and moves the listed
 * colliders' objects between the creature layer and a transparent layer. The remaining virtual
 * hooks have empty bodies here.
 */
using System.Collections.Generic;
using UnityEngine;
public class CreatureLookController : MonoBehaviour
{
	[SerializeField]
	private List<MeshRenderer> meshRenderers;

	[SerializeField]
	private List<Collider> colliders;

	protected CreatureBloodEffectController CreatureBloodEffectController = new CreatureBloodEffectController();

	protected CreatureBurnEffectController CreatureBurnEffectController = new CreatureBurnEffectController();

	public void Load(SaveLookController save)
	{
		this.CreatureBloodEffectController.Load(save.SaveCreatureBloodEffectController);
		this.CreatureBurnEffectController.Load(save.SaveCreatureBurnEffectController);
	}

	public void Save(SaveLookController save)
	{
		save.SaveCreatureBloodEffectController = this.CreatureBloodEffectController.Save();
		save.SaveCreatureBurnEffectController = this.CreatureBurnEffectController.Save();
	}

	public virtual void AfterLoadAction()
	{
	}

	public virtual void ResetLookController()
	{
	}

	public virtual void AddValueToBloodController(float value)
	{
		// Starts or refreshes the blood effect and adds to its clamped load value.
		this.CreatureBloodEffectController.AddValue(value);
	}

	public virtual void SetVisible(bool isVisible)
	{
		foreach (MeshRenderer meshRenderer in this.meshRenderers)
		{
			meshRenderer.enabled = isVisible;
		}
		foreach (Collider collider in this.colliders)
		{
			// Hidden creatures move their collider objects to the transparent layer, and visible
			// ones move back to the creature layer.
			collider.gameObject.layer = ((!isVisible) ? Settings.LAYER_BUILDCOMPONENT_TRANSPARENT : Settings.LAYER_CREATURES);
		}
	}
}
