/*
 * Shows and edits one creature's medicine and food settings, which live in the creature's status
 * controller. Init wires two tab buttons that swap the medicine and food subpanels and hooks up
 * the food-focus radio group. UpdateValues copies the controller's values into sliders, checkmarks
 * and labels, and enables them only when the creature's network identity is the main owner. Each
 * frame, Update follows the player's selected creature and refreshes the damage-factor labels
 * while the panel is shown. Handlers send each change through an NTStateUpdate call on the
 * controller, then redraw the control from the value the controller holds.
 */
using System;
using TMPro;
using UnityEngine;

public class UICreatureSESettingsPanelScript : MonoBehaviour
{
    // status
    [SerializeField] private UIShiftHider uiShiftHider;
    /// <summary>
    /// Tab buttons: index 0 is medicine and index 1 is food, following the order of the action
    /// array passed in Init.
    /// </summary>
    [SerializeField] public UISwitchButtonsSelect UISwitchButtonsPanel;
    [SerializeField] private GameObject goMedicine;
    [SerializeField] private GameObject goFood;

    // medicin.
    [SerializeField] private UISlider uiSliderStayInBedWhenInjuryHealthUnder;
    [SerializeField] private TextMeshProUGUI textStayInBedWhenInjuryHealthUnder;
    [SerializeField] private UISlider uiSliderStayInBedWhenDiseaseHealthUnder;
    [SerializeField] private TextMeshProUGUI textStayInBedWhenDiseaseHealthUnder;
    [SerializeField] private UISlider uiSliderStayInBedWhenPoisoningHealthUnder;
    [SerializeField] private TextMeshProUGUI textStayInBedWhenPoisoningHealthUnder;

    [SerializeField] private UIButtonCheckMark uiButtonCheckIsMedicateRadiation;
    [SerializeField] private UIButtonCheckMark uiButtonCheckAllowedMedicineLevel0;
    [SerializeField] private UIButtonCheckMark uiButtonCheckAllowedMedicineLevel1;
    [SerializeField] private UIButtonCheckMark uiButtonCheckAllowedMedicineLevel2;
    [SerializeField] private TextMeshProUGUI textDamageByInjury;
    [SerializeField] private TextMeshProUGUI textDamageByDisease;
    [SerializeField] private TextMeshProUGUI textDamageByPoisoning;

    //food
    [SerializeField] private UIButtonCheckMark uiButtonCheckAllowedMealLevel0;
    [SerializeField] private UIButtonCheckMark uiButtonCheckAllowedMealLevel1;
    [SerializeField] private UIButtonCheckMark uiButtonCheckAllowedMealLevel2;
    [SerializeField] private UIRadioButtons uiRadioButtonsFoodFocus;
    [SerializeField] private TextMeshProUGUI textFoodFocusTraitInfluence;

    /// <summary>
    /// Enabled only for the main owner, like every other editing control set up in UpdateValues.
    /// </summary>
    [SerializeField] private UIMainSelectButtonPanelScript uiButtonSetForAllColonist;

    // special
    [SerializeField] private GameObject goFoodFocusCannibal;
    [SerializeField] private UIButtonCheckMark uiButtonCheckFoodFocusCannibal;

    // ------------------
    // data
    public Creature Creature;
    /// <summary>
    /// STATUS while the medicine tab is open, FOOD while the food tab is open. Init never sets it,
    /// so it starts as STATUS, the enum's default first value, which matches the medicine panel
    /// Init shows.
    /// </summary>
    public MODE Mode;
    public enum MODE { STATUS, FOOD }
    // ------------------

    public void Init()
    {
        // The array order fixes the button indices: tab 0 calls ButtonActionMedicine and tab 1
        // calls ButtonActionFood.
        UISwitchButtonsPanel.Init(
                new Action[]
                {
                    ButtonActionMedicine,
                    ButtonActionFood
                });
        // Marks the medicine tab as selected; the medicine panel itself is switched on directly at
        // the end of Init rather than through its handler.
        UISwitchButtonsPanel.SetButtonClickedAtIndexWithOutAction(0);


        // The radio group hands the selected index to ButtonActionFoodFocus, which stores it as
        // the food focus.
        uiRadioButtonsFoodFocus.Init(ButtonActionFoodFocus);

        // init
        SetAllPanelsFalse();
        goMedicine.SetActive(true);
    }

    /// <summary>
    /// Shows the panel again. Update only refreshes the factor labels while this hider is active.
    /// </summary>
    public void ReInit() { uiShiftHider.SetActive(true); }

