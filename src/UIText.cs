/*
 * In both play and edit mode, logs each child's name whenever the children change.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIText : MonoBehaviour
{
    void OnTransformChildrenChanged()
    {
        foreach (Transform child in transform)
        {
            Debug.Log(child.name);
        }
	}
}
