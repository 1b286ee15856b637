/*
 * Holds a mesh and renderer set in the inspector for use in build mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildModeController : MonoBehaviour
{
    [SerializeField]
    public Mesh Mesh;

    [SerializeField]
    public MeshRenderer MeshRenderer;

    public BuildModeController()
    {
    }
}
