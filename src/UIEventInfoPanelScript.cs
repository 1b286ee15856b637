/*
 * Shows the details of one selected AI event: its title, time left, description, hint, a list of
 * entries, and a column of answer-option buttons. ReInit closes whatever was open and builds the
 * option slots. It then fills the shared base text and hands off, by the event's runtime type, to
 * a filler that writes rows into pooled list slots. Heights are shared between steps:
 * CreateOptionSlots stores optionPanelsLength, and ReBuildBase subtracts it and the hint height
 * from SIZE_SCROLL_VIEW, so options must be built before the base. Later refreshes come through
 * TryReInitFromAIController, TryReInitFromAIEvent and UpdateInfoPanel, and each does nothing
 * unless the panel is shown. Closing always goes through SetNull, which also resets the trade and
 * quest panels.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine.UI;
using System;
using TMPro;

public class UIEventInfoPanelScript : MonoBehaviour
{
    /// <summary>
    /// Base vertical offset added to optionPanelsLength when CreateOptionSlots positions the
    /// options rect. For example, three slots of SIZEY 30 with a gap of 4 give 30*3 + 4*2 = 98, so
    /// the rect's anchored y becomes 20 + 98 = 118.
    /// </summary>
    [SerializeField]
    public float START_OPTION_PANEL = 20;
    /// <summary>
    /// Gap added between consecutive option slots in CreateOptionSlots; it is added after every
    /// slot except the last, so n slots add n-1 gaps.
    /// </summary>
    [SerializeField]
    public float START_OPTION_PANELS_SPACE = 4;

    /// <summary>
    /// Total height budget for the scroll view. ReBuildBase sets the scroll view height to this
    /// minus optionPanelsLength minus the hint height, e.g. 458 - 98 - 40 = 320.
    /// </summary>
    [SerializeField]
    public float SIZE_SCROLL_VIEW = 458;
    [SerializeField]
    public float SCROLL_VIEW_SPACE = 5;

    /// <summary>
    /// Its IS_ACTIVE flag is the test for "panel is currently shown". UpdateInfoPanel,
    /// TryReInitFromAIController, TryReInitFromAIEvent and IsSelected all depend on it, and
    /// SetUIShiftPosNormal/SetUIShiftPosGoToLocation/SetNull are the only places here that switch
    /// it.
    /// </summary>
    [SerializeField]
    public UIShiftHider uiShiftHider;

    /// <summary>
    /// Pool of option buttons, reused by index: option i is always shown in slot i. UpdateEndEvent
    /// enables or disables slot 0 only, so the end event's primary action must be first in the
    /// filtered option list.
    /// </summary>
    [SerializeField]
    private List<UIEventInfoOptionSlotPanelScript> uiOptionsSlots = new List<UIEventInfoOptionSlotPanelScript>();

    /// <summary>
    /// Pool of list rows under rectTransformList0. An inactive row counts as free to
    /// GetUIListSlot0, so hiding all rows is how a filler empties the list before writing new ones.
    /// </summary>
    [SerializeField]
    private List<UIEventInfoListSlotPanelScript> uiListSlots0 = new List<UIEventInfoListSlotPanelScript>();

    /// <summary>
    /// The event currently shown. CloseIfAIEventContainer sets it to null; SetNull and
    /// ButtonActionClose hide the panel but leave this reference as it is, so visibility checks
    /// must use uiShiftHider rather than a null test alone.
    /// </summary>
    public AIEvent AIEvent;

    [SerializeField]
    private TextMeshProUGUI textTitle;

    [SerializeField]
    private TextMeshProUGUI textTime;

    [SerializeField]
    private GameObject prefabOptionSlot;
    [SerializeField]
    private RectTransform parentOptionSlots;

    [SerializeField]
    private RectTransform rectTrasformOptions;
    [SerializeField]
    private RectTransform rectTrasformScrollView;
    [SerializeField]
    private RectTransform rectTrasformContent;

    [SerializeField]
    private RectTransform rectTrasformInfoText0Image;
    [SerializeField]
    private RectTransform rectTrasformInfoText0;
    [SerializeField]
    private TextMeshProUGUI textInfo0;
    [SerializeField]
    private TextMeshProUGUI textHint;
    [SerializeField]
    private RectTransform rectTransformTextHintContent;

    [SerializeField]
    private UIShowAttackComponent uiShowAttackComponent;

    [SerializeField]
    private GameObject goAttackInfo;
    [SerializeField]
    private TextMeshProUGUI textAttackInfoTitle;
    [SerializeField]
    private TextMeshProUGUI textAttackInfoInfo;

    [SerializeField]
    private RectTransform rectTransformList0;
    [SerializeField]
    private GameObject prefabListComponent;

    [SerializeField]
    public UIMainSelectButtonPanelScript uiButtonGoToLocation;
    [SerializeField]
    public UIMainSelectButtonPanelScript uiButtonGoToLocationBack;

    [SerializeField]
    public GameObject GOInfoPanel;
    [SerializeField]
    public UIEventInfoInteractionPanelScript UIEventInfoInteractionPanelScript;


    /// <summary>
    /// Summed height of the visible option slots plus the gaps between them. CreateOptionSlots
    /// writes it and ReBuildBase reads it, so it reflects the most recent option build.
    /// </summary>
    private float optionPanelsLength;
    private float scrollPanelsLength;
    /// <summary>
    /// Option count from the previous CreateOptionSlots call. When the new count differs, every
    /// option slot is hidden before reuse, so slots left over from a longer list do not stay
    /// visible.
    /// </summary>
    private int lastOptionCount;

    /// <summary>
    /// Hides the option template object and starts the panel closed through ButtonActionClose,
    /// which also runs SetNull and plays the click sound.
    /// </summary>
    public void Init()
    {
        prefabOptionSlot.gameObject.SetActive(false);
        ButtonActionClose();
    }

    /// <summary>
    /// Runs SetNull before a new event is shown, so this panel, the trade panel and the quest panel
    /// are all reset and the exit-key entry is removed before the new one is added.
    /// </summary>
    private void CloseEventMenusOnNew()
    {
        SetNull();
    }

    /// <summary>
    /// Entry point for showing an event. The order matters: options are built before InitBase
    /// because ReBuildBase reads optionPanelsLength, and InitBase hides the attack widgets before
    /// ReInitPanels lets the type fillers turn them back on. An interaction event gets the
    /// interaction panel's ReInit from ReInitPanels and again at the end of this method.
    /// </summary>
    public void ReInit(AIEvent aiEvent)
    {
        CloseEventMenusOnNew();
        AIEvent = aiEvent;

        // Events flagged not to open on click run their own action instead. SetNull has already
        // run at this point, so the panel stays closed and no menu entry or popup sound is added.
        if (AIEvent.ItemAIEvent.IsNotOpeningOnClick)
        {
            AIEvent.OnNotOpenOnClickAction();
            return;
        }

        // Makes the panel active at the normal position, so the IS_ACTIVE checks in the refresh
        // methods pass from here on.
        SetUIShiftPosNormal();
        // Interaction events swap the normal info panel for the interaction panel; every other
        // type shows the info panel and hides the interaction panel.
        GOInfoPanel.SetActive(!(AIEvent is AIEventInteraction));
        UIEventInfoInteractionPanelScript.gameObject.SetActive(AIEvent is AIEventInteraction);
        // Clear hides the list container; a type filler shows it again only if it writes rows, so
        // types without a filler end up with no list.
        Clear();

        CreateOptionSlots(AIEvent);

        InitBase(AIEvent);

        ReInitPanels();

        if(AIEvent is AIEventInteraction)
        {
            UIEventInfoInteractionPanelScript.ReInit(aiEvent as AIEventInteraction);
        }

        // Registers the AI event menu with the exit-key handling; SetNull removes it again on
        // every close path.
        UIExitKeyManager.AddMenu(UIExitKeyManager.MENU.AIEVENT);

        AudioKeys.Play("aui_ui_popup00");
    }

    /// <summary>
    /// Runs the fillers that match the current event's runtime type. The checks are separate ifs
    /// rather than an else chain, so every matching check runs. Only the list, attack info and
    /// end-event text are touched here; the option slots are left as they are.
    /// </summary>
    private void ReInitPanels()
    {
        if (AIEvent is AIEventLightingStrike)
        {
            ReInitLightingStrike(AIEvent as AIEventLightingStrike);
        }

        if (AIEvent is AIEventColonistRequest)
        {
            ReInitColonistRequest(AIEvent as AIEventColonistRequest);
        }

        if (AIEvent is AIEventColonistBreakDown)
        {
            ReInitColonistBreakDown(AIEvent as AIEventColonistBreakDown);
        }

        if (AIEvent is AIEventNpcPlayerGroup)
        {
            ReInitNpcPlayerGroup(AIEvent as AIEventNpcPlayerGroup);
        }

        if (AIEvent is AIEventAnimalAttack)
        {
            ReInitAnimalHerdAttack(AIEvent as AIEventAnimalAttack);
        }

        if (AIEvent is AIEventAnimalAttackk)
        {
            ReInitAnimalAttack(AIEvent as AIEventAnimalAttackk);
        }

        if (AIEvent is AIEventAnimalNest)
        {
            ReInitAnimalNest(AIEvent as AIEventAnimalNest);
        }

        if (AIEvent is AIEventAnimalDefend)
        {
            ReInitAnimalDefend(AIEvent as AIEventAnimalDefend);
        }

        if (AIEvent is AIEventEnemyAttackPrepare)
        {
            ReInitEnemyAttackPrepare(AIEvent as AIEventEnemyAttackPrepare);
        }

        if (AIEvent is AIEventEnemyAttack)
        {
            ReInitEnemyAttack(AIEvent as AIEventEnemyAttack);
        }

        if (AIEvent is AIEventQuest)
        {
            ReInitQuest(AIEvent as AIEventQuest);
        }

        // End events split on DemoState: a non-idle demo state takes the demo texts, and the idle
        // state takes the normal State-based texts. The two conditions exclude each other, so
        // exactly one of them runs.
        if (AIEvent is AIEventEndEvent && (AIEvent as AIEventEndEvent).DemoState != AIEventEndEvent.DEMO_STATE.IDLE)
        {
            ReInitDemoEndEvent(AIEvent as AIEventEndEvent);
        }

        if (AIEvent is AIEventEndEvent && (AIEvent as AIEventEndEvent).DemoState == AIEventEndEvent.DEMO_STATE.IDLE)
        {
            ReInitEndEvent(AIEvent as AIEventEndEvent);
        }

        if (AIEvent is AIEventRelationShip)
        {
            ReInitRelationShip(AIEvent as AIEventRelationShip);
        }

        if(AIEvent is AIEventInteraction)
        {
            UIEventInfoInteractionPanelScript.ReInit(AIEvent as AIEventInteraction);
        }
    }

    /// <summary>
    /// Refresh hook keyed by AI controller: it redraws only an enemy-attack-prepare or enemy-attack
    /// event whose controller is the one passed in, and only while the panel is shown. Any other
    /// event type is ignored.
    /// </summary>
    public void TryReInitFromAIController(AIControllerBase aiController)
    {
        if (!uiShiftHider.IS_ACTIVE)
            return;

        if (AIEvent is AIEventEnemyAttackPrepare && (AIEvent as AIEventEnemyAttackPrepare).AIController == aiController)
        {
            ReInitEnemyAttackPrepare(AIEvent as AIEventEnemyAttackPrepare);
        }

        if (AIEvent is AIEventEnemyAttack && (AIEvent as AIEventEnemyAttack).AIController == aiController)
        {
            ReInitEnemyAttack(AIEvent as AIEventEnemyAttack);
        }
    }

    /// <summary>
    /// Refresh hook keyed by event: it re-runs the type fillers only when the given event is the
    /// one shown and the panel is visible. Option slots are not rebuilt; only the end-event fillers
    /// also rewrite the title and description.
    /// </summary>
    public void TryReInitFromAIEvent(AIEvent aiEvent)
    {
        if (!uiShiftHider.IS_ACTIVE || AIEvent != aiEvent)
            return;

        ReInitPanels();
    }

    /// <summary>
    /// Per-call refresh: it rewrites the time-left text and, for end events, re-checks whether the
    /// first option may be pressed. It does nothing while the panel is hidden or no event is set.
    /// </summary>
    public void UpdateInfoPanel()
    {
        if (uiShiftHider.IS_ACTIVE && AIEvent != null)
        {
            textTime.text = AIEvent.TimeLeft();

            if (AIEvent is AIEventEndEvent)
            {
                UpdateEndEvent();
            }
        }
    }

    /// <summary>
    /// Resets the parts that the type fillers switch on conditionally: the title, the description
    /// background and the list container.
    /// </summary>
    private void Clear()
    {
        textTitle.text = string.Empty;

        rectTrasformInfoText0Image.gameObject.SetActive(false);
        rectTransformList0.gameObject.SetActive(false);

        scrollPanelsLength = 0;
    }

    /// <summary>
    /// Fills the parts shared by all types: title, time left, colored description, hint and the
    /// go-to-location button. Both attack widgets are hidden first so that only fillers that need
    /// them show them. A color type other than NORMAL, RED or YELLOW on a non-special event leaves
    /// the title color and description text as they were.
    /// </summary>
    private void InitBase(AIEvent aiEvent)
    {
        uiShowAttackComponent.gameObject.SetActive(false);
        goAttackInfo.gameObject.SetActive(false);

        // A special event uses the normal color whatever its color type says; the description is
        // passed to ReplaceColors with the same color as the title.
        if (AIEvent.ItemAIEvent.ColorType == AIEventManager.COLORTYPE.NORMAL || AIEvent.IsSpecialEvent())
        {
            textTitle.color = MainManager.Constants.COLOR_AIEVENTINFO_TEXT_TITLE_NORMAL;
            textInfo0.text = LanguageManager.ReplaceColors(AIEvent.ItemAIEvent.Description, true, MainManager.Constants.COLOR_AIEVENTINFO_TEXT_TITLE_NORMAL);
        }
        else if (AIEvent.ItemAIEvent.ColorType == AIEventManager.COLORTYPE.RED)
        {
            textTitle.color = MainManager.Constants.COLOR_AIEVENTINFO_TEXT_TITLE_RED;
            textInfo0.text = LanguageManager.ReplaceColors(AIEvent.ItemAIEvent.Description, true, MainManager.Constants.COLOR_AIEVENTINFO_TEXT_TITLE_RED);
        }
        else if (AIEvent.ItemAIEvent.ColorType == AIEventManager.COLORTYPE.YELLOW)
        {
            textTitle.color = MainManager.Constants.COLOR_AIEVENTINFO_TEXT_TITLE_YELLOW;
            textInfo0.text = LanguageManager.ReplaceColors(AIEvent.ItemAIEvent.Description, true, MainManager.Constants.COLOR_AIEVENTINFO_TEXT_TITLE_YELLOW);
        }

        textTitle.text = AIEvent.GetName();
        textTime.text = AIEvent.TimeLeft();

        rectTrasformInfoText0Image.gameObject.SetActive(true);

        // The hint must be sized before ReBuildBase, because the scroll view height subtracts the
        // hint container's height.
        TryReInitHint(aiEvent.ItemAIEvent.Hint);

        ReBuildBase();

        // The event decides whether it offers a go-to-location button; the back button is handled
        // separately by the shift-position methods.
        uiButtonGoToLocation.gameObject.SetActive(aiEvent.IsGoToLocationVisible());
    }

    /// <summary>
    /// A null or empty hint disables the text and collapses the container to height 0, so
    /// ReBuildBase gives that space back to the scroll view. Otherwise the text is set and its
    /// laid-out height is copied to the container.
    /// </summary>
    private void TryReInitHint(string hint)
    {
        if (string.IsNullOrEmpty(hint))
        {
            textHint.enabled = false;
            rectTransformTextHintContent.sizeDelta = new Vector2(rectTransformTextHintContent.sizeDelta.x, 0);
        }
        else
        {
            textHint.enabled = true;
            textHint.text = hint;
            // The layout is forced now so that the text rect's sizeDelta.y already reflects the
            // new text in this same frame; without it the container would take the height of the
            // previous hint.
            LayoutRebuilder.ForceRebuildLayoutImmediate(textHint.rectTransform);
            rectTransformTextHintContent.sizeDelta = new Vector2(rectTransformTextHintContent.sizeDelta.x, textHint.rectTransform.sizeDelta.y);
        }
    }

    /// <summary>
    /// Sizes the description block and then the scroll view. The text is rebuilt first, its height
    /// is copied onto the background image, and the image is rebuilt so it wraps the new text.
    /// </summary>
    private void ReBuildBase()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrasformInfoText0);
        rectTrasformInfoText0Image.sizeDelta = new Vector2(rectTrasformInfoText0Image.sizeDelta.x, rectTrasformInfoText0.sizeDelta.y);
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrasformInfoText0Image);

        // With options of 98 and a hint of 40, the scroll view gets 458 - 98 - 40 = 320. The
        // option length comes from the latest CreateOptionSlots call and the hint height from the
        // latest TryReInitHint call.
        rectTrasformScrollView.sizeDelta = new Vector2(rectTrasformScrollView.sizeDelta.x, SIZE_SCROLL_VIEW - optionPanelsLength - rectTransformTextHintContent.sizeDelta.y);

    }

    /// <summary>
    /// Ground strikes list the combined messages that CreateMsgsCombinedItem builds for the main
    /// owner. Every other strike type lists one message per effect info, keeping only infos whose
    /// OwnerID is the main owner.
    /// </summary>
    private void ReInitLightingStrike(AIEventLightingStrike aiEvent)
    {
        // Each filler follows the same pattern: show the list, hide all pooled rows, then take one
        // row per entry from GetUIListSlot0. Without the hide step, rows from the previous fill
        // would stay visible after the new ones.
        rectTransformList0.gameObject.SetActive(true);
        SetAllInfoMsgPanelsAvtiveFalse();

        if (aiEvent.Type == AIEventLightingStrike.TYPE.GROUND)
        {
            List<string> arrayMsg = aiEvent.AIEventBCEffectInfos.CreateMsgsCombinedItem(NTSettings.MAIN_OWNER_ID);
            for (int index = 0; index < arrayMsg.Count; index++)
            {
                UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
                itemInfoPanelScript.ReInit(null, arrayMsg[index]);
            }
        }
        else
        {
            for (int index = 0; index < aiEvent.AIEventBCEffectInfos.Infos.Count; index++)
            {
                if (aiEvent.AIEventBCEffectInfos.Infos[index].OwnerID != NTSettings.MAIN_OWNER_ID)
                    continue;

                UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
                itemInfoPanelScript.ReInit(null, AIEventEffectInfo.CreateMsg(aiEvent.AIEventBCEffectInfos.Infos[index]));
            }
        }

        // The list is rebuilt before the content so that the content's layout sees the list's new
        // height.
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformList0);

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrasformContent);
    }

    /// <summary>
    /// Lists the controller's NPCs by full name, or its captives when the request type is
    /// CAPTIVES_FLEE. NPCs whose interact type is the wanderer barter, any trader type or trade
    /// item get that type's message appended.
    /// </summary>
    private void ReInitColonistRequest(AIEventColonistRequest aiEvent)
    {
        rectTransformList0.gameObject.SetActive(true);
        SetAllInfoMsgPanelsAvtiveFalse();

        List<Npc> List = aiEvent.AIController.Npcs;
        if (aiEvent.Type == AIEventColonistRequest.TYPE.CAPTIVES_FLEE)
        {
            List = aiEvent.AIController.GetNpcsCaptives();
        }

        for (int index = 0; index < List.Count; index++)
        {
            UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();

            Npc npc = List[index];
            // A null entry still takes a row; in the else branch the entry is null, so the ternary
            // there always yields "unknown".
            if(npc != null)
            {
                string text = List[index].CreatureControlInfo.GetFullName();

                if(npc.NpcInteractController.InteractType == NpcInteractController.INTERACT_TYPE.WANDERER_BARTER ||
                    npc.NpcInteractController.InteractType == NpcInteractController.INTERACT_TYPE.TRADER_WEAPONS ||
                    npc.NpcInteractController.InteractType == NpcInteractController.INTERACT_TYPE.TRADER_FOOD ||
                    npc.NpcInteractController.InteractType == NpcInteractController.INTERACT_TYPE.TRADER_MATERIALS ||
                    npc.NpcInteractController.InteractType == NpcInteractController.INTERACT_TYPE.TRADER_SPECIAL ||
                    npc.NpcInteractController.InteractType == NpcInteractController.INTERACT_TYPE.TRADER_SUSPICIOUS ||
                    npc.NpcInteractController.InteractType == NpcInteractController.INTERACT_TYPE.TRADER_COLONISTS ||
                    npc.NpcInteractController.InteractType == NpcInteractController.INTERACT_TYPE.TRADE_ITEM)
                {
                    // The interact type's message is inserted into the PCT.DEF_VALUE_S entry and
                    // appended after the name.
                    text += LanguageManager.GetEntryAndReplaceValues(PCT.DEF_VALUE_S, NpcInteractController.GetInteractTypeMsg(npc.NpcInteractController.InteractType));
                }

                itemInfoPanelScript.ReInit(null, text);
            }
            else
            {
                itemInfoPanelScript.ReInit(null, List[index] == null ? "unknown" : List[index].CreatureControlInfo.GetFullName());
            }
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformList0);

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrasformContent);
    }

    /// <summary>
    /// A single row with the broken-down colonist's full name, or "unknown" when the event has no
    /// NPC.
    /// </summary>
    private void ReInitColonistBreakDown(AIEventColonistBreakDown aiEvent)
    {
        rectTransformList0.gameObject.SetActive(true);
        SetAllInfoMsgPanelsAvtiveFalse();

        UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
        itemInfoPanelScript.ReInit(null, aiEvent.Npc == null ? "unknown" : aiEvent.Npc.CreatureControlInfo.GetFullName());

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformList0);

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrasformContent);
    }

    /// <summary>
    /// NPCs in NpcsA are labeled with the victim entry and NPCs in NpcsB with the hunter entry.
    /// Each row also shows the diplomacy between the main owner and that NPC's owner, wrapped in
    /// "[" and "]".
    /// </summary>
    private void ReInitNpcPlayerGroup(AIEventNpcPlayerGroup aiEvent)
    {
        rectTransformList0.gameObject.SetActive(true);
        SetAllInfoMsgPanelsAvtiveFalse();

        foreach(Npc item in aiEvent.AIController.NpcsA)
        {
            UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
            // The ternary covers the whole concatenation, so a null NPC produces just "unknown"
            // with no label or diplomacy text.
            itemInfoPanelScript.ReInit(null, item == null ? "unknown" : item.CreatureControlInfo.GetFullName() + "<b> (" + LanguageManager.GetEntry("aievent_infopanel_playergroup_effect_victim") + ") " + AIPlayerManager.GetColoredMsgDiplomacy(AIPlayerManager.GetDiplomacyType(NTSettings.MAIN_OWNER_ID, item.NTIdentity.OwnerID), "[", "]"));
        }

        foreach (Npc item in aiEvent.AIController.NpcsB)
        {
            UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
            itemInfoPanelScript.ReInit(null, item == null ? "unknown" : item.CreatureControlInfo.GetFullName() + "<b> (" + LanguageManager.GetEntry("aievent_infopanel_playergroup_effect_hunter") + ") " + AIPlayerManager.GetColoredMsgDiplomacy(AIPlayerManager.GetDiplomacyType(NTSettings.MAIN_OWNER_ID, item.NTIdentity.OwnerID), "[", "]"));
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformList0);

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrasformContent);
    }

    /// <summary>
    /// Pairs a creature item type with how many creatures of that type were counted. It is a value
    /// type, so an update must read the entry, change the copy and write it back.
    /// </summary>
    struct TypeSum
    {
        public object ReferencedObject;
        public int Count;
    }

    /// <summary>
    /// Scratch dictionary and list shared by every instance of this class and reused by all
    /// creature-counting fillers. Each filler clears both before counting, so nothing carries over
    /// between fills.
    /// </summary>
    private static Dictionary<object, TypeSum> typeSums = new Dictionary<object, TypeSum>();
    private static List<TypeSum> typeSumsSorted = new List<TypeSum>();

    /// <summary>
    /// Groups the controller's creatures by ItemCreature, sorts the groups by item ID, and writes
    /// one row per type: the title followed by the count inserted into PCT.DEF_TIMES_X_S. For
    /// example, three creatures of one type and one of another give two rows with counts 3 and 1.
    /// </summary>
    private void ReInitAnimalHerdAttack(AIEventAnimalAttack aiEvent)
    {
        rectTransformList0.gameObject.SetActive(true);
        SetAllInfoMsgPanelsAvtiveFalse();

        typeSums.Clear(); typeSumsSorted.Clear();
        foreach (Creature creature in aiEvent.AIController.Creatures)
        {
            if (typeSums.ContainsKey(creature.ItemCreature))
            {
                // Because TypeSum is a struct, incrementing t alone would not change the
                // dictionary; the write-back on the next lines stores the new count.
                TypeSum t = typeSums[creature.ItemCreature];
                t.Count++;
                typeSums[creature.ItemCreature] = t;
            }
            else
            {
                typeSums.Add(creature.ItemCreature, new TypeSum() { ReferencedObject = creature.ItemCreature, Count = 1 });
            }
        }

        foreach (KeyValuePair<object, TypeSum> item in typeSums)
        {
            typeSumsSorted.Add(item.Value);
        }
        // Sorting by PSIItem.ID ascending gives a fixed row order on each refresh, since the order
        // in which the dictionary is enumerated is not what the display should depend on.
        typeSumsSorted.Sort((TypeSum x, TypeSum y) => (x.ReferencedObject as ItemCreature).PSIItem.ID.CompareTo((y.ReferencedObject as ItemCreature).PSIItem.ID));

        foreach (TypeSum creatureSum in typeSumsSorted)
        {
            UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
            itemInfoPanelScript.ReInit(null, (creatureSum.ReferencedObject as ItemCreature).PSIItem.Title + LanguageManager.GetEntryAndReplaceValues(PCT.DEF_TIMES_X_S, creatureSum.Count.ToString()));
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformList0);

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrasformContent);
    }

    /// <summary>
    /// Same per-type creature count as the herd attack, plus the attack-info box. It is titled with
    /// the target entry and shows the title of the AI player the controller reports as its target.
    /// </summary>
    private void ReInitAnimalAttack(AIEventAnimalAttackk aiEvent)
    {
        rectTransformList0.gameObject.SetActive(true);
        SetAllInfoMsgPanelsAvtiveFalse();
        goAttackInfo.gameObject.SetActive(true);

        textAttackInfoTitle.text = LanguageManager.GetEntry("ui_ingame_event_info_attackinfo_target_title");
        textAttackInfoInfo.text = AIPlayerManager.GetAIPlayer(aiEvent.AIController.GetAIPlayerIDTarget()).Title;

        typeSums.Clear(); typeSumsSorted.Clear();
        foreach (Creature creature in aiEvent.AIController.Creatures)
        {
            if (typeSums.ContainsKey(creature.ItemCreature))
            {
                TypeSum t = typeSums[creature.ItemCreature];
                t.Count++;
                typeSums[creature.ItemCreature] = t;
            }
            else
            {
                typeSums.Add(creature.ItemCreature, new TypeSum() { ReferencedObject = creature.ItemCreature, Count = 1 });
            }
        }

        foreach (KeyValuePair<object, TypeSum> item in typeSums)
        {
            typeSumsSorted.Add(item.Value);
        }
        typeSumsSorted.Sort((TypeSum x, TypeSum y) => (x.ReferencedObject as ItemCreature).PSIItem.ID.CompareTo((y.ReferencedObject as ItemCreature).PSIItem.ID));

        foreach (TypeSum creatureSum in typeSumsSorted)
        {
            UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
            itemInfoPanelScript.ReInit(null, (creatureSum.ReferencedObject as ItemCreature).PSIItem.Title + LanguageManager.GetEntryAndReplaceValues(PCT.DEF_TIMES_X_S, creatureSum.Count.ToString()));
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformList0);

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrasformContent);
    }

    /// <summary>
    /// DEFAULT and ATTACK_FINAL count every creature of the nest. ATTACK counts only creatures
    /// whose job state is ATTACK, and DEFEND only those in state DEFEND. For any other nest type,
    /// all rows stay hidden and the list is empty.
    /// </summary>
    private void ReInitAnimalNest(AIEventAnimalNest aiEvent)
    {
        rectTransformList0.gameObject.SetActive(true);
        SetAllInfoMsgPanelsAvtiveFalse();

        if (aiEvent.Type == AIEventAnimalNest.TYPE.DEFAULT)
        {
            typeSums.Clear(); typeSumsSorted.Clear();
            foreach (Creature creature in aiEvent.AIController.Creatures)
            {
                if (typeSums.ContainsKey(creature.ItemCreature))
                {
                    TypeSum t = typeSums[creature.ItemCreature];
                    t.Count++;
                    typeSums[creature.ItemCreature] = t;
                }
                else
                {
                    typeSums.Add(creature.ItemCreature, new TypeSum() { ReferencedObject = creature.ItemCreature, Count = 1 });
                }
            }

            foreach (KeyValuePair<object, TypeSum> item in typeSums)
            {
                typeSumsSorted.Add(item.Value);
            }
            typeSumsSorted.Sort((TypeSum x, TypeSum y) => (x.ReferencedObject as ItemCreature).PSIItem.ID.CompareTo((y.ReferencedObject as ItemCreature).PSIItem.ID));

            foreach (TypeSum creatureSum in typeSumsSorted)
            {
                UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
                itemInfoPanelScript.ReInit(null, (creatureSum.ReferencedObject as ItemCreature).PSIItem.Title + LanguageManager.GetEntryAndReplaceValues(PCT.DEF_TIMES_X_S, creatureSum.Count.ToString()));
            }
        }
        else if (aiEvent.Type == AIEventAnimalNest.TYPE.ATTACK)
        {
            typeSums.Clear(); typeSumsSorted.Clear();
            foreach (Creature creature in aiEvent.AIController.Creatures)
            {
                // The per-creature job state comes from the controller's state controller;
                // creatures in any other state are left out of the count.
                if (aiEvent.AIController.AICCreatureStateController.GetState<AIControllerAnimalNest.JOB_STATE>(creature) == AIControllerAnimalNest.JOB_STATE.ATTACK)
                {
                    if (typeSums.ContainsKey(creature.ItemCreature))
                    {
                        TypeSum t = typeSums[creature.ItemCreature];
                        t.Count++;
                        typeSums[creature.ItemCreature] = t;
                    }
                    else
                    {
                        typeSums.Add(creature.ItemCreature, new TypeSum() { ReferencedObject = creature.ItemCreature, Count = 1 });
                    }
                }
            }

            foreach (KeyValuePair<object, TypeSum> item in typeSums)
            {
                typeSumsSorted.Add(item.Value);
            }
            typeSumsSorted.Sort((TypeSum x, TypeSum y) => (x.ReferencedObject as ItemCreature).PSIItem.ID.CompareTo((y.ReferencedObject as ItemCreature).PSIItem.ID));

            foreach (TypeSum creatureSum in typeSumsSorted)
            {
                UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
                itemInfoPanelScript.ReInit(null, (creatureSum.ReferencedObject as ItemCreature).PSIItem.Title + LanguageManager.GetEntryAndReplaceValues(PCT.DEF_TIMES_X_S, creatureSum.Count.ToString()));
            }
        }
        else if (aiEvent.Type == AIEventAnimalNest.TYPE.DEFEND)
        {
            typeSums.Clear(); typeSumsSorted.Clear();
            foreach (Creature creature in aiEvent.AIController.Creatures)
            {
                if (aiEvent.AIController.AICCreatureStateController.GetState<AIControllerAnimalNest.JOB_STATE>(creature) == AIControllerAnimalNest.JOB_STATE.DEFEND)
                {
                    if (typeSums.ContainsKey(creature.ItemCreature))
                    {
                        TypeSum t = typeSums[creature.ItemCreature];
                        t.Count++;
                        typeSums[creature.ItemCreature] = t;
                    }
                    else
                    {
                        typeSums.Add(creature.ItemCreature, new TypeSum() { ReferencedObject = creature.ItemCreature, Count = 1 });
                    }
                }
            }

            foreach (KeyValuePair<object, TypeSum> item in typeSums)
            {
                typeSumsSorted.Add(item.Value);
            }
            typeSumsSorted.Sort((TypeSum x, TypeSum y) => (x.ReferencedObject as ItemCreature).PSIItem.ID.CompareTo((y.ReferencedObject as ItemCreature).PSIItem.ID));

            foreach (TypeSum creatureSum in typeSumsSorted)
            {
                UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
                itemInfoPanelScript.ReInit(null, (creatureSum.ReferencedObject as ItemCreature).PSIItem.Title + LanguageManager.GetEntryAndReplaceValues(PCT.DEF_TIMES_X_S, creatureSum.Count.ToString()));
            }
        }
        else if (aiEvent.Type == AIEventAnimalNest.TYPE.ATTACK_FINAL)
        {
            typeSums.Clear(); typeSumsSorted.Clear();
            foreach (Creature creature in aiEvent.AIController.Creatures)
            {
                if (typeSums.ContainsKey(creature.ItemCreature))
                {
                    TypeSum t = typeSums[creature.ItemCreature];
                    t.Count++;
                    typeSums[creature.ItemCreature] = t;
                }
                else
                {
                    typeSums.Add(creature.ItemCreature, new TypeSum() { ReferencedObject = creature.ItemCreature, Count = 1 });
                }
            }

            foreach (KeyValuePair<object, TypeSum> item in typeSums)
            {
                typeSumsSorted.Add(item.Value);
            }
            typeSumsSorted.Sort((TypeSum x, TypeSum y) => (x.ReferencedObject as ItemCreature).PSIItem.ID.CompareTo((y.ReferencedObject as ItemCreature).PSIItem.ID));

            foreach (TypeSum creatureSum in typeSumsSorted)
            {
                UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
                itemInfoPanelScript.ReInit(null, (creatureSum.ReferencedObject as ItemCreature).PSIItem.Title + LanguageManager.GetEntryAndReplaceValues(PCT.DEF_TIMES_X_S, creatureSum.Count.ToString()));
            }
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformList0);

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrasformContent);
    }

    /// <summary>
    /// A DEFEND event titles the attack-info box with the trigger entry, and an ATTACK event with
    /// the target entry; both show the target AI player's title. Other types leave the box hidden,
    /// as InitBase left it. The creature rows are counted the same way for every type.
    /// </summary>
    private void ReInitAnimalDefend(AIEventAnimalDefend aiEvent)
    {
        rectTransformList0.gameObject.SetActive(true);
        SetAllInfoMsgPanelsAvtiveFalse();

        typeSums.Clear(); typeSumsSorted.Clear();

        if (aiEvent.Type == AIEventAnimalDefend.TYPE.DEFEND)
        {
            goAttackInfo.gameObject.SetActive(true);
            textAttackInfoTitle.text = LanguageManager.GetEntry("ui_ingame_event_info_attackinfo_trigger_title");
            textAttackInfoInfo.text = AIPlayerManager.GetAIPlayer(aiEvent.AIController.GetAIPlayerIDTarget()).Title;
        }
        else if (aiEvent.Type == AIEventAnimalDefend.TYPE.ATTACK)
        {
            goAttackInfo.gameObject.SetActive(true);
            textAttackInfoTitle.text = LanguageManager.GetEntry("ui_ingame_event_info_attackinfo_target_title");
            textAttackInfoInfo.text = AIPlayerManager.GetAIPlayer(aiEvent.AIController.GetAIPlayerIDTarget()).Title;
        }

        foreach (Creature creature in aiEvent.AIController.Creatures)
        {
            if (typeSums.ContainsKey(creature.ItemCreature))
            {
                TypeSum t = typeSums[creature.ItemCreature];
                t.Count++;
                typeSums[creature.ItemCreature] = t;
            }
            else
            {
                typeSums.Add(creature.ItemCreature, new TypeSum() { ReferencedObject = creature.ItemCreature, Count = 1 });
            }
        }

        foreach (KeyValuePair<object, TypeSum> item in typeSums)
        {
            typeSumsSorted.Add(item.Value);
        }
        typeSumsSorted.Sort((TypeSum x, TypeSum y) => (x.ReferencedObject as ItemCreature).PSIItem.ID.CompareTo((y.ReferencedObject as ItemCreature).PSIItem.ID));

        foreach (TypeSum creatureSum in typeSumsSorted)
        {
            UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
            itemInfoPanelScript.ReInit(null, (creatureSum.ReferencedObject as ItemCreature).PSIItem.Title + LanguageManager.GetEntryAndReplaceValues(PCT.DEF_TIMES_X_S, creatureSum.Count.ToString()));
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformList0);

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrasformContent);
    }

    /// <summary>
    /// Shows the attack component with the event's second description and lists the controller's
    /// NPCs. A name gets both weapon and block names appended when both are set, only the weapon
    /// name when just the weapon is set, and nothing when the weapon is not set.
    /// </summary>
    private void ReInitEnemyAttackPrepare(AIEventEnemyAttackPrepare aiEvent)
    {
        uiShowAttackComponent.gameObject.SetActive(true);
        uiShowAttackComponent.ReInit(aiEvent, aiEvent.AIController, aiEvent.ItemAIEvent.Description2);

        rectTransformList0.gameObject.SetActive(true);
        SetAllInfoMsgPanelsAvtiveFalse();

        foreach (Npc npc in aiEvent.AIController.Npcs)
        {
            UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
            // This initial value is never displayed: a non-null NPC overwrites it with its name,
            // and a null NPC gets the literal "unknown" at the ReInit call below.
            string name = "unkown";

            if (npc != null)
            {
                name = npc.CreatureControlInfo.GetFullName();

                if (!npc.NpcItemUseController.ItemUnitWeapon.IsNull() && !npc.NpcItemUseController.ItemUnitWeaponBlock.IsNull())
                {
                    // The two item names are inserted into the PCT.DEF_VALUE2_S entry; the
                    // single-weapon case below uses PCT.DEF_VALUE_S.
                    name += LanguageManager.GetEntryAndReplaceValues(PCT.DEF_VALUE2_S, npc.NpcItemUseController.ItemUnitWeapon.GetName(), npc.NpcItemUseController.ItemUnitWeaponBlock.GetName());
                }
                else if (!npc.NpcItemUseController.ItemUnitWeapon.IsNull())
                {
                    name += LanguageManager.GetEntryAndReplaceValues(PCT.DEF_VALUE_S, npc.NpcItemUseController.ItemUnitWeapon.GetName());
                }
            }

            itemInfoPanelScript.ReInit(null, npc == null ? "unknown" : name);
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformList0);

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrasformContent);
    }

    /// <summary>
    /// Same layout and NPC naming as the prepare phase. It is also the method
    /// TryReInitFromAIController calls when this event's controller changes.
    /// </summary>
    private void ReInitEnemyAttack(AIEventEnemyAttack aiEvent)
    {
        uiShowAttackComponent.gameObject.SetActive(true);
        uiShowAttackComponent.ReInit(aiEvent, aiEvent.AIController, aiEvent.ItemAIEvent.Description2);

        rectTransformList0.gameObject.SetActive(true);
        SetAllInfoMsgPanelsAvtiveFalse();

        foreach (Npc npc in aiEvent.AIController.Npcs)
        {
            UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
            string name = "unkown";

            if (npc != null)
            {
                name = npc.CreatureControlInfo.GetFullName();

                if (!npc.NpcItemUseController.ItemUnitWeapon.IsNull() && !npc.NpcItemUseController.ItemUnitWeaponBlock.IsNull())
                {
                    name += LanguageManager.GetEntryAndReplaceValues(PCT.DEF_VALUE2_S, npc.NpcItemUseController.ItemUnitWeapon.GetName(), npc.NpcItemUseController.ItemUnitWeaponBlock.GetName());
                }
                else if (!npc.NpcItemUseController.ItemUnitWeapon.IsNull())
                {
                    name += LanguageManager.GetEntryAndReplaceValues(PCT.DEF_VALUE_S, npc.NpcItemUseController.ItemUnitWeapon.GetName());
                }
            }

            itemInfoPanelScript.ReInit(null, npc == null ? "unknown" : name);
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformList0);

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrasformContent);
    }

    /// <summary>
    /// Only the QUEST_ITEM_NEST_ATTACK type fills anything: a trigger-titled attack-info box with
    /// the target AI player, and per-type creature counts. For other quest types the list is left
    /// exactly as it was before the call.
    /// </summary>
    private void ReInitQuest(AIEventQuest aiEvent)
    {
        if (aiEvent.Type == AIEventQuest.TYPE.QUEST_ITEM_NEST_ATTACK)
        {
            rectTransformList0.gameObject.SetActive(true);
            SetAllInfoMsgPanelsAvtiveFalse();

            typeSums.Clear(); typeSumsSorted.Clear();
            goAttackInfo.gameObject.SetActive(true);
            textAttackInfoTitle.text = LanguageManager.GetEntry("ui_ingame_event_info_attackinfo_trigger_title");
            textAttackInfoInfo.text = AIPlayerManager.GetAIPlayer(aiEvent.AIController.GetAIPlayerIDTarget()).Title;

            foreach (Creature creature in aiEvent.AIController.Creatures)
            {
                if (typeSums.ContainsKey(creature.ItemCreature))
                {
                    TypeSum t = typeSums[creature.ItemCreature];
                    t.Count++;
                    typeSums[creature.ItemCreature] = t;
                }
                else
                {
                    typeSums.Add(creature.ItemCreature, new TypeSum() { ReferencedObject = creature.ItemCreature, Count = 1 });
                }
            }

            foreach (KeyValuePair<object, TypeSum> item in typeSums)
            {
                typeSumsSorted.Add(item.Value);
            }
            typeSumsSorted.Sort((TypeSum x, TypeSum y) => (x.ReferencedObject as ItemCreature).PSIItem.ID.CompareTo((y.ReferencedObject as ItemCreature).PSIItem.ID));

            foreach (TypeSum creatureSum in typeSumsSorted)
            {
                UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
                itemInfoPanelScript.ReInit(null, (creatureSum.ReferencedObject as ItemCreature).PSIItem.Title + LanguageManager.GetEntryAndReplaceValues(PCT.DEF_TIMES_X_S, creatureSum.Count.ToString()));
            }

            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformList0);

            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrasformContent);
        }
    }

    /// <summary>
    /// Only the partner, fight, marriage and breakup types fill the list; other relationship types
    /// leave it as it was.
    /// </summary>
    private void ReInitRelationShip(AIEventRelationShip aiEvent)
    {
        if(aiEvent.Type == AIEventRelationShip.TYPE.PARTNER || aiEvent.Type == AIEventRelationShip.TYPE.FIGHT || aiEvent.Type == AIEventRelationShip.TYPE.MARRIAGE || aiEvent.Type == AIEventRelationShip.TYPE.BREAKUP)
        {
            rectTransformList0.gameObject.SetActive(true);
            SetAllInfoMsgPanelsAvtiveFalse();

            // The flag is set to true right before it is tested, so each row shows the NPC's full
            // name followed by the diplomacy between the main owner's AI player and the NPC's AI
            // player.
            bool showDialpmatic = true;

            List<Npc> npcs = aiEvent.GetNpcs();
            if (showDialpmatic)
            {
                foreach (Npc npc in npcs)
                {
                    UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
                    itemInfoPanelScript.ReInit(null, npc.CreatureControlInfo.GetFullName() + " " + AIPlayerManager.GetDiplomacyTypeWithOtherPlayerName(AIPlayerManager.GetAIPlayer(NTSettings.MAIN_OWNER_ID), npc.NTIdentity.GetAIPlayer()));
                }
            }
            else
            {
                foreach (Npc npc in npcs)
                {
                    UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
                    itemInfoPanelScript.ReInit(null, npc.CreatureControlInfo.GetFullName());
                }
            }

            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformList0);

            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrasformContent);
        }
    }

    /// <summary>
    /// Demo texts are stored per state in arrays on the end-event info and indexed by the DemoState
    /// value minus 1. For example, a DemoState with int value 2 reads element 1. A value of 0 or
    /// less returns before anything is written.
    /// </summary>
    private void ReInitDemoEndEvent(AIEventEndEvent aiEvent)
    {
        int demoState = (int)aiEvent.DemoState - 1;
        if (demoState < 0)
            return;

        Sprite sprite = aiEvent.ItemAIEvent.AIEventEndEventInfo.Sprites[demoState];
        string title = aiEvent.ItemAIEvent.AIEventEndEventInfo.Titles[demoState];
        string description = aiEvent.ItemAIEvent.AIEventEndEventInfo.Descriptions[demoState];
        string hint = aiEvent.ItemAIEvent.AIEventEndEventInfo.Hints[demoState];
        string list = aiEvent.ItemAIEvent.AIEventEndEventInfo.Lists[demoState];

        // These overwrite the title and description that InitBase set, so the base layout is
        // rebuilt afterwards to fit the new text.
        textTitle.text = title;
        textInfo0.text = description;

        ReBuildBase();
        TryReInitHint(hint);

        // The list text is split on '\n' and each line becomes its own row; an empty or null list
        // adds no rows.
        if (!string.IsNullOrEmpty(list))
        {
            rectTransformList0.gameObject.SetActive(true);
            SetAllInfoMsgPanelsAvtiveFalse();

            string[] listArray = new string[0];
            if (!string.IsNullOrEmpty(list))
            {
                listArray = list.Split('\n');
            }

            List<string> listList = new List<string>(listArray);

            foreach (string item in listList)
            {
                UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
                itemInfoPanelScript.ReInit(null, item);
            }
        }

        // Both rebuilds run even when no rows were added, so the content height follows whatever
        // the list currently holds.
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformList0);

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrasformContent);
    }

    /// <summary>
    /// Keeps the first option's enabled state in step with the space program of the event's single
    /// owner. While a start-test state is active, the option is enabled only if the test phase is
    /// valid; in CHOOSE_CREW, only if the launch is valid. In any other state the option keeps
    /// whatever it was last set to.
    /// </summary>
    private void UpdateEndEvent()
    {
        BuildComponentSpaceProgram buildComponentSpaceProgram = AIEndEventManager.GetBuildComponentSpaceProgram(AIEvent.GetOwnerIDSingle());
        if(buildComponentSpaceProgram == null)
            return;

        if (buildComponentSpaceProgram.State == AIEndEventManager.SP_STATE.START_TEST_0 ||
            buildComponentSpaceProgram.State == AIEndEventManager.SP_STATE.START_TEST_1 ||
            buildComponentSpaceProgram.State == AIEndEventManager.SP_STATE.START_TEST_2)
        {
            // Returns when no option slot exists yet, so indexing slot 0 cannot throw.
            if (uiOptionsSlots.Count == 0)
                return;

            uiOptionsSlots[0].SetEnabled(buildComponentSpaceProgram.SPTestPrepareInfoAll.IsStartTestPhaseValid());
        }

        if (buildComponentSpaceProgram.State == AIEndEventManager.SP_STATE.CHOOSE_CREW)
        {
            if (uiOptionsSlots.Count == 0)
                return;

            uiOptionsSlots[0].SetEnabled(buildComponentSpaceProgram.SPNpcsInfoAll.IsLaunchSpaceShipValid());
        }
    }

    /// <summary>
    /// Indexes the per-state texts by State minus 1, the same way the demo variant uses DemoState.
    /// It then adds rows for the current build, refuel and list steps, and finally re-checks the
    /// first option.
    /// </summary>
    private void ReInitEndEvent(AIEventEndEvent aiEvent)
    {
        int state = (int)aiEvent.State - 1;
        if (state < 0)
            return;

        Sprite sprite = aiEvent.ItemAIEvent.AIEventEndEventInfo.Sprites[state];
        string title = aiEvent.ItemAIEvent.AIEventEndEventInfo.Titles[state];
        string description = aiEvent.ItemAIEvent.AIEventEndEventInfo.Descriptions[state];
        string hint = aiEvent.ItemAIEvent.AIEventEndEventInfo.Hints[state];
        string list = aiEvent.ItemAIEvent.AIEventEndEventInfo.Lists[state];

        textTitle.text = title;
        textInfo0.text = description;

        ReBuildBase();
        TryReInitHint(hint);

        // When the owner has no space program, the method returns here, after the texts are set
        // but before any list rows, layout rebuild or option check.
        BuildComponentSpaceProgram buildComponentSpaceProgram = AIEndEventManager.GetBuildComponentSpaceProgram(aiEvent.GetOwnerIDSingle());
        if(buildComponentSpaceProgram == null)
            return;

        List<string> boxList = new List<string>();

        // Each build state adds two rows, a research step and a build step, both naming the module
        // for that state.
        if(aiEvent.State == AIEndEventManager.SP_STATE.BUILD_THRUSTERS)
        {
            rectTransformList0.gameObject.SetActive(true);
            SetAllInfoMsgPanelsAvtiveFalse();

            boxList.Add(LanguageManager.GetEntryAndReplaceValuesHL("ui_ingame_event_info_endevent_msg_reserach", true, false, buildComponentSpaceProgram.SPBuildModuleInfoThrusters.PSI.Title));
            boxList.Add(LanguageManager.GetEntryAndReplaceValuesHL("ui_ingame_event_info_endevent_msg_build", true, false, buildComponentSpaceProgram.SPBuildModuleInfoThrusters.PSI.Title));

            for (int index = 0; index < boxList.Count; index++)
            {
                UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
                itemInfoPanelScript.ReInit(null, boxList[index]);
            }
        }
        else if(aiEvent.State == AIEndEventManager.SP_STATE.BUILD_SUPPLYMODULE)
        {
            rectTransformList0.gameObject.SetActive(true);
            SetAllInfoMsgPanelsAvtiveFalse();

            boxList.Add(LanguageManager.GetEntryAndReplaceValuesHL("ui_ingame_event_info_endevent_msg_reserach", true, false, buildComponentSpaceProgram.SPBuildModuleInfoSupplyModule.PSI.Title));
            boxList.Add(LanguageManager.GetEntryAndReplaceValuesHL("ui_ingame_event_info_endevent_msg_build", true, false, buildComponentSpaceProgram.SPBuildModuleInfoSupplyModule.PSI.Title));

            for (int index = 0; index < boxList.Count; index++)
            {
                UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
                itemInfoPanelScript.ReInit(null, boxList[index]);
            }
        }
        else if (aiEvent.State == AIEndEventManager.SP_STATE.BUILD_COCKPIT)
        {
            rectTransformList0.gameObject.SetActive(true);
            SetAllInfoMsgPanelsAvtiveFalse();

            boxList.Add(LanguageManager.GetEntryAndReplaceValuesHL("ui_ingame_event_info_endevent_msg_reserach", true, false, buildComponentSpaceProgram.SPBuildModuleInfoCockpit.PSI.Title));
            boxList.Add(LanguageManager.GetEntryAndReplaceValuesHL("ui_ingame_event_info_endevent_msg_build", true, false, buildComponentSpaceProgram.SPBuildModuleInfoCockpit.PSI.Title));

            for (int index = 0; index < boxList.Count; index++)
            {
                UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
                itemInfoPanelScript.ReInit(null, boxList[index]);
            }
        }
        else if (aiEvent.State == AIEndEventManager.SP_STATE.REFUEL_SPACESHIP)
        {
            rectTransformList0.gameObject.SetActive(true);
            SetAllInfoMsgPanelsAvtiveFalse();

            // Every bin slot is checked against both item kinds; a slot whose item counts as
            // thruster fuel and as supply adds two rows.
            foreach (BCIBSlot bcibSlot in buildComponentSpaceProgram.SPRefuelInfoAll.BCIB.BCIBSlots)
            {
                if (buildComponentSpaceProgram.SPRefuelInfoAll.IsItemTruster(bcibSlot.ItemUnitResource.Item))
                {
                    // The slot's current count and required count are inserted into the
                    // PCT.DEF_OF2 entry, for example 3 and 10, after the item title.
                    string amountMsg = bcibSlot.ItemUnitResource.Item.PSIItem.Title + LanguageManager.GetEntryAndReplaceValues(PCT.DEF_OF2, bcibSlot.ItemUnitResource.Count.ToString(), bcibSlot.RequiredCount.ToString());
                    boxList.Add(LanguageManager.GetEntryAndReplaceValuesHL("ui_ingame_event_info_endevent_msg_refuel", true, false, buildComponentSpaceProgram.SPBuildModuleInfoThrusters.PSI.Title, amountMsg));
                }

                if (buildComponentSpaceProgram.SPRefuelInfoAll.IsItemSupply(bcibSlot.ItemUnitResource.Item))
                {
                    string amountMsg = bcibSlot.ItemUnitResource.Item.PSIItem.Title + LanguageManager.GetEntryAndReplaceValues(PCT.DEF_OF2, bcibSlot.ItemUnitResource.Count.ToString(), bcibSlot.RequiredCount.ToString());
                    boxList.Add(LanguageManager.GetEntryAndReplaceValuesHL("ui_ingame_event_info_endevent_msg_load", true, false, buildComponentSpaceProgram.SPBuildModuleInfoSupplyModule.PSI.Title, amountMsg));
                }
            }

            for (int index = 0; index < boxList.Count; index++)
            {
                UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
                itemInfoPanelScript.ReInit(null, boxList[index]);
            }
        }

        // The static per-state list text is appended after the computed rows, one row per line.
        if (!string.IsNullOrEmpty(list))
        {
            rectTransformList0.gameObject.SetActive(true);
            SetAllInfoMsgPanelsAvtiveFalse();

            string[] listArray = new string[0];
            if (!string.IsNullOrEmpty(list))
            {
                listArray = list.Split('\n');
            }

            List<string> listList = new List<string>(listArray);

            foreach (string item in listList)
            {
                UIEventInfoListSlotPanelScript itemInfoPanelScript = GetUIListSlot0();
                itemInfoPanelScript.ReInit(null, item);
            }
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransformList0);

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrasformContent);

        // Runs the option check right away so the first option's enabled state is correct without
        // waiting for the next UpdateInfoPanel call.
        UpdateEndEvent();
    }

    /// <summary>
    /// Returns the first pooled row that is inactive. If none is free, a new one is created from
    /// prefabListComponent under rectTransformList0, with the pool list handed to the create call.
    /// The row is activated before it is returned, so the next call skips it. This only yields a
    /// clean list if the caller hid all rows first.
    /// </summary>
    private UIEventInfoListSlotPanelScript GetUIListSlot0()
    {
        UIEventInfoListSlotPanelScript itemInfoPanelScript = null;

        foreach (UIEventInfoListSlotPanelScript script in uiListSlots0)
        {
            if (!script.gameObject.activeSelf)
            {
                itemInfoPanelScript = script;
                break;
            }
        }

        if (itemInfoPanelScript == null)
        {
            itemInfoPanelScript = UITools.CreateAndLinkPanelPrefab<UIEventInfoListSlotPanelScript>(prefabListComponent, rectTransformList0, uiListSlots0);
        }

        itemInfoPanelScript.gameObject.SetActive(true);

        return itemInfoPanelScript;
    }

    /// <summary>
    /// Hides every pooled row, which marks all of them as free for GetUIListSlot0.
    /// </summary>
    private void SetAllInfoMsgPanelsAvtiveFalse()
    {
        foreach (UIEventInfoListSlotPanelScript script in uiListSlots0)
        {
            script.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Builds the option buttons and stores their total height for ReBuildBase. End events keep
    /// only options whose EnabledOnEndEventIndices contains the current index: DemoState minus 1,
    /// or State minus 1 when the demo state is idle. The filter works on a copy, so removing
    /// entries leaves the item data's own list unchanged.
    /// </summary>
    private void CreateOptionSlots(AIEvent aiEvent)
    {
        List<ItemAIEventAnswerOption> list = aiEvent.ItemAIEvent.ItemAIEventAnswerOptionSection.ItemAIEventAnswerOptions;

        // A talk offers the answers of the visitor's dialog.
        if (aiEvent is AIEventInteraction)
        {
            list = (aiEvent as AIEventInteraction).GetDialogAnswerOptions();
        }

        if(aiEvent is  AIEventEndEvent)
        {
            int indexupper = 0;
            if ((AIEvent as AIEventEndEvent).DemoState != AIEventEndEvent.DEMO_STATE.IDLE)
            {
                indexupper = (int)(AIEvent as AIEventEndEvent).DemoState - 1;
            }
            else if ((AIEvent as AIEventEndEvent).DemoState == AIEventEndEvent.DEMO_STATE.IDLE)
            {
                indexupper = (int)(AIEvent as AIEventEndEvent).State - 1;
            }

            list = new List<ItemAIEventAnswerOption>(list);
            for (int index = 0; index < list.Count; index++)
            {
                if (!list[index].EnabledOnEndEventIndices.Contains(indexupper))
                {
                    // The post-decrement makes the loop test the same index again, because the
                    // next option has shifted into it.
                    list.RemoveAt(index--);
                    continue;
                }
            }
        }

        optionPanelsLength = 0;

        if (aiEvent == null)
            return;

        // Comparing with the previous count: if the number of options is unchanged, every slot is
        // overwritten in place; if it changed, every slot is hidden first so the extra ones
        // disappear.
        bool resetOption = !(lastOptionCount == list.Count);

        if (resetOption)
        {
            foreach (UIEventInfoOptionSlotPanelScript script in uiOptionsSlots)
            {
                script.gameObject.SetActive(false);
            }
        }

        lastOptionCount = list.Count;

        int countOption = list.Count;

        for (int index = 0; index < countOption;  index++)
        {
            ItemAIEventAnswerOption itemAIEventAnswerOption = list[index];
            // Reuses the slot at the same index when the pool has one; otherwise creates a new
            // slot from prefabOptionSlot under parentOptionSlots, with the pool list handed to the
            // create call.
            UIEventInfoOptionSlotPanelScript itemInfoPanelScript = uiOptionsSlots.Count > index ? uiOptionsSlots[index] : UITools.CreateAndLinkPanelPrefab<UIEventInfoOptionSlotPanelScript>(prefabOptionSlot, parentOptionSlots, uiOptionsSlots);

            itemInfoPanelScript.gameObject.SetActive(true);
            itemInfoPanelScript.ReInit(itemAIEventAnswerOption.Title, itemAIEventAnswerOption.Type, itemAIEventAnswerOption.IsHighLight);
            // Every slot starts enabled, which undoes any disabling left by UpdateEndEvent for a
            // previous event.
            itemInfoPanelScript.SetEnabled(true);

            // Adds the slot's height, plus a gap unless it is the last slot; three slots of 30
            // with gap 4 sum to 98.
            optionPanelsLength += itemInfoPanelScript.SIZEY;

            if (index != countOption - 1)
                optionPanelsLength += START_OPTION_PANELS_SPACE;
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTrasformOptions);
        // Places the options rect at START_OPTION_PANEL plus the total option height, for example
        // 20 + 98 = 118.
        rectTrasformOptions.anchoredPosition = new Vector2(rectTrasformOptions.anchoredPosition.x, START_OPTION_PANEL + optionPanelsLength);
    }

    /// <summary>
    /// Sends the chosen answer type for the current event: interaction events answer their dialog
    /// directly, and every other event goes through the event manager.
    /// </summary>
    public void ButtonActionOptionSlot(byte type)
    {
        if (AIEvent is AIEventInteraction)
        {
            (AIEvent as AIEventInteraction).DialogAnswerClient(type);
        }
        else
        {
            AIEventManager.UIAIEventOwnerTypeActionClient(AIEvent, type);
        }

        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// Reports whether the given event is the one shown and its panel is visible. Quest events
    /// check the quest panel's visibility and trade events the trade panel's; every other event
    /// checks this panel.
    /// </summary>
    public bool IsSelected(AIEvent aiEvent)
    {
        if(aiEvent is AIEventQuest)
            return AIEvent == aiEvent && MainManager.UIManager.UIQuestMainPanelScript.uiShiftHider.IS_ACTIVE;

        if(aiEvent is AIEventPlayerTrade)
            return AIEvent == aiEvent && MainManager.UIManager.UITradeMainPanelScript.uiShiftHider.IS_ACTIVE;

        return AIEvent == aiEvent && uiShiftHider.IS_ACTIVE;
    }

    /// <summary>
    /// Closes the panel and the trade and quest panels through SetNull. The event reference stays
    /// set, but every refresh is gated on the panel being active.
    /// </summary>
    public void ButtonActionClose()
    {
        SetNull();

        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// Does nothing without an event. The panel shifts aside and shows the back button only when
    /// the event reports that it moved to its location for the main owner.
    /// </summary>
    public void ButtonActionGoToLocation()
    {
        if (AIEvent == null)
            return;

        if (AIEvent.TryGoToLocation(NTSettings.MAIN_OWNER_ID))
        {
            SetUIShiftPosGoToLocation();

            AudioKeys.Play("aui_ingame_gototarget");
        }
    }

    public void ButtonActionGoToLocationBack()
    {
        SetUIShiftPosNormal();

        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// Normal placement: shifted in at (0, 0), made active, with the go-back button hidden.
    /// </summary>
    public void SetUIShiftPosNormal()
    {
        uiShiftHider.SetPosIn(new Vector2(0, 0));
        uiShiftHider.SetActive(true);
        uiButtonGoToLocationBack.SetInvisible(true);
    }

    /// <summary>
    /// Go-to-location placement: shifted 480 units to the left, still active, with the go-back
    /// button visible so the user can return to the normal position.
    /// </summary>
    public void SetUIShiftPosGoToLocation()
    {
        uiShiftHider.SetPosIn(new Vector2(-480, 0));
        uiShiftHider.SetActive(true);
        uiButtonGoToLocationBack.SetInvisible(false);
    }

    /// <summary>
    /// Closes only when the given event is the one shown. The reference is cleared first so that
    /// later refreshes and IsSelected no longer match it.
    /// </summary>
    public void CloseIfAIEventContainer(AIEvent aiEvent)
    {
        if(AIEvent == aiEvent)
        {
            AIEvent = null;
            SetNull();
        }
    }

    /// <summary>
    /// The shared close path. It hides this panel, resets the trade and quest panels, and removes
    /// the AI event entry from the exit-key handling. It does not clear AIEvent.
    /// </summary>
    public void SetNull()
    {
        uiShiftHider.SetActive(false);
        MainManager.UIManager.UITradeMainPanelScript.SetNull();
        MainManager.UIManager.UIQuestMainPanelScript.SetNull();

        UIExitKeyManager.RemoveMenu(UIExitKeyManager.MENU.AIEVENT);
    }

}
