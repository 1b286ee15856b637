using UnityEngine;

/// <summary>
/// Marks where a gun's shots leave it: the muzzle (TransformOutput) and a point further back
/// inside the gun (TransformOutputPreCheck), so a hit test from the one to the other finds
/// anything between the shooter and the muzzle.
/// </summary>
public class TBulletOutput : MonoBehaviour
{
    [SerializeField]
    public Transform TransformOutput;

    [SerializeField]
    public Transform TransformOutputPreCheck;
}
