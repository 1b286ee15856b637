/*
 * Runs the trading window in three groups of modes: trading with an NPC trader, writing a
 * player-to-player offer or counter-offer, and viewing an existing offer to cancel, accept,
 * counter or reject it. Each group has an entry method. It sets Mode, rebuilds the shared
 * AIPlayerTradeControllerCurrent from its source, sorts the items with AITradeItemComparer, hides
 * every slot and zeroes lastCount, then runs that mode's controller, header, slot and button
 * refreshes in that order. While the panel is shown, Update repeats the controller, slot and
 * button refresh every frame. The public button handlers dispatch on Mode to the matching private
 * handler. SetNull hides the panel and clears AIEvent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;

public class UITradeMainPanelScript : MonoBehaviour
{
    /// <summary>
    /// TRADER is NPC trading. AIPLAYER_TRADE_OFFER and AIPLAYER_TRADE_COUNTER compose an offer with
    /// the slider enabled. AIPLAYER_CANCEL_OFFER and AIPLAYER_ACCEPT_OFFER show an existing offer
    /// with the slider disabled.
    /// </summary>
    public enum MODE
    {
        TRADER,
        AIPLAYER_TRADE_OFFER,
        AIPLAYER_CANCEL_OFFER,
        AIPLAYER_ACCEPT_OFFER,
        AIPLAYER_TRADE_COUNTER,
    }
    /// <summary>
    /// Each entry method sets this field. Update, ReInitSlots and every button handler branch on
    /// it, so it must match whatever the controller was last rebuilt from.
    /// </summary>
    public MODE Mode;

    /// <summary>
    /// These panels are reused by index across refreshes. ReInitSlots fills uiNpcSlots when the
    /// controller is an NPC trader and uiSlots otherwise, and creates a new panel from the matching
    /// prefab when the sorted list is longer than the list.
    /// </summary>
    [SerializeField]
    private List<UITradeItemSlotPanelScript> uiSlots = new List<UITradeItemSlotPanelScript>();
    [SerializeField]
    private List<UITradeItemSlotPanelScript> uiNpcSlots = new List<UITradeItemSlotPanelScript>();
    [SerializeField]
    public UIShiftHider uiShiftHider;

    [SerializeField]
    private Image imageBackInteractor;
    [SerializeField]
    public UINpcFaceSetPanelScript uiNpcFaceInteractor;
    [SerializeField]
    public TextMeshProUGUI textNpcInteractor;
    [SerializeField]
    public TextMeshProUGUI textNpcInteractorDiplomacy;
    [SerializeField]
    public TextMeshProUGUI textNpcInteractorCharism;

    [SerializeField]
    private Image imageBackTarget;
    [SerializeField]
    public UINpcFaceSetPanelScript uiNpcFaceTarget;
    [SerializeField]
    public TextMeshProUGUI textNpcTarget;
    [SerializeField]
    public TextMeshProUGUI textNpcTargetDiplomacy;
    [SerializeField]
    public TextMeshProUGUI textNpcTargetCharism;

    /// <summary>
    /// Init deactivates both prefabs. Copies made by CreateAndLinkPanelPrefab are activated
    /// explicitly in ReInitSlots.
    /// </summary>
    [SerializeField]
    private GameObject prefabItemSlots;
    [SerializeField]
    private RectTransform parentItemSlots;
    [SerializeField]
    private GameObject prefabItemNpcSlots;

    [SerializeField]
    public TextMeshProUGUI textCurrencyYou;
    [SerializeField]
    public TextMeshProUGUI textCurrencyTrader;
    [SerializeField]
    public TextMeshProUGUI textPriceFullRounded;
    [SerializeField]
    public TextMeshProUGUI textPriceFullExact;

    [SerializeField]
    public UIMainSelectButtonPanelScript uiButtonAcceptTrade;
    [SerializeField]
    public UIMainSelectButtonPanelScript uiButtonCounterTrade;
    [SerializeField]
    public UIMainSelectButtonPanelScript uiButtonRejectTrade;
    [SerializeField]
    public TextMeshProUGUI textButtonAcceptTradeInfo;
    [SerializeField]
    private Image imageBarAcceptTrade;

    [SerializeField]
    private UIToolTopPanelListener uiToolTipListenerDiscount;

    /// <summary>
    /// The currency factor group and slider are shown only in the player-trade modes. ReInitTrader
    /// hides them.
    /// </summary>
    [SerializeField]
    private GameObject goCurrencyFactor;
    [SerializeField]
    private UISlider uiSliderCurrencyFactor;
    [SerializeField]
    public TextMeshProUGUI textCurrencyFactor;

    [SerializeField]
    private GameObject goTimePanel;
    [SerializeField]
    public TextMeshProUGUI textTimerExpire;

    [SerializeField]
    private GameObject goTutorialTipPlayerTrading;

    [SerializeField]
    public UITradeNpcInfoPanelScript UITradeNpcInfoPanelScript;

    [SerializeField]
    private GameObject goTradeWaringPanelScript;
    [SerializeField]
    public TextMeshProUGUI textTradeWaring;

    /// <summary>
    /// The NPC interaction in trader mode. ReInitTrader stores it, and SetNull clears it. The
    /// trader-side refreshes and button handlers return early while it is null.
    /// </summary>
    public AIEventInteraction AIEvent;
    public AIPlayerTradeController AIPlayerTradeControllerCurrent;

    /// <summary>
    /// This is the fraction derived from the slider, at 5% per slider unit: slider 10 gives 0.5.
    /// ReInitAIPlayerTradeOffer writes the current value back onto the slider, so the last factor
    /// carries over to the next new offer.
    /// </summary>
    public float CurrencyFactor = 0.5f;
    /// <summary>
    /// Owner IDs of the two sides in player trades. In accept mode This is the receiver of the
    /// offer and Target is the one who sent it.
    /// </summary>
    public int AIPlayerIDThis;
    public int AIPlayerIDTarget;
    /// <summary>
    /// The offer being viewed. Only ReInitAIPlayerCancelOffer assigns it. Counter mode later reads
    /// its ID when sending, and RecheckClosePlayerOfferMenu uses it to close the panel once the
    /// offer is gone.
    /// </summary>
    public AIPlayerMPTradeInfo AIPlayerMPTradeInfo;

    /// <summary>
    /// Binds the panel to AITradeManager's NPC trader controller, which every entry method then
    /// rebuilds. It also registers the discount tooltip builder and starts the panel hidden through
    /// SetNull.
    /// </summary>
    public void Init()
    {
        prefabItemSlots.gameObject.SetActive(false);
        prefabItemNpcSlots.gameObject.SetActive(false);

        AIPlayerTradeControllerCurrent = AITradeManager.AIPlayerTradeControllerNpcTrader;

        uiToolTipListenerDiscount.SetOutFuncs(ToolTipOutFuncLeft, null);

        SetNull();
    }

    /// <summary>
    /// Item count seen by the previous ReInitSlots call. The entry methods set it to 0 so the first
    /// refresh after opening counts as a change whenever the list is non-empty.
    /// </summary>
    private int lastCount;
    /// <summary>
    /// Writes both currency totals, syncs the slot panels to the controller's sorted list, shows
    /// the trade value, and sets the accept button state and its info text. It is called once on
    /// open and then every frame from Update through the per-mode refresh.
    /// </summary>
    private void ReInitSlots()
    {
        textCurrencyYou.text = AIPlayerTradeControllerCurrent.CurrencyCountYou.ToString("0.00") + AITradeManager.CURRENCY_SIGN();
        textCurrencyTrader.text = AIPlayerTradeControllerCurrent.CurrencyCountTrader.ToString("0.00") + AITradeManager.CURRENCY_SIGN();

        // Slots are only hidden and re-shown when the item count changes. Otherwise the existing
        // panels keep their visibility and only receive fresh data. Example: the count drops from
        // 5 to 3, so all slots are hidden and only indices 0 to 2 are activated again, leaving 3
        // and 4 hidden.
        bool hasChanged_new = lastCount != AIPlayerTradeControllerCurrent.AIPlayerTradeItemsSorted.Count;
        lastCount = AIPlayerTradeControllerCurrent.AIPlayerTradeItemsSorted.Count;

        // Only the list for the current controller kind is reset here. The entry methods hide both
        // lists when switching kinds.
        bool isNpc = AIPlayerTradeControllerCurrent.IsNpcTrader;

        if (hasChanged_new) {
            if (isNpc)
            {
                foreach (UITradeItemSlotPanelScript current in uiNpcSlots) {
                    current.gameObject.SetActive(false);
                }
            } else
            {
                foreach (UITradeItemSlotPanelScript current in uiSlots) {
                    current.gameObject.SetActive(false);
                }
            }
        }

        // Index i maps the i-th sorted item to the i-th panel, so the panel order follows the
        // order AITradeItemComparer produced.
        for (int i = 0; i < AIPlayerTradeControllerCurrent.AIPlayerTradeItemsSorted.Count; i++)
        {
            AIPlayerTradeItem aiTradeItem = AIPlayerTradeControllerCurrent.AIPlayerTradeItemsSorted[i];
            if (isNpc)
            {
                UITradeItemSlotPanelScript item = i < uiNpcSlots.Count ? uiNpcSlots[i] : UITools.CreateAndLinkPanelPrefab<UITradeItemSlotPanelScript>(prefabItemNpcSlots, parentItemSlots, uiNpcSlots);
                if (hasChanged_new)
                {
                    item.gameObject.SetActive(true);
                }
                item.ReInit(aiTradeItem.Npc, aiTradeItem);
            } else
            {
                UITradeItemSlotPanelScript item = i < uiSlots.Count ? uiSlots[i] : UITools.CreateAndLinkPanelPrefab<UITradeItemSlotPanelScript>(prefabItemSlots, parentItemSlots, uiSlots);
                if (hasChanged_new)
                {
                    item.gameObject.SetActive(true);
                }
                // The third argument is true in every player-trade mode. The fourth is true only
                // in the two modes that view an existing offer.
                item.ReInit(aiTradeItem.Item, aiTradeItem, Mode == MODE.AIPLAYER_TRADE_OFFER || Mode == MODE.AIPLAYER_CANCEL_OFFER || Mode == MODE.AIPLAYER_ACCEPT_OFFER || Mode == MODE.AIPLAYER_TRADE_COUNTER, Mode == MODE.AIPLAYER_CANCEL_OFFER || Mode == MODE.AIPLAYER_ACCEPT_OFFER);
            }
        }

        // A positive balance gets a leading plus and green text. For example, 12.5 shows as
        // "+12.50" and -3 shows as "-3.00". Both are followed by the currency sign.
        textPriceFullRounded.text = (AIPlayerTradeControllerCurrent.PriceExactYou > 0 ? "+" : string.Empty) + AIPlayerTradeControllerCurrent.PriceExactYou.ToString("0.00") + AITradeManager.CURRENCY_SIGN();
        textPriceFullExact.text = AIPlayerTradeControllerCurrent.PriceFullTradeValue.ToString("0.00") + AITradeManager.CURRENCY_SIGN();

        if (AIPlayerTradeControllerCurrent.PriceExactYou > 0)
            textPriceFullRounded.color = MainManager.Constants.COLOR_TEXT_GENERAL_GREEN;
        else if (AIPlayerTradeControllerCurrent.PriceExactYou < 0)
            textPriceFullRounded.color = MainManager.Constants.COLOR_TEXT_GENERAL;
        else
        {
            textPriceFullRounded.color = MainManager.Constants.COLOR_TEXT_GENERAL;
            textPriceFullExact.color = MainManager.Constants.COLOR_TEXT_GENERAL;
        }

        // The checks run in priority order and the first that fails decides the button. If your
        // own currency is invalid, the button is always blocked. If the trader's currency is
        // invalid, that is only a warning in TRADER mode, and accepting then goes through the
        // warning panel in ButtonActionAcceptTrader. In the player modes the same condition blocks
        // the button. With valid currencies, the button is enabled only once some change has been
        // made.
        if (!AIPlayerTradeControllerCurrent.IsCurrencyCountValidYou())
        {
            uiButtonAcceptTrade.SetEnabled(false);
            textButtonAcceptTradeInfo.text = LanguageManager.GetEntry("ui_ingame_tradingmenu_msg_info_trade_invalid_currency");
            textButtonAcceptTradeInfo.color = MainManager.Constants.COLOR_TEXT_GENERAL_INVALID;

            textPriceFullRounded.color = MainManager.Constants.COLOR_TEXT_GENERAL_RED;
        }
        else if (!AIPlayerTradeControllerCurrent.IsCurrencyCountValidTrader())
        {
            if (Mode == MODE.TRADER)
            {
                uiButtonAcceptTrade.SetEnabled(true);
                textButtonAcceptTradeInfo.text = LanguageManager.GetEntry("ui_ingame_tradingmenu_msg_info_trade_warning_trader_currency");
                textButtonAcceptTradeInfo.color = MainManager.Constants.COLOR_KEY_TEXT;

                textPriceFullRounded.color = MainManager.Constants.COLOR_KEY_TEXT;
            } else
            {
                uiButtonAcceptTrade.SetEnabled(false);
                textButtonAcceptTradeInfo.text = LanguageManager.GetEntry("ui_ingame_tradingmenu_msg_info_trade_invalid_otherplayer_currency");
                textButtonAcceptTradeInfo.color = MainManager.Constants.COLOR_TEXT_GENERAL_INVALID;

                textPriceFullRounded.color = MainManager.Constants.COLOR_TEXT_GENERAL_RED;
            }
        }
        else if (AIPlayerTradeControllerCurrent.IsAnyActionDone())
        {
            uiButtonAcceptTrade.SetEnabled(true);
            textButtonAcceptTradeInfo.text = LanguageManager.GetEntry("ui_ingame_tradingmenu_msg_info_trade_valid");
            textButtonAcceptTradeInfo.color = MainManager.Constants.COLOR_TEXT_GENERAL;
        }
        else
        {
            uiButtonAcceptTrade.SetEnabled(false);
            textButtonAcceptTradeInfo.text = LanguageManager.GetEntry("ui_ingame_tradingmenu_msg_info_trade_default");
            textButtonAcceptTradeInfo.color = MainManager.Constants.COLOR_TEXT_GENERAL;
        }

        // These mode overrides run after the currency chain. In cancel mode the button is enabled
        // regardless of the checks above, and in accept mode counter and reject become available.
        // The per-mode button refresh that follows ReInitSlots can still disable them while a
        // trade is pending.
        if (Mode == MODE.AIPLAYER_CANCEL_OFFER)
        {
            uiButtonAcceptTrade.SetEnabled(true);

            textButtonAcceptTradeInfo.text = string.Empty;
        }

        if (Mode == MODE.AIPLAYER_ACCEPT_OFFER)
        {
            uiButtonRejectTrade.SetEnabled(true);
            uiButtonCounterTrade.SetEnabled(true);

            textButtonAcceptTradeInfo.text = string.Empty;
        }
    }

    /// <summary>
    /// Does nothing while the panel is hidden. In trader mode it also waits for an event. New
    /// offers and counters are additionally rechecked every frame, which can close the panel.
    /// </summary>
    void Update()
    {
        if (!uiShiftHider.IS_ACTIVE)
        {
            return;
        }
        if (Mode == MODE.TRADER)
        {
            if (AIEvent == null)
            {
                return;
            }
            ReInitSlotsAndControllerTrader();
        } else if (Mode == MODE.AIPLAYER_TRADE_OFFER || Mode == MODE.AIPLAYER_TRADE_COUNTER)
        {
            ReInitSlotsAndControllerAIPlayerOffer();
            RecheckPlayerMakeOfferValid();
        } else if (Mode == MODE.AIPLAYER_CANCEL_OFFER || Mode == MODE.AIPLAYER_ACCEPT_OFFER)
        {
            ReInitSlotsAndControllerAIPlayerCancelOffer();
        }
    }

    /// <summary>
    /// The slider callback turns slider units into the factor. Slider 7 gives 0.35, shown as "35%".
    /// </summary>
    public void SliderActionCurrencyFactor()
    {
        CurrencyFactor = uiSliderCurrencyFactor.Slider.value * 5f / 100f;
        textCurrencyFactor.text = Mathf.RoundToInt(CurrencyFactor * 100f).ToString() + "%";
        AudioKeys.Play("aui_ui_slider00");
    }

    /// <summary>
    /// This is the inverse of the slider callback: a factor of 0.5 becomes slider value 10. The
    /// flag is lowered only for the assignment. The factor and label are then re-derived from the
    /// value the slider actually holds, and unlike the callback no sound is played.
    /// </summary>
    private void SetSliderValue(float value)
    {
        Settings.IS_INVOKE_SLIDER_ACTION = false;
        uiSliderCurrencyFactor.Slider.value = value * 100f / 5f;
        Settings.IS_INVOKE_SLIDER_ACTION = true;

        CurrencyFactor = uiSliderCurrencyFactor.Slider.value * 5f / 100f;
        textCurrencyFactor.text = Mathf.RoundToInt(CurrencyFactor * 100f).ToString() + "%";
    }

    public void ButtonActionClose()
    {
        ClosePanel();
        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// The AIEventManager notification needs AIEvent, so it has to come before SetNull clears it.
    /// Player-trade modes have no event and only hide the panel.
    /// </summary>
    public void ClosePanel()
    {
        if (AIEvent != null)
        {
            AIEventManager.UIAIEventOwnerTypeActionClient(AIEvent, AIEventInteraction.TYPE.TRADE);
        }
        SetNull();
    }

    /// <summary>
    /// Undoes what the entry methods show and registers, removing the TRADING entry that they add
    /// through UIExitKeyManager.AddMenu. Mode, the IDs and the controller are left as they are.
    /// </summary>
    public void SetNull()
    {
        AIEvent = null;
        uiShiftHider.SetActive(false);
        UITradeNpcInfoPanelScript.SetNull();
        goTradeWaringPanelScript.gameObject.SetActive(false);
        UIExitKeyManager.RemoveMenu(UIExitKeyManager.MENU.TRADING);
    }

    /// <summary>
    /// Routes a count change by Mode. The two offer-viewing modes go to a handler with no body, so
    /// counts stay as the offer defines them.
    /// </summary>
    public void ButtonActionChangeCount(ItemResource item, int value)
    {
        if (Mode == MODE.TRADER)
        {
            ButtonActionChanceCountTrader(item, value);
        } else if (Mode == MODE.AIPLAYER_TRADE_OFFER || Mode == MODE.AIPLAYER_TRADE_COUNTER)
        {
            ButtonActionChanceCountAIPlayerOffer(item, value);
        } else if (Mode == MODE.AIPLAYER_CANCEL_OFFER || Mode == MODE.AIPLAYER_ACCEPT_OFFER)
        {
            ButtonActionChanceCountAIPlayerCancelOffer(item, value);
        }
    }

    public void ButtonActionAccept()
    {
        if (Mode == MODE.TRADER)
        {
            ButtonActionAcceptTrader();
        } else if (Mode == MODE.AIPLAYER_TRADE_OFFER || Mode == MODE.AIPLAYER_TRADE_COUNTER)
        {
            ButtonActionAcceptAIPlayerOffer();
        } else if (Mode == MODE.AIPLAYER_CANCEL_OFFER || Mode == MODE.AIPLAYER_ACCEPT_OFFER)
        {
            ButtonActionAcceptAIPlayerCancelOffer();
        }
    }

    /// <summary>
    /// Counter and reject exist only while viewing an offer. The called handlers further restrict
    /// them to AIPLAYER_ACCEPT_OFFER, and play only the click in cancel mode.
    /// </summary>
    public void ButtonActionCounter()
    {
        if (Mode == MODE.AIPLAYER_CANCEL_OFFER || Mode == MODE.AIPLAYER_ACCEPT_OFFER)
        {
            ButtonActionCounterAIPlayerCancelOffer();
        }
    }

    public void ButtonActionReject()
    {
        if (Mode == MODE.AIPLAYER_CANCEL_OFFER || Mode == MODE.AIPLAYER_ACCEPT_OFFER)
        {
            ButtonActionRejectAIPlayerCancelOffer();
        }
    }

    //public, trader

    public void ReInitTrader(AIEventInteraction AIEvent)
    {
        // Opens or refreshes the NPC trade. The event is stored before the null check, so passing
        // null both clears it and hides the panel. The controller is rebuilt from the target NPC,
        // fed the NPC's items and the main owner's items, and recalculated from the owner's total
        // currency and the trader's CurrencyCount.
        this.AIEvent = AIEvent;

        if (AIEvent == null)
        {
            uiShiftHider.SetActive(false);
            return;
        }

        Mode = MODE.TRADER;

        uiButtonAcceptTrade.SetKey("ui_ingame_tradingmenu_button_trade_title");

        goCurrencyFactor.SetActive(false);
        goTimePanel.SetActive(false);
        goTutorialTipPlayerTrading.SetActive(false);
        uiButtonCounterTrade.SetInvisible(true);
        uiButtonRejectTrade.SetInvisible(true);

        uiShiftHider.SetActive(true);

        AIPlayerTradeControllerCurrent.ReInitFromNpcTrader(AIEvent.NpcTarget);

        AIPlayerTradeControllerCurrent.UpdateItemsFromNpcTrader(AIEvent.NpcTarget);
        AIPlayerTradeControllerCurrent.UpdateItemsFromAIPlayerYou(NTSettings.MAIN_OWNER_ID);

        AIPlayerTradeControllerCurrent.RecalculateAll(AIEvent.NpcInteractor, AIEvent.NpcTarget, TerrainZoneItems.GetCountOfItemValuesTotal(Settings.ITEMID_CURRENCY, NTSettings.MAIN_OWNER_ID), AIEvent.NpcTarget.NpcTradeController.CurrencyCount);
        // The sorted copy is what ReInitSlots displays, so it must be built and sorted before the
        // first slot refresh. Later per-frame refreshes recalculate without re-sorting.
        AIPlayerTradeControllerCurrent.CopyToSortedList();

        AITradeItemComparer itemComparer = new AITradeItemComparer();
        AIPlayerTradeControllerCurrent.AIPlayerTradeItemsSorted.Sort(itemComparer);


        // Both lists are hidden because a previous opening may have used the other slot kind.
        // Zeroing lastCount makes ReInitSlots re-activate exactly the panels needed.
        foreach (UITradeItemSlotPanelScript current in uiNpcSlots)
        {
            current.gameObject.SetActive(false);
        }
        foreach (UITradeItemSlotPanelScript current in uiSlots)
        {
            current.gameObject.SetActive(false);
        }
        lastCount = 0;
        goTradeWaringPanelScript.gameObject.SetActive(false);

        // Runs the controller refresh first so the headers and slots see recalculated values. The
        // button refresh runs last so that a pending trade can disable the accept button that
        // ReInitSlots may have just enabled.
        ReInitTradeControllerTrader();
        ReInitNpcPanelsTrader();
        ReInitSlots();
        ReInitButtonsTrader();

        UIExitKeyManager.AddMenu(UIExitKeyManager.MENU.TRADING);
    }

    /// <summary>
    /// Performs a full rebuild, including the re-sort, but only while a trader event is open and
    /// the controller exists.
    /// </summary>
    public void NTUpdateFromTrader()
    {
        if (AIEvent == null)
        {
            return;
        }
        if (AIPlayerTradeControllerCurrent == null)
        {
            return;
        }
        ReInitTrader(AIEvent);
    }

    /// <summary>
    /// Performs a lighter refresh than NTUpdateFromTrader, without rebuilding or re-sorting the
    /// item list.
    /// </summary>
    public void NTUpdateTradeController()
    {
        ReInitSlotsAndControllerTrader();
    }

    /// <summary>
    /// Headers are refreshed only when the changed creature is one of the two participants of the
    /// open event.
    /// </summary>
    public void ReInitNpcsTrader(Creature creature)
    {
        if (AIEvent == null || (AIEvent.NpcTarget != creature && AIEvent.NpcInteractor != creature))
        {
            return;
        }
        ReInitNpcPanelsTrader();
    }

    private void ReInitTradeControllerTrader()
    {
        if (AIEvent == null)
        {
            return;
        }

        AIPlayerTradeControllerCurrent.UpdateItemsFromNpcTrader(AIEvent.NpcTarget);
        AIPlayerTradeControllerCurrent.UpdateItemsFromAIPlayerYou(NTSettings.MAIN_OWNER_ID);

        AIPlayerTradeControllerCurrent.RecalculateAll(AIEvent.NpcInteractor, AIEvent.NpcTarget, TerrainZoneItems.GetCountOfItemValuesTotal(Settings.ITEMID_CURRENCY, NTSettings.MAIN_OWNER_ID), AIEvent.NpcTarget.NpcTradeController.CurrencyCount);
    }

    /// <summary>
    /// The same controller, slots and buttons order as the entry method. It is used every frame in
    /// trader mode and after every count change.
    /// </summary>
    private void ReInitSlotsAndControllerTrader()
    {
        ReInitTradeControllerTrader();
        ReInitSlots();
        ReInitButtonsTrader();
    }

    /// <summary>
    /// The accept bar is only visible while AITF.IsWaitTrade. Its fill comes from
    /// SyncTimerTradeWait. Either waiting state overrides whatever ReInitSlots decided for the
    /// accept button.
    /// </summary>
    private void ReInitButtonsTrader()
    {
        if (AIEvent == null || AIPlayerTradeControllerCurrent == null)
        {
            return;
        }

        imageBarAcceptTrade.enabled = AITF.IsWaitTrade;
        imageBarAcceptTrade.fillAmount = AITF.SyncTimerTradeWait.GetValue01();

        if (AITF.IsWaitTrade || AITF.IsWFSA())
        {
            uiButtonAcceptTrade.SetEnabled(false);
        }
    }

    /// <summary>
    /// Dereferences AIEvent without a check. Both callers make sure it is set. Diplomacy for both
    /// headers is measured from the main owner to the owner of each NPC.
    /// </summary>
    private void ReInitNpcPanelsTrader()
    {
        AIPlayer aiplayer_target = AIPlayerManager.GetAIPlayer(AIEvent.NpcTarget.NTIdentity.OwnerID);

        imageBackTarget.color = MainManager.Constants.COLOR_PANEL_DEFAULT_40;
        uiNpcFaceTarget.ReInitFromCreature(AIEvent.NpcTarget, false);
        textNpcTarget.text = AIEvent.NpcTarget.CreatureControlInfo.GetFullName();
        textNpcTargetDiplomacy.text = "[" + AIPlayerManager.GetMsgDiplomacyType(AIPlayerManager.GetDiplomacyType(NTSettings.MAIN_OWNER_ID, aiplayer_target.OwnerID)) + "]";
        textNpcTargetDiplomacy.color = AIPlayerManager.GetColorDiplomacyType(AIPlayerManager.GetDiplomacyType(NTSettings.MAIN_OWNER_ID, aiplayer_target.OwnerID));

        // Both modifiers are derived from the same two creatures but with the trader's start
        // influence for your side and for its side respectively.
        decimal discountYou = AITradeManager.GetFinalDiscountMod(AIEvent.NpcInteractor, AIEvent.NpcTarget, AIEvent.NpcTarget.NpcTradeController.StartPriceInfluenceYou);
        decimal discountTrader = AITradeManager.GetFinalDiscountMod(AIEvent.NpcInteractor, AIEvent.NpcTarget, AIEvent.NpcTarget.NpcTradeController.StartPriceInfluenceTrader);

        var discountColorYou = ColorUtility.ToHtmlStringRGBA((discountYou == 0 ? MainManager.Constants.COLOR_TEXT_GENERAL_DISABLED : (discountYou > 0 ? MainManager.Constants.COLOR_ATTRIBUTE_POSITIVE : MainManager.Constants.COLOR_ATTRIBUTE_NEGATIVE)));
        // The color follows discountYou only, and your side is shown negated. Example: discountYou
        // 10 and discountTrader -5 produce "-10% | -5%" in the positive color. A discountYou of 0
        // produces "+0%" in the disabled color.
        var discountString = "<b><color=#" + discountColorYou  + ">" + (-discountYou < 0 ? string.Empty : "+") + (-discountYou).ToString("0.#")  + "% | " + (discountTrader < 0 ? string.Empty : "+") + discountTrader.ToString("0.#") + "%</color></b>";

        string valueText = discountString;
        textNpcTargetCharism.text = LanguageManager.ReplaceValues(LanguageManager.GetEntry("ui_ingame_tradingmenu_trader_discount"), new string[1] { valueText });

        AIPlayer aiplayer_interactor = AIPlayerManager.GetAIPlayer(AIEvent.NpcInteractor.NTIdentity.OwnerID);

        imageBackInteractor.color = MainManager.Constants.COLOR_PANEL_DEFAULT_40;
        uiNpcFaceInteractor.ReInitFromCreature(AIEvent.NpcInteractor, false);
        textNpcInteractor.text = AIEvent.NpcInteractor.CreatureControlInfo.GetFullName();
        textNpcInteractorDiplomacy.text = "[" + AIPlayerManager.GetMsgDiplomacyType(AIPlayerManager.GetDiplomacyType(NTSettings.MAIN_OWNER_ID, aiplayer_interactor.OwnerID)) + "]";
        textNpcInteractorDiplomacy.color = AIPlayerManager.GetColorDiplomacyType(AIPlayerManager.GetDiplomacyType(NTSettings.MAIN_OWNER_ID, aiplayer_interactor.OwnerID));
        textNpcInteractorCharism.text = NpcAttributeManager.GetMsgsOfNpcAttributeInfosCombined(AIEvent.NpcInteractor.NpcAttributeController.NpcAttributeInfos, NpcAttributeManager.ATT_MOD.CHARISM_TALK, true, true);
    }

    private void ButtonActionChanceCountTrader(ItemResource item, int value)
    {
        if (AIEvent == null)
        {
            return;
        }

        AIPlayerTradeControllerCurrent.AddItemAction(item, value);

        ReInitSlotsAndControllerTrader();
    }

    /// <summary>
    /// Unlike ButtonActionChangeCount, this does not dispatch on Mode and always refreshes with the
    /// trader path.
    /// </summary>
    public void ButtonActionChangeNpcCount(Npc npc, int value)
    {
        if (AIEvent == null)
        {
            return;
        }

        AIPlayerTradeControllerCurrent.AddItemNpcAction(npc, value);

        ReInitSlotsAndControllerTrader();
    }

    /// <summary>
    /// If the trader can pay, the trade is sent at once. Otherwise the warning panel shows the
    /// amount that would be lost, taken as the negated GetLosePrice, and the answer arrives through
    /// ButtonActionSureYes or ButtonActionSureNo.
    /// </summary>
    private void ButtonActionAcceptTrader()
    {
        if (AIEvent == null)
        {
            return;
        }
        if (AIPlayerTradeControllerCurrent == null)
        {
            return;
        }

        if (AIPlayerTradeControllerCurrent.IsCurrencyCountValidTrader())
        {
            ButtonActionSureYes();
        } else
        {
            goTradeWaringPanelScript.gameObject.SetActive(true);
            string entry = LanguageManager.GetEntryAndReplaceValues("ui_ingame_tradingmenu_msg_info_trade_warning_msg_currency", new string[] { AITradeManager.ConvertToCurrencyString(-AIPlayerTradeControllerCurrent.GetLosePrice()) });
            entry = LanguageManager.ReplaceColors(entry, true, new Color[] { MainManager.Constants.COLOR_TEXT_GENERAL_INVALID });
            textTradeWaring.text = entry;
            AudioKeys.Play("aui_ui_click00");
        }
    }

    /// <summary>
    /// The warning panel is hidden first, so it closes even if a check below returns. The block
    /// flag is read before sending, and the trade sound is skipped when it was set.
    /// </summary>
    public void ButtonActionSureYes()
    {
        goTradeWaringPanelScript.gameObject.SetActive(false);

        if (AIEvent == null)
        {
            return;
        }

        if (AIPlayerTradeControllerCurrent == null)
        {
            return;
        }

        bool control = AIEvent.NpcTarget.NpcTradeController.IsAIControllerBlockTradeClient();

        AITF.NTSendTradeActionClient(AIEvent.NpcInteractor, AIEvent.NpcTarget, AIPlayerTradeControllerCurrent);

        if (control)
        {
            return;
        }
        AudioKeys.Play("aui_ui_tradedefault00");
    }

    public void ButtonActionSureNo()
    {
        goTradeWaringPanelScript.gameObject.SetActive(false);

        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// Builds the discount tooltip as two sections, buy price then sell price, each with a base
    /// percentage and one colored line per modifier. Charisma and market-table lines always appear,
    /// in grey when they are zero. Trait lines appear only when nonzero. The result is an empty
    /// string while no trader event is open.
    /// </summary>
    private string ToolTipOutFuncLeft()
    {
        string value = string.Empty;

        if (AIEvent == null)
        {
            return value;
        }
        if (AIPlayerTradeControllerCurrent == null)
        {
            return value;
        }

        // The base percentage is StartPriceModYou times 100, rounded. For example 1.15 shows as
        // 115%.
        value += "<b>" + LanguageManager.GetEntry("ui_ingame_tradingmenu_trader_buyprice") + " (" + Mathf.RoundToInt(AIEvent.NpcTarget.NpcTradeController.StartPriceModYou * 100f).ToString()  + "%)</b>\n";

        decimal discountCharismYou = AITradeManager.GetCharismaDiscountMod(AIEvent.NpcInteractor, AIEvent.NpcTarget.NpcTradeController.StartPriceInfluenceYou);
        decimal discountBuildYou = AITradeManager.GetBuildComponentDiscountMod(AIEvent.NpcTarget, AIEvent.NpcTarget.NpcTradeController.StartPriceInfluenceYou);
        decimal discountTraitYou = AITradeManager.GetTraitDiscountMod(AIEvent.NpcInteractor, AIEvent.NpcTarget.NpcTradeController.StartPriceInfluenceYou);

        value += CreateColorMsgFromValue(discountCharismYou, LanguageManager.GetEntry("ui_ingame_tradingmenu_influence_reason_charism"), false);
        value += CreateColorMsgFromValue(discountBuildYou, LanguageManager.GetEntry("ui_ingame_tradingmenu_influence_reason_markettable"), false);

        if (discountTraitYou != 0)
        {
            value += CreateColorMsgFromValue(discountTraitYou, LanguageManager.GetEntry("ui_ingame_tradingmenu_influence_reason_trait"), false);
        }

        List<AITradeInfluence> infos = AITradeManager.GetTradeInfluenceDiscountModsList(AIEvent.NpcInteractor);

        foreach (AITradeInfluence influence in infos)
        {
            // Each influence is scaled by the trader's start influence, rounded to two decimals,
            // then turned into a percentage. An influence of 0.04 with a start influence of 1.5
            // gives 0.06, which shows as 6. The same infos list is reused for the sell section.
            value += CreateColorMsgFromValue(decimal.Round((decimal)(influence.Influence * AIEvent.NpcTarget.NpcTradeController.StartPriceInfluenceYou), 2) * 100, LanguageManager.GetEntry("ui_ingame_tradingmenu_influence_reason_crimes") + "\n(" + NTTimeManager.ConvertToCoolMappedValue(influence.GetTimeLeft()) + ")", false);
        }

        value += "<b>" + LanguageManager.GetEntry("ui_ingame_tradingmenu_trader_sellprice") + " (" + Mathf.RoundToInt(AIEvent.NpcTarget.NpcTradeController.StartPriceModTrader * 100f).ToString() + "%)</b>\n";

        decimal discountCharismTrader = AITradeManager.GetCharismaDiscountMod(AIEvent.NpcInteractor, AIEvent.NpcTarget.NpcTradeController.StartPriceInfluenceTrader);
        decimal discountBuildTrader = AITradeManager.GetBuildComponentDiscountMod(AIEvent.NpcTarget, AIEvent.NpcTarget.NpcTradeController.StartPriceInfluenceTrader);
        decimal discountTraitTrader = AITradeManager.GetTraitDiscountMod(AIEvent.NpcInteractor, AIEvent.NpcTarget.NpcTradeController.StartPriceInfluenceTrader);

        value += CreateColorMsgFromValue(discountCharismTrader, LanguageManager.GetEntry("ui_ingame_tradingmenu_influence_reason_charism"), true);
        value += CreateColorMsgFromValue(discountBuildTrader, LanguageManager.GetEntry("ui_ingame_tradingmenu_influence_reason_markettable"), true);

        if (discountTraitTrader != 0)
        {
            value += CreateColorMsgFromValue(discountTraitTrader, LanguageManager.GetEntry("ui_ingame_tradingmenu_influence_reason_trait"), true);
        }

        foreach (AITradeInfluence influence in infos)
        {
            value += CreateColorMsgFromValue(decimal.Round((decimal)(influence.Influence * AIEvent.NpcTarget.NpcTradeController.StartPriceInfluenceTrader), 2) * 100, LanguageManager.GetEntry("ui_ingame_tradingmenu_influence_reason_crimes") + "\n(" + NTTimeManager.ConvertToCoolMappedValue(influence.GetTimeLeft()) + ")", true);
        }

        return value;
    }

    /// <summary>
    /// The color follows the sign of the raw value, while the shown sign is flipped on the buy
    /// side. A value of 5 is green with "-5%" when buying and "+5%" when selling. A value of -5 is
    /// in the negative color, with "+5%" when buying and "-5%" when selling.
    /// </summary>
    private string CreateColorMsgFromValue(decimal value, string msg, bool isSell)
    {
        var discountColorPos = ColorUtility.ToHtmlStringRGBA(MainManager.Constants.COLOR_ATTRIBUTE_POSITIVE);
        var discountColorNeg = ColorUtility.ToHtmlStringRGBA(MainManager.Constants.COLOR_ATTRIBUTE_NEGATIVE);
        var discountColorDis = ColorUtility.ToHtmlStringRGBA(MainManager.Constants.COLOR_TEXT_GENERAL_DISABLED);
        decimal val = isSell ? value : -value;
        if (value > 0)
            return "<b><color=#" + discountColorPos + ">" + LanguageManager.ReplaceValues(msg, new string[1] { (val < 0 ? string.Empty : "+") + val.ToString("0.#") + "%" }) + "</color></b>\n";
        if (value < 0)
            return "<b><color=#" + discountColorNeg + ">" + LanguageManager.ReplaceValues(msg, new string[1] { (val < 0 ? string.Empty : "+") + val.ToString("0.#") + "%" }) + "</color></b>\n";
        return "<b><color=#" + discountColorDis + ">" + LanguageManager.ReplaceValues(msg, new string[1] { (val < 0 ? string.Empty : "+") + val.ToString("0.#") + "%" }) + "</color></b>\n";
    }

    //public, offer
    public void ReInitAIPlayerTradeOffer(int aiPlayerIDThis, int aiPlayerIDTarget, MODE mode, AIPlayerMPTradeInfo aiInfo)
    {
        // Opens composition of a new offer or a counter-offer. The time panel is shown only for
        // counters and the tutorial tip only for new offers. The slider is restored from
        // CurrencyFactor before the controller is recalculated with it.
        Mode = mode;

        goCurrencyFactor.SetActive(true);
        goTimePanel.SetActive(mode == MODE.AIPLAYER_TRADE_COUNTER);
        goTutorialTipPlayerTrading.SetActive(mode == MODE.AIPLAYER_TRADE_OFFER);
        uiSliderCurrencyFactor.SetEnabled(true);
        uiButtonCounterTrade.SetInvisible(true);
        uiButtonRejectTrade.SetInvisible(true);
        SetSliderValue(CurrencyFactor);

        AIPlayerIDTarget = aiPlayerIDTarget;
        AIPlayerIDThis = aiPlayerIDThis;

        uiShiftHider.SetActive(true);

        uiButtonAcceptTrade.SetKey("ui_ingame_tradingmenu_playertrade_button_offer_title");

        AIPlayerTradeControllerCurrent.ReInitFromAIPlayerTradeOffer(AIPlayerIDThis, AIPlayerIDTarget);
        // A counter starts from the counts of the offer being answered. A new offer starts from
        // the freshly rebuilt controller.
        if (mode == MODE.AIPLAYER_TRADE_COUNTER && aiInfo != null)
        {
            AIPlayerTradeControllerCurrent.AddActionCountsFromAIPlayerTradeInfo(aiInfo, true);
        }

        AIPlayerTradeControllerCurrent.UpdateItemsFromAIPlayerTarget(aiPlayerIDTarget);
        AIPlayerTradeControllerCurrent.UpdateItemsFromAIPlayerYou(aiPlayerIDThis);

        // The recalculation takes the currency totals of both players and the current factor.
        // ReInitTradeControllerAIPlayerOffer repeats this every frame, so slider changes take
        // effect on the next Update.
        AIPlayerTradeControllerCurrent.RecalculateAllAITradeOffer(TerrainZoneItems.GetCountOfItemValuesTotal(Settings.ITEMID_CURRENCY, aiPlayerIDThis), TerrainZoneItems.GetCountOfItemValuesTotal(Settings.ITEMID_CURRENCY, aiPlayerIDTarget), CurrencyFactor);
        AIPlayerTradeControllerCurrent.CopyToSortedList();

        AITradeItemComparer itemComparer = new AITradeItemComparer();
        AIPlayerTradeControllerCurrent.AIPlayerTradeItemsSorted.Sort(itemComparer);


        foreach (UITradeItemSlotPanelScript current in uiNpcSlots)
        {
            current.gameObject.SetActive(false);
        }
        foreach (UITradeItemSlotPanelScript current in uiSlots)
        {
            current.gameObject.SetActive(false);
        }
        lastCount = 0;
        goTradeWaringPanelScript.gameObject.SetActive(false);

        ReInitTradeControllerAIPlayerOffer();
        ReInitNpcPanelsAIPlayerOffer();
        ReInitSlots();
        ReInitButtonsAIPlayerOffer();

        UIExitKeyManager.AddMenu(UIExitKeyManager.MENU.TRADING);
    }

    /// <summary>
    /// A network update on a new offer closes the panel instead of refreshing it.
    /// </summary>
    public void NTUpdateTradeControllerAIPlayerOffer()
    {
        SetNull();
    }

    private void ReInitTradeControllerAIPlayerOffer()
    {
        AIPlayerTradeControllerCurrent.UpdateItemsFromAIPlayerTarget(AIPlayerIDTarget);
        AIPlayerTradeControllerCurrent.UpdateItemsFromAIPlayerYou(AIPlayerIDThis);

        AIPlayerTradeControllerCurrent.RecalculateAllAITradeOffer(TerrainZoneItems.GetCountOfItemValuesTotal(Settings.ITEMID_CURRENCY, AIPlayerIDThis), TerrainZoneItems.GetCountOfItemValuesTotal(Settings.ITEMID_CURRENCY, AIPlayerIDTarget), CurrencyFactor);
    }

    private void ReInitSlotsAndControllerAIPlayerOffer()
    {
        ReInitTradeControllerAIPlayerOffer();
        ReInitSlots();
        ReInitButtonsAIPlayerOffer();
    }

    /// <summary>
    /// This is the trader button logic without the AIEvent check, since player trades have no
    /// event.
    /// </summary>
    private void ReInitButtonsAIPlayerOffer()
    {
        imageBarAcceptTrade.enabled = AITF.IsWaitTrade;
        imageBarAcceptTrade.fillAmount = AITF.SyncTimerTradeWait.GetValue01();

        if (AITF.IsWaitTrade || AITF.IsWFSA())
        {
            uiButtonAcceptTrade.SetEnabled(false);
        }
    }

    /// <summary>
    /// Player trades show no faces, since null is passed as the creature. Titles come from
    /// AIPlayerManager. The interactor's diplomacy label is computed between AIPlayerIDThis and
    /// itself.
    /// </summary>
    private void ReInitNpcPanelsAIPlayerOffer()
    {
        imageBackTarget.color = MainManager.Constants.COLOR_PANEL_DEFAULT_40;
        uiNpcFaceTarget.ReInitFromCreature(null, false);
        textNpcTarget.text = AIPlayerManager.GetAIPlayer(AIPlayerIDTarget).Title;
        textNpcTargetDiplomacy.text = "[" + AIPlayerManager.GetMsgDiplomacyType(AIPlayerManager.GetDiplomacyType(AIPlayerIDThis, AIPlayerIDTarget)) + "]";
        textNpcTargetDiplomacy.color = AIPlayerManager.GetColorDiplomacyType(AIPlayerManager.GetDiplomacyType(AIPlayerIDThis, AIPlayerIDTarget));
        textNpcTargetCharism.text = string.Empty;

        imageBackInteractor.color = MainManager.Constants.COLOR_PANEL_DEFAULT_40;
        uiNpcFaceInteractor.ReInitFromCreature(null, false);
        textNpcInteractor.text = AIPlayerManager.GetAIPlayer(AIPlayerIDThis).Title;
        textNpcInteractorDiplomacy.text = "[" + AIPlayerManager.GetMsgDiplomacyType(AIPlayerManager.GetDiplomacyType(AIPlayerIDThis, AIPlayerIDThis)) + "]";
        textNpcInteractorDiplomacy.color = AIPlayerManager.GetColorDiplomacyType(AIPlayerManager.GetDiplomacyType(AIPlayerIDThis, AIPlayerIDThis));
        textNpcInteractorCharism.text = string.Empty;
    }

    private void ButtonActionChanceCountAIPlayerOffer(ItemResource item, int value)
    {
        AIPlayerTradeControllerCurrent.AddItemAction(item, value);

        ReInitSlotsAndControllerAIPlayerOffer();
    }

    /// <summary>
    /// A new offer is sent with false and ID -1. A counter is sent with true and the ID of the
    /// offer being answered. A counter whose offer reference is missing returns without a sound.
    /// </summary>
    private void ButtonActionAcceptAIPlayerOffer()
    {
        if (Mode == MODE.AIPLAYER_TRADE_OFFER)
        {
            AITF.NTSendPlayerTradeActionClient(AIPlayerIDThis, AIPlayerIDTarget, CurrencyFactor, AIPlayerTradeControllerCurrent, false, -1);
        } else if (Mode == MODE.AIPLAYER_TRADE_COUNTER)
        {
            if (AIPlayerMPTradeInfo == null)
            {
                return;
            }
            AITF.NTSendPlayerTradeActionClient(AIPlayerIDThis, AIPlayerIDTarget, CurrencyFactor, AIPlayerTradeControllerCurrent, true, AIPlayerMPTradeInfo.ID);
        }

        AudioKeys.Play("aui_ui_click00");
    }

    //public, offer cancel

    public void ReInitAIPlayerCancelOffer(AIPlayerMPTradeInfo aiTradeInfo, MODE mode)
    {
        // Opens the read-only view of an existing offer and expects a non-null offer.
        // SetSliderValue also overwrites CurrencyFactor with the offer's factor, so a new offer
        // opened afterwards starts at that value.
        Mode = mode;

        goCurrencyFactor.SetActive(true);
        goTimePanel.SetActive(true);
        goTutorialTipPlayerTrading.SetActive(false);
        uiSliderCurrencyFactor.SetEnabled(false);
        SetSliderValue(aiTradeInfo.CurrencyFactor);

        uiShiftHider.SetActive(true);

        AIPlayerMPTradeInfo = aiTradeInfo;
        // In cancel mode you are the sender of the offer. In accept mode you are its receiver, so
        // This and Target are swapped relative to the offer. Only accept mode shows the counter
        // and reject buttons.
        if (mode == MODE.AIPLAYER_CANCEL_OFFER)
        {
            AIPlayerIDThis = aiTradeInfo.AIPlayerOffer.OwnerID;
            AIPlayerIDTarget = aiTradeInfo.AIPlayerReceive.OwnerID;
            uiButtonAcceptTrade.SetKey("ui_ingame_tradingmenu_playertrade_button_canceloffer_title");
            uiButtonCounterTrade.SetInvisible(true);
            uiButtonRejectTrade.SetInvisible(true);
        } else if (mode == MODE.AIPLAYER_ACCEPT_OFFER)
        {
            AIPlayerIDThis = aiTradeInfo.AIPlayerReceive.OwnerID;
            AIPlayerIDTarget = aiTradeInfo.AIPlayerOffer.OwnerID;
            uiButtonAcceptTrade.SetKey("ui_ingame_tradingmenu_playertrade_button_accept_title");
            uiButtonCounterTrade.SetInvisible(false);
            uiButtonRejectTrade.SetInvisible(false);
        }

        // The second argument is true only when viewing as the receiver.
        AIPlayerTradeControllerCurrent.ReInitFromAIPlayerCancelOffer(AIPlayerMPTradeInfo, mode == MODE.AIPLAYER_ACCEPT_OFFER);

        AIPlayerTradeControllerCurrent.UpdateItemsFromAIPlayerTarget(AIPlayerIDTarget);
        AIPlayerTradeControllerCurrent.UpdateItemsFromAIPlayerYou(AIPlayerIDThis);

        AIPlayerTradeControllerCurrent.RecalculateAllAITradeOffer(TerrainZoneItems.GetCountOfItemValuesTotal(Settings.ITEMID_CURRENCY, AIPlayerIDThis), TerrainZoneItems.GetCountOfItemValuesTotal(Settings.ITEMID_CURRENCY, AIPlayerIDTarget), CurrencyFactor);
        AIPlayerTradeControllerCurrent.CopyToSortedList();

        AITradeItemComparer itemComparer = new AITradeItemComparer();
        AIPlayerTradeControllerCurrent.AIPlayerTradeItemsSorted.Sort(itemComparer);


        foreach (UITradeItemSlotPanelScript current in uiNpcSlots)
        {
            current.gameObject.SetActive(false);
        }
        foreach (UITradeItemSlotPanelScript current in uiSlots)
        {
            current.gameObject.SetActive(false);
        }
        lastCount = 0;
        goTradeWaringPanelScript.gameObject.SetActive(false);

        ReInitTradeControllerAIPlayerCancelOffer();
        ReInitNpcPanelsAIPlayerCancelOffer();
        ReInitSlots();
        ReInitButtonsAIPlayerCancelOffer();

        UIExitKeyManager.AddMenu(UIExitKeyManager.MENU.TRADING);
    }

    public void NTUpdateTradeControllerAIPlayerCancelOffer()
    {
        SetNull();
    }

    private void ReInitTradeControllerAIPlayerCancelOffer()
    {
        AIPlayerTradeControllerCurrent.UpdateItemsFromAIPlayerTarget(AIPlayerIDTarget);
        AIPlayerTradeControllerCurrent.UpdateItemsFromAIPlayerYou(AIPlayerIDThis);

        AIPlayerTradeControllerCurrent.RecalculateAllAITradeOffer(TerrainZoneItems.GetCountOfItemValuesTotal(Settings.ITEMID_CURRENCY, AIPlayerIDThis), TerrainZoneItems.GetCountOfItemValuesTotal(Settings.ITEMID_CURRENCY, AIPlayerIDTarget), CurrencyFactor);
    }

    private void ReInitSlotsAndControllerAIPlayerCancelOffer()
    {
        ReInitTradeControllerAIPlayerCancelOffer();
        ReInitSlots();
        ReInitButtonsAIPlayerCancelOffer();
    }

    /// <summary>
    /// Besides the shared waiting logic, all three buttons are disabled while a trade is pending.
    /// The remaining time until the offer expires is refreshed every frame.
    /// </summary>
    private void ReInitButtonsAIPlayerCancelOffer()
    {
        imageBarAcceptTrade.enabled = AITF.IsWaitTrade;
        imageBarAcceptTrade.fillAmount = AITF.SyncTimerTradeWait.GetValue01();

        if (AITF.IsWaitTrade || AITF.IsWFSA())
        {
            uiButtonAcceptTrade.SetEnabled(false);
            uiButtonRejectTrade.SetEnabled(false);
            uiButtonCounterTrade.SetEnabled(false);
        }

        if (AIPlayerMPTradeInfo != null)
        {
            textTimerExpire.text = NTTimeManager.ConvertToCoolMappedValue(AIPlayerMPTradeInfo.NTTimerExpire.GetTimeLeftFloat());
        }
    }

    private void ReInitNpcPanelsAIPlayerCancelOffer()
    {
        imageBackTarget.color = MainManager.Constants.COLOR_PANEL_DEFAULT_40;
        uiNpcFaceTarget.ReInitFromCreature(null, false);
        textNpcTarget.text = AIPlayerManager.GetAIPlayer(AIPlayerIDTarget).Title;
        textNpcTargetDiplomacy.text = "[" + AIPlayerManager.GetMsgDiplomacyType(AIPlayerManager.GetDiplomacyType(AIPlayerIDThis, AIPlayerIDTarget)) + "]";
        textNpcTargetDiplomacy.color = AIPlayerManager.GetColorDiplomacyType(AIPlayerManager.GetDiplomacyType(AIPlayerIDThis, AIPlayerIDTarget));
        textNpcTargetCharism.text = string.Empty;

        imageBackInteractor.color = MainManager.Constants.COLOR_PANEL_DEFAULT_40;
        uiNpcFaceInteractor.ReInitFromCreature(null, false);
        textNpcInteractor.text = AIPlayerManager.GetAIPlayer(AIPlayerIDThis).Title;
        textNpcInteractorDiplomacy.text = "[" + AIPlayerManager.GetMsgDiplomacyType(AIPlayerManager.GetDiplomacyType(AIPlayerIDThis, AIPlayerIDThis)) + "]";
        textNpcInteractorDiplomacy.color = AIPlayerManager.GetColorDiplomacyType(AIPlayerManager.GetDiplomacyType(AIPlayerIDThis, AIPlayerIDThis));
        textNpcInteractorCharism.text = string.Empty;
    }

    private void ButtonActionChanceCountAIPlayerCancelOffer(ItemResource item, int value)
    {
    }

    /// <summary>
    /// Cancel sends a delete for the offer, while accept sends an acceptance. Both play the click.
    /// </summary>
    private void ButtonActionAcceptAIPlayerCancelOffer()
    {
        if (Mode == MODE.AIPLAYER_CANCEL_OFFER)
        {
            AITF.NTSendPlayerTradeActionDeleteClient(AIPlayerMPTradeInfo);
        } else if (Mode == MODE.AIPLAYER_ACCEPT_OFFER)
        {
            AITF.NTSendPlayerTradeActionAcceptClient(AIPlayerMPTradeInfo);
        }
        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// Reopens this panel in counter mode with the same This and Target, so the receiver writes the
    /// counter. AIPlayerMPTradeInfo is kept, and ButtonActionAcceptAIPlayerOffer sends its ID with
    /// the counter.
    /// </summary>
    private void ButtonActionCounterAIPlayerCancelOffer()
    {
        if (Mode == MODE.AIPLAYER_ACCEPT_OFFER)
        {
            MainManager.UIManager.UITradeMainPanelScript.ReInitAIPlayerTradeOffer(AIPlayerIDThis, AIPlayerIDTarget, MODE.AIPLAYER_TRADE_COUNTER, AIPlayerMPTradeInfo);
        }
        AudioKeys.Play("aui_ui_click00");
    }

    private void ButtonActionRejectAIPlayerCancelOffer()
    {
        if (Mode == MODE.AIPLAYER_ACCEPT_OFFER)
        {
            AITF.NTSendPlayerTradeActionRejectClient(AIPlayerMPTradeInfo);
        }
        AudioKeys.Play("aui_ui_click00");
    }

    //public, RecheckPlayerMake
    private void RecheckPlayerMakeOfferValid()
    {
        // Runs every frame only for new offers. The panel closes when the target has no valid
        // market table, or when AITF already finds a trade between these two players. Both checks
        // run each time.
        if (Mode == MODE.AIPLAYER_TRADE_OFFER)
        {
            bool marketExist = AITF.IsValidMarketTableExistingValid(AIPlayerIDTarget);
            if (!marketExist)
            {
                SetNull();
            }
            bool isUnique = AITF.IsAIPlayerMPTradeInfoAIPlayerComboExisting(AIPlayerIDThis, AIPlayerIDTarget);
            if (isUnique)
            {
                SetNull();
            }
        }
    }

    /// <summary>
    /// Closes the viewing and counter modes once the offer is no longer found by its ID, or was
    /// never set. New offers are checked by RecheckPlayerMakeOfferValid instead.
    /// </summary>
    public void RecheckClosePlayerOfferMenu()
    {
        if (Mode == MODE.AIPLAYER_ACCEPT_OFFER || Mode == MODE.AIPLAYER_CANCEL_OFFER || Mode == MODE.AIPLAYER_TRADE_COUNTER)
        {
            if (AIPlayerMPTradeInfo == null)
            {
                SetNull();
            }
            else if (AITF.GetAIPlayerMPTradeInfoByID(AIPlayerMPTradeInfo.ID) == null)
            {
                SetNull();
            }
        }
    }

    /// <summary>
    /// An offer you sent opens in cancel mode. A received offer or counter-offer opens in accept
    /// mode. An unknown trade ID, or any other event type, leaves the panel unchanged.
    /// </summary>
    public void OpenFromAIEvent(AIEventPlayerTrade aiEvent)
    {
        AIPlayerMPTradeInfo aiInfo = AITF.GetAIPlayerMPTradeInfoByID(aiEvent.AIPlayerTradeID);
        if (aiInfo == null)
        {
            return;
        }
        if (aiEvent.Type == AIEventPlayerTrade.TYPE.SEND)
        {
            ReInitAIPlayerCancelOffer(aiInfo, UITradeMainPanelScript.MODE.AIPLAYER_CANCEL_OFFER);
        } else if (aiEvent.Type == AIEventPlayerTrade.TYPE.RECEIVE || aiEvent.Type == AIEventPlayerTrade.TYPE.COUNTEROFFER)
        {
            ReInitAIPlayerCancelOffer(aiInfo, UITradeMainPanelScript.MODE.AIPLAYER_ACCEPT_OFFER);
        }
    }

    /// <summary>
    /// Orders items the trader holds first and treats all of them as equal. Among the rest, items
    /// you hold come before items neither side holds. Example: A with trader 2, B with trader 0 and
    /// you 3, and C with both 0 sort as A, B, C. List.Sort is not stable, so equal items may swap
    /// between sorts.
    /// </summary>
    public class AITradeItemComparer : IComparer<AIPlayerTradeItem>
    {
        public int Compare(AIPlayerTradeItem x, AIPlayerTradeItem y)
        {
            if (x.CountTrader == 0 && y.CountTrader != 0)
            {
                return 1;
            }
            if (x.CountTrader != 0 && y.CountTrader == 0)
            {
                return -1;
            }
            if (x.CountTrader != 0 && y.CountTrader != 0)
            {
                return 0;
            }
            if (x.CountYou == 0 && y.CountYou != 0)
            {
                return 1;
            }
            if (x.CountYou != 0 && y.CountYou == 0)
            {
                return -1;
            }
            return 0;
        }
    }
}
