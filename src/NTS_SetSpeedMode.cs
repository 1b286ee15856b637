/*
 * Single-field struct wrapping one NTTimeManager.SPEEDMODE value as SpeedMode.
 */
using UnityEngine;

public struct NTS_SetSpeedMode
{
    public NTTimeManager.SPEEDMODE SpeedMode;
}
