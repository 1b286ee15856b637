using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tutorial screen; it has no setup of its own.
/// </summary>
public class UITopTutorialPanelScript : UIShiftOutObject {
    public void Init()
    {

    }

    /// <summary>
    /// Closes every top panel, not just this one.
    /// </summary>
    public void ButtonActionClose()
    {
        MainManager.UIManager.UITopMainPanelScript.ButtonActionCloseAll();
    }
}
