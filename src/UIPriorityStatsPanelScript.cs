using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// List of the player's zones with their work priority, one UIPriorityStatsDictionaryEntryPanelScript
/// row each. ReInit fills it from the TerrainZoneManager; a zone that changes while the list is open
/// refreshes its row through TryUpdateZones.
/// </summary>
public class UIPriorityStatsPanelScript : MonoBehaviour
{
    [SerializeField] private UIShiftHider uiShiftHider = null;
    [SerializeField] private GameObject prefabEntry = null;
    [SerializeField] private Transform parentEntries = null;

    private readonly List<UIPriorityStatsDictionaryEntryPanelScript> uiEntries = new List<UIPriorityStatsDictionaryEntryPanelScript>();

    public bool IsActive;

    /// <summary>
    /// Shows the item zones first, then the plant zones, of the main owner. Rows are pooled:
    /// surplus rows are hidden, never destroyed.
    /// </summary>
    public void ReInit()
    {
        List<TerrainZone> zones = new List<TerrainZone>();
        foreach (TerrainZoneItems z in MainManager.TerrainZoneManager.TerrainZonesItems)
        {
            if (z != null && z.NTIdentity.IsMainOwner()) { zones.Add(z); }
        }
        foreach (TerrainZonePlants z in MainManager.TerrainZoneManager.TerrainZonesPlants)
        {
            if (z != null && z.NTIdentity.IsMainOwner()) { zones.Add(z); }
        }

        for (int i = 0; i < zones.Count; i++)
        {
            if (i >= uiEntries.Count)
            {
                UIPriorityStatsDictionaryEntryPanelScript entry = UITools.CreateAndLinkPanelPrefab(prefabEntry, parentEntries, uiEntries);
                entry.Init();
            }
            uiEntries[i].gameObject.SetActive(true);
            uiEntries[i].ReInit(zones[i]);
        }
        for (int i = zones.Count; i < uiEntries.Count; i++)
        {
            uiEntries[i].ReferencedObject = null;
            uiEntries[i].gameObject.SetActive(false);
        }

        IsActive = true;
        uiShiftHider.SetActive(true);
    }

    /// <summary>
    /// Refreshes the row of zone when the list is open and shows it; otherwise nothing happens.
    /// </summary>
    public void TryUpdateZones(TerrainZone zone)
    {
        if (!IsActive)
        {
            return;
        }
        foreach (UIPriorityStatsDictionaryEntryPanelScript entry in uiEntries)
        {
            if (entry.gameObject.activeSelf && entry.ReferencedObject == zone)
            {
                entry.ReInit(zone);
            }
        }
    }

    public void ButtonActionClose()
    {
        SetNull();
        AudioKeys.Play("aui_ui_click00");
    }

    public void SetNull()
    {
        IsActive = false;
        uiShiftHider.SetActive(false);
    }
}
