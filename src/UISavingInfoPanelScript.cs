/*
 * Shows a save notice panel. SetSaving makes the panel fully visible, resets both timers and picks
 * a localized message from the save mode, and SetSavingFinished swaps in the success message.
 * Update then pulses the icon while saving, holds it at full opacity afterwards, and hides the
 * panel once the fade-out timer's Check reports true.
 */
using UnityEngine;
using TMPro;

public class UISavingInfoPanelScript : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup canvasGroupThis;
    [SerializeField]
    private CanvasGroup canvasGroupIcon;
    [SerializeField]
    private TextMeshProUGUI textSaving;

    private bool isSaving = false;
    private bool isActive = false;
    private SyncTimerCoolDown ntTimerFadeOut = new SyncTimerCoolDown(5.0f);
    private SyncTimerUpDown ntTimerOneLoop = new SyncTimerUpDown(2.0f, 2.0f, SyncTimerUpDown.MODE.AUTOSWITCH);

    void Awake()
    {
        // Starts hidden, so nothing shows until the first SetSaving call.
        canvasGroupThis.alpha = 0;
    }

    void Update()
    {
        if (!isActive)
        {
            return;
        }
        if (isSaving)
        {
            ntTimerOneLoop.UpdateAsync();
            // Maps the loop timer's value to icon opacity: 0 gives 0.5, 0.4 gives 0.7 and 1 gives
            // 1.0.
            canvasGroupIcon.alpha = 0.5f + ntTimerOneLoop.CurrentTime * 0.5f;
        }
        else
        {
            canvasGroupIcon.alpha = 1.0f;
        }

        // The fade-out timer ticks whether or not saving has finished. Only SetSaving resets it,
        // so it is measured from the start of the save.
        ntTimerFadeOut.UpdateAsync();
        if (ntTimerFadeOut.Check())
        {
            canvasGroupThis.alpha = 0.0f;
            isActive = false;
        }
    }

    public void SetSaving(SaveAndLoadManager.SAVE_MODE saveMode)
    {
        isSaving = true;
        isActive = true;
        canvasGroupThis.alpha = 1.0f;
        canvasGroupIcon.alpha = 1.0f;

        ntTimerFadeOut.SetMin();
        ntTimerOneLoop.SetMin();
        if(saveMode == SaveAndLoadManager.SAVE_MODE.DEFAULT)
        {
            textSaving.text = LanguageManager.GetEntry("ui_ingame_saveinfo_msg_saving_default");
        }
        if (saveMode == SaveAndLoadManager.SAVE_MODE.AUTO)
        {
            textSaving.text = LanguageManager.GetEntry("ui_ingame_saveinfo_msg_saving_auto");
        }
        if (saveMode == SaveAndLoadManager.SAVE_MODE.QUICK)
        {
            textSaving.text = LanguageManager.GetEntry("ui_ingame_saveinfo_msg_saving_quick");
        }
        // EXIT shows the same message as DEFAULT. A mode matching none of these checks keeps the
        // previous text.
        if (saveMode == SaveAndLoadManager.SAVE_MODE.EXIT)
        {
            textSaving.text = LanguageManager.GetEntry("ui_ingame_saveinfo_msg_saving_default");
        }
    }

    public void SetSavingFinished()
    {
        isSaving = false;
        textSaving.text = LanguageManager.GetEntry("ui_ingame_saveinfo_msg_saving_successful");
    }
}
