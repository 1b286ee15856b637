/*
 * Routes the weapon, block and transport units of an NpcItemUseController into three slots through
 * ReInitSlot, which hides a slot for an empty unit and fills it otherwise.
 */
using UnityEngine;

/// <summary>
/// The items a colonist holds, in the combat overview: the weapon, the shield and what he carries.
/// An empty hand hides its slot.
/// </summary>
public class UINpcItemUsePanelScript : MonoBehaviour
{
    [SerializeField] private UIItemSlotPanelScript uiItemSlotWeapon = null;
    [SerializeField] private UIItemSlotPanelScript uiItemSlotBlock = null;
    [SerializeField] private UIItemSlotPanelScript uiItemSlotTransport = null;

    public void ReInit(NpcItemUseController npcItemUseController)
    {
        // A null controller becomes three empty units, so every slot takes the same hide path.
        if (npcItemUseController == null)
        {
            ReInitSlot(uiItemSlotWeapon, ItemUnitResource.Null());
            ReInitSlot(uiItemSlotBlock, ItemUnitResource.Null());
            ReInitSlot(uiItemSlotTransport, ItemUnitResource.Null());
            return;
        }
        ReInitSlot(uiItemSlotWeapon, npcItemUseController.ItemUnitWeapon);
        ReInitSlot(uiItemSlotBlock, npcItemUseController.ItemUnitWeaponBlock);
        ReInitSlot(uiItemSlotTransport, npcItemUseController.ItemUnitTransport);
    }

    private static void ReInitSlot(UIItemSlotPanelScript slot, ItemUnitResource itemUnit)
    {
        if (slot == null)
        {
            return;
        }
        // A unit for which IsNullOrZero holds hides the slot through SetNull; any other unit
        // switches the slot on before ReInit fills it.
        if (itemUnit.IsNullOrZero())
        {
            slot.SetNull();
            return;
        }
        slot.gameObject.SetActive(true);
        slot.ReInit(itemUnit);
    }
}
