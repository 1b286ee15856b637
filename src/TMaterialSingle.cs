using UnityEngine;

/// <summary>
/// On an object whose colliders are all of one material: the material type (a TMaterial type,
/// e.g. wood or metal) that decides which impact effect and sound a hit on it makes.
/// </summary>
public class TMaterialSingle : MonoBehaviour
{
    [SerializeField]
    public string MaterialType;
}
