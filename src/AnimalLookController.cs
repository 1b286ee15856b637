/*
 * Controls how an animal looks: its scale, its face, its passport sprite and the material on its
 * renderers. While no blood or burn effect shows, renderers use a shared material. While either
 * effect alpha is nonzero, they switch to a per-instance copy, so effect shader values change only
 * this animal. ResetFace picks the material and skin texture from the animal's status, and the
 * face controller's blink cycle swaps them through ResetBlinking. Init must run first, because it
 * sets Animal and creates the per-instance material that the reset, blink and effect methods write
 * to.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnimalLookController : CreatureLookController
{
	public AnimalLookController()
	{
	}

	public Animal Animal { get; private set; }

	public void Init(Animal animal)
	{
		this.Animal = animal;
		// Scales by a random factor from 0.99 to 1. For example, 0.995 turns a unit scale into
		// 0.995.
		float num = TRandom.Range(0.99f, 1f);
		base.transform.localScale *= num;
		this.SpritePassportCurrent = animal.ItemCreature.PSICreatureLookInfo.SpriteInfoMenuAngry;
		this.AnimalFaceController.MaterialNormal = animal.ItemCreature.PSICreatureLookInfo.MatAngry;
		this.AnimalFaceController.MaterialBlink = animal.ItemCreature.PSICreatureLookInfo.MatAngryBlink;
		this.AnimalFaceController.TextureNormal = animal.ItemCreature.PSICreatureLookInfo.TextureAngry;
		this.AnimalFaceController.TextureBlink = animal.ItemCreature.PSICreatureLookInfo.TextureAngryBlink;
		// Per-instance copy of the shared material. Effect shader values go only to this copy, and
		// DestroyAll releases it.
		this.materialAnimalSingle = new Material(this.materialAnimalShared);
	}

	public SaveAnimalLookController Save()
	{
		SaveAnimalLookController saveAnimalLookController = new SaveAnimalLookController();
		base.Save(saveAnimalLookController);
		return saveAnimalLookController;
	}

	public void Load(SaveAnimalLookController save)
	{
		// The random shrink is applied on load as well. It multiplies whatever scale the transform
		// currently has.
		float num = TRandom.Range(0.99f, 1f);
		base.transform.localScale *= num;
		base.Load(save);
		// ResetFace runs through SetDead here and runs again inside ResetLookController.
		if (this.Animal.AnimalStatusController.IsDead())
		{
			this.SetDead();
		}
		this.ResetLookController();
	}

	/// <summary>
	/// The effect controllers update before TryUpdateMaterial, which chooses the shared or the
	/// per-instance material from their current alpha values.
	/// </summary>
	public override void AfterLoadAction()
	{
		base.AfterLoadAction();
		this.TryUpdateEffects();
		this.TryResetBloodEffect();
		this.TryUpdateMaterial();
		this.ResetLookController();
	}

	public void UpdateAnimalLookController()
	{
		this.AnimalFaceController.UpdateAnimalFaceController(this);
		this.TryUpdateEffects();
		this.TryUpdateMaterial();
	}

	/// <summary>
	/// Created with new Material in Init, so it must be destroyed explicitly.
	/// </summary>
	public void DestroyAll()
	{
		if (this.materialAnimalSingle != null)
		{
			UnityEngine.Object.Destroy(this.materialAnimalSingle);
		}
	}

	/// <summary>
	/// Switches renderers only on transitions. They go to the shared material once both alphas are
	/// exactly 0, and to the per-instance one as soon as either alpha is nonzero. Assigning
	/// sharedMaterial keeps Unity from making implicit material copies.
	/// </summary>
	private void TryUpdateMaterial()
	{
		if (this.isUsingSingleMaterial)
		{
			if (this.CreatureBloodEffectController.CurrentAlphaValue == 0f && this.CreatureBurnEffectController.CurrentAlphaValue == 0f)
			{
				this.isUsingSingleMaterial = false;
				foreach (Renderer renderer in this.Renderers)
				{
					renderer.sharedMaterial = this.materialAnimalShared;
				}
			}
		}
		else if (this.CreatureBloodEffectController.CurrentAlphaValue != 0f || this.CreatureBurnEffectController.CurrentAlphaValue != 0f)
		{
			this.isUsingSingleMaterial = true;
			foreach (Renderer renderer2 in this.Renderers)
			{
				renderer2.sharedMaterial = this.materialAnimalSingle;
			}
		}
	}

	/// <summary>
	/// The burn look value is the sum of the burning and explosion values at the current game time.
	/// Shader alphas are pushed only when a controller's alpha differs from its last value.
	/// </summary>
	private void TryUpdateEffects()
	{
		this.CreatureBloodEffectController.Update();
		this.CreatureBurnEffectController.Update(this.Animal.AnimalStatusController.SEBurning.GetBurningLookValue(NTTimeManager.NTTimeGame) + this.Animal.AnimalStatusController.SEExplosion.GetBurningLookValue(NTTimeManager.NTTimeGame));
		if (this.CreatureBloodEffectController.LastAlphaValue != this.CreatureBloodEffectController.CurrentAlphaValue)
		{
			this.SetBloodEffectAlpha(this.CreatureBloodEffectController.CurrentAlphaValue);
		}
		if (this.CreatureBurnEffectController.LastAlphaValue != this.CreatureBurnEffectController.CurrentAlphaValue)
		{
			this.SetBurnEffectAlpha(this.CreatureBurnEffectController.CurrentAlphaValue);
		}
	}

	/// <summary>
	/// After the base adds blood, this re-picks the blood texture, pushes the alpha and may switch
	/// renderers to the per-instance material. The blood then shows at once rather than on the next
	/// update.
	/// </summary>
	public override void AddValueToBloodController(float value)
	{
		base.AddValueToBloodController(value);
		this.TryResetBloodEffect();
		this.SetBloodEffectAlpha(this.CreatureBloodEffectController.CurrentAlphaValue);
		this.TryUpdateMaterial();
	}

	private void SetBloodEffectAlpha(float alpha)
	{
		this.materialAnimalSingle.SetFloat("_EffectAlpha", alpha);
	}

	private void TryResetBloodEffect()
	{
		ItemAnimal itemAnimal = (ItemAnimal)this.Animal.ItemCreature;
		if (itemAnimal.PSIAnimalLookInfo.TexturesBloodEffects.Count == 0)
		{
			// With an empty texture list, the slot gets the constant empty texture instead of
			// being indexed.
			this.materialAnimalSingle.SetTexture("_TexE0", MainManager.Constants.TEXTURE_EMPTY);
		}
		else
		{
			// LoadValue scaled by the texture count picks a stage. For example, LoadValue 0.5 with
			// 4 textures gives index 2, while 1.0 gives 4, which is clamped to 3.
			int num = Mathf.Clamp((int)(this.CreatureBloodEffectController.LoadValue * (float)itemAnimal.PSIAnimalLookInfo.TexturesBloodEffects.Count), 0, itemAnimal.PSIAnimalLookInfo.TexturesBloodEffects.Count - 1);
			this.materialAnimalSingle.SetTexture("_TexE0", itemAnimal.PSIAnimalLookInfo.TexturesBloodEffects[num]);
		}
		this.SetBloodEffectAlpha(this.CreatureBloodEffectController.CurrentAlphaValue);
	}

	private void SetBurnEffectAlpha(float alpha)
	{
		this.materialAnimalSingle.SetFloat("_EffectAlphaBurn", alpha);
	}

	public override void ResetLookController()
	{
		base.ResetLookController();
		this.ResetFace();
		this.ResetUI();
	}

	private void ResetUI()
	{
		PlayerNpcController.TryReInitExistingCreatureS(this.Animal);
	}

	/// <summary>
	/// First sets the angry look with blinking on. It then applies the first matching state in this
	/// order: decomposing, dead, sleeping, immobilized, fleeing. Each of these turns blinking off.
	/// Only _TexSkin is written to the per-instance material, so that copy keeps the other
	/// properties of the material it was cloned from in Init.
	/// </summary>
	private void ResetFace()
	{
		this.AnimalFaceController.EnableBlinking(this, true);
		this.materialAnimalShared = this.Animal.ItemCreature.PSICreatureLookInfo.MatAngry;
		this.materialAnimalSingle.SetTexture("_TexSkin", this.Animal.ItemCreature.PSICreatureLookInfo.TextureAngry);
		this.SpritePassportCurrent = this.Animal.ItemCreature.PSICreatureLookInfo.SpriteInfoMenuAngry;
		if (this.Animal.AnimalStatusController.IsDecomposing())
		{
			this.AnimalFaceController.EnableBlinking(this, false);
			this.materialAnimalShared = this.Animal.ItemCreature.PSICreatureLookInfo.MatDecompose;
			this.materialAnimalSingle.SetTexture("_TexSkin", this.Animal.ItemCreature.PSICreatureLookInfo.TextureDecompose);
			this.SpritePassportCurrent = this.Animal.ItemCreature.PSICreatureLookInfo.SpriteInfoMenuDead;
		}
		else if (this.Animal.AnimalStatusController.IsDead())
		{
			this.AnimalFaceController.EnableBlinking(this, false);
			this.materialAnimalShared = this.Animal.ItemCreature.PSICreatureLookInfo.MatDead;
			this.materialAnimalSingle.SetTexture("_TexSkin", this.Animal.ItemCreature.PSICreatureLookInfo.TextureDead);
			this.SpritePassportCurrent = this.Animal.ItemCreature.PSICreatureLookInfo.SpriteInfoMenuDead;
		}
		else if (this.Animal.AnimalStatusController.IsSleeping())
		{
			this.AnimalFaceController.EnableBlinking(this, false);
			this.materialAnimalShared = this.Animal.ItemCreature.PSICreatureLookInfo.MatSleep;
			this.materialAnimalSingle.SetTexture("_TexSkin", this.Animal.ItemCreature.PSICreatureLookInfo.TextureSleep);
			this.SpritePassportCurrent = this.Animal.ItemCreature.PSICreatureLookInfo.SpriteInfoMenuSleep;
		}
		else if (this.Animal.AnimalStatusController.IsImmobilized())
		{
			this.AnimalFaceController.EnableBlinking(this, false);
			this.materialAnimalShared = this.Animal.ItemCreature.PSICreatureLookInfo.MatHurt;
			this.materialAnimalSingle.SetTexture("_TexSkin", this.Animal.ItemCreature.PSICreatureLookInfo.TextureHurt);
			this.SpritePassportCurrent = this.Animal.ItemCreature.PSICreatureLookInfo.SpriteInfoMenuHurt;
		}
		else if (this.Animal.CreatureCombatController.IsFleeingActiveRunning)
		{
			this.AnimalFaceController.EnableBlinking(this, false);
			this.materialAnimalShared = this.Animal.ItemCreature.PSICreatureLookInfo.MatHurt;
			this.materialAnimalSingle.SetTexture("_TexSkin", this.Animal.ItemCreature.PSICreatureLookInfo.TextureHurt);
			this.SpritePassportCurrent = this.Animal.ItemCreature.PSICreatureLookInfo.SpriteInfoMenuHurt;
		}
		// Renderers take the new shared material only while no effect is using the per-instance
		// one.
		if (!this.isUsingSingleMaterial)
		{
			foreach (Renderer renderer in this.Renderers)
			{
				renderer.sharedMaterial = this.materialAnimalShared;
			}
		}
	}

	/// <summary>
	/// Called by the face controller when its blink phase flips. It updates both the shared
	/// material reference and the per-instance skin texture, so the face is right whichever
	/// material the renderers get when effects toggle.
	/// </summary>
	public void ResetBlinking(AnimalFaceController animalFaceController, bool isBlinking)
	{
		if (isBlinking)
		{
			this.materialAnimalShared = animalFaceController.MaterialBlink;
			this.materialAnimalSingle.SetTexture("_TexSkin", animalFaceController.TextureBlink);
		}
		else
		{
			this.materialAnimalShared = animalFaceController.MaterialNormal;
			this.materialAnimalSingle.SetTexture("_TexSkin", animalFaceController.TextureNormal);
		}
		if (!this.isUsingSingleMaterial)
		{
			foreach (Renderer renderer in this.Renderers)
			{
				renderer.sharedMaterial = this.materialAnimalShared;
			}
		}
	}

	public void SetDead()
	{
		this.ResetFace();
	}

	[SerializeField]
	public Sprite SpritePassportCurrent;

	/// <summary>
	/// All of these are swapped together between the shared and the per-instance material.
	/// </summary>
	[SerializeField]
	public List<Renderer> Renderers;

	/// <summary>
	/// Material used while no effect shows. ResetFace and ResetBlinking replace it, and Init clones
	/// it.
	/// </summary>
	[SerializeField]
	private Material materialAnimalShared;

	private Material materialAnimalSingle;

	/// <summary>
	/// True while renderers hold the per-instance material. Only TryUpdateMaterial changes it.
	/// </summary>
	private bool isUsingSingleMaterial;

	public AnimalFaceController AnimalFaceController = new AnimalFaceController();
}
