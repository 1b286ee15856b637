using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives a colonist's look: skin colour (normal, diseased, dead), hair cut and colour, the five
/// clothes slots (head, shirt, trousers and two more) with their colours, the face (eyes and brows
/// by state, blinking) and the blood and burn overlays. The body renderers share one per-colonist material
/// copy, made at Init and freed in DestroyAll. Hair and clothes changes from other machines arrive
/// as NTS_StateUpdateNpcClothesSet.
/// </summary>
public class NpcLookController : CreatureLookController
{
	public NpcLookController()
	{
	}

	public Npc Npc { get; private set; }

	[SerializeField]
	public MeshRenderer MeshRendererFace;

	[SerializeField]
	public MeshRenderer MeshRendererHair;

	/// <summary>
	/// Renderers of skin and clothes; they all use the per-colonist body material.
	/// </summary>
	[SerializeField]
	public List<Renderer> RenderersBody = new List<Renderer>();

	public HairLookSlot HairLookSlot = new HairLookSlot();

	public ClothesLookSlot ClothesLookSlotH = new ClothesLookSlot();

	public ClothesLookSlot ClothesLookSlotS = new ClothesLookSlot();

	public ClothesLookSlot ClothesLookSlotT = new ClothesLookSlot();

	public ClothesLookSlot ClothesLookSlot0 = new ClothesLookSlot();

	public ClothesLookSlot ClothesLookSlot1 = new ClothesLookSlot();

	/// <summary>
	/// Whether the slot-0 piece is worn over the shirt.
	/// </summary>
	public bool IsC0Out;

	public Color ColorSkin = Color.white;

	public Color ColorSkinDiseased = Color.white;

	public Color ColorSkinDead = Color.white;

	public int NpcFaceSetID;

	public NpcFaceController NpcFaceController = new NpcFaceController();

	public NpcCustomizationManager.FACESET CurrentFaceSet = NpcCustomizationManager.FACESET.NORMAL;

	private Material materialBody;

	#region Init

	/// <summary>
	/// Makes the per-colonist body material from the first body renderer's material and gives it
	/// to all body renderers, then shows the look the init info set before (ReInitFromNpcInitInfo
	/// runs before Init, when there is no material yet).
	/// </summary>
	public void Init(Npc npc)
	{
		this.Npc = npc;
		if (this.materialBody == null && this.RenderersBody.Count != 0 && this.RenderersBody[0] != null && this.RenderersBody[0].sharedMaterial != null)
		{
			this.materialBody = new Material(this.RenderersBody[0].sharedMaterial);
			foreach (Renderer renderer in this.RenderersBody)
			{
				if (renderer != null)
				{
					renderer.sharedMaterial = this.materialBody;
				}
			}
		}
		this.ApplyHairAndClothes();
		this.ApplySkin();
		this.ResetFace();
	}

	/// <summary>
	/// Takes skin colours, hair, face set and clothes from the init info and shows them.
	/// </summary>
	public void ReInitFromNpcInitInfo(NpcInitInfo npcInitInfo)
	{
		Creature.GENDER gender = npcInitInfo.Gender;
		this.ColorSkin = npcInitInfo.ColorSkin;
		this.ColorSkinDiseased = npcInitInfo.ColorSkinDiseased;
		this.ColorSkinDead = npcInitInfo.ColorSkinDead;
		this.NpcFaceSetID = npcInitInfo.NpcFaceSetID;
		this.HairLookSlot.Init(npcInitInfo.NpcHairSetID, npcInitInfo.ColorHeadHair, gender);
		NpcClothesSetInitInfo clothes = npcInitInfo.NpcClothesSetInitInfo ?? new NpcClothesSetInitInfo();
		this.ClothesLookSlotH.Init(ItemDataBase.TryGetItemOfTypeWithID<ItemClothes>(clothes.ItemIDH), clothes.ColorHR, clothes.ColorHG, clothes.ColorHB);
		this.ClothesLookSlotS.Init(ItemDataBase.TryGetItemOfTypeWithID<ItemClothes>(clothes.ItemIDS), clothes.ColorSR, clothes.ColorSG, clothes.ColorSB);
		this.ClothesLookSlotT.Init(ItemDataBase.TryGetItemOfTypeWithID<ItemClothes>(clothes.ItemIDT), clothes.ColorTR, clothes.ColorTG, clothes.ColorTB);
		this.ClothesLookSlot0.Init(ItemDataBase.TryGetItemOfTypeWithID<ItemClothes>(clothes.ItemID0), clothes.Color0R, clothes.Color0G, clothes.Color0B);
		this.ClothesLookSlot1.Init(ItemDataBase.TryGetItemOfTypeWithID<ItemClothes>(clothes.ItemID1), clothes.Color1R, clothes.Color1G, clothes.Color1B);
		this.IsC0Out = clothes.IsC0Out;
		this.ApplyHairAndClothes();
		this.ApplySkin();
	}