    /// <summary>
    /// Stores the creature before the null check. A null argument leaves Creature null and the
    /// controls unchanged, and Update then stops refreshing until a new creature is selected.
    /// </summary>
    public void UpdateValues(Creature creature)
    {
        this.Creature = creature;
        if (this.Creature == null) { return; }

        // status

        Settings.IS_INVOKE_SLIDER_ACTION = false;

        // IS_INVOKE_SLIDER_ACTION was cleared just above, so the slider handlers return early
        // instead of writing the just-loaded values back over the network. Each slider holds a 0
        // to 1 fraction.
        uiSliderStayInBedWhenInjuryHealthUnder.Slider.maxValue = 1.0f;
        uiSliderStayInBedWhenInjuryHealthUnder.Slider.minValue = 0.0f;
        uiSliderStayInBedWhenInjuryHealthUnder.Slider.value = global::Creature.TryGetStatusControllerOfCreature(this.Creature).StayInBedUntilInjuryHealthOver;

        uiSliderStayInBedWhenDiseaseHealthUnder.Slider.maxValue = 1.0f;
        uiSliderStayInBedWhenDiseaseHealthUnder.Slider.minValue = 0.0f;
        uiSliderStayInBedWhenDiseaseHealthUnder.Slider.value = global::Creature.TryGetStatusControllerOfCreature(this.Creature).StayInBedUntilDiseaseHealthOver;

        uiSliderStayInBedWhenPoisoningHealthUnder.Slider.maxValue = 1.0f;
        uiSliderStayInBedWhenPoisoningHealthUnder.Slider.minValue = 0.0f;
        uiSliderStayInBedWhenPoisoningHealthUnder.Slider.value = global::Creature.TryGetStatusControllerOfCreature(this.Creature).StayInBedUntilPoisoningHealthOver;

        // Turned back on only after all three slider values are set; after this, slider changes
        // from the player reach the controller again.
        Settings.IS_INVOKE_SLIDER_ACTION = true;

        // The fraction is shown as a truncated whole percent: 0.456 gives 45.6, cast to 45, shown
        // as "45%".
        textStayInBedWhenInjuryHealthUnder.text = ((int)(global::Creature.TryGetStatusControllerOfCreature(this.Creature).StayInBedUntilInjuryHealthOver * 100.0f)) + "%";
        textStayInBedWhenDiseaseHealthUnder.text = ((int)(global::Creature.TryGetStatusControllerOfCreature(this.Creature).StayInBedUntilDiseaseHealthOver * 100.0f)) + "%";
        textStayInBedWhenPoisoningHealthUnder.text = ((int)(global::Creature.TryGetStatusControllerOfCreature(this.Creature).StayInBedUntilPoisoningHealthOver * 100.0f)) + "%";


        uiButtonCheckIsMedicateRadiation.SetOn(global::Creature.TryGetStatusControllerOfCreature(this.Creature).IsMedicateRadiation);
        uiButtonCheckAllowedMedicineLevel0.SetOn(global::Creature.TryGetStatusControllerOfCreature(this.Creature).MedicinLevelAllowed0);
        uiButtonCheckAllowedMedicineLevel1.SetOn(global::Creature.TryGetStatusControllerOfCreature(this.Creature).MedicinLevelAllowed1);
        uiButtonCheckAllowedMedicineLevel2.SetOn(global::Creature.TryGetStatusControllerOfCreature(this.Creature).MedicinLevelAllowed2);


        // is owner, then only true, because host have authority, etc.
        uiSliderStayInBedWhenInjuryHealthUnder.SetEnabled(this.Creature.NTIdentity.IsMainOwner());
        uiSliderStayInBedWhenDiseaseHealthUnder.SetEnabled(this.Creature.NTIdentity.IsMainOwner());
        uiSliderStayInBedWhenPoisoningHealthUnder.SetEnabled(this.Creature.NTIdentity.IsMainOwner());

        uiButtonCheckIsMedicateRadiation.SetEnabled(this.Creature.NTIdentity.IsMainOwner());
        uiButtonCheckAllowedMedicineLevel0.SetEnabled(this.Creature.NTIdentity.IsMainOwner());
        uiButtonCheckAllowedMedicineLevel1.SetEnabled(this.Creature.NTIdentity.IsMainOwner());
        uiButtonCheckAllowedMedicineLevel2.SetEnabled(this.Creature.NTIdentity.IsMainOwner());

        // The set-for-all button follows the same ownership rule as the individual settings.
        uiButtonSetForAllColonist.SetEnabled(this.Creature.NTIdentity.IsMainOwner());


        // foods
        uiButtonCheckAllowedMealLevel0.SetOn(global::Creature.TryGetStatusControllerOfCreature(this.Creature).MealLevelAllowed0);
        uiButtonCheckAllowedMealLevel1.SetOn(global::Creature.TryGetStatusControllerOfCreature(this.Creature).MealLevelAllowed1);
        uiButtonCheckAllowedMealLevel2.SetOn(global::Creature.TryGetStatusControllerOfCreature(this.Creature).MealLevelAllowed2);

        // The stored FoodFocus integer is used directly as the radio button index.
        uiRadioButtonsFoodFocus.SetMarkedAtIndex(global::Creature.TryGetStatusControllerOfCreature(this.Creature).FoodFocus);

        uiButtonCheckAllowedMealLevel0.SetEnabled(this.Creature.NTIdentity.IsMainOwner());
        uiButtonCheckAllowedMealLevel1.SetEnabled(this.Creature.NTIdentity.IsMainOwner());
        uiButtonCheckAllowedMealLevel2.SetEnabled(this.Creature.NTIdentity.IsMainOwner());

        uiRadioButtonsFoodFocus.SetEnabled(this.Creature.NTIdentity.IsMainOwner());


        // The cannibal row is only visible for creatures whose controller reports IsCannibal. Its
        // checkmark is still set and enabled while the row is hidden.
        goFoodFocusCannibal.SetActive(global::Creature.TryGetStatusControllerOfCreature(this.Creature).IsCannibal());
        uiButtonCheckFoodFocusCannibal.SetOn(global::Creature.TryGetStatusControllerOfCreature(this.Creature).FoodFocusCannibal);
        uiButtonCheckFoodFocusCannibal.SetEnabled(this.Creature.NTIdentity.IsMainOwner());



        // Cleared first so a creature without a matching trait shows nothing. If several matching
        // traits are present, the last one in NpcTraitInfos wins.
        textFoodFocusTraitInfluence.text = string.Empty;
        // The cast gives null for creatures that are not Npc, and then the trait label stays
        // empty.
        if (this.Creature as Npc)
        {
            NpcAttributeController npcAttributeController = ((Npc)this.Creature).NpcAttributeController;
            foreach (NpcTraitInfo npcTraitInfo in npcAttributeController.NpcTraitInfos)
            {
                if (npcTraitInfo.TraitType == NpcTraitManager.TRAIT_TYPE.MEATEATER)    { textFoodFocusTraitInfluence.text = "[" + NpcTraitManager.GetNameOfTrait(npcTraitInfo.ID) + "]"; }
                if (npcTraitInfo.TraitType == NpcTraitManager.TRAIT_TYPE.VEGETARIAN)   { textFoodFocusTraitInfluence.text = "[" + NpcTraitManager.GetNameOfTrait(npcTraitInfo.ID) + "]"; }
                if (npcTraitInfo.TraitType == NpcTraitManager.TRAIT_TYPE.CANNIBAL)     { textFoodFocusTraitInfluence.text = "[" + NpcTraitManager.GetNameOfTrait(npcTraitInfo.ID) + "]"; }
            }
        }

        // Fills the damage labels right away instead of waiting for the next Update.
        UpdateFactors();
    }


