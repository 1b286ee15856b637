using UnityEngine;

/// <summary>
/// The creature and the item container the player has selected. Creatures and containers that
/// change call TryReInitExistingCreatureS / TryReInitExistingItemContainerS, and what shows the
/// selection is redrawn when it is that one; a creature that goes is deselected.
/// </summary>
public class PlayerNpcController : MonoBehaviour
{
    /// <summary>
    /// The selected creature, or null.
    /// </summary>
    public Creature CurrentCreature;

    /// <summary>
    /// The selected item container, or null.
    /// </summary>
    public ItemContainer CurrentItemContainer;

    public void SetNull()
    {
        CurrentCreature = null;
        CurrentItemContainer = null;
    }

    /// <summary>
    /// Takes any referenced object (an item unit's, a job's); only the selected creature is
    /// redrawn: its row in the colonist list is refreshed and marked.
    /// </summary>
    public static void TryReInitExistingCreatureS(object referencedObject)
    {
        if (MainManager.MainPlayer == null || MainManager.MainPlayer.PlayerNpcController == null)
        {
            return;
        }
        PlayerNpcController controller = MainManager.MainPlayer.PlayerNpcController;
        Creature creature = referencedObject as Creature;
        if (creature == null || creature != controller.CurrentCreature)
        {
            return;
        }
        Npc npc = creature as Npc;
        if (npc != null && npc.UITopNpcSectionMainPanelScript != null)
        {
            npc.UITopNpcSectionMainPanelScript.ReInit(npc);
            MainManager.UIManager.UITopMainPanelScript.UITopWorkPanelScript.SetNpcSelected(npc);
        }
    }

    /// <summary>
    /// Redraws the item menu when it shows the container.
    /// </summary>
    public static void TryReInitExistingItemContainerS(ItemContainer itemContainer)
    {
        if (itemContainer == null || MainManager.MainPlayer == null || MainManager.UIManager == null)
        {
            return;
        }
        MainManager.UIManager.UIMainActionMenusPanelScript.UIItemInfoMenuPanelScript.TryReInitThis(itemContainer);
    }

    /// <summary>
    /// Deselects the creature when it is the selected one, clearing the mark in the colonist list.
    /// </summary>
    public void TryReInitDestroyedCreature(Creature creature)
    {
        if (creature == null || creature != CurrentCreature)
        {
            return;
        }
        CurrentCreature = null;
        if (MainManager.UIManager != null)
        {
            MainManager.UIManager.UITopMainPanelScript.UITopWorkPanelScript.SetNpcSelected(null);
        }
    }
}
