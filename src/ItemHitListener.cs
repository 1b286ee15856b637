/*
 * Ties an item's colliders and renderers to its `ItemContainer`. A raycast hit resolves to the
 * container through this component on the hit collider, and `SetVisible` switches the listed
 * colliders and renderers on or off together.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemHitListener : MonoBehaviour
{
    [SerializeField]
    public ItemContainer LinkedItemContainer;

    [SerializeField]
    public List<Collider> Colliders;

    [SerializeField]
    public List<MeshRenderer> MeshRenderers;

    public static ItemContainer IsHitItemContainer(RaycastHit hit)
    {
        // Only the hit collider's own `GameObject` is searched; a listener on a parent is not
        // found, and null is returned.
        if (hit.collider.GetComponent<ItemHitListener>() != null)
        {
            return hit.collider.GetComponent<ItemHitListener>().LinkedItemContainer;
        }

        return null;
    }

    public void SetVisible(bool isVisible)
    {
        foreach (var collider in Colliders)
        {
            // Null list entries are logged and skipped, so one unassigned slot does not stop the
            // rest from being toggled.
            if (collider != null)
            {
                collider.enabled = isVisible;
            } else
            {
                Log.Writeln(Log.WARN, "Unassigned Collider IHL | " + gameObject.name);
            }
        }

        foreach (var meshRenderer in MeshRenderers)
        {
            if (meshRenderer != null)
            {
                meshRenderer.enabled = isVisible;
            } else
            {
                Log.Writeln(Log.WARN, "Unassigned MeshRenderer IHL | " + gameObject.name);
            }
        }
    }
}
