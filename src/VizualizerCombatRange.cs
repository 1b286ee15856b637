using UnityEngine;

/// <summary>
/// The line shown while the player picks a ranged attack target: from the shooter's aim point
/// towards the target, as long as the shot reaches (range, at most up to the target), coloured
/// valid or invalid. The line mesh points along its local z axis and is one unit long, so the
/// object is turned towards the target and stretched to the length.
/// </summary>
public class VizualizerCombatRange : MonoBehaviour
{
    [SerializeField]
    private MeshRenderer meshRenderer;
    [SerializeField]
    private Color colorValid = new Color(0.35f, 0.80f, 0.35f, 0.8f);
    [SerializeField]
    private Color colorInvalid = new Color(0.85f, 0.25f, 0.20f, 0.8f);

    public Vector3 PositionStart { get; private set; }
    public Vector3 PositionEnd { get; private set; }
    public bool IsValid { get; private set; }

    public void ReInit(Vector3 positionFrom, Vector3 positionTo, float range, bool isValid)
    {
        Vector3 direction = positionTo - positionFrom;
        float distance = direction.magnitude;
        float length = Mathf.Clamp(range, 0.0f, distance);

        PositionStart = positionFrom;
        PositionEnd = distance > 0.0f ? positionFrom + direction * (length / distance) : positionFrom;
        IsValid = isValid;

        transform.position = positionFrom;
        if (distance > 0.0f)
        {
            transform.rotation = Quaternion.LookRotation(direction, Vector3.up);
        }
        transform.localScale = new Vector3(1.0f, 1.0f, length);

        if (meshRenderer != null && meshRenderer.material != null)
        {
            meshRenderer.material.color = isValid ? colorValid : colorInvalid;
        }
    }

    public void SetVisible(bool isVisible)
    {
        gameObject.SetActive(isVisible);
    }
}