	#endregion Init

	#region Update

	public void UpdateNpcLookController()
	{
		if (this.MeshRendererFace != null)
		{
			this.NpcFaceController.UpdateNpcFaceController(this.MeshRendererFace);
		}
		this.CreatureBloodEffectController.Update();
		if (this.Npc != null)
		{
			// Burn look is the sum of burning and explosion values at the current game time.
			NpcStatusController statusController = this.Npc.NpcStatusController;
			this.CreatureBurnEffectController.Update(statusController.SEBurning.GetBurningLookValue(NTTimeManager.NTTimeGame) + statusController.SEExplosion.GetBurningLookValue(NTTimeManager.NTTimeGame));
		}
		// Shader values are only written when an alpha changed since the last update.
		if (this.CreatureBloodEffectController.LastAlphaValue != this.CreatureBloodEffectController.CurrentAlphaValue)
		{
			this.SetBloodEffectAlpha(this.CreatureBloodEffectController.CurrentAlphaValue);
		}
		if (this.CreatureBurnEffectController.LastAlphaValue != this.CreatureBurnEffectController.CurrentAlphaValue && this.materialBody != null)
		{
			this.materialBody.SetFloat("_EffectAlphaBurn", this.CreatureBurnEffectController.CurrentAlphaValue);
		}
	}

	public override void AddValueToBloodController(float value)
	{
		base.AddValueToBloodController(value);
		this.SetBloodEffectAlpha(this.CreatureBloodEffectController.CurrentAlphaValue);
	}

	public override void AfterLoadAction()
	{
		base.AfterLoadAction();
		this.SetBloodEffectAlpha(this.CreatureBloodEffectController.CurrentAlphaValue);
		this.ApplyHairAndClothes();
		this.ResetLookController();
	}

	/// <summary>
	/// Picks the face and skin for the colonist's state, then refreshes its listing.
	/// </summary>
	public override void ResetLookController()
	{
		base.ResetLookController();
		this.ResetFace();
		this.ApplySkin();
		PlayerNpcController.TryReInitExistingCreatureS(this.Npc);
	}

	public void SetDead()
	{
		this.ResetFace();
		this.ApplySkin();
	}

	/// <summary>
	/// Frees the per-colonist material, which Unity does not collect.
	/// </summary>
	public void DestroyAll()
	{
		if (this.materialBody != null)
		{
			Object.Destroy(this.materialBody);
			this.materialBody = null;
		}
	}

	public override void SetVisible(bool isVisible)
	{
		base.SetVisible(isVisible);
		if (this.MeshRendererFace != null)
		{
			this.MeshRendererFace.enabled = isVisible;
		}
		if (this.MeshRendererHair != null)
		{
			this.MeshRendererHair.enabled = isVisible;
		}
		foreach (Renderer renderer in this.RenderersBody)
		{
			if (renderer != null)
			{
				renderer.enabled = isVisible;
			}
		}
	}

	#endregion Update

	#region Network

	/// <summary>
	/// Hair and clothes chosen on another machine: they become the current look at once.
	/// </summary>
	public void NTStateUpdateFromNTS(NTS_StateUpdateNpcClothesSet nts)
	{
		this.HairLookSlot.SetCurrentFromNTS(nts.HairSetID, nts.HairSetColor);
		NTS_NpcClothesSetInfo c = nts.NTS_NpcClothesSetInfo;
		this.ClothesLookSlotH.SetCurrentFromNTS(c.ItemIDH, c.ColorHR, c.ColorHG, c.ColorHB);
		this.ClothesLookSlotS.SetCurrentFromNTS(c.ItemIDS, c.ColorSR, c.ColorSG, c.ColorSB);
		this.ClothesLookSlotT.SetCurrentFromNTS(c.ItemIDT, c.ColorTR, c.ColorTG, c.ColorTB);
		this.ClothesLookSlot0.SetCurrentFromNTS(c.ItemID0, c.Color0R, c.Color0G, c.Color0B);
		this.ClothesLookSlot1.SetCurrentFromNTS(c.ItemID1, c.Color1R, c.Color1G, c.Color1B);
		this.IsC0Out = c.IsC0Out;
		this.ApplyHairAndClothes();
		if (this.Npc != null)
		{
			this.Npc.UpdateUI();
		}
	}

	#endregion Network

	#region Apply

