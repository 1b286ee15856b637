using UnityEngine;
using KSNet;

/// <summary>
/// Game speed mode.
/// </summary>
public struct NTS_SetSpeedMode
{
    public SyncTimeManager.SPEEDMODE SpeedMode;
}