    /// <summary>
    /// A missing main player yields null, and a null selection keeps the panel on the creature it
    /// already shows. Reassigning happens only when the selection changes, so the full reload does
    /// not run every frame.
    /// </summary>
    private void Update()
    {
        // The panel shows the creature the player selected.
        Creature selected = MainManager.MainPlayer == null ? null : MainManager.MainPlayer.PlayerNpcController.CurrentCreature;
        if (selected != null && selected != this.Creature) { UpdateValues(selected); }
        // The damage factors change over time, so they are redrawn every frame, but only while the
        // panel is shown.
        if (this.Creature == null || !this.uiShiftHider.IS_ACTIVE) { return; }
        UpdateFactors();
    }

    private void UpdateFactors()
    {
        // Formatted with at most one decimal: a factor of 0.1234 becomes 12.34, shown as "12.3%";
        // 0.5 becomes "50%".
        this.textDamageByInjury.text = (global::Creature.TryGetStatusControllerOfCreature(this.Creature).GetCurrentDamageByInjuryFactor() * 100.0f).ToString("0.#") + "%";
        this.textDamageByDisease.text = (global::Creature.TryGetStatusControllerOfCreature(this.Creature).GetCurrentDamageByDiseaseFactor() * 100.0f).ToString("0.#") + "%";
        this.textDamageByPoisoning.text = (global::Creature.TryGetStatusControllerOfCreature(this.Creature).GetCurrentDamageByPoisoningFactor() * 100.0f).ToString("0.#") + "%";
    }

