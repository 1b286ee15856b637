using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The layer of icons that hang over the world: health bars of creatures, colonist name plates,
/// item counts of slots and the assigned-colonist icons of beds. Owners ask here for a new icon
/// and hand it back when they go; the icons are made from prefabs under their parents.
/// </summary>
public class UIIconsOverviewPanel : MonoBehaviour
{
    /// <summary>
    /// The rect the icons are laid out in; other panels scale screen positions into it.
    /// </summary>
    public static RectTransform ICON_RECT;

    [SerializeField] private RectTransform rectTransformIcons = null;

    [SerializeField] private GameObject prefabUIIconHealthPanel = null;
    [SerializeField] private Transform parentUIIconHealthPanels = null;
    [SerializeField] private GameObject prefabUIIconItemCountPanel = null;
    [SerializeField] private Transform parentUIIconItemCountPanels = null;
    [SerializeField] private GameObject prefabUINpcNamePanel = null;
    [SerializeField] private Transform parentUINpcNamePanels = null;
    [SerializeField] private GameObject prefabUINpcAssignedPanel = null;
    [SerializeField] private Transform parentUINpcAssignedPanels = null;

    private void Awake()
    {
        ICON_RECT = rectTransformIcons != null ? rectTransformIcons : transform as RectTransform;
    }

    // -------------------------------------
    // Create
    // -------------------------------------
    public UIIconHealthPanelScript CreateUIIconHealthPanelScript()
    {
        return Create<UIIconHealthPanelScript>(prefabUIIconHealthPanel, parentUIIconHealthPanels);
    }

    public UIIconItemCountPanelScript CreateUIIconItemCountPanelScript()
    {
        return Create<UIIconItemCountPanelScript>(prefabUIIconItemCountPanel, parentUIIconItemCountPanels);
    }

    /// <summary>
    /// The caller fills the plate with the colonist (ReInit) and keeps it on the colonist.
    /// </summary>
    public UIIconNpcNamePanelScript CreateUINpcNamePanel(Npc npc)
    {
        return Create<UIIconNpcNamePanelScript>(prefabUINpcNamePanel, parentUINpcNamePanels);
    }

    public UIIconNpcAssignedPanelScript CreateUINpcAssignedPanel()
    {
        return Create<UIIconNpcAssignedPanelScript>(prefabUINpcAssignedPanel, parentUINpcAssignedPanels);
    }

    private static T Create<T>(GameObject prefab, Transform parent)
    {
        GameObject go = Instantiate(prefab, parent);
        go.SetActive(true);
        return go.GetComponent<T>();
    }

    // -------------------------------------
    // Destroy
    // -------------------------------------
    public void DestroyUIIconHealthPanelScript(UIIconHealthPanelScript ui)
    {
        if (ui != null)
        {
            Destroy(ui.gameObject);
        }
    }

    public void DestroyUIIconItemCountPanelScript(UIIconItemCountPanelScript ui)
    {
        if (ui != null)
        {
            Destroy(ui.gameObject);
        }
    }

    /// <summary>
    /// Removes the name plate the colonist holds.
    /// </summary>
    public void DestroyUINpcNamePanel(Npc npc)
    {
        if (npc != null && npc.UIIconNpcNamePanelScript != null)
        {
            Destroy(npc.UIIconNpcNamePanelScript.gameObject);
            npc.UIIconNpcNamePanelScript = null;
        }
    }

    public void DestroyUINpcAssignedPanel(UIIconNpcAssignedPanelScript ui)
    {
        if (ui != null)
        {
            Destroy(ui.gameObject);
        }
    }
}
