/*
 * Collects text objects whose children changed in a static list. It later copies each
 * TextMeshProUGUI's raycastTarget onto its TMP_SubMeshUI children, then empties the list.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[ExecuteInEditMode]
public class UITextMeshTools : MonoBehaviour
{
    public static List<GameObject> GOS = new List<GameObject>();

    public static void UpdateLater()
    {
        if (GOS.Count == 0)
        {
            return;
        }

        foreach (GameObject go in GOS)
        {
            // The Equals(null) check also catches objects Unity has already destroyed.
            if (go == null || go.Equals(null))
            {
                continue;
            }
            TextMeshProUGUI component = go.GetComponent<TextMeshProUGUI>();
            if (component == null)
            {
                continue;
            }
            foreach (Transform transform in component.transform)
            {
                TMP_SubMeshUI subComponent = transform.GetComponent<TMP_SubMeshUI>();
                if (subComponent != null)
                {
                    subComponent.raycastTarget = component.raycastTarget;
                }
            }
        }
        // The logged count includes skipped and repeated entries, since the same object is added
        // each time its children change.
        Log.Writeln("Language Raycasters updated: " + GOS.Count);
        GOS.Clear();
    }

    void OnTransformChildrenChanged()
    {
        GOS.Add(gameObject);
    }
}
