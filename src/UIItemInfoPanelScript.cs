/*
 * Fills and sizes an info panel for one game item. ReInit shows the panel through the shift hider,
 * places it and sets its height, clears the two fixed info rows, and writes the shared image,
 * title, ID and description. It then runs one type-specific filler chosen by the item's runtime
 * type, and finally grows the panel to fit. The fillers write the fixed rows and draw message
 * lines and resource lines from two pools of slot panels; slots are reused by hiding and showing
 * them, and new ones are built from prefabs when the pool runs out. Each filler frees its pool
 * before asking for slots and forces layout rebuilds before ReSize reads the measured height of
 * the message list. ButtonActionClose and SetNull hide the panel again without clearing what it
 * shows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// A panel instance keeps its pooled slot objects across displays, so repeated ReInit calls reuse
/// the same child objects instead of creating new ones each time.
/// </summary>
public class UIItemInfoPanelScript : MonoBehaviour
{
	//Shift Anzeigen
	[SerializeField]
	private UIShiftHider uiShiftHider;

	/// <summary>
	/// Root rect of the panel. ReInit writes its anchored position and height, and ReSize may
	/// enlarge that height afterwards.
	/// </summary>
	[SerializeField]
	private RectTransform rectTransform;


	/// <summary>
	/// Both images are passed by reference to UITools.CreateItemImage, which sets them up for the
	/// current item.
	/// </summary>
	[SerializeField]
	private Image imageItem;

	[SerializeField]
	private Image imageItem2;

	[SerializeField]
	private TextMeshProUGUI textItemTitle;

	/// <summary>
	/// Public, unlike the other text fields. ReInitBase writes its text on every display even
	/// though Init disables the component.
	/// </summary>
	[SerializeField]
	public TextMeshProUGUI textItemID;

	[SerializeField]
	private TextMeshProUGUI textItemDescription;

	/// <summary>
	/// Measured after a forced layout rebuild; its height is copied onto the content rect below, so
	/// the two match for each description.
	/// </summary>
	[SerializeField]
	private RectTransform rectTransformTextDescription;

	[SerializeField]
	private RectTransform rectTransformTextDescriptionContent;

	/// <summary>
	/// Rebuilt last in every filler so the layout of the whole panel takes the new message list
	/// into account in the same frame.
	/// </summary>
	[SerializeField]
	private RectTransform rectTransformFullPanel;

	/// <summary>
	/// First of the two fixed title/value rows. ReInitNull empties all four texts, and only the
	/// build-component, plant, tree and creature fillers write them again.
	/// </summary>
	[SerializeField]
	private TextMeshProUGUI textInfo0Title;

	[SerializeField]
	private TextMeshProUGUI textInfo0Value;

	[SerializeField]
	private TextMeshProUGUI textInfo1Title;

	[SerializeField]
	private TextMeshProUGUI textInfo1Value;

	/// <summary>
	/// Container of the message lines. Its height after rebuilding is what ReSize compares with the
	/// requested panel height.
	/// </summary>
	[SerializeField]
	private RectTransform rectTransformInfoMsgs;

	/// <summary>
	/// Template cloned by GetUIInfoMsgSlot when every pooled message slot is already active.
	/// </summary>
	[SerializeField]
	private GameObject prefabUIInfoMsgSlot;

	[SerializeField]
	private Transform parentUIInfoMsgSlots;

	/// <summary>
	/// Pool of message slots. An inactive slot counts as free and an active one as in use for the
	/// current item.
	/// </summary>
	private List<UIItemInfoMsgSlotPanelScript> uiInfoMsgSlots = new List<UIItemInfoMsgSlotPanelScript>();

	[SerializeField]
	private Image imageLineInfoMsgs;

	[SerializeField]
	private RectTransform rectTransformResources;

	[SerializeField]
	private TextMeshProUGUI textResourcesTitle;

	[SerializeField]
	private GameObject prefabUIResourceSlot;

	[SerializeField]
	private Transform parentUIResourceSlots;

	/// <summary>
	/// Pool of resource-line slots, managed like the message pool through GetResourceSlot and
	/// SetAllResourcePanelsAvtiveFalse.
	/// </summary>
	private List<UIItemUnitPanelScript> uiResourceSlots = new List<UIItemUnitPanelScript>();

	/// <summary>
	/// Vertical space, in sizeDelta units, that ReSize adds to the height of the message list. With
	/// the default of 236, a list 100 units high needs a panel of at least 336.
	/// </summary>
	[SerializeField]
	private float offSet = 236;

	private enum SIZE_TYPE 
	{
		FIXED,
		FIXED_MAT,
		SIZE,
		SIZE_GREATER_FIXES
	}

	/// <summary>
	/// Disables only the TextMeshPro component of the ID text, so the ID string written by
	/// ReInitBase stays invisible unless something enables it again.
	/// </summary>
	public void Init()
	{
		textItemID.enabled = false;
	}

	/// <summary>
	/// positionAndHeight packs the anchored x and y into its first two components and the starting
	/// panel height into z. A ySize of -1 keeps that z height as the lower bound for ReSize; any
	/// other value replaces it.
	/// </summary>
	public void ReInit(Item item, Vector3 positionAndHeight, float ySize = -1.0f)
	{
		//Anzeigen
		uiShiftHider.SetActive(true);
		//Größe und Height
		rectTransform.anchoredPosition = new Vector2(positionAndHeight.x, positionAndHeight.y);
		// Width is kept and only the height is taken from z. When ySize is -1, this height is the
		// baseline ReSize measures against.
		rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, positionAndHeight.z);

		// Empties the fixed rows and hides the message list and divider first, so an item type
		// that no branch below handles does not show rows left from the previous item.
		ReInitNull();

		ReInitBase(item);

		// The type tests run top to bottom and the first match wins. Creature, rocket, equipment,
		// medicine and consumable items are all passed to ReInitDecayValues, which takes
		// ItemResource, so they convert to ItemResource. The ItemResource test must therefore stay
		// below them, or they would get the plain resource filler.
		if (item is ItemCreature)
		{
			ReInitItemCreature((ItemCreature)item);
		}
		else if (item is ItemRocket)
		{
			ReInitItemRocket((ItemRocket)item);
		}
		else if (item is ItemEquipment)
		{
			// Every ItemEquipment goes to ReInitItemWeapon. It adds weapon lines for the melee,
			// block and range subtypes and attribute lines for all equipment.
			ReInitItemWeapon((ItemEquipment)item);
		}
		else if (item is ItemMedicine)
		{
			ReInitItemMedicine((ItemMedicine)item);
		}
		else if (item is ItemConsumable)
		{
			ReInitItemConsumable((ItemConsumable)item);
		}
		else if (item is ItemResource)
		{
			ReInitItemResource((ItemResource)item);
		}
		else if (item is ItemBuildComponent)
		{
			ReInitItemBuildComponent((ItemBuildComponent)item);
		}
		else if (item is ItemTerrainPlant)
		{
			ReInitItemTerrainPlant((ItemTerrainPlant)item);
		}
		else if (item is ItemTerrainTree)
		{
			ReInitItemTerrainTree((ItemTerrainTree)item);
		}
		//Combined
		else if (item is ItemCombinedInfo)
		{
			// A combined-info entry is looked up again in the item database by its own ID.
			// Creature information is shown only when that lookup yields a creature; otherwise the
			// panel keeps just the base fields set above.
			Item item2 = ItemDataBase.GetItemByID(item.PSIItem.ID);
			if (item2 is ItemCreature)
			{
				ReInitItemCreature((ItemCreature)item2);
			}
		}


		// Runs after the filler's forced rebuilds, so the message list height it reads belongs to
		// this item.
		ReSize(ySize);
	}

	/// <summary>
	/// The result is the larger of the baseline and the message list height plus offSet. With
	/// offSet 236, a baseline of 300 and a list of 120 give 356, while a list of 40 gives 276, so
	/// 300 stays. Passing 500 as ySizeWant makes 500 the baseline instead of the current height.
	/// </summary>
	private void ReSize(float ySizeWant = -1.0f)
	{
		float ySizeNow = 0.0f;
		// -1 is a sentinel compared exactly; it is also the default of ReInit's ySize, which
		// passes straight through to here.
		if (ySizeWant == -1.0f)
		{
			ySizeNow = rectTransform.sizeDelta.y;
		}
		else
		{
			ySizeNow = ySizeWant;
		}

		// The list height is read as it stands, so the rebuilds in the fillers must have run
		// before this line for it to match the current lines.
		float ySizeWant2 = rectTransformInfoMsgs.sizeDelta.y + offSet;
		if (ySizeWant2 > ySizeNow)
		{
			ySizeNow = ySizeWant2;
		}

		rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, ySizeNow);
	}

	private void ReInitNull()
	{
		textInfo0Title.text = string.Empty;
		textInfo1Title.text = string.Empty;

		textInfo0Value.text = string.Empty;
		textInfo1Value.text = string.Empty;

		rectTransformInfoMsgs.gameObject.SetActive(false);
		imageLineInfoMsgs.gameObject.SetActive(false);
	}

	private void ReInitBase(Item item)
	{
		UITools.CreateItemImage(item, ref imageItem, ref imageItem2);
		textItemTitle.text = item.PSIItem.Title;
		textItemID.text = "ID: " + item.PSIItem.ID;
		textItemDescription.text = item.PSIItem.Description;
		// The description rect must be rebuilt before its height is read; otherwise the copy below
		// would use the height left by the previous description.
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformTextDescription);
		// The content rect gets the same height as the freshly measured description text and is
		// then rebuilt, so its own layout uses that height.
		rectTransformTextDescriptionContent.sizeDelta = new Vector2(rectTransformTextDescriptionContent.sizeDelta.x, rectTransformTextDescription.sizeDelta.y);
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformTextDescriptionContent);
	}

	/// <summary>
	/// Plain resources get up to four kinds of message, in this order: toxic waste, fuel rod, decay
	/// entries and trade price. They never show resource lines.
	/// </summary>
	private void ReInitItemResource(ItemResource item)
	{
		// Every filler starts by freeing all message slots. Without this, GetUIInfoMsgSlot would
		// skip slots still active from the previous item and the old lines would stay visible.
		SetAllInfoMsgPanelsAvtiveFalse();


		ReInitToxicWasteValues(item);

		ReInitSecondValues(item);

		ReInitDecayValues(item);

		ReInitPriceValue(item);
		//Kann man lagern, z.B.KWh machen dieses Problem, hier nicht ausgeben



		SetAllResourcePanelsAvtiveFalse();
		// The message list and divider are shown even when no line was added, for example for a
		// resource with no toxic flag, fuel rod, decay entries or price.
		rectTransformInfoMsgs.gameObject.SetActive(true);
		rectTransformResources.gameObject.SetActive(false);
		imageLineInfoMsgs.gameObject.SetActive(true);


		//zu groß wegen leerer Felder für die Breite, daher Layout Group aktualisieren
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformInfoMsgs);
		//Ja sogar die ganze InfoBar ist einen Frame kleiner gewesen, warum???
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformFullPanel);
	}

	/// <summary>
	/// The level and value lines are always added; the radiation line only when the remove factor
	/// is non-zero.
	/// </summary>
	private void ReInitItemMedicine(ItemMedicine item)
	{
		SetAllInfoMsgPanelsAvtiveFalse();

		UIItemInfoMsgSlotPanelScript uiInfoMsgSlot0 = GetUIInfoMsgSlot();
		uiInfoMsgSlot0.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_medicinelevel"), new string[] { item.PSIMedicine.MedicineLevel.ToString() }));

		UIItemInfoMsgSlotPanelScript uiInfoMsgSlot1 = GetUIInfoMsgSlot();
		// Format 0.# keeps at most one decimal, so 12.46 becomes 12.5 and 3.0 becomes 3.
		uiInfoMsgSlot1.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_medicinevalue"), new string[] { item.PSIMedicine.MedicineValue.ToString("0.#") }));

		if (item.PSIMedicine.RadiationRemoveFactor != 0.0f)
		{
			// RGBA hex from ColorUtility, placed after a # inside a rich-text colour tag.
			string htmlValue = ColorUtility.ToHtmlStringRGBA(MainManager.Constants.COLOR_KEY_TEXT);
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot3 = GetUIInfoMsgSlot();
			// The factor is negated and scaled to percent: -0.25 shows as 25% and 0.4 as -40%.
			uiInfoMsgSlot3.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_radiationreduce"), new string[] { "<color=#" + htmlValue + ">" + (-100.0f * item.PSIMedicine.RadiationRemoveFactor).ToString("0.#") + "%</color>" }));
		}

		ReInitPriceValue(item);


		ReInitDecayValues(item);


		SetAllResourcePanelsAvtiveFalse();

		rectTransformInfoMsgs.gameObject.SetActive(true);
		rectTransformResources.gameObject.SetActive(false);
		imageLineInfoMsgs.gameObject.SetActive(true);

		//zu groß wegen leerer Felder für die Breite, daher Layout Group aktualisieren
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformInfoMsgs);
		//Ja sogar die ganze InfoBar ist einen Frame kleiner gewesen, warum???
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformFullPanel);
	}

	/// <summary>
	/// Substances with poisoning entries report their first entry scaled by 100, plus a second line
	/// naming the charisma skill. Every other consumable reports ConsumeValue divided by 100.
	/// </summary>
	private void ReInitItemConsumable(ItemConsumable item)
	{
		SetAllInfoMsgPanelsAvtiveFalse();

		//ItemSubstance, sonst allgemein
		if (item is ItemSubstance)
		{
			ItemSubstance itemSub = (ItemSubstance)item;
			// Index 0 is read only after the Count check, so a substance with an empty poisoning
			// list adds no consumption lines at all.
			if (itemSub.PSIConsume.SEPoisoningInfos.Count > 0)
			{
				UIItemInfoMsgSlotPanelScript uiInfoMsgSlot = GetUIInfoMsgSlot();
				// A value of 0.35 appears as 35 here, while the non-substance branch turns a
				// ConsumeValue of 250 into 2.5.
				uiInfoMsgSlot.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_consumevalue"), new string[] { (itemSub.PSIConsume.SEPoisoningInfos[0].Value * 100.0f).ToString("0.#") }));



				UIItemInfoMsgSlotPanelScript uiInfoMsgSlot2 = GetUIInfoMsgSlot();
				// ReplaceValues runs first with the skill name, and its result is passed to
				// ReplaceColors together with the positive attribute colour.
				uiInfoMsgSlot2.ReInit(null, LanguageManager.ReplaceColors(LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_consumption"), new string[] { NpcAttributeManager.GetNameBySkillType(NpcAttributeManager.SKILL_TYPE.CHARISM) }), true, new Color[] { MainManager.Constants.COLOR_ATTRIBUTE_POSITIVE }));
			}
		}
		else
		{
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot = GetUIInfoMsgSlot();
			uiInfoMsgSlot.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_consumevalue"), new string[] { (item.PSIConsume.ConsumeValue / 100.0f).ToString("0.#") }));
		}


		ReInitPriceValue(item);


		ReInitDecayValues(item);


		SetAllResourcePanelsAvtiveFalse();

		rectTransformInfoMsgs.gameObject.SetActive(true);
		rectTransformResources.gameObject.SetActive(false);
		imageLineInfoMsgs.gameObject.SetActive(true);



		//zu groß wegen leerer Felder für die Breite, daher Layout Group aktualisieren
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformInfoMsgs);
		//Ja sogar die ganze InfoBar ist einen Frame kleiner gewesen, warum???
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformFullPanel);
	}

	/// <summary>
	/// The explosion damage and radius lines are always added. The two fire lines and the block of
	/// three radiation lines each depend on their own non-zero check.
	/// </summary>
	private void ReInitItemRocket(ItemRocket item)
	{
		SetAllInfoMsgPanelsAvtiveFalse();

		UIItemInfoMsgSlotPanelScript uiInfoMsgSlot0 = GetUIInfoMsgSlot();
		// The damage vector is printed y first, then x, as "y - x"; the fire damage line below
		// uses the same order.
		uiInfoMsgSlot0.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_explosiondamage") + " " + item.PSIExplosion.ExplosionDamage.y.ToString("0.#") + " - " + item.PSIExplosion.ExplosionDamage.x.ToString("0.#"));

		UIItemInfoMsgSlotPanelScript uiInfoMsgSlot1 = GetUIInfoMsgSlot();
		uiInfoMsgSlot1.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_explosionradius") + " " + item.PSIExplosion.ExplosionRange.ToString("0.#"));

		if (item.PSIExplosion.FireDamage.y != 0.0f)
		{
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot2 = GetUIInfoMsgSlot();
			uiInfoMsgSlot2.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_firedamage") + " " + item.PSIExplosion.FireDamage.y.ToString("0.#") + " - " + item.PSIExplosion.FireDamage.x.ToString("0.#"));
		}
		if (item.PSIExplosion.FireRange != 0.0f)
		{
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot3 = GetUIInfoMsgSlot();
			uiInfoMsgSlot3.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_fireradius") + " " + item.PSIExplosion.FireRange.ToString("0.#"));
		}

		// Only the intensity gates all three radiation lines. The radius comes from Range.y, and
		// the duration from the separate radiation source data.
		if (item.AmmoPSIRadiationExplosion.Itensity != 0.0f)
		{
			string htmlValue = ColorUtility.ToHtmlStringRGBA(MainManager.Constants.COLOR_TEXT_KWH_GENERATE);

			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot4 = GetUIInfoMsgSlot();
			uiInfoMsgSlot4.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_radiationradius") + " <color=#" + htmlValue + ">" + item.AmmoPSIRadiationExplosion.Range.y.ToString("0.#") + "</color>");

			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot5 = GetUIInfoMsgSlot();
			uiInfoMsgSlot5.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_radiationdamage") + " <color=#" + htmlValue + ">" + item.AmmoPSIRadiationExplosion.Itensity.ToString("0.#") + "Sv</color>");

			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot6 = GetUIInfoMsgSlot();
			// The duration is formatted through NTTimeManager, like the grow and decay times
			// elsewhere in this class.
			uiInfoMsgSlot6.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_radiationtime") + " <color=#" + htmlValue + ">" + NTTimeManager.ConvertToCoolMappedValue(item.AmmoPSIRadiationSource.Time) + "</color>");
		}


		ReInitPriceValue(item);

		ReInitDecayValues(item);

		SetAllResourcePanelsAvtiveFalse();

		rectTransformInfoMsgs.gameObject.SetActive(true);
		rectTransformResources.gameObject.SetActive(false);
		imageLineInfoMsgs.gameObject.SetActive(true);


		//zu groß wegen leerer Felder für die Breite, daher Layout Group aktualisieren
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformInfoMsgs);
		//Ja sogar die ganze InfoBar ist einen Frame kleiner gewesen, warum???
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformFullPanel);
	}

	/// <summary>
	/// Adds one line per attribute entry of the equipment, then the price and decay lines, and
	/// hides the resource section.
	/// </summary>
	private void ReInitItemEquipment(ItemEquipment item)
	{
		SetAllInfoMsgPanelsAvtiveFalse();


		//ItemEquipment -> MsgEquipment message
		foreach (NpcAttributeInfo npcAttributeInfo in item.PSIEquipment.NpcAttributeInfos)
		{
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot1 = GetUIInfoMsgSlot();
			uiInfoMsgSlot1.ReInit(null, NpcAttributeManager.GetMsgOfNpcAttributeInfoItem(npcAttributeInfo));
		}


		ReInitPriceValue(item);


		ReInitDecayValues(item);


		SetAllResourcePanelsAvtiveFalse();

		rectTransformInfoMsgs.gameObject.SetActive(true);
		rectTransformResources.gameObject.SetActive(false);
		imageLineInfoMsgs.gameObject.SetActive(true);

		//zu groß wegen leerer Felder für die Breite, daher Layout Group aktualisieren
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformInfoMsgs);
		//Ja sogar die ganze InfoBar ist einen Frame kleiner gewesen, warum???
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformFullPanel);
	}

	/// <summary>
	/// At most one of the melee, block and range branches can run. Attribute lines are then added
	/// for every equipment item whatever its subtype, so an item that matches no branch shows only
	/// attribute, price and decay lines.
	/// </summary>
	private void ReInitItemWeapon(ItemEquipment item)
	{
		SetAllInfoMsgPanelsAvtiveFalse();

		if (item is ItemWeaponMelee)
		{
			ItemWeaponMelee itemWeaponMelee = (ItemWeaponMelee)item;

			// Melee damage comes from the nested injury info, and force from the melee combat
			// info.
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot0 = GetUIInfoMsgSlot();
			uiInfoMsgSlot0.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_meleedamage") + " " + itemWeaponMelee.PSICombatInfoMelee.PSICombatSEinjuryInfo.Damage.ToString("0.#"));

			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot1 = GetUIInfoMsgSlot();
			uiInfoMsgSlot1.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_meleeforce") + " " + itemWeaponMelee.PSICombatInfoMelee.WeaponMeleeForce.ToString("0.#"));
		}
		else if (item is ItemWeaponBlock)
		{
			ItemWeaponBlock itemWeaponBlock = (ItemWeaponBlock)item;

			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot0 = GetUIInfoMsgSlot();
			uiInfoMsgSlot0.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_meleedefence") + " " + itemWeaponBlock.PSICombatInfoDefence.WeaponMeleeShieldDefence.ToString("0.#"));

			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot1 = GetUIInfoMsgSlot();
			uiInfoMsgSlot1.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_rangedefence") + " " + itemWeaponBlock.PSICombatInfoDefence.WeaponRangeShieldDefence.ToString("0.#"));

			//evtl. ItemShield
			if (itemWeaponBlock.PSICombatInfoDefence.WeaponExplosionShieldDefence != 0.0f)
			{
				UIItemInfoMsgSlotPanelScript uiInfoMsgSlot = GetUIInfoMsgSlot();
				uiInfoMsgSlot.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_explosiondefence") + " " + itemWeaponBlock.PSICombatInfoDefence.WeaponExplosionShieldDefence.ToString("0.#"));
			}
			// Each extra defence line appears only for a non-zero value, independently of the
			// others, so a block item shows between two and five lines here.
			if (itemWeaponBlock.PSICombatInfoDefence.WeaponFireShieldDefence != 0.0f)
			{
				UIItemInfoMsgSlotPanelScript uiInfoMsgSlot = GetUIInfoMsgSlot();
				uiInfoMsgSlot.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_firedefence") + " " + itemWeaponBlock.PSICombatInfoDefence.WeaponFireShieldDefence.ToString("0.#"));
			}
			if (itemWeaponBlock.PSICombatInfoDefence.WeaponPoisoningShieldDefence != 0.0f)
			{
				UIItemInfoMsgSlotPanelScript uiInfoMsgSlot = GetUIInfoMsgSlot();
				uiInfoMsgSlot.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_poisoningdefence") + " " + itemWeaponBlock.PSICombatInfoDefence.WeaponPoisoningShieldDefence.ToString("0.#"));
			}
		}
		else if (item is ItemWeaponRange)
		{
			ItemWeaponRange itemWeaponRange = (ItemWeaponRange)item;

			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot0 = GetUIInfoMsgSlot();
			// The range branch shows damage, force and maximum range; the turret lines in
			// ReInitItemBuildComponent use the same keys.
			uiInfoMsgSlot0.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_rangedamage") + " " + itemWeaponRange.PSICombatInfoRange.PSICombatSEinjuryInfo.Damage.ToString("0.#"));

			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot1 = GetUIInfoMsgSlot();
			uiInfoMsgSlot1.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_rangeforce") + " " + itemWeaponRange.PSICombatInfoRange.WeaponRangeForce.ToString("0.#"));


			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot2 = GetUIInfoMsgSlot();
			uiInfoMsgSlot2.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_shootrange") + " " + itemWeaponRange.PSICombatInfoRange.RangeMax.ToString("0.#"));
		}

		//ItemEquipment -> MsgEquipment message
		foreach (NpcAttributeInfo npcAttributeInfo in item.PSIEquipment.NpcAttributeInfos)
		{
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot3 = GetUIInfoMsgSlot();
			uiInfoMsgSlot3.ReInit(null, NpcAttributeManager.GetMsgOfNpcAttributeInfoItem(npcAttributeInfo));

		}


		ReInitPriceValue(item);


		ReInitDecayValues(item);


		SetAllResourcePanelsAvtiveFalse();

		rectTransformInfoMsgs.gameObject.SetActive(true);
		rectTransformResources.gameObject.SetActive(false);
		imageLineInfoMsgs.gameObject.SetActive(true);

		//zu groß wegen leerer Felder für die Breite, daher Layout Group aktualisieren
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformInfoMsgs);
		//Ja sogar die ganze InfoBar ist einen Frame kleiner gewesen, warum???
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformFullPanel);
	}

	/// <summary>
	/// Adds one message per decay entry, choosing the text key by rot type and formatting
	/// TimeRotting through NTTimeManager. An empty entry list adds nothing.
	/// </summary>
	private void ReInitDecayValues(ItemResource item)
	{
		for (int i = 0; i < item.PSIDecay.PSIDecaySingleInfos.Count; i++)
		{
			// The slot is taken before the type is checked, so each entry occupies one slot, in
			// list order.
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot = GetUIInfoMsgSlot();

			//RotType.ROT deprecated
			if (item.PSIDecay.PSIDecaySingleInfos[i].DecayRotType == ItemContainerManager.DECAY_ROT_TYPE.ROT)
			{
				uiInfoMsgSlot.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_item_msg_rot"), new string[] { NTTimeManager.ConvertToCoolMappedValue(item.PSIDecay.PSIDecaySingleInfos[i].TimeRotting) }));
			}
			else if (item.PSIDecay.PSIDecaySingleInfos[i].DecayRotType == ItemContainerManager.DECAY_ROT_TYPE.DECOMPOSE)
			{
				uiInfoMsgSlot.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_item_msg_decompose"), new string[] { NTTimeManager.ConvertToCoolMappedValue(item.PSIDecay.PSIDecaySingleInfos[i].TimeRotting) }));
			}
			else if (item.PSIDecay.PSIDecaySingleInfos[i].DecayRotType == ItemContainerManager.DECAY_ROT_TYPE.SPOIL)
			{
				uiInfoMsgSlot.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_item_msg_spoil"), new string[] { NTTimeManager.ConvertToCoolMappedValue(item.PSIDecay.PSIDecaySingleInfos[i].TimeRotting) }));
			}
			else if (item.PSIDecay.PSIDecaySingleInfos[i].DecayRotType == ItemContainerManager.DECAY_ROT_TYPE.DECAY)
			{
				uiInfoMsgSlot.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_item_msg_decay"), new string[] { NTTimeManager.ConvertToCoolMappedValue(item.PSIDecay.PSIDecaySingleInfos[i].TimeRotting) }));
			}
		}
	}

	private void ReInitToxicWasteValues(ItemResource item)
	{
		// Items not flagged as toxic waste add no line.
		if (!item.PSIDecay.IsToxicWaste)
		{
			return;
		}

		UIItemInfoMsgSlotPanelScript uiInfoMsgSlot = GetUIInfoMsgSlot();
		uiInfoMsgSlot.ReInit(null, LanguageManager.ReplaceColors(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_toxicwaste"), true, new Color[] { MainManager.Constants.COLOR_LM_VIOLET }));
	}

	private void ReInitSecondValues(ItemResource item)
	{
		if (item.PSIResourceSecond.IsFuelRod)
		{
			string htmlValue = ColorUtility.ToHtmlStringRGBA(MainManager.Constants.COLOR_TEXT_KWH_GENERATE);
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot = GetUIInfoMsgSlot();
			// The value is cast to int before printing, so 12.9 shows as 12. Items that are not
			// fuel rods add nothing.
			uiInfoMsgSlot.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_fuelrot"), new string[] { "<color=#" + htmlValue + ">" + ((int)item.PSIResourceSecond.Value) + "</color>" }));
		}
	}

	private void ReInitPriceValue(ItemResource item)
	{
		// No message is added when the trade manager returns no price info for this ID.
		AITradePriceInfo aITradePriceInfo = AITradeManager.GetAITradePriceInfo(item.PSIItem.ID);
		if (aITradePriceInfo != null)
		{
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot = GetUIInfoMsgSlot();
			// Two fixed decimals followed by the currency sign, so 7.5 becomes 7.50 and then the
			// sign.
			uiInfoMsgSlot.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_pricevalue"), new string[] { aITradePriceInfo.Price.ToString("0.00") + AITradeManager.CURRENCY_SIGN() }));
		}
	}

	/// <summary>
	/// Unlike the other fillers, this one fills both fixed rows and the resource section. Each
	/// subtype check below is a separate if, so an item that matches several gets all their lines,
	/// in the order the checks appear. The beauty line is added for every build component.
	/// </summary>
	private void ReInitItemBuildComponent(ItemBuildComponent item)
	{
		textInfo0Title.text = LanguageManager.GetEntry("ui_ingame_item_info_title_buildtime");
		textInfo1Title.text = LanguageManager.GetEntry("ui_ingame_item_info_title_hitpoints");
		textInfo0Value.text = NTTimeManager.ConvertToCoolMappedValue(item.PSIBuildInfo.BuildTime);
		// Health is truncated, so 99.9 shows as 99.
		textInfo1Value.text = ((int)item.PSIBuildStatus.Health).ToString();

		SetAllInfoMsgPanelsAvtiveFalse();


		// Zero or negative means no per-player limit line.
		if (item.PSIBuildGeneral.MaxUnitsPerPlayer > 0)
		{
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot3 = GetUIInfoMsgSlot();
			uiInfoMsgSlot3.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_maxunitsperplayer"), new string[] { item.PSIBuildGeneral.MaxUnitsPerPlayer.ToString() }));
		}


		if (item is ItemBuildComponentNoticeBoard)
		{
			ItemBuildComponentNoticeBoard itemBC = (ItemBuildComponentNoticeBoard)item;
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot3 = GetUIInfoMsgSlot();
			// The type is read from the BuildComponentNoticeBoard component on the prefab. Any
			// type other than community room is shown with the hospital-room text.
			if (itemBC.PSIBuildGeneral.PrefabBuildComponent.GetComponent<BuildComponentNoticeBoard>().DefineType == BuildComponentNoticeBoard.NOTICE_BOARD_TYPE.COMMUNITY_ROOM)
			{
				uiInfoMsgSlot3.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_communityroom"));
			}
			else
			{
				uiInfoMsgSlot3.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_hospitalroom"));
			}
		}

		//ItemBuildComponentInteraction ist ein Unterordner, daher zuerst ausgeben, dann erst Parent, da Override nicht funktioniert
		if (item is ItemBuildComponentInteraction)
		{
			// The colour is computed before the non-zero check, so it is ready for the tag below.
			string htmlValue = ColorUtility.ToHtmlStringRGBA(MainManager.Constants.COLOR_ATTRIBUTE_POSITIVE);

			ItemBuildComponentInteraction itemBC = (ItemBuildComponentInteraction)item;
			if (itemBC.PSIBuildInteractionInfo.PriceInfluence != 0.0f)
			{
				UIItemInfoMsgSlotPanelScript uiInfoMsgSlot2 = GetUIInfoMsgSlot();
				// PriceInfluence 0.125 shows as 12.5%; format 0.## allows two decimals here.
				uiInfoMsgSlot2.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_discount"), new string[] { "<color=#" + htmlValue + ">" + (100.0f * itemBC.PSIBuildInteractionInfo.PriceInfluence).ToString("0.##") + "%</color>" }));
			}
		}


		if (item is ItemBuildComponentBed)
		{
			ItemBuildComponentBed itemBC = (ItemBuildComponentBed)item;
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot2 = GetUIInfoMsgSlot();
			float healingFactorInPercent = 100.0f * itemBC.PSIBuildBedInfo.HealingFactor;
			// The plus sign is added only for positive values: 0.2 gives +20%, -0.1 gives -10% and
			// 0 gives 0%.
			uiInfoMsgSlot2.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_healingfactor"), new string[] { ((healingFactorInPercent > 0.0f) ? "+" : string.Empty) + healingFactorInPercent.ToString("0.#") + "%" }));
		}


		if (item is ItemBuildComponentDisposal)
		{
			ItemBuildComponentDisposal itemBC = (ItemBuildComponentDisposal)item;
			string htmlValue = ColorUtility.ToHtmlStringRGBA(MainManager.Constants.COLOR_TEXT_KWH_GENERATE);

			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot3 = GetUIInfoMsgSlot();
			// The slot count is inserted as it is, inside the colour tag.
			uiInfoMsgSlot3.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_toxicwasteslots"), new string[] { "<color=#" + htmlValue + ">" + itemBC.PSIBuildComponentDisposal.SlotCount + "</color>" }));

			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot4 = GetUIInfoMsgSlot();
			// The + is literal text in front of the number; a multiplier of 0.5 gives +50%.
			uiInfoMsgSlot4.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_decayspeed"), new string[] { "<color=#" + htmlValue + ">+" + (100.0f * itemBC.PSIBuildComponentDisposal.DecayMultiplier).ToString("0.#") + "%</color>" }));
		}



		//--Resourcen
		if (item is ItemBuildComponentResourceScanner)
		{
			ItemBuildComponentResourceScanner itemBC = (ItemBuildComponentResourceScanner)item;
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot4 = GetUIInfoMsgSlot();
			// The radius is printed with default ToString formatting, not with the 0.# format used
			// elsewhere.
			uiInfoMsgSlot4.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_scanradius"), new string[] { itemBC.PSIBuildComponentResourceScanner.MaxRadius.ToString() }));
		}

		//--Modules
		//Brennstoffe
		for (int i = 0; (item.PSIBuildModules.PSIBuildFuelInfos != null) && (i < item.PSIBuildModules.PSIBuildFuelInfos.Count); i++)
		{
			// The loop condition checks the fuel list for null on every pass, so a missing list
			// adds nothing. One slot is taken per fuel entry, and its text is set only when the
			// database returns an item for that ID.
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot4 = GetUIInfoMsgSlot();

			Item item2 = ItemDataBase.GetItemByID(item.PSIBuildModules.PSIBuildFuelInfos[i].ItemID);
			if (item2 != null)
			{
				uiInfoMsgSlot4.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_needs_fuel"), new string[] { item2.PSIItem.Title }));
			}
		}

		// Each power line needs both the module info and a non-zero amount. Amounts are truncated
		// to int and followed by kWh: the generator is prefixed with +, the consumer with -, and
		// the battery has no sign.
		if (item.PSIBuildModules.PSIMBuildPowerGeneratorInfo != null && item.PSIBuildModules.PSIMBuildPowerGeneratorInfo.ProducingUnits != 0.0f)
		{
			string htmlValue = ColorUtility.ToHtmlStringRGBA(MainManager.Constants.COLOR_TEXT_KWH_GENERATE);
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot4 = GetUIInfoMsgSlot();
			uiInfoMsgSlot4.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_power_generator"), new string[] { "<color=#" + htmlValue + ">+" + ((int)item.PSIBuildModules.PSIMBuildPowerGeneratorInfo.ProducingUnits) + " kWh</color>" }));
		}

		if (item.PSIBuildModules.PSIMBuildPowerBatteryInfo != null && item.PSIBuildModules.PSIMBuildPowerBatteryInfo.MaxUnits != 0.0f)
		{
			string htmlValue = ColorUtility.ToHtmlStringRGBA(MainManager.Constants.COLOR_TEXT_KWH_STORE);
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot4 = GetUIInfoMsgSlot();
			uiInfoMsgSlot4.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_power_battery"), new string[] { "<color=#" + htmlValue + ">" + ((int)item.PSIBuildModules.PSIMBuildPowerBatteryInfo.MaxUnits) + " kWh</color>" }));
		}

		if (item.PSIBuildModules.PSIMBuildPowerConsumerInfo != null && item.PSIBuildModules.PSIMBuildPowerConsumerInfo.RequiredUnits != 0.0f)
		{
			string htmlValue = ColorUtility.ToHtmlStringRGBA(MainManager.Constants.COLOR_TEXT_KWH_CONSUME);
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot4 = GetUIInfoMsgSlot();
			uiInfoMsgSlot4.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_power_consumer"), new string[] { "<color=#" + htmlValue + ">-" + ((int)item.PSIBuildModules.PSIMBuildPowerConsumerInfo.RequiredUnits) + " kWh</color>" }));
		}

		//--Weather
		if (item.PSIBuildWeatherInfo.IsActive)
		{
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot5 = GetUIInfoMsgSlot();
			uiInfoMsgSlot5.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_weatherimpact"));
		}



		//Bewässerung
		if (item is ItemBuildComponentSprinkler)
		{
			ItemBuildComponentSprinkler itemBC = (ItemBuildComponentSprinkler)item;
			string htmlValue = ColorUtility.ToHtmlStringRGBA(MainManager.Constants.COLOR_ATTRIBUTE_POSITIVE);
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot5 = GetUIInfoMsgSlot();
			uiInfoMsgSlot5.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_sprinklerrange"), new string[] { "<color=#" + htmlValue + ">" + itemBC.PSIBuildComponentSprinkler.SprinklePlantRange.ToString("0.#") + "</color>" }));
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot6 = GetUIInfoMsgSlot();
			// A plant growth speed of 0.05 shows as +5%/d.
			uiInfoMsgSlot6.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_sprinklerimpact"), new string[] { "<color=#" + htmlValue + ">+" + (100.0f * itemBC.PSIBuildComponentSprinkler.PlantGrowSpeedEstimated).ToString("0.#") + "%/d</color>" }));
		}

		//Geschütz
		if (item is ItemBuildComponentTurret)
		{
			ItemBuildComponentTurret itemBC = (ItemBuildComponentTurret)item;

			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot3 = GetUIInfoMsgSlot();
			// Turrets reuse the keys of the ranged-weapon lines, reading from their own ranged
			// combat info.
			uiInfoMsgSlot3.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_rangedamage") + " " + itemBC.PSICombatInfoRange.PSICombatSEinjuryInfo.Damage.ToString("0.#"));

			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot4 = GetUIInfoMsgSlot();
			uiInfoMsgSlot4.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_rangeforce") + " " + itemBC.PSICombatInfoRange.WeaponRangeForce.ToString("0.#"));


			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot5 = GetUIInfoMsgSlot();
			uiInfoMsgSlot5.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_shootrange") + " " + itemBC.PSICombatInfoRange.RangeMax.ToString("0.#"));
		}

		//ItemBuildComponentZaun
		if (item is ItemBuildComponentFence)
		{
			ItemBuildComponentFence itemBC = (ItemBuildComponentFence)item;

			// The damage and force lines each appear only when their value is non-zero.
			if (itemBC.PSIBuildAttackReactInfo.PSICombatInfoMelee.PSICombatSEinjuryInfo.Damage != 0.0f)
			{
				UIItemInfoMsgSlotPanelScript uiInfoMsgSlot3 = GetUIInfoMsgSlot();
				uiInfoMsgSlot3.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_fence_defencedamage") + " " + itemBC.PSIBuildAttackReactInfo.PSICombatInfoMelee.PSICombatSEinjuryInfo.Damage.ToString("0.#"));
			}

			if (itemBC.PSIBuildAttackReactInfo.PSICombatInfoMelee.WeaponMeleeForce != 0.0f)
			{
				UIItemInfoMsgSlotPanelScript uiInfoMsgSlot4 = GetUIInfoMsgSlot();
				uiInfoMsgSlot4.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_fence_defenceforce") + " " + itemBC.PSIBuildAttackReactInfo.PSICombatInfoMelee.WeaponMeleeForce.ToString("0.#"));
			}
		}

		//ItemBuildComponentLightningProtector
		if (item is ItemBuildComponentLightningProtector)
		{
			ItemBuildComponentLightningProtector itemBC = (ItemBuildComponentLightningProtector)item;

			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot7 = GetUIInfoMsgSlot();
			// Range and height are separate lines, each printed with at most one decimal.
			uiInfoMsgSlot7.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_lightningprotector_range") + " " + itemBC.PSIBuildComponentLightingProtector.ProtectionRange.ToString("0.#"));

			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot8 = GetUIInfoMsgSlot();
			uiInfoMsgSlot8.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_lightningprotector_height") + " " + itemBC.PSIBuildComponentLightingProtector.ProtectionHeight.ToString("0.#"));
		}

		//ItemBuildComponentEntertainment
		if (item is ItemBuildComponentEntertainment)
		{
			ItemBuildComponentEntertainment itemBC = (ItemBuildComponentEntertainment)item;


			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot3 = GetUIInfoMsgSlot();
			// Same sign rule as the bed line: positive values get a +, and zero or negative values
			// are printed as they are.
			uiInfoMsgSlot3.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_entertainmentevalue"), new string[] { ((itemBC.PSIBuildEntertainmentInfo.EntertainmentValue > 0.0f) ? "+" : string.Empty) + itemBC.PSIBuildEntertainmentInfo.EntertainmentValue.ToString("0.#") }));
		}

		//ItemBuildComponentArtillery
		if (item is ItemBuildComponentArtillery)
		{
			ItemBuildComponentArtillery itemBC = (ItemBuildComponentArtillery)item;

			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot3 = GetUIInfoMsgSlot();
			// Reload time and aiming time are printed as bare numbers after the key text.
			uiInfoMsgSlot3.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_reloadtime") + " " + itemBC.PSIWeaponArtilleryInfo.ReloadingTime.ToString("0.#"));

			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot4 = GetUIInfoMsgSlot();
			uiInfoMsgSlot4.ReInit(null, LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_firetime") + " " + itemBC.PSIWeaponArtilleryInfo.AimingTime.ToString("0.#"));
		}



		//ItemEquipment -> MsgEquipment message
		foreach (NpcAttributeInfo npcAttributeInfo in item.PSIBuildDefenceInfo.NpcAttributeInfos)
		{
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot3 = GetUIInfoMsgSlot();
			// One line per defence attribute entry of the build component, formatted by
			// NpcAttributeManager.
			uiInfoMsgSlot3.ReInit(null, NpcAttributeManager.GetMsgOfNpcAttributeInfoItem(npcAttributeInfo));

		}

		//Beauty
		UIItemInfoMsgSlotPanelScript uiInfoMsgSlot9 = GetUIInfoMsgSlot();
		// Added unconditionally with the same sign rule: 2 gives +2, -1.5 gives -1.5 and 0 gives
		// 0.
		uiInfoMsgSlot9.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_bc_msg_beautyfactor"), new string[] { ((item.PSIBuildRoomInfo.BeautyFactor > 0.0f) ? "+" : string.Empty) + item.PSIBuildRoomInfo.BeautyFactor.ToString("0.#") }));


		//Je nachdem was benötigt wird auswählen und anzeigen
		textResourcesTitle.text = LanguageManager.GetEntry("ui_ingame_item_info_title_required_items");
		// Resource slots are freed first so only this component's required units are listed. Each
		// unit is looked up by ID as an ItemResource and shown with its count.
		SetAllResourcePanelsAvtiveFalse();
		foreach (PSIItemUnit psiItemUnit in item.PSIBuildInfo.RequiredItemUnits)
		{
			UIItemUnitPanelScript uiItemUnitSlot = GetResourceSlot();
			uiItemUnitSlot.ReInit(new ItemUnit() { Item = ItemDataBase.GetItemByID<ItemResource>(psiItemUnit.IDItem), Count = psiItemUnit.Count });
		}



		rectTransformInfoMsgs.gameObject.SetActive(true);
		// The resource section is shown even when the list of required units is empty.
		rectTransformResources.gameObject.SetActive(true);
		imageLineInfoMsgs.gameObject.SetActive(true);


		//zu groß wegen leerer Felder für die Breite, daher Layout Group aktualisieren
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformInfoMsgs);
		//Ja sogar die ganze InfoBar ist einen Frame kleiner gewesen, warum???
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformFullPanel);
	}

	/// <summary>
	/// Burned plants show a rot line built from the grow time and no harvest list. Other plants
	/// show their liked temperature range and their harvest units, and the resource section appears
	/// only when there is at least one unit.
	/// </summary>
	private void ReInitItemTerrainPlant(ItemTerrainPlant item)
	{
		textInfo0Title.text = LanguageManager.GetEntry("ui_ingame_item_info_title_growtime");
		textInfo0Value.text = NTTimeManager.ConvertToCoolMappedValue(item.PSITerrainPlant.TimeGrow);

		SetAllInfoMsgPanelsAvtiveFalse();

		if (item.PSITerrainPlant.IsBurned)
		{
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot3 = GetUIInfoMsgSlot();
			uiInfoMsgSlot3.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_item_msg_rot"), new string[] { NTTimeManager.ConvertToCoolMappedValue(item.PSITerrainPlant.TimeGrow) }));

			// Hidden without freeing the resource slots, because the section container itself is
			// no longer visible.
			rectTransformResources.gameObject.SetActive(false);
		}
		else
		{
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot3 = GetUIInfoMsgSlot();
			uiInfoMsgSlot3.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_plant_msg_temperature"), new string[] { TemperatureManager.GetTemperatureStringBetween(item.PSILikeTemperature.MinTemperature, item.PSILikeTemperature.MaxTemperature, false) }));



			textResourcesTitle.text = LanguageManager.GetEntry("ui_ingame_item_info_title_harvest_items");
			SetAllResourcePanelsAvtiveFalse();
			// The section is shown only when there is something to list, so an empty harvest list
			// leaves no empty box.
			if (item.PSITerrainPlant.ItemUnitsSpawn.Count > 0)
			{
				foreach (PSIItemUnit psiItemUnit in item.PSITerrainPlant.ItemUnitsSpawn)
				{
					UIItemUnitPanelScript uiItemUnitSlot = GetResourceSlot();
					uiItemUnitSlot.ReInit(new ItemUnit() { Item = ItemDataBase.GetItemByID<ItemResource>(psiItemUnit.IDItem), Count = psiItemUnit.Count });
				}
				rectTransformResources.gameObject.SetActive(true);
			}
			else
			{
				rectTransformResources.gameObject.SetActive(false);
			}
		}

		rectTransformInfoMsgs.gameObject.SetActive(true);
		imageLineInfoMsgs.gameObject.SetActive(true);

		//zu groß wegen leerer Felder für die Breite, daher Layout Group aktualisieren
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformInfoMsgs);
		//Ja sogar die ganze InfoBar ist einen Frame kleiner gewesen, warum???
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformFullPanel);
	}

	/// <summary>
	/// Reads only the first tree object, and its last grow stage supplies the gain list, so the
	/// tree data needs at least one object with at least one stage. Fallen trees get an empty
	/// grow-time row and no temperature line, but their gain list is still shown.
	/// </summary>
	private void ReInitItemTerrainTree(ItemTerrainTree item)
	{
		if (item.PSITerrainTree.Type == TerrainTree.TREE_TYPE.FALLEN)
		{
			textInfo0Title.text = string.Empty;
			textInfo0Value.text = string.Empty;
		}
		else
		{
			textInfo0Title.text = LanguageManager.GetEntry("ui_ingame_item_info_title_growtime");
			// The grow time comes from object 0 only.
			textInfo0Value.text = NTTimeManager.ConvertToCoolMappedValue(item.PSITerrainTree.PSITerrainTreeObjects[0].GrowTime);
		}

		SetAllInfoMsgPanelsAvtiveFalse();

		if (item.PSITerrainTree.Type == TerrainTree.TREE_TYPE.FALLEN)
		{

		}
		else
		{
			UIItemInfoMsgSlotPanelScript uiInfoMsgSlot3 = GetUIInfoMsgSlot();
			uiInfoMsgSlot3.ReInit(null, LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_item_info_title_plant_msg_temperature"), new string[] { TemperatureManager.GetTemperatureStringBetween(item.PSILikeTemperature.MinTemperature, item.PSILikeTemperature.MaxTemperature, false) }));
		}



		textResourcesTitle.text = LanguageManager.GetEntry("ui_ingame_item_info_title_gain_items");
		SetAllResourcePanelsAvtiveFalse();
		// Holds the stage count; index - 1 is the last stage, so 3 stages select stage 2.
		int index = item.PSITerrainTree.PSITerrainTreeObjects[0].PSITerrainTreeObjectObjectGrowStages.Count;
		if (item.PSITerrainTree.PSITerrainTreeObjects[0].PSITerrainTreeObjectObjectGrowStages[index - 1].ItemUnitsSpawn.Count > 0)
		{
			foreach (PSIItemUnit psiItemUnit in item.PSITerrainTree.PSITerrainTreeObjects[0].PSITerrainTreeObjectObjectGrowStages[index - 1].ItemUnitsSpawn)
			{
				UIItemUnitPanelScript uiItemUnitSlot = GetResourceSlot();
				uiItemUnitSlot.ReInit(new ItemUnit() { Item = ItemDataBase.GetItemByID<ItemResource>(psiItemUnit.IDItem), Count = psiItemUnit.Count });
			}
			rectTransformResources.gameObject.SetActive(true);
		}
		else
		{
			rectTransformResources.gameObject.SetActive(false);
		}

		rectTransformInfoMsgs.gameObject.SetActive(true);
		imageLineInfoMsgs.gameObject.SetActive(true);

		//zu groß wegen leerer Felder für die Breite, daher Layout Group aktualisieren
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformInfoMsgs);
		//Ja sogar die ganze InfoBar ist einen Frame kleiner gewesen, warum???
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformFullPanel);
	}

	/// <summary>
	/// MaxAge is converted from years to minutes before formatting and is prefixed with ~.
	/// Creatures then get decay lines only, and the resource section is hidden.
	/// </summary>
	private void ReInitItemCreature(ItemCreature item)
	{
		textInfo0Title.text = LanguageManager.GetEntry("ui_ingame_item_info_title_maxage");

		textInfo0Value.text = "~" + NTTimeManager.ConvertToCoolMappedValue(NTTimeManager.ConvertYearToMinuteFloat(item.PSICreatureStatusInfo.MaxAge));

		SetAllInfoMsgPanelsAvtiveFalse();

		// Accepts the creature directly because it converts to ItemResource.
		ReInitDecayValues(item);

		SetAllResourcePanelsAvtiveFalse();
		rectTransformInfoMsgs.gameObject.SetActive(true);
		rectTransformResources.gameObject.SetActive(false);
		imageLineInfoMsgs.gameObject.SetActive(true);
		//zu groß wegen leerer Felder für die Breite, daher Layout Group aktualisieren
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformInfoMsgs);
		//Ja sogar die ganze InfoBar ist einen Frame kleiner gewesen, warum???
		LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformFullPanel);
	}


	//-----------------UI Msg Slot

	private bool IsAnyInfoMsgActive()
	{
		// Stops at the first active slot. An empty pool, or one where every slot is inactive,
		// gives false.
		foreach (UIItemInfoMsgSlotPanelScript uiInfoMsgSlotPanelScript in uiInfoMsgSlots)
		{
			if (uiInfoMsgSlotPanelScript.gameObject.activeSelf)
			{
				return true;
			}
		}

		return false;
	}
	/// <summary>
	/// Returns the first inactive pooled slot, or a new one built from the prefab under
	/// parentUIInfoMsgSlots when all are in use. After a full reset, the n-th request gets the n-th
	/// pooled slot, so lines are reused in the order they are requested.
	/// </summary>
	private UIItemInfoMsgSlotPanelScript GetUIInfoMsgSlot()
	{
		UIItemInfoMsgSlotPanelScript uiInfoMsgSlotPanelScript = null;

		foreach (UIItemInfoMsgSlotPanelScript uiInfoMsgSlot in uiInfoMsgSlots)
		{
			// activeSelf is the slot's own flag, so a slot counts as free even while its parent
			// container is hidden.
			if (!uiInfoMsgSlot.gameObject.activeSelf)
			{
				uiInfoMsgSlotPanelScript = uiInfoMsgSlot;
				break;
			}
		}

		if (uiInfoMsgSlotPanelScript == null)
		{
			uiInfoMsgSlotPanelScript = UITools.CreateAndLinkPanelPrefab<UIItemInfoMsgSlotPanelScript>(prefabUIInfoMsgSlot, parentUIInfoMsgSlots, uiInfoMsgSlots);
		}

		// Activating the slot marks it as taken, so the next request skips it; this also
		// re-enables a slot reused from an earlier item.
		uiInfoMsgSlotPanelScript.gameObject.SetActive(true);

		return uiInfoMsgSlotPanelScript;
	}

	/// <summary>
	/// Frees every slot in the pool; slots are only hidden here, never destroyed.
	/// </summary>
	private void SetAllInfoMsgPanelsAvtiveFalse()
	{
		foreach (UIItemInfoMsgSlotPanelScript uiInfoMsgSlotPanelScript in uiInfoMsgSlots)
		{
			uiInfoMsgSlotPanelScript.gameObject.SetActive(false);
		}
	}



	//-----------------UI Resource Slot

	private UIItemUnitPanelScript GetResourceSlot()
	{
		// Same first-inactive-or-create rule as GetUIInfoMsgSlot, applied to resource lines under
		// parentUIResourceSlots.
		UIItemUnitPanelScript uiItemUnitPanelScript = null;

		foreach (UIItemUnitPanelScript uiItemUnitSlot in uiResourceSlots)
		{
			if (!uiItemUnitSlot.gameObject.activeSelf)
			{
				uiItemUnitPanelScript = uiItemUnitSlot;
				break;
			}
		}

		if (uiItemUnitPanelScript == null)
		{
			uiItemUnitPanelScript = UITools.CreateAndLinkPanelPrefab<UIItemUnitPanelScript>(prefabUIResourceSlot, parentUIResourceSlots, uiResourceSlots);
		}

		// Activating the slot marks it as taken, so repeated calls in one loop hand out different
		// slots.
		uiItemUnitPanelScript.gameObject.SetActive(true);

		return uiItemUnitPanelScript;
	}

	private void SetAllResourcePanelsAvtiveFalse()
	{
		// Called by every filler before it lists units, and by fillers that show no units, so
		// slots from the previous item never stay visible.
		foreach (UIItemUnitPanelScript uiItemUnitPanelScript in uiResourceSlots)
		{
			uiItemUnitPanelScript.gameObject.SetActive(false);
		}
	}



	//----Sonstiges

	public void ButtonActionClose()
	{
		// Hides the panel before playing the click sound. The contents stay in place until the
		// next ReInit.
		SetNull();
		AudioKeys.Play("aui_ui_click00");
	}

	/// <summary>
	/// Only hides the panel through the shift hider; texts, images and pooled slots are left
	/// untouched.
	/// </summary>
	public void SetNull()
	{
		//Shift Anzeigen
		uiShiftHider.SetActive(false);
	}
}
