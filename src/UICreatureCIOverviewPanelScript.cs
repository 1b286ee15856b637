/*
 * Fills a creature's combat summary panel with defence, melee and ranged figures computed by
 * CombatManager, then passes the item-use controller on to a nested panel. ReInit is the only
 * entry point and writes every label directly from the given combat controller, so the panel keeps
 * no state of its own beyond its label references. Each group of labels depends on one "final"
 * info object of the controller. When that object is null, the group shows "-" and no
 * CombatManager getter is called for it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UICreatureCIOverviewPanelScript : MonoBehaviour
{
    [SerializeField]
    private UINpcItemUsePanelScript UINpcItemUsePanelScript;

    [SerializeField]
    public TextMeshProUGUI textCombatDefenceMelee;
    [SerializeField]
    public TextMeshProUGUI textCombatDefenceRange;
    [SerializeField]
    public TextMeshProUGUI textCombatDefenceExplosion;
    [SerializeField]
    public TextMeshProUGUI textCombatDefenceFire;
    [SerializeField]
    public TextMeshProUGUI textCombatDefencePoisoning;

    [SerializeField]
    public TextMeshProUGUI textCombatMeleeDamage;
    [SerializeField]
    public TextMeshProUGUI textCombatMeleeForce;

    [SerializeField]
    public TextMeshProUGUI textCombatRangeDamage;
    [SerializeField]
    public TextMeshProUGUI textCombatRangeForce;

    /// <summary>
    /// Defence labels are gated on CombatInfoDefenceFinal, melee labels on CombatInfoMeleeFinal and
    /// range labels on CombatInfoRangeFinal. A null check on one group does not affect the others,
    /// so a creature with defence info but no ranged info still shows real defence values.
    /// </summary>
    public void ReInit(CombatController combatController, NpcItemUseController npcItemUseController)
    {
        // Each defence line is "shield / all". The format "0.#" keeps at most one decimal, so
        // values 12.0 and 15.46 become "12 / 15.5".
        textCombatDefenceMelee.text = combatController.CombatInfoDefenceFinal == null ? "-" : (CombatManager.GetFinalCombatMeleeDefenceValueShield(combatController).ToString("0.#") + " / " + CombatManager.GetFinalCombatMeleeDefenceValueAll(combatController).ToString("0.#"));
        textCombatDefenceRange.text = combatController.CombatInfoDefenceFinal == null ? "-" : (CombatManager.GetFinalCombatRangeDefenceValueShield(combatController).ToString("0.#") + " / " + CombatManager.GetFinalCombatRangeDefenceValueAll(combatController).ToString("0.#"));
        textCombatDefenceExplosion.text = combatController.CombatInfoDefenceFinal == null ? "-" : (CombatManager.GetFinalCombatExplosionDefenceValueShield(combatController).ToString("0.#") + " / " + CombatManager.GetFinalCombatExplosionDefenceValueAll(combatController).ToString("0.#"));
        textCombatDefenceFire.text = combatController.CombatInfoDefenceFinal == null ? "-" : (CombatManager.GetFinalCombatFireDefenceValueShield(combatController).ToString("0.#") + " / " + CombatManager.GetFinalCombatFireDefenceValueAll(combatController).ToString("0.#"));
        textCombatDefencePoisoning.text = combatController.CombatInfoDefenceFinal == null ? "-" : (CombatManager.GetFinalCombatPoisoningDefenceValueShield(combatController).ToString("0.#") + " / " + CombatManager.GetFinalCombatPoisoningDefenceValueAll(combatController).ToString("0.#"));

        // Damage and force are both gated on the melee info, so they always show "-" together.
        textCombatMeleeDamage.text = combatController.CombatInfoMeleeFinal == null ? "-" : CombatManager.GetFinalCombatMeleeDamageValue(combatController).ToString("0.#");
        textCombatMeleeForce.text = combatController.CombatInfoMeleeFinal == null ? "-" : CombatManager.GetFinalCombatMeleeForceValue(combatController).ToString("0.#");

        textCombatRangeDamage.text = combatController.CombatInfoRangeFinal == null ? "-" : CombatManager.GetFinalCombatRangeDamageValue(combatController).ToString("0.#");
        textCombatRangeForce.text = combatController.CombatInfoRangeFinal == null ? "-" : CombatManager.GetFinalCombatRangeForceValue(combatController).ToString("0.#");

        // The nested item-use panel is refreshed last and unconditionally, even when every combat
        // label shows "-".
        UINpcItemUsePanelScript.ReInit(npcItemUseController);
    }

}
