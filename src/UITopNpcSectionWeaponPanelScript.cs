using UnityEngine;

/// <summary>
/// Weapons section of a colonist's top row: whether the colonist is in combat state (and whether
/// unarmed) and whether it holds a weapon.
/// </summary>
public class UITopNpcSectionWeaponPanelScript : MonoBehaviour
{
    [SerializeField] private GameObject goCombatOn = null;
    [SerializeField] private GameObject goCombatOff = null;
    [SerializeField] private GameObject goUnArmed = null;
    [SerializeField] private GameObject goWeapon = null;

    public bool IsInCombatState;
    public bool HasWeapon;

    public void ReCheckCombatState(Npc npc)
    {
        IsInCombatState = npc.CreatureCombatController.IsInCombatState;
        SetActive(goCombatOn, IsInCombatState);
        SetActive(goCombatOff, !IsInCombatState);
        SetActive(goUnArmed, IsInCombatState && npc.CreatureCombatController.IsUnArmedInCombatState);
    }

    public void RecheckWeapons(Npc npc)
    {
        HasWeapon = npc.NpcItemUseController.EquipmentBaseWeapon != null;
        SetActive(goWeapon, HasWeapon);
    }

    private static void SetActive(GameObject go, bool isActive)
    {
        if (go != null)
        {
            go.SetActive(isActive);
        }
    }
}
