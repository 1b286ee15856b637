using UnityEngine;

/// <summary>
/// Scene manager that MainManager links into its static CMManager field at start. No script reaches
/// it through that field: it carries only what is set on it in the scene, so it declares nothing
/// of its own.
/// </summary>
public class CMManager : MonoBehaviour
{
}
