using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers shared by the panels: building pooled slot panels from a prefab and showing an item's
/// icon.
/// </summary>
public static class UITools
{
    /// <summary>
    /// Clones prefab under parent, switches the clone on (the prefab itself is usually kept hidden
    /// as a template), adds its T component to list (when a list is given) and returns it.
    /// </summary>
    public static T CreateAndLinkPanelPrefab<T>(GameObject prefab, Transform parent, List<T> list) where T : Component
    {
        GameObject go = Object.Instantiate(prefab, parent);
        go.SetActive(true);
        T t = go.GetComponent<T>();
        if (list != null)
        {
            list.Add(t);
        }
        return t;
    }

    /// <summary>
    /// Shows the item's sprite in image; a null item or an item without sprite hides the image.
    /// </summary>
    public static void CreateItemImage(Item item, ref Image image)
    {
        if (image == null)
        {
            return;
        }
        Sprite sprite = item != null && item.PSIItem != null ? item.PSIItem.ItemSprite : null;
        image.sprite = sprite;
        image.enabled = sprite != null;
    }

    /// <summary>
    /// As above; image2 is the overlay image of the slot, which the item icon does not use, so it
    /// is hidden.
    /// </summary>
    public static void CreateItemImage(Item item, ref Image image, ref Image image2)
    {
        CreateItemImage(item, ref image);
        if (image2 != null)
        {
            image2.enabled = false;
        }
    }
}