    /// <summary>
    /// Only hides the panel; Creature stays set, so the next Update keeps it unless the selection
    /// changes.
    /// </summary>
    public void SetNull() { this.uiShiftHider.SetActive(false); }


    /// <summary>
    /// Tab 0 handler: shows only the medicine panel and sets Mode to STATUS, which decides what
    /// ButtonActionSetThisForAllNpcs copies.
    /// </summary>
    private void ButtonActionMedicine()
    {
        this.SetAllPanelsFalse();
        this.goMedicine.SetActive(true);
        this.Mode = MODE.STATUS;
        AudioKeys.Play("aui_ui_switch00");
    }
    /// <summary>
    /// Tab 1 handler: shows only the food panel and sets Mode to FOOD.
    /// </summary>
    private void ButtonActionFood()
    {
        this.SetAllPanelsFalse();
        this.goFood.SetActive(true);
        this.Mode = MODE.FOOD;
        AudioKeys.Play("aui_ui_switch00");
    }

    private void SetAllPanelsFalse()
    {
        this.goMedicine.SetActive(false);
        this.goFood.SetActive(false);
    }

    public void SliderActionStayInBedWhenInjuryHealthUnder()
    {
        // The guard is false only while UpdateValues loads values into the sliders.
        if (!Settings.IS_INVOKE_SLIDER_ACTION) { return; }

        float val = this.uiSliderStayInBedWhenInjuryHealthUnder.Slider.value;
        global::Creature.TryGetStatusControllerOfCreature(this.Creature).NTStateUpdateStayInBedUntilInjuryHealthOver(val);
                
        // The label is read back from the controller, not from the slider, so it shows whatever
        // the controller holds after the update call.
        this.textStayInBedWhenInjuryHealthUnder.text = ((int)(global::Creature.TryGetStatusControllerOfCreature(this.Creature).StayInBedUntilInjuryHealthOver * 100.0f)) + "%";

        AudioKeys.Play("aui_ui_slider00");
    }

    public void SliderActionStayInBedWhenDiseaseHealthUnder()
    {
        if (!Settings.IS_INVOKE_SLIDER_ACTION) { return; }

        float val = this.uiSliderStayInBedWhenDiseaseHealthUnder.Slider.value;
        global::Creature.TryGetStatusControllerOfCreature(this.Creature).NTStateUpdateStayInBedUntilDiseaseHealthOver(val);

        this.textStayInBedWhenDiseaseHealthUnder.text = ((int)(global::Creature.TryGetStatusControllerOfCreature(this.Creature).StayInBedUntilDiseaseHealthOver * 100.0f)) + "%";

        AudioKeys.Play("aui_ui_slider00");
    }

    public void SliderActionStayInBedWhenPoisoningHealthUnder()
    {
        if (!Settings.IS_INVOKE_SLIDER_ACTION) { return; }

        float val = this.uiSliderStayInBedWhenPoisoningHealthUnder.Slider.value;
        global::Creature.TryGetStatusControllerOfCreature(this.Creature).NTStateUpdateStayInBedUntilPoisoningHealthOver(val);

        this.textStayInBedWhenPoisoningHealthUnder.text = ((int)(global::Creature.TryGetStatusControllerOfCreature(this.Creature).StayInBedUntilPoisoningHealthOver * 100.0f)) + "%";

        AudioKeys.Play("aui_ui_slider00");
    }

    public void ButtonActionIsMedicateRadiation()
    {
        // Toggle pattern used by every checkmark handler below: read the current flag, send its
        // negation, then redraw the checkmark from the controller. The checkmark therefore shows
        // whatever the controller holds straight after the call.
        global::Creature.TryGetStatusControllerOfCreature(this.Creature).NTStateUpdateIsMedicateradiation(!global::Creature.TryGetStatusControllerOfCreature(this.Creature).IsMedicateRadiation);
        this.uiButtonCheckIsMedicateRadiation.SetOn(global::Creature.TryGetStatusControllerOfCreature(this.Creature).IsMedicateRadiation);

        AudioKeys.Play("aui_ui_checkbox00");
    }

    public void ButtonActionMedicineLevelAllowed0()
    {
        // Same toggle pattern for medicine level 0; levels 1 and 2 below follow it too.
        global::Creature.TryGetStatusControllerOfCreature(this.Creature).NTStateUpdateMedicinLevelAllowed0(!global::Creature.TryGetStatusControllerOfCreature(this.Creature).MedicinLevelAllowed0);
        this.uiButtonCheckAllowedMedicineLevel0.SetOn(global::Creature.TryGetStatusControllerOfCreature(this.Creature).MedicinLevelAllowed0);

        AudioKeys.Play("aui_ui_checkbox00");
    }

