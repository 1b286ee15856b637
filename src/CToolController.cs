using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the model of a tool a colonist holds: shows or hides it (all its renderers), e.g. when the
/// colonist goes out of view under a roof or cave layer.
/// </summary>
public class CToolController : MonoBehaviour
{
    public bool IsVisible { get; private set; } = true;

    private readonly List<Renderer> renderers = new List<Renderer>();
    private bool isRenderersCollected;

    public void SetVisible(bool isVisible)
    {
        if (!isRenderersCollected)
        {
            renderers.AddRange(GetComponentsInChildren<Renderer>(true));
            isRenderersCollected = true;
        }
        IsVisible = isVisible;
        for (int i = 0; i < renderers.Count; i++)
        {
            if (renderers[i] != null)
            {
                renderers[i].enabled = isVisible;
            }
        }
    }
}
