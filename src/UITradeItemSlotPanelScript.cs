/*
 * Fills one row of the trading list from an AIPlayerTradeItem, either for an item through
 * ReInit(ItemResource, ...) or for a colonist through ReInit(Npc, ...). Both paths write the
 * counts and enable the up and down buttons from the calculated counts. They also format the
 * prices, dim the row when neither side holds any, and style the action count by the sign of
 * CountAction. The four button handlers send a count change of ±1 or ±10 to the trade main panel,
 * routed to the colonist or the item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UITradeItemSlotPanelScript : MonoBehaviour
{
    [SerializeField] private Image imageItem;

    [SerializeField] private TextMeshProUGUI textItem;
    [SerializeField] private TextMeshProUGUI textSecond;

    [SerializeField] private TextMeshProUGUI textCountAction;

    [SerializeField] private TextMeshProUGUI textCountYou;
    [SerializeField] private TextMeshProUGUI textCountTrader;

    [SerializeField] private TextMeshProUGUI textPriceYou;
    [SerializeField] private TextMeshProUGUI textPriceTrader;

    [SerializeField] private UIMainSelectButtonPanelScript uiButtonUp;
    [SerializeField] private UIMainSelectButtonPanelScript uiButtonUpMore;
    [SerializeField] private UIMainSelectButtonPanelScript uiButtonDown;
    [SerializeField] private UIMainSelectButtonPanelScript uiButtonDownMore;

    [SerializeField] private Image imageBuy;
    [SerializeField] private Image imageSell;

    [SerializeField] private UINpcFaceSetPanelScript uiNpcFacePanelScript;
    [SerializeField] private UITradeNpcInfoListenerPanelScript uiTradeNpcInfoListenerPanelScript;

    [SerializeField] private List<Image> imagesPanels = new List<Image>();
    [SerializeField] private List<TextMeshProUGUI> textPanels = new List<TextMeshProUGUI>();

    /// <summary>
    /// The buttons take the colonist path whenever Npc is non-null. Only the colonist ReInit sets
    /// Npc, and the item ReInit leaves it as it was.
    /// </summary>
    private ItemResource Item;
    private Npc Npc;

    public void ReInit(ItemResource item, AIPlayerTradeItem tItem, bool isAIPlayerOffer, bool isAllButtonsDisabled)
    {
        this.Item = item;
        this.imageItem.sprite = item.PSIItem.ItemSprite;

        this.textItem.text = item.PSIItem.Title;
        
        // The action count is shown without its sign, which appears instead through the color and
        // the buy or sell image below.
        textCountAction.text = Mathf.Abs(tItem.CountAction).ToString();

        textCountYou.text = tItem.CountYou.ToString();
        textCountTrader.text = tItem.CountTrader.ToString();

        // Up needs a nonzero CountCalcYou and down a nonzero CountCalcTrader. The
        // isAllButtonsDisabled check at the end overrides both, so it has to stay after these
        // calls.
        uiButtonUp.SetEnabled(tItem.CountCalcYou != 0);
        uiButtonUpMore.SetEnabled(tItem.CountCalcYou != 0);
        uiButtonDown.SetEnabled(tItem.CountCalcTrader != 0);
        uiButtonDownMore.SetEnabled(tItem.CountCalcTrader != 0);

        // A zero price shows "-" with no currency sign, and positive prices get a leading "+". For
        // example, 12.5 becomes "+12.50" and −3 becomes "-3.00", each followed by CURRENCY_SIGN().
        this.textPriceYou.text = tItem.PriceYou == decimal.Zero ? "-" : (tItem.PriceYou > decimal.Zero ? "+" : string.Empty) + tItem.PriceYou.ToString("0.00") + AITradeManager.CURRENCY_SIGN();
        // An offer from the AI player shows only the per-you price. Otherwise both prices appear
        // as "you | trader".
        if (isAIPlayerOffer)
        {
            this.textPriceTrader.text = tItem.PriceModPerYou.ToString("0.00") + AITradeManager.CURRENCY_SIGN();
        }
        else
        {
            this.textPriceTrader.text = tItem.PriceModPerYou.ToString("0.00") + AITradeManager.CURRENCY_SIGN() + " | " + tItem.PriceModPerTrader.ToString("0.00") + AITradeManager.CURRENCY_SIGN();
        }
        // The row is dimmed when both CountYou and CountTrader are zero, and the same flag picks
        // the disabled text color in the neutral branch.
        bool isWork = tItem.CountYou != 0 || tItem.CountTrader != 0;
        SetPanelsEnabled(isWork);
        // A negative CountAction is drawn bold red with the buy image, and a positive one bold
        // green with the sell image. Zero is drawn in normal style with neither image.
        if (tItem.CountAction < 0)
        {
            this.textPriceYou.fontStyle = FontStyles.Bold;
            this.textCountAction.fontStyle = FontStyles.Bold;

            this.textPriceYou.color = MainManager.Constants.COLOR_TEXT_GENERAL_RED;
            this.textCountAction.color = MainManager.Constants.COLOR_TEXT_GENERAL_RED;

            this.imageBuy.enabled = true;
            this.imageSell.enabled = false;
        }
        else if (tItem.CountAction > 0)
        {
            this.textPriceYou.fontStyle = FontStyles.Bold;
            this.textCountAction.fontStyle = FontStyles.Bold;

            this.textPriceYou.color = MainManager.Constants.COLOR_TEXT_GENERAL_GREEN;
            this.textCountAction.color = MainManager.Constants.COLOR_TEXT_GENERAL_GREEN;

            this.imageBuy.enabled = false;
            this.imageSell.enabled = true;
        }
        else
        {
            this.textPriceYou.fontStyle = FontStyles.Normal;
            this.textCountAction.fontStyle = FontStyles.Normal;

            this.textPriceYou.color = isWork ? MainManager.Constants.COLOR_TEXT_GENERAL : MainManager.Constants.COLOR_TEXT_GENERAL_DISABLED;
            this.textCountAction.color = isWork ? MainManager.Constants.COLOR_TEXT_GENERAL : MainManager.Constants.COLOR_TEXT_GENERAL_DISABLED;

            this.imageBuy.enabled = false;
            this.imageSell.enabled = false;
        }
        if (isAllButtonsDisabled)
        {
            this.uiButtonUp.SetEnabled(false);
            this.uiButtonUpMore.SetEnabled(false);
            this.uiButtonDown.SetEnabled(false);
            this.uiButtonDownMore.SetEnabled(false);
        }
    }

    public void ReInit(Npc npc, AIPlayerTradeItem tItem)
    {
        this.Npc = npc;
        this.uiTradeNpcInfoListenerPanelScript.Npc = npc;
        this.uiNpcFacePanelScript.ReInitFromCreature(npc, false);
        this.textItem.text = npc.CreatureControlInfo.GetFullName();
        this.textSecond.text = string.Empty;
        // Only the first matching status is shown, checked in the order immobilized, dead,
        // breakdown. The color is set only in those branches, so with no match the empty text
        // keeps its previous color.
        if (npc.NpcStatusController.IsImmobilized())
        {
            this.textSecond.color = MainManager.Constants.COLOR_TEXT_GENERAL_RED;
            this.textSecond.text = LanguageManager.GetEntry("ui_ingame_tradingmenu_npc_invalid_immobilized");
        }
        else if (npc.NpcStatusController.IsDead())
        {
            this.textSecond.color = MainManager.Constants.COLOR_TEXT_GENERAL_RED;
            this.textSecond.text = LanguageManager.GetEntry("ui_ingame_tradingmenu_npc_invalid_dead");
        }
        else if (npc.NpcStatusController.IsInBreakDown())
        {
            this.textSecond.color = MainManager.Constants.COLOR_TEXT_GENERAL_RED;
            this.textSecond.text = LanguageManager.GetEntry("ui_ingame_tradingmenu_npc_invalid_breakdown");
        }

        textCountAction.text = Mathf.Abs(tItem.CountAction).ToString();

        textCountYou.text = tItem.CountYou.ToString();
        textCountTrader.text = tItem.CountTrader.ToString();

        // Beyond the item rule, a side flagged InvalidYou or InvalidTrader also keeps its buttons
        // off. This overload has no all-disabled override.
        uiButtonUp.SetEnabled(tItem.CountCalcYou != 0 && !tItem.InvalidYou);
        uiButtonUpMore.SetEnabled(tItem.CountCalcYou != 0 && !tItem.InvalidYou);
        uiButtonDown.SetEnabled(tItem.CountCalcTrader != 0 && !tItem.InvalidTrader);
        uiButtonDownMore.SetEnabled(tItem.CountCalcTrader != 0 && !tItem.InvalidTrader);

        this.textPriceYou.text = tItem.PriceYou == decimal.Zero ? "-" : (tItem.PriceYou > decimal.Zero ? "+" : string.Empty) + tItem.PriceYou.ToString("0.00") + AITradeManager.CURRENCY_SIGN();
        // When CountTrader is positive, only the per-you price appears, on the left. Otherwise
        // only the per-trader price appears, on the right.
        if (tItem.CountTrader > 0)
        {
            this.textPriceTrader.text = tItem.PriceModPerYou.ToString("0.00") + AITradeManager.CURRENCY_SIGN() + " | -";
        }
        else
        {
            this.textPriceTrader.text = "- | " + tItem.PriceModPerTrader.ToString("0.00") + AITradeManager.CURRENCY_SIGN();
        }

        bool isWork = tItem.CountYou != 0 || tItem.CountTrader != 0;
        SetPanelsEnabled(isWork);
        // Same as the item row, except that either nonzero direction is drawn bold in the red text
        // color. Only the buy or sell image tells the two apart.
        if (tItem.CountAction < 0)
        {
            this.textPriceYou.fontStyle = FontStyles.Bold;
            this.textCountAction.fontStyle = FontStyles.Bold;

            this.textPriceYou.color = MainManager.Constants.COLOR_TEXT_GENERAL_RED;
            this.textCountAction.color = MainManager.Constants.COLOR_TEXT_GENERAL_RED;

            this.imageBuy.enabled = true;
            this.imageSell.enabled = false;
        }
        else if (tItem.CountAction > 0)
        {
            this.textPriceYou.fontStyle = FontStyles.Bold;
            this.textCountAction.fontStyle = FontStyles.Bold;

            this.textPriceYou.color = MainManager.Constants.COLOR_TEXT_GENERAL_RED;
            this.textCountAction.color = MainManager.Constants.COLOR_TEXT_GENERAL_RED;

            this.imageBuy.enabled = false;
            this.imageSell.enabled = true;
        }
        else
        {
            this.textPriceYou.fontStyle = FontStyles.Normal;
            this.textCountAction.fontStyle = FontStyles.Normal;

            this.textPriceYou.color = isWork ? MainManager.Constants.COLOR_TEXT_GENERAL : MainManager.Constants.COLOR_TEXT_GENERAL_DISABLED;
            this.textCountAction.color = isWork ? MainManager.Constants.COLOR_TEXT_GENERAL : MainManager.Constants.COLOR_TEXT_GENERAL_DISABLED;

            this.imageBuy.enabled = false;
            this.imageSell.enabled = false;
        }
    }

    private void SetPanelsEnabled(bool isEnabled)
    {
        // Panels get COLOR_PANEL_DEFAULT_40 when enabled and COLOR_PANEL_DEFAULT_25 when not.
        // Texts switch between the general and disabled text colors.
        foreach (Image image in imagesPanels)
        {
            image.color = isEnabled ? MainManager.Constants.COLOR_PANEL_DEFAULT_40 : MainManager.Constants.COLOR_PANEL_DEFAULT_25;
        }
        foreach(TextMeshProUGUI textMeshProUGUI in textPanels)
        {
            textMeshProUGUI.color = isEnabled ? MainManager.Constants.COLOR_TEXT_GENERAL : MainManager.Constants.COLOR_TEXT_GENERAL_DISABLED;
        }
    }

    /// <summary>
    /// The down handlers pass −1 or −10 and play one click sound, while the up handlers pass +1 or
    /// +10 and play another. None of them changes this row's text.
    /// </summary>
    public void ButtonActionDown()
    {
        if (this.Npc != null)
        {
            MainManager.UIManager.UITradeMainPanelScript.ButtonActionChangeNpcCount(this.Npc, -1);
        }
        else
        {
            MainManager.UIManager.UITradeMainPanelScript.ButtonActionChangeCount(this.Item, -1);
        }
        AudioKeys.Play("aui_ui_click00_deep");
    }

    public void ButtonActionMoreDown()
    {
        if (this.Npc != null)
        {
            MainManager.UIManager.UITradeMainPanelScript.ButtonActionChangeNpcCount(this.Npc, -10);
        }
        else
        {
            MainManager.UIManager.UITradeMainPanelScript.ButtonActionChangeCount(this.Item, -10);
        }
        AudioKeys.Play("aui_ui_click00_deep");
    }

    public void ButtonActionUp()
    {
        if (this.Npc != null)
        {
            MainManager.UIManager.UITradeMainPanelScript.ButtonActionChangeNpcCount(this.Npc, 1);
        }
        else
        {
            MainManager.UIManager.UITradeMainPanelScript.ButtonActionChangeCount(this.Item, 1);
        }
        AudioKeys.Play("aui_ui_click00");
    }

    public void ButtonActionMoreUp()
    {
        if (this.Npc != null)
        {
            MainManager.UIManager.UITradeMainPanelScript.ButtonActionChangeNpcCount(this.Npc, 10);
        }
        else
        {
            MainManager.UIManager.UITradeMainPanelScript.ButtonActionChangeCount(this.Item, 10);
        }
        AudioKeys.Play("aui_ui_click00");
    }
}