    public void ButtonActionMedicineLevelAllowed1()
    {
        global::Creature.TryGetStatusControllerOfCreature(this.Creature).NTStateUpdateMedicinLevelAllowed1(!global::Creature.TryGetStatusControllerOfCreature(this.Creature).MedicinLevelAllowed1);
        this.uiButtonCheckAllowedMedicineLevel1.SetOn(global::Creature.TryGetStatusControllerOfCreature(this.Creature).MedicinLevelAllowed1);

        AudioKeys.Play("aui_ui_checkbox00");
    }

    public void ButtonActionMedicineLevelAllowed2()
    {
        global::Creature.TryGetStatusControllerOfCreature(this.Creature).NTStateUpdateMedicinLevelAllowed2(!global::Creature.TryGetStatusControllerOfCreature(this.Creature).MedicinLevelAllowed2);
        this.uiButtonCheckAllowedMedicineLevel2.SetOn(global::Creature.TryGetStatusControllerOfCreature(this.Creature).MedicinLevelAllowed2);

        AudioKeys.Play("aui_ui_checkbox00");
    }

    public void ButtonActionMealLevelAllowed0()
    {
        // Same toggle pattern for meal level 0; levels 1 and 2 below follow it too.
        global::Creature.TryGetStatusControllerOfCreature(this.Creature).NTStateUpdateMealLevelAllowed0(!global::Creature.TryGetStatusControllerOfCreature(this.Creature).MealLevelAllowed0);
        this.uiButtonCheckAllowedMealLevel0.SetOn(global::Creature.TryGetStatusControllerOfCreature(this.Creature).MealLevelAllowed0);

        AudioKeys.Play("aui_ui_checkbox00");
    }

    public void ButtonActionMealLevelAllowed1()
    {
        global::Creature.TryGetStatusControllerOfCreature(this.Creature).NTStateUpdateMealLevelAllowed1(!global::Creature.TryGetStatusControllerOfCreature(this.Creature).MealLevelAllowed1);
        this.uiButtonCheckAllowedMealLevel1.SetOn(global::Creature.TryGetStatusControllerOfCreature(this.Creature).MealLevelAllowed1);

        AudioKeys.Play("aui_ui_checkbox00");
    }

    public void ButtonActionMealLevelAllowed2()
    {
        global::Creature.TryGetStatusControllerOfCreature(this.Creature).NTStateUpdateMealLevelAllowed2(!global::Creature.TryGetStatusControllerOfCreature(this.Creature).MealLevelAllowed2);
        this.uiButtonCheckAllowedMealLevel2.SetOn(global::Creature.TryGetStatusControllerOfCreature(this.Creature).MealLevelAllowed2);

        AudioKeys.Play("aui_ui_checkbox00");
    }
    private void ButtonActionFoodFocus(int value)
    {
        // Unlike the checkmark handlers, this one redraws nothing; it only sends the radio index
        // chosen by the player.
        global::Creature.TryGetStatusControllerOfCreature(this.Creature).NTStateUpdateIsFoodFocus(value);

        AudioKeys.Play("aui_ui_checkbox00");
    }

    // shit way but shit far too complicated to have a bool in this situation
    public void ButtonActionFoodFocusCannibal(int value)
    {
        // The int argument is never read; the handler toggles FoodFocusCannibal the same way as
        // the other checkmarks.
        global::Creature.TryGetStatusControllerOfCreature(this.Creature).NTStateUpdateIsFoodFocusCannibal(!global::Creature.TryGetStatusControllerOfCreature(this.Creature).FoodFocusCannibal);
        this.uiButtonCheckFoodFocusCannibal.SetOn(global::Creature.TryGetStatusControllerOfCreature(this.Creature).FoodFocusCannibal);

        AudioKeys.Play("aui_ui_checkbox00");
    }

    public void ButtonActionSetThisForAllNpcs()
    {
        // Passes true while the medicine tab is open and false while the food tab is open.
        global::Creature.TryGetStatusControllerOfCreature(this.Creature).NTSetThisSettingsForAllNpcs(this.Mode == MODE.STATUS);

        AudioKeys.Play("aui_ui_click00");
    }

    /// <summary>
    /// Closing only hides the panel through SetNull; the creature reference and control values stay
    /// as they are.
    /// </summary>
    public void ButtonActionClose() { this.SetNull(); AudioKeys.Play("aui_ui_click00"); }
}