	/// <summary>
	/// The first matching state wins: dead, immobilized (hurt), sleeping, diseased, in combat
	/// (angry), otherwise normal. Only the normal and angry faces blink.
	/// </summary>
	private void ResetFace()
	{
		if (this.Npc == null)
		{
			return;
		}
		NpcStatusController statusController = this.Npc.NpcStatusController;
		NpcCustomizationManager.FACESET faceSet = NpcCustomizationManager.FACESET.NORMAL;
		if (statusController.IsDead())
		{
			faceSet = NpcCustomizationManager.FACESET.DEAD;
		}
		else if (statusController.IsImmobilized())
		{
			faceSet = NpcCustomizationManager.FACESET.HURT;
		}
		else if (statusController.IsSleeping())
		{
			faceSet = NpcCustomizationManager.FACESET.SLEEP;
		}
		else if (statusController.DamageByDisease > 0f)
		{
			faceSet = NpcCustomizationManager.FACESET.DISEASED;
		}
		else if (this.Npc.CreatureCombatController != null && this.Npc.CreatureCombatController.IsInCombatState)
		{
			faceSet = NpcCustomizationManager.FACESET.ANGRY;
		}
		this.CurrentFaceSet = faceSet;
		NpcFaceSet npcFaceSet = MainManager.NpcManager.NpcCustomizationManager.GetFaceSetByID(this.NpcFaceSetID);
		if (npcFaceSet == null)
		{
			return;
		}
		Texture textureEyes = this.NpcFaceController.TextureEyes;
		Texture textureBrowes = this.NpcFaceController.TextureBrowes;
		NpcCustomizationManager.SetFaceTextures(faceSet, npcFaceSet, ref textureEyes, ref textureBrowes);
		this.NpcFaceController.TextureEyes = textureEyes;
		this.NpcFaceController.TextureBrowes = textureBrowes;
		this.NpcFaceController.TextureEyesBlink = npcFaceSet.TextureEyesBlink;
		if (this.MeshRendererFace != null)
		{
			this.NpcFaceController.EnableBlinking(this.MeshRendererFace, faceSet == NpcCustomizationManager.FACESET.NORMAL || faceSet == NpcCustomizationManager.FACESET.ANGRY);
		}
	}

	private void ApplySkin()
	{
		if (this.materialBody == null)
		{
			return;
		}
		Color color = this.ColorSkin;
		if (this.Npc != null && this.Npc.NpcStatusController.IsDead())
		{
			color = this.ColorSkinDead;
		}
		else if (this.Npc != null && this.Npc.NpcStatusController.DamageByDisease > 0f)
		{
			color = this.ColorSkinDiseased;
		}
		this.materialBody.SetColor("_ColorSkin", color);
	}

	private void ApplyHairAndClothes()
	{
		NpcHairSet npcHairSet = this.HairLookSlot.GetNpcHairSetCurrent();
		if (this.MeshRendererHair != null)
		{
			this.MeshRendererHair.enabled = npcHairSet != null && (this.Npc == null || this.Npc.currentVisibility);
			if (npcHairSet != null)
			{
				this.MeshRendererHair.material.SetTexture("_MainTex", npcHairSet.TextureHair);
				this.MeshRendererHair.material.SetColor("_Color", this.HairLookSlot.WantColorHair.CurrentValue);
			}
		}
		if (this.materialBody == null)
		{
			return;
		}
		this.ApplyClothes("H", this.ClothesLookSlotH);
		this.ApplyClothes("S", this.ClothesLookSlotS);
		this.ApplyClothes("T", this.ClothesLookSlotT);
		this.ApplyClothes("0", this.ClothesLookSlot0);
		this.ApplyClothes("1", this.ClothesLookSlot1);
		this.materialBody.SetInt("_IsC0Out", this.IsC0Out ? 1 : 0);
	}

	/// <summary>
	/// An empty slot gets the empty texture, so the body shows through.
	/// </summary>
	private void ApplyClothes(string slot, ClothesLookSlot clothesLookSlot)
	{
		ItemClothes itemClothes = clothesLookSlot.IsNull() ? null : clothesLookSlot.ItemClothesCurrent();
		Texture texture = (itemClothes == null || itemClothes.PSIClothesGeneral == null) ? MainManager.Constants.TEXTURE_EMPTY : itemClothes.PSIClothesGeneral.TextureBodyNormal;
		this.materialBody.SetTexture("_TexClothes" + slot, texture);
		this.materialBody.SetColor("_ColorClothes" + slot + "R", clothesLookSlot.WantColorR.CurrentValue);
		this.materialBody.SetColor("_ColorClothes" + slot + "G", clothesLookSlot.WantColorG.CurrentValue);
		this.materialBody.SetColor("_ColorClothes" + slot + "B", clothesLookSlot.WantColorB.CurrentValue);
	}

	private void SetBloodEffectAlpha(float alpha)
	{
		if (this.materialBody != null)
		{
			this.materialBody.SetFloat("_EffectAlpha", alpha);
		}
	}

	#endregion Apply
}
