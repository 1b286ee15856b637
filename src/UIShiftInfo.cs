/*
 * Animates a RectTransform between an out and an in anchored position, using CurrentTime as the
 * blend factor from 0 (out) to 1 (in); the factor moves toward the side chosen by IsShiftIn.
 */
using UnityEngine;

[System.Serializable]
public partial class UIShiftInfo  
{
    public RectTransform RectTransformShift;
    public bool IsShiftIn;

    public float CurrentTime;
    public float ShiftSpeed = 10.0f;
    public Vector2 PositionShiftIn;
    public Vector2 PositionShiftOut;
    public Vector2 CurrentShiftPosition;


    public void UpdateUIShiftInfo(float deltaTime)
    {
        if (IsShiftIn)
        {
            // Stops once the target is reached, so the anchored position is not rewritten every
            // frame.
            if (CurrentShiftPosition == PositionShiftIn)
            {
                return;
            }

            // Progress uses Time.deltaTime times ShiftSpeed. At the default 10 and a 0.02 s frame
            // it moves 0.2 per frame, so a full shift takes about 0.1 s.
            CurrentTime = Mathf.Clamp01(CurrentTime + Time.deltaTime * ShiftSpeed);
        }
        else
        {
            if (CurrentShiftPosition == PositionShiftOut)
            {
                return;
            }

            CurrentTime = Mathf.Clamp01(CurrentTime - Time.deltaTime * ShiftSpeed);
        }

        CurrentShiftPosition = Vector2.Lerp(PositionShiftOut, PositionShiftIn, CurrentTime);
        RectTransformShift.anchoredPosition = CurrentShiftPosition;
    }

    /// <summary>
    /// Snaps straight to the out position without touching IsShiftIn, so a true IsShiftIn slides it
    /// back in on later updates.
    /// </summary>
    public void SetShiftOut()
    {
        CurrentTime = 0.0f;
        CurrentShiftPosition = Vector2.Lerp(PositionShiftOut, PositionShiftIn, CurrentTime);
        RectTransformShift.anchoredPosition = CurrentShiftPosition;
    }
}
