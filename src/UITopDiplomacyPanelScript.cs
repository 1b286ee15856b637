/*
 * Diplomacy list with one slot per AI player, ordered by DiplomacyID. ReInit rebuilds the sorted
 * list, reuses slot panels by position, creates missing ones from the prefab and fills each slot
 * from its player.
 */
using System.Collections.Generic;
using UnityEngine;


public class UITopDiplomacyPanelScript : MonoBehaviour
{
    [SerializeField]
    public UIShiftHider uiShiftHider;

    [SerializeField]
    private GameObject prefabSlot;
    [SerializeField]
    private Transform parentSlot;

    private List<UITopDiplomacyPlayerSlotPanelScript> uiSlots = new List<UITopDiplomacyPlayerSlotPanelScript>();

    private List<AIPlayer> aiPlayersSorted = new List<AIPlayer>();
    private int lastSlotCount;

    public void ReInit()
    {
        ReInitSlots();
    }

    private void ReInitSlots()
    {
        CreateSortedList();
        // lastSlotCount starts at 0, so the first refresh with any AI players counts as a new slot
        // count.
        bool isNewSlotCount = aiPlayersSorted.Count != lastSlotCount;

        lastSlotCount = aiPlayersSorted.Count;

        // On a count change, all slots are hidden and the ones needed are shown again below, so
        // leftovers stay hidden; 5 slots and 3 players leaves slots 3 and 4 hidden. With an
        // unchanged count, active states are left as they are.
        if (isNewSlotCount)
        {
            foreach (UITopDiplomacyPlayerSlotPanelScript uiSlot in uiSlots)
            {
                uiSlot.gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < aiPlayersSorted.Count; i++)
        {
            UITopDiplomacyPlayerSlotPanelScript slot = uiSlots.Count > i ? uiSlots[i] : UITools.CreateAndLinkPanelPrefab(prefabSlot, parentSlot, uiSlots);

            if (isNewSlotCount)
            {
                slot.gameObject.SetActive(true);
            }
            slot.ReInit(aiPlayersSorted[i]);
        }
    }

    private void CreateSortedList()
    {
        aiPlayersSorted.Clear();

        foreach (KeyValuePair<int, AIPlayer> pair in AIPlayerManager.AIPlayers)
        {
            aiPlayersSorted.Add(pair.Value);
        }

        // Sorting by DiplomacyID makes slot order independent of the dictionary's enumeration
        // order.
        aiPlayersSorted.Sort(delegate (AIPlayer x, AIPlayer y) { return x.DiplomacyID.CompareTo(y.DiplomacyID); });
    }

    public void ButtonActionClose()
    {
        MainManager.UIManager.UITopMainPanelScript.ButtonActionCloseAll();
        AudioKeys.Play("aui_ui_click00");
    }

    public void SetActive(bool isActive)
    {
        uiShiftHider.SetActive(isActive);
    }
}
