using UnityEngine;

/// <summary>
/// Scene object for debug visualisation that MainManager links into its static DebugManager field
/// at start. No script calls into it; it carries only what is set on it in the scene, so it
/// declares nothing of its own.
/// </summary>
public class DebugManagerVisualisation : MonoBehaviour
{
}
