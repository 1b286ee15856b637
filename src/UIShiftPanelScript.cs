/*
 * Each frame, advances the panel's UIShiftInfo animation by the frame time.
 */
using UnityEngine;

public class UIShiftPanelScript : MonoBehaviour
{
    [SerializeField]
    public UIShiftInfo UIShiftInfo;

    protected virtual void Update()
    {
        UIShiftInfo.UpdateUIShiftInfo(UnityEngine.Time.deltaTime);
    }
}
