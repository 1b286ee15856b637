/*
 * Shows one build component that is still being built: its icon, name, required items, build
 * progress, chance of failure and a build priority control. Init sets the localized titles and
 * hooks the priority button's up and down callbacks, so it must run before the panel is used.
 * ReInit binds a BuildComponentPre into the buildComponentPre field, and the priority and info
 * buttons read that field later. ReInitProgress can be called alone to refresh only the bar and
 * the percentage texts. When BuildMoveManager has move info for the component, the move panel
 * replaces the failure-chance texts and ReInitProgress shows the failure chance as 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIBuildComponentPreInfoPanelScript : MonoBehaviour
{
    [SerializeField]
    public UIShiftHider uiShiftHider;
    [SerializeField]
    private Image imageItem;
    [SerializeField]
    private Image imageItem2;
    [SerializeField]
    private Image imageFade;
    [SerializeField]
    private TextMeshProUGUI textTitle;
    [SerializeField]
    private TextMeshProUGUI textProgressTitle;
    [SerializeField]
    private TextMeshProUGUI textProgressValue;
    [SerializeField]
    private TextMeshProUGUI textCOFTitle;
    [SerializeField]
    private TextMeshProUGUI textCOFValue;
    [SerializeField]
    private TextMeshProUGUI textRequiredItemsTitle;

    [SerializeField]
    private List<UIItemSlotPanelScript> uiItemSlots = new List<UIItemSlotPanelScript>();

    [SerializeField]
    private Transform transformMovePanel;

    [SerializeField]
    private Image imageBar;

    [SerializeField]
    private UIPriorityButtonPanelScript uiPriorityButton;

    /// <summary>
    /// The component bound by ReInit or ReInitOpen. Every button handler returns early while it is
    /// null.
    /// </summary>
    private BuildComponentPre buildComponentPre;

    /// <summary>
    /// Sets only the fixed titles and the priority callbacks, so it needs to run once before any
    /// ReInit.
    /// </summary>
    public void Init()
    {
        this.textProgressTitle.text = LanguageManager.GetEntry("ui_ingame_blueprintinfomenu_progress_title");
        this.textCOFTitle.text = LanguageManager.GetEntry("ui_ingame_blueprintinfomenu_cof_title");
        this.textRequiredItemsTitle.text = LanguageManager.GetEntry("ui_ingame_blueprintinfomenu_required_items_title");
        this.uiPriorityButton.Init(this.ButtonActionPriorityUp, this.ButtonActionPriorityDown);
    }

    public void ReInit(BuildComponentPre buildComponentPre)
    {
        // A null argument leaves the panel showing whatever component it showed before, because
        // the field is not touched.
        if (buildComponentPre == null)
        {
            return;
        }
        this.buildComponentPre = buildComponentPre;

        UITools.CreateItemImage(buildComponentPre.ItemBuildComponent, ref this.imageItem, ref this.imageItem2);
        this.textTitle.text = buildComponentPre.GetName();

        // All slots are cleared first, so slots beyond the new component's required-item count
        // don't keep entries from a component shown earlier.
        foreach (UIItemSlotPanelScript uiItemSlot in uiItemSlots)
        {
            uiItemSlot.SetNull();
        }

        // The loop stops at the smaller of the two counts. With 3 required items and 5 slots,
        // slots 0 to 2 are filled and 3 to 4 stay cleared. Required items beyond the slot count
        // are not shown.
        for(int i = 0; i < buildComponentPre.BCIB.BCIBSlots.Count && i < uiItemSlots.Count; i++)
        {
            uiItemSlots[i].ReInitWithCount(buildComponentPre.BCIB.BCIBSlots[i].ItemUnitResource, buildComponentPre.BCIB.BCIBSlots[i].RequiredCount);
        }

        this.ReInitProgress(buildComponentPre);

        // The fade tint comes from the owner's general materials, so the panel color follows the
        // player who owns the component.
        this.imageFade.color = AIPlayerManager.GetGeneralMaterials(buildComponentPre.NTIdentity.OwnerID).MCs.ColorMenuNamePanels;

        // The priority buttons are interactive only when the local main owner owns the component.
        // The value is still shown either way.
        this.uiPriorityButton.SetEnabled(buildComponentPre.NTIdentity.IsMainOwner());
        this.SetPriorityActive();

        BuildMoveManager.BuildMoveInfo buildMoveInfo = BuildMoveManager.GetBuildMoveInfo(buildComponentPre);
        if (buildMoveInfo != null)
        {
            this.transformMovePanel.gameObject.SetActive(true);
            textCOFTitle.enabled = false;
            textCOFValue.enabled = false;
        }
        else
        {
            this.transformMovePanel.gameObject.SetActive(false);
            textCOFTitle.enabled = true;
            textCOFValue.enabled = true;
        }
    }

    public void ReInitOpen(BuildComponentPre buildComponentPre)
    {
        // The field is set before the null check, so passing null unbinds the panel and turns
        // every button handler into a no-op.
        this.buildComponentPre = buildComponentPre;
        if (buildComponentPre != null)
        {
            // Unlike ReInit, this refreshes only the priority display. The 9 matches the value
            // passed in every other priority refresh in this class.
            this.uiPriorityButton.ReInit(buildComponentPre.BCMPriorityController.Priority, 9);
        }
    }

    private void SetPriorityActive()
    {
        if (this.buildComponentPre == null)
        {
            return;
        }
        this.uiPriorityButton.ReInit(this.buildComponentPre.BCMPriorityController.Priority, 9);
    }

    public void ReInitProgress(BuildComponentPre buildComponentPre)
    {
        if (buildComponentPre == null)
        {
            return;
        }

        // The progress is a 0..1 fraction. For example, 0.4567 fills the bar to 45.67% and the
        // text reads "45.7%".
        float is01 = buildComponentPre.NTProgressController.GetProgressValue01();

        this.imageBar.fillAmount = is01;
        this.textProgressValue.text = (100.0f * is01).ToString("0.0") + "%";

        // When the locked object is an Npc, the failure chance is worked out from that npc's
        // construction fail factor and the current progress. Otherwise the controller's stored
        // CurrentFailChance is shown.
        object objBuild = buildComponentPre.GetLockedObject();
        if (objBuild != null && objBuild is Npc)
        {
            Npc npc = (Npc)objBuild;

            float npcFailFactor = NpcAttributeManager.GetNpcConstructionFailFactor(npc, buildComponentPre.ItemBuildComponent.PSIBuildFailInfo);
            float failChance = buildComponentPre.NTProgressFailController.GetFailValueMapped(buildComponentPre.NTProgressController, npcFailFactor);

            // This agrees with ReInit, which hides the failure-chance texts whenever move info
            // exists.
            if (BuildMoveManager.GetBuildMoveInfo(buildComponentPre) != null)
            {
                failChance = 0.0f;
            }

            this.textCOFValue.text = (failChance * 100.0f).ToString("0.0") + "%";
        }
        else
        {
            this.textCOFValue.text = (buildComponentPre.NTProgressFailController.CurrentFailChance * 100.0f).ToString("0.0") + "%";
        }
    }

    public void ButtonActionClose()
    {
        // Closing resets the game mode instead of hiding this panel directly.
        MainManager.ModeChangeManager.SetModeNull();
        AudioKeys.Play("aui_ui_click00");
    }

    public void ButtonActionInfo()
    {
        if (this.buildComponentPre == null)
        {
            return;
        }
        MainManager.UIManager.UIItemInfoPanelScript.ReInit(buildComponentPre.ItemBuildComponent, UIManager.POSITION_BUILDCOMPONENTPREMENU_NORMAL, 269f);
        AudioKeys.Play("aui_ui_click00");
    }

    public void ButtonActionPriorityUp()
    {
        if (this.buildComponentPre == null)
        {
            return;
        }
        // Priority is read back from the controller after the change instead of being computed
        // here, so the display shows whatever value the controller ends up holding.
        this.buildComponentPre.BCMPriorityController.ChangePriority(1);

        this.uiPriorityButton.ReInit(this.buildComponentPre.BCMPriorityController.Priority, 9);
        AudioKeys.Play("aui_ui_click00");
    }

    public void ButtonActionPriorityDown()
    {
        if (this.buildComponentPre == null)
        {
            return;
        }
        this.buildComponentPre.BCMPriorityController.ChangePriority(-1);

        this.uiPriorityButton.ReInit(this.buildComponentPre.BCMPriorityController.Priority, 9);
        // Lowering the priority plays a different click sound than raising it.
        AudioKeys.Play("aui_ui_click00_deep");
    }

    /// <summary>
    /// Visibility goes through uiShiftHider, not through the GameObject's active state.
    /// </summary>
    public void SetActive(bool isActive)
    {
        uiShiftHider.SetActive(isActive);
    }
}
