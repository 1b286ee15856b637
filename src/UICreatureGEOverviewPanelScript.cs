/*
 * Shows an overview of one selected creature: its current job, its age, group data for animals,
 * relationship state for NPCs, and a multi-line debug readout of status values and timers. ReInit
 * stores the creature, switches between the NPC and animal sub-panels and, for NPCs, fills pools
 * of trait and expectation slots that are reused by index and extended from prefabs when needed.
 * While a creature is set, Update refreshes the text every frame through UpdateActionGEPanel. Slot
 * callbacks open or clear the shared trait and expectation info panels, and a per-frame flag links
 * a trait slot's pointer-out to the next slot's pointer-in.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICreatureGEOverviewPanelScript : MonoBehaviour
{
	[SerializeField]
	private TMPro.TextMeshProUGUI textJobDiscription;

	[SerializeField]
	private TMPro.TextMeshProUGUI textProgressState;

	[SerializeField]
	private TMPro.TextMeshProUGUI textDebug;

	[SerializeField]
	private GameObject prefabTraitSlot;

	[SerializeField]
	private Transform parentTraitSlots;

	/// <summary>
	/// Pool reused by index in ReInitTraits; when an index is past its end, a new slot is created
	/// from prefabTraitSlot under parentTraitSlots, and this list is handed to that call.
	/// </summary>
	[SerializeField]
	private List<UINpcTraitValuePanelScript> uiTraitSlots;

	[SerializeField]
	private GameObject prefabExpectationSlot;

	[SerializeField]
	private RectTransform parentExpectationSlots;

	/// <summary>
	/// Pool for expectation slots, handled the same way as uiTraitSlots but always covering at
	/// least five entries.
	/// </summary>
	[SerializeField]
	private List<UINpcExpectationValuePanelScript> uiExpectationSlots;

	[SerializeField]
	private GameObject goNpcPanel;

	[SerializeField]
	private GameObject goAnimalPanel;

	/// <summary>
	/// Null until ReInit is called, and Update skips the refresh while it is null.
	/// </summary>
	private Creature creature;

	[SerializeField]
	public UINpcTraitInfoPanelScript UINpcTraitInfoPanelScript;

	[SerializeField]
	public UINpcExpectationInfoPanelScript UINpcExpectationInfoPanelScript;

	[SerializeField]
	private TMPro.TextMeshProUGUI textAge;

	[SerializeField]
	private TMPro.TextMeshProUGUI textGroupMembers;

	[SerializeField]
	private TMPro.TextMeshProUGUI textGroupAttackChange;

	[SerializeField]
	private TMPro.TextMeshProUGUI textGroupType;

	[SerializeField]
	private TMPro.TextMeshProUGUI textRelationShipTitle;

	[SerializeField]
	private UnityEngine.UI.Image imageReleationShip;

	/// <summary>
	/// Holds the list count from the previous ReInitTraits call and starts at 0. It is not reset
	/// per creature, so switching to another NPC with the same count leaves slot visibility as it
	/// was.
	/// </summary>
	private long lastCountTraits;

	private long lastCountExpectations;

	/// <summary>
	/// Set by a trait pointer-out that closed an open info panel, used by the next pointer-in, and
	/// cleared in LateUpdate.
	/// </summary>
	private bool inThisFrame;

	/// <summary>
	/// Hides both info panels. It does not touch the creature or the slots.
	/// </summary>
	public void Init()
	{
		UINpcTraitInfoPanelScript.SetNull();
		UINpcExpectationInfoPanelScript.SetNull();
	}

	/// <summary>
	/// Animal is tested before Npc. A creature that is neither leaves both sub-panels as they were
	/// and only gets the job and status refresh.
	/// </summary>
	public void ReInit(Creature creature)
	{
		this.creature = creature;
		if (creature is Animal)
		{
			goNpcPanel.SetActive(value: false);
			goAnimalPanel.SetActive(value: true);
		}
		else if (creature is Npc)
		{
			goNpcPanel.SetActive(value: true);
			goAnimalPanel.SetActive(value: false);
			ReInitTraits((Npc)creature);
			ReInitExpectations((Npc)creature);
		}
		UpdateActionGEPanel();
	}

	public void ReInitTraits(Npc npc)
	{
		// If the trait count changed, every slot is hidden and only the used ones are shown again.
		// For example, going from 3 to 2 hides all slots and re-activates slots 0 and 1, so slot 2
		// stays hidden. If the count is the same, active states are left alone and only the
		// content is refreshed.
		bool flag = lastCountTraits != npc.NpcAttributeController.NpcTraitInfos.Count;
		lastCountTraits = npc.NpcAttributeController.NpcTraitInfos.Count;
		if (flag)
		{
			foreach (UINpcTraitValuePanelScript uiTraitSlot in uiTraitSlots)
			{
				uiTraitSlot.gameObject.SetActive(value: false);
			}
		}
		for (int i = 0; i < npc.NpcAttributeController.NpcTraitInfos.Count; i++)
		{
			// An index inside the pool reuses that slot, and any index past it creates a new one.
			// The pool therefore never shrinks, and extra slots are only hidden.
			UINpcTraitValuePanelScript uINpcTraitValuePanelScript = ((i < uiTraitSlots.Count) ? uiTraitSlots[i] : UITools.CreateAndLinkPanelPrefab(prefabTraitSlot, parentTraitSlots, uiTraitSlots));
			if (flag)
			{
				uINpcTraitValuePanelScript.gameObject.SetActive(value: true);
			}
			// The loop index is passed so the slot knows its position in the list.
			uINpcTraitValuePanelScript.ReInitInGame(this, npc.NpcAttributeController.NpcTraitInfos[i], i);
		}
	}

	public void ReInitExpectations(Npc npc)
	{
		// The change check uses the raw NpcExpectationInfos count, while the loop below runs over
		// the sorted list from NpcExpectationManager.
		bool flag = lastCountExpectations != npc.NpcAttributeController.NpcExpectationInfos.Count;
		lastCountExpectations = npc.NpcAttributeController.NpcExpectationInfos.Count;
		if (flag)
		{
			foreach (UINpcExpectationValuePanelScript uiExpectationSlot in uiExpectationSlots)
			{
				uiExpectationSlot.gameObject.SetActive(value: false);
			}
		}
		List<NpcExpectationInfoContainer> sortedNpcExpectationInfos = NpcExpectationManager.GetSortedNpcExpectationInfos(npc);
		// Always lays out at least five slots. With 2 expectations, slots 0 and 1 are filled and
		// slots 2 to 4 get ReInitNull. With 7 expectations, all 7 are filled.
		int num = ((sortedNpcExpectationInfos.Count < 5) ? 5 : sortedNpcExpectationInfos.Count);
		for (int i = 0; i < num; i++)
		{
			UINpcExpectationValuePanelScript uINpcExpectationValuePanelScript = ((i < uiExpectationSlots.Count) ? uiExpectationSlots[i] : UITools.CreateAndLinkPanelPrefab(prefabExpectationSlot, parentExpectationSlots, uiExpectationSlots));
			if (flag)
			{
				uINpcExpectationValuePanelScript.gameObject.SetActive(value: true);
			}
			if (i < sortedNpcExpectationInfos.Count)
			{
				uINpcExpectationValuePanelScript.ReInit(this, sortedNpcExpectationInfos[i], i);
			}
			else
			{
				uINpcExpectationValuePanelScript.ReInitNull();
			}
		}
		// Rebuilds the layout at once, so the container size matches the slots changed in this
		// call instead of waiting for the next layout pass.
		UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(parentExpectationSlots);
	}

	/// <summary>
	/// While the panel is open it follows what the creature does.
	/// </summary>
	private void Update()
	{
		if (creature != null)
		{
			UpdateActionGEPanel();
		}
	}

	private void LateUpdate()
	{
		// A slot's pointer-out and the next slot's pointer-in come in the same frame; the flag
		// only carries between them.
		inThisFrame = false;
	}

	/// <summary>
	/// Called once from ReInit and then every frame from Update. It rewrites all text from the
	/// creature's current controllers.
	/// </summary>
	public void UpdateActionGEPanel()
	{
		CreatureJobController creatureJobController = Creature.TryGetCreatureJobController(creature);
		if (creatureJobController.CurrentJob == null)
		{
			textJobDiscription.text = LanguageManager.GetEntry("creature_doing_null");
			// The progress text is only written here. When a job exists, textProgressState keeps
			// its previous value.
			textProgressState.text = "-";
		}
		else
		{
			textJobDiscription.text = creatureJobController.CurrentJob.GetDescriptionFromJob();
		}
		// On a server, a creature that has not finished its server initialisation gets this
		// placeholder, which overwrites the job text set just above.
		if (NTSettings.IsServer() && !creature.IsNTInitServer())
		{
			textJobDiscription.text = "Is not NT_INIT...";
		}
		CreatureStatusController creatureStatusController = Creature.TryGetStatusControllerOfCreature(creature);
		// Group fields are only written for animals, so for NPCs they keep whatever they last
		// showed.
		if (creature is Animal)
		{
			Animal animal = (Animal)creature;
			if (animal.AIController is AIControllerAnimalHerd)
			{
				textGroupMembers.text = ((AIControllerAnimalHerd)animal.AIController).Creatures.Count.ToString();
				// Percentage = 100 × group fight-back chance × difficulty modifier. For example,
				// 0.25 × 1.2 × 100 = 30, shown as "30%". The "0.##" format gives at most two
				// decimals.
				textGroupAttackChange.text = (100f * animal.ItemCreature.PSICreatureCombatInfo.PSICreatureAIHitInfo.ChanceHCDefaultAttackBackGroup * AIDifficultyManager.DIFF_MODIFIER_ANIMAL_FIGHTBACK_PROBABILITY).ToString("0.##") + "%";
				textGroupType.text = animal.AIController.GetTypeName(animal);
			}
			else if (animal.AIController is AIControllerAnimalNest)
			{
				// The nest branch computes the same values as the herd branch, taking the member
				// count from the nest controller.
				textGroupMembers.text = ((AIControllerAnimalNest)animal.AIController).Creatures.Count.ToString();
				textGroupAttackChange.text = (100f * animal.ItemCreature.PSICreatureCombatInfo.PSICreatureAIHitInfo.ChanceHCDefaultAttackBackGroup * AIDifficultyManager.DIFF_MODIFIER_ANIMAL_FIGHTBACK_PROBABILITY).ToString("0.##") + "%";
				textGroupType.text = animal.AIController.GetTypeName(animal);
			}
			else
			{
				textGroupMembers.text = "-";
				textGroupAttackChange.text = "-";
				textGroupType.text = "-";
			}
		}
		CreatureCombatController creatureCombatController = Creature.TryGetCombatControllerOfCreature(creature);
		textAge.text = Tools.FormatAge(creatureStatusController.StatusAgeController.GetAge(creatureStatusController.GetTimeStamp())).ToString("0.##");
		// Both relationship elements are turned off on every refresh and only turned back on for
		// NPCs. An animal shown after an NPC therefore never keeps the icon.
		textRelationShipTitle.enabled = false;
		imageReleationShip.enabled = false;
		if (creature is Npc)
		{
			textRelationShipTitle.enabled = true;
			Npc npc = creature as Npc;
			// Priority is married, then in a love relationship, then a break-up wait still
			// running. If none of these holds, the title shows with no image.
			if (npc.NpcRelationShipController.NpcRelationShipPartnerController.IsMarried())
			{
				imageReleationShip.enabled = true;
				imageReleationShip.sprite = MainManager.Constants.SPRITE_SRMENU_RELATIONSHIP_MARRIAGE;
			}
			else if (npc.NpcRelationShipController.NpcRelationShipPartnerController.IsInLoveReleationShip())
			{
				imageReleationShip.enabled = true;
				imageReleationShip.sprite = MainManager.Constants.SPRITE_SRMENU_RELATIONSHIP_PARTNER;
			}
			else if (!npc.NpcRelationShipController.NpcRelationShipPartnerController.NTTimerBreakUpWait.IsFinished())
			{
				imageReleationShip.enabled = true;
				imageReleationShip.sprite = MainManager.Constants.SPRITE_SRMENU_RELATIONSHIP_BREAKUP;
			}
		}
		// The debug block is only built when a status controller was found. Each line is a label
		// followed by values and timers joined with separators.
		if (creatureStatusController != null)
		{
			string text = "Debug:\n";
			text = text + "ScheduleType: " + creatureStatusController.StatusScheduleController.GetHourTypeAtTimeStamp(NTTimeManager.NTTimeGame) + "\n";
			text = text + "SleepingController: " + creatureStatusController.StatusSleepController.AchievedValue.ToString("0.#") + " | " + creatureStatusController.StatusSleepController.FinalValue.ToString("0.#") + " | " + creatureStatusController.StatusSleepController.GetRightMappedValue01().ToString("0.##") + "%\n";
			text = text + "WantSleep: " + creatureStatusController.StatusWantController.IsWantSleep() + " | " + creatureStatusController.StatusWantController.ntTimerSleepOffset.GetTimeLeftFloat() + " | " + creatureStatusController.StatusWantController.ntTimerWakeUpOffset.GetTimeLeftFloat() + "\n";
			text = text + "FoodController: " + creatureStatusController.StatusFoodController.AchievedValue.ToString("0.#") + " | " + creatureStatusController.StatusFoodController.FinalValue.ToString("0.#") + " | " + creatureStatusController.StatusFoodController.GetRightMappedValue01().ToString("0.##") + "%\n";
			text = text + "WantFood: " + creatureStatusController.StatusWantController.IsWantFood() + "|" + creatureStatusController.StatusWantController.ntTimerFoodSearch.GetTimeLeftFloat() + "\n";
			text = text + "WantRest: " + creatureStatusController.StatusWantController.IsWantRest() + "|" + creatureStatusController.StatusWantController.ntTimerWantRest.GetTimeLeftFloat() + "\n";
			text = text + "Mood: " + creatureStatusController.StatusMoodController.CurrentValue + "|\n";
			text = text + "Immobilized: " + creatureStatusController.StatusImmobilizedController.NTTimerCDImmobilizedByInjuriesActive.GetTimeLeftFloat() + " | " + creatureStatusController.StatusImmobilizedController.NTTimerCDImmobilizedByInjuriesWait.GetTimeLeftFloat() + "\n";
			text = text + "BreakDown: " + creatureStatusController.StatusMoodController.NTTimerExpireBreakDown.GetTimeLeftFloat() + " | " + creatureStatusController.StatusMoodController.NTTimerCDWait.GetTimeLeftFloat() + "\n";
			text = text + "CombateState: " + creatureCombatController.IsInCombatState + "\n";
			text = text + "NTPC: TimeS: " + creatureStatusController.NTProgressControllerMedicate.TimeStampStart + "\n";
			text = text + "NTPC: RequU: " + creatureStatusController.NTProgressControllerMedicate.RequiredUnits + "\n";
			text = text + "NTPC: WorkU: " + creatureStatusController.NTProgressControllerMedicate.CurrentWorkerUnits + "\n";
			text = text + "NTPC: ACHIU: " + creatureStatusController.NTProgressControllerMedicate.AchievedUnits + "\n";
			text = text + "NTPC: WorkC: " + creatureStatusController.NTProgressControllerMedicate.IsWorkerConnected + "\n";
			// Conversation and partner timer lines are added only when the creature has a
			// relationship controller.
			NpcRelationShipController npcRelationShipController = Creature.TryGetNpcRelationShipController(creature);
			if (npcRelationShipController != null)
			{
				text = text + "C: TalkSelf: " + npcRelationShipController.NpcRelationShipConversationController.NTTimerHasTalkedSelf.GetTimeLeftFloat() + "\n";
				text = text + "C: TalkSelfAgain: " + npcRelationShipController.NpcRelationShipConversationController.NTTimerHasTalkedSelfAgain.GetTimeLeftFloat() + "\n";
				text = text + "C: TalkWithOther: " + npcRelationShipController.NpcRelationShipConversationController.NTTimerHasTalkedWithOther.GetTimeLeftFloat() + "\n";
				text = text + "C: Fight: " + npcRelationShipController.NpcRelationShipConversationController.NTTimerFight.GetTimeLeftFloat() + "\n";
				text = text + "P: RS: " + npcRelationShipController.NpcRelationShipPartnerController.NTTimerPartnerShipAsk.GetTimeLeftFloat() + "\n";
				text = text + "P: RSA:" + npcRelationShipController.NpcRelationShipPartnerController.NTTimerPartnerShipAskAgain.GetTimeLeftFloat() + "\n";
				text = text + "P: QU: " + npcRelationShipController.NpcRelationShipPartnerController.NTTimerPartnerShipQuit.GetTimeLeftFloat() + "\n";
				text = text + "P: QUA: " + npcRelationShipController.NpcRelationShipPartnerController.NTTimerPartnerShipQuitAgain.GetTimeLeftFloat() + "\n";
			}
			textDebug.text = text;
		}
	}

	/// <summary>
	/// A click shows the trait info directly, without the inThisFrame check that hover needs.
	/// </summary>
	public void ButtonActionTraitSlot(UINpcTraitValuePanelScript u)
	{
		UINpcTraitInfoPanelScript.ReInit(u.NpcTraitInfo.Description, u.NpcTraitInfo.EffectPoints, u.NpcTraitInfo);
	}

	public void ButtonActionTraitSlotPointerIn(UINpcTraitValuePanelScript u)
	{
		// On pointer-in, the trait info is only shown after a previous pointer-out closed an open
		// info panel in this same frame. inThisFrame is cleared in LateUpdate.
		if (inThisFrame)
		{
			inThisFrame = false;
			UINpcTraitInfoPanelScript.ReInit(u.NpcTraitInfo.Description, u.NpcTraitInfo.EffectPoints, u.NpcTraitInfo);
		}
	}

	/// <summary>
	/// The flag is set only if the info panel was open before this call clears it. So once a click
	/// has opened the info, sliding straight onto the next slot carries it over, while plain
	/// hovering never opens it.
	/// </summary>
	public void ButtonActionTraitSlotPointerOut()
	{
		if (UINpcTraitInfoPanelScript.IsActive)
		{
			inThisFrame = true;
		}
		UINpcTraitInfoPanelScript.SetNull();
	}

	public void ButtonActionExpectationSlot(UINpcExpectationValuePanelScript u)
	{
		UINpcExpectationInfoPanelScript.ReInit(u.NpcExpectationInfoContainer);
	}

	/// <summary>
	/// Unlike traits, expectation info opens on every hover with no frame flag.
	/// </summary>
	public void ButtonActionExpectationSlotPointerIn(UINpcExpectationValuePanelScript u)
	{
		UINpcExpectationInfoPanelScript.ReInit(u.NpcExpectationInfoContainer);
	}

	/// <summary>
	/// Clears the expectation info unconditionally, so moving between expectation slots closes the
	/// panel and then reopens it through the pointer-in call.
	/// </summary>
	public void ButtonActionExpectationSlotPointerOut()
	{
		UINpcExpectationInfoPanelScript.SetNull();
	}
}
