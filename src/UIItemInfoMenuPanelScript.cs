/*
 * Shows one ItemContainer: the item's icon, name and count, its decay state and the reason for it,
 * the global temperature, an optional fuel-rod charge, and buttons for taking over the container
 * and setting its transport type. ReInit links the container and refreshes everything once. After
 * that, while the shift hider is active, Update re-runs UpdateItemContainer every frame, so decay,
 * temperature and fuel values stay live. Outside callers use TryReInitThis or
 * TryReInitFromItemContainer to refresh only when the changed container is the linked one, and
 * TryDestroyIfItemContainerLinked to close the panel for it. Init must run first so the
 * transport-type buttons call back into this class.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIItemInfoMenuPanelScript : MonoBehaviour
{
    [SerializeField]
    public UIShiftHider uiShiftHider;
    [SerializeField]
    private Image imageItem;
    [SerializeField]
    private TextMeshProUGUI textTitle;
    [SerializeField]
    private Image imageBar;
    [SerializeField]
    private Image imageFade;
    [SerializeField]
    private Image imageBackSecond;
    [SerializeField]
    private Image imageBarSecond;
    [SerializeField]
    private TextMeshProUGUI textCountTitle;
    [SerializeField]
    private TextMeshProUGUI textCountValue;
    [SerializeField]
    private TextMeshProUGUI textTemperaturTitle;
    [SerializeField]
    private TextMeshProUGUI textTemperaturCountValue;
    [SerializeField]
    private TextMeshProUGUI textDecayTitle;
    [SerializeField]
    private TextMeshProUGUI textDecayValue;
    [SerializeField]
    private TextMeshProUGUI textSecondValueTitle;
    [SerializeField]
    private TextMeshProUGUI textSecondValueValue;
    [SerializeField]
    private TextMeshProUGUI textReasonTitle;
    [SerializeField]
    private TextMeshProUGUI textReasonValue;
    [SerializeField]
    private UIItemTransportTypePanelScript uiItemTransportTypePanelScript;

    /// <summary>
    /// The container currently shown. ReInit sets it, every refresh and button handler reads it,
    /// and SetNull leaves it in place.
    /// </summary>
    private ItemContainer linkedItemContainer;

    [SerializeField]
    private UIMainSelectButtonPanelScript uiButtonOverTake;

    public void Init()
    {
        this.textCountTitle.text = LanguageManager.GetEntry("ui_ingame_iteminfomenu_title_count");
        this.textDecayTitle.text = LanguageManager.GetEntry("ui_ingame_iteminfomenu_title_rots_in");
        this.textReasonTitle.text = LanguageManager.GetEntry("ui_ingame_iteminfomenu_title_reason");
        this.textTemperaturTitle.text = LanguageManager.GetEntry("ui_ingame_iteminfomenu_title_temperature");

        this.textSecondValueTitle.text = LanguageManager.GetEntry("ui_ingame_iteminfomenu_title_fuelrod");

        this.uiItemTransportTypePanelScript.Init(this.ButtonActionItemTransportTypeForbid, this.ButtonActionItemTransportTypePriority);
    }

    /// <summary>
    /// There is no null check here. The container is dereferenced at once, so callers must pass a
    /// real container or use the TryReInit methods.
    /// </summary>
    public void ReInit(ItemContainer itemContainer)
    {
        this.linkedItemContainer = itemContainer;

        ItemUnitResource itemUnit = itemContainer.ItemSlot.ItemUnit;

        this.imageItem.sprite = itemUnit.Item.PSIItem.ItemSprite;
        this.textTitle.text = itemUnit.Item.PSIItem.Title;
        // Currency items are formatted through AITradeManager. All other items show the plain
        // integer count.
        this.textCountValue.text = itemUnit.Item.IsCurrency() ? AITradeManager.ConvertToCurrencyString(itemUnit.Count) : itemUnit.Count.ToString();

        // This must come after linkedItemContainer is assigned, because UpdateItemContainer reads
        // the field and not the argument.
        this.UpdateItemContainer();

        this.imageFade.color = AIPlayerManager.GetGeneralMaterials(itemContainer.NTIdentity.OwnerID).MCs.ColorMenuNamePanels;

        this.UpdateOverTakeImage();
        this.UpdateTransportType();
    }

    /// <summary>
    /// Ignores null and refreshes only when the argument is the linked container, so updates about
    /// other containers leave the panel as it is. TryReInitFromItemContainer follows the same rule.
    /// </summary>
    public void TryReInitThis(ItemContainer itemContainer)
    {
        if (itemContainer == null)
        {
            return;
        }
        if (this.linkedItemContainer == itemContainer)
        {
            this.ReInit(itemContainer);
        }
    }

    public void TryReInitFromItemContainer(ItemContainer itemContainer)
    {
        if (itemContainer != null)
        {
            if (itemContainer == this.linkedItemContainer)
            {
                this.ReInit(itemContainer);
            }
        }
    }

    private void Update()
    {
        // Per-frame refresh is skipped while the panel is hidden. The linked container stays set,
        // so showing the panel again picks up where it left off.
        if (!uiShiftHider.IS_ACTIVE)
        {
            return;
        }
        this.UpdateItemContainer();
    }

    private void UpdateItemContainer()
    {
        if (this.linkedItemContainer == null)
        {
            return;
        }

        // Fuel-rod items show a second bar and value row. The reason text is placed at y -138 in
        // this branch and at -117 in the other.
        if (linkedItemContainer.ItemSlot.ItemUnit.Item.PSIResourceSecond.IsFuelRod)
        {
            this.imageBackSecond.enabled = true;
            this.imageBarSecond.enabled = true;
            this.textSecondValueTitle.enabled = true;
            this.textSecondValueValue.enabled = true;

            // Status2 is used as a 0..1 fraction of PSIResourceSecond.Value. With Status2 at 0.25
            // and Value at 200, the bar fills a quarter and the text reads "50/200". The int casts
            // cut off any fraction.
            this.imageBarSecond.fillAmount = this.linkedItemContainer.ItemSlot.ItemUnit.Status.Status2;
            this.textSecondValueValue.text =
                ((int)(this.linkedItemContainer.ItemSlot.ItemUnit.Status.Status2 * this.linkedItemContainer.ItemSlot.ItemUnit.Item.PSIResourceSecond.Value)) + "/" +
                ((int)(this.linkedItemContainer.ItemSlot.ItemUnit.Item.PSIResourceSecond.Value));

            this.textReasonValue.rectTransform.anchoredPosition = new Vector2(this.textReasonValue.rectTransform.anchoredPosition.x, -138f);
        }
        else
        {
            this.imageBackSecond.enabled = false;
            this.imageBarSecond.enabled = false;
            this.textSecondValueTitle.enabled = false;
            this.textSecondValueValue.enabled = false;

            this.textReasonValue.rectTransform.anchoredPosition = new Vector2(this.textReasonValue.rectTransform.anchoredPosition.x, -117f);
        }

        // The bar and the decay text both come from the container: the 0..1 value feeds the bar,
        // and the raw value is formatted by NTTimeManager below.
        imageBar.fillAmount = linkedItemContainer.GetFullDecayValue01();
        this.textTemperaturCountValue.text = TemperatureManager.GetGlobalTemperatureMsg();

        // Decay info is looked up for the current game time. It supplies the rot type for the
        // title and the place type for the reason text.
        PSIDecaySingleInfo psiDecayInfo = linkedItemContainer.ItemContainerDecayController.GetCurrentPSIDecayInfoAtTimeStamp(linkedItemContainer.ItemSlot.ItemUnit, NTTimeManager.NTTimeGame);

        // In the ROTTING state the reason row is hidden, the value uses the disabled color and the
        // titles use the "_not" keys. In every other state the reason is shown, the value uses the
        // invalid color and the titles use the "_in" keys.
        if (linkedItemContainer.ItemContainerDecayController.DecayStatus == ItemContainerManager.DECAY_STATUS.ROTTING)
        {
            this.textDecayTitle.enabled = true;
            this.textDecayValue.enabled = true;
            this.textReasonTitle.enabled = false;
            this.textReasonValue.enabled = false;
            this.textDecayValue.text = NTTimeManager.ConvertToCoolMappedValue(linkedItemContainer.GetFullDecayValue());
            this.textDecayValue.color = MainManager.Constants.COLOR_TEXT_GENERAL_DISABLED;

            // A rot type that is not listed leaves the title text as it was.
            switch (psiDecayInfo.DecayRotType)
            {
                case ItemContainerManager.DECAY_ROT_TYPE.ROT:
                    this.textDecayTitle.text = LanguageManager.GetEntry("ui_ingame_iteminfomenu_title_rots_not");
                    break;

                case ItemContainerManager.DECAY_ROT_TYPE.DECOMPOSE:
                    this.textDecayTitle.text = LanguageManager.GetEntry("ui_ingame_iteminfomenu_title_decomposes_not");
                    break;
                case ItemContainerManager.DECAY_ROT_TYPE.SPOIL:
                    this.textDecayTitle.text = LanguageManager.GetEntry("ui_ingame_iteminfomenu_title_spoils_not");
                    break;
                case ItemContainerManager.DECAY_ROT_TYPE.DECAY:
                    this.textDecayTitle.text = LanguageManager.GetEntry("ui_ingame_iteminfomenu_title_decays_not");
                    break;
                default:
                    break;
            }
        }
        else
        {
            this.textDecayTitle.enabled = true;
            this.textDecayValue.enabled = true;
            this.textReasonTitle.enabled = true;
            this.textReasonValue.enabled = true;
            this.textDecayValue.text = NTTimeManager.ConvertToCoolMappedValue(linkedItemContainer.GetFullDecayValue());
            this.textDecayValue.color = MainManager.Constants.COLOR_TEXT_GENERAL_INVALID;

            // A place type that is not listed leaves the reason text from an earlier refresh.
            switch (psiDecayInfo.DecayPlaceType)
            {
                case ItemContainerManager.DECAY_PLACE_TYPE.ITEMZONE:
                    this.textReasonValue.text = LanguageManager.GetEntry("ui_ingame_iteminfomenu_msg_rots_reason0");
                    break;
                case ItemContainerManager.DECAY_PLACE_TYPE.ROOM:
                    this.textReasonValue.text = LanguageManager.GetEntry("ui_ingame_iteminfomenu_msg_rots_reason1");
                    break;
                case ItemContainerManager.DECAY_PLACE_TYPE.ALWAYS:
                    this.textReasonValue.text = LanguageManager.GetEntry("ui_ingame_iteminfomenu_msg_rots_reason2");
                    break;
                default:
                    break;
            }
            switch (psiDecayInfo.DecayRotType)
            {
                case ItemContainerManager.DECAY_ROT_TYPE.ROT:
                    this.textDecayTitle.text = LanguageManager.GetEntry("ui_ingame_iteminfomenu_title_rots_in");
                    break;

                case ItemContainerManager.DECAY_ROT_TYPE.DECOMPOSE:
                    this.textDecayTitle.text = LanguageManager.GetEntry("ui_ingame_iteminfomenu_title_decomposes_in");
                    break;
                case ItemContainerManager.DECAY_ROT_TYPE.SPOIL:
                    this.textDecayTitle.text = LanguageManager.GetEntry("ui_ingame_iteminfomenu_title_spoils_in");
                    break;
                case ItemContainerManager.DECAY_ROT_TYPE.DECAY:
                    this.textDecayTitle.text = LanguageManager.GetEntry("ui_ingame_iteminfomenu_title_decays_in");
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Closes the panel only if the given container is the linked one. The field itself is not
    /// cleared.
    /// </summary>
    public void TryDestroyIfItemContainerLinked(ItemContainer itemContainer)
    {
        if (this.linkedItemContainer == itemContainer)
        {
            this.SetNull();
        }
    }

    public void ButtonActionClose()
    {
        this.SetNull();
        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// Closing only resets the game mode. linkedItemContainer stays set, so Update keeps reading it
    /// for as long as the hider stays active.
    /// </summary>
    public void SetNull()
    {
        MainManager.ModeChangeManager.SetModeNull();
    }

    public void ButtonActionInfo()
    {
        if (this.linkedItemContainer == null)
        {
            return;
        }
        MainManager.UIManager.UIItemInfoPanelScript.ReInit(linkedItemContainer.ItemSlot.ItemUnit.Item, UIManager.POSITION_ITEMCONTAINERMENU_NORMAL, 269f);
        AudioKeys.Play("aui_ui_click00");
    }

    public void ButtonActionOverTake()
    {
        // The button's visibility is worked out again right after the send, not left until the
        // next ReInit.
        ItemContainerManager.TrySendOverTakeItemContainerClient(this.linkedItemContainer);

        this.UpdateOverTakeImage();
        AudioKeys.Play("aui_ui_click00");
    }

    private void UpdateOverTakeImage()
    {
        if (this.linkedItemContainer == null)
        {
            return;
        }
        // The button is shown only when the container's owner allows takeover by the main owner
        // and IsItemContainerOverTakeWFSV is false for the container.
        this.uiButtonOverTake.gameObject.SetActive(this.linkedItemContainer != null && 
            AIPlayerManager.IsItemOvertakeAllowed(this.linkedItemContainer.NTIdentity.OwnerID, NTSettings.MAIN_OWNER_ID) &&
            !ItemContainerManager.IsItemContainerOverTakeWFSV(this.linkedItemContainer));
    }

    private void UpdateTransportType()
    {
        if (this.linkedItemContainer == null)
        {
            return;
        }
        // The panel is hidden for containers the main owner doesn't own, but its ReInit still
        // runs, so its highlight is up to date if it is shown again.
        this.uiItemTransportTypePanelScript.gameObject.SetActive(linkedItemContainer.NTIdentity.IsMainOwner());
        this.uiItemTransportTypePanelScript.ReInit(linkedItemContainer.ItemSlot.ItemUnit, linkedItemContainer);
    }

    private void ButtonActionItemTransportTypeForbid()
    {
        if (this.linkedItemContainer == null)
        {
            return;
        }
        // Sends the change, then re-reads the item's stored transport type into the panel. The
        // highlight shows whatever TransportType holds at that moment. The priority handler below
        // works the same way.
        ItemFunctions.NTChangeItemContainerTransportTypeForbidClient(this.linkedItemContainer, ItemFunctions.ITEM_TRANSPORT_TYPE.FORBIDDEN);
        this.uiItemTransportTypePanelScript.ReInit(linkedItemContainer.ItemSlot.ItemUnit, linkedItemContainer);
    }

    private void ButtonActionItemTransportTypePriority()
    {
        if (this.linkedItemContainer == null)
        {
            return;
        }
        ItemFunctions.NTChangeItemContainerTransportTypeForbidClient(this.linkedItemContainer, ItemFunctions.ITEM_TRANSPORT_TYPE.PRIORITY);
        this.uiItemTransportTypePanelScript.ReInit(linkedItemContainer.ItemSlot.ItemUnit, linkedItemContainer);
    }

    public void SetActive(bool isActive)
    {
        uiShiftHider.SetActive(isActive);
    }
}
