using UnityEngine;

/// <summary>
/// The component on the second model of an equipment item (e.g. the quiver of a bow), which
/// NpcItemUseController spawns in the colonist's special holder and hands to the weapon's
/// EquipmentBase through InitSpecialEquipment. The model and its holder belong to the
/// ItemHolder, which destroys them; the weapon only keeps a reference to this component.
/// </summary>
public class EquipmentSpecial : MonoBehaviour
{
}
