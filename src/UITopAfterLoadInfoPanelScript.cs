/*
 * Post-load dialog for peace-time days. A slider sets Days and the label, and the exit button
 * passes Days to AIDifficultyManager and hides the panel.
 */
using TMPro;
using UnityEngine;

public class UITopAfterLoadInfoPanelScript : MonoBehaviour
{
    [SerializeField]
    private UISlider sliderPeaceTime;
    [SerializeField]
    private TextMeshProUGUI textPeaceTime;

    public int Days;

    public void Init()
    { 

    }

    public void ReInit()
    {
        // Uses the singular word only when Days is exactly 1; 0 and 2 both take the plural.
        textPeaceTime.text = Days + " " + (Days == 1 ? LanguageManager.GetEntry("ui_time_title_day") : LanguageManager.GetEntry("ui_time_title_days"));
        gameObject.SetActive(true);
    }

    public void SetNull()
    {
        gameObject.SetActive(false);
    }

    public void SliderActionPeaceTime()
    {
        // Slider changes are ignored while Settings.IS_INVOKE_SLIDER_ACTION is false.
        if (!Settings.IS_INVOKE_SLIDER_ACTION)
        {
            return;
        }
        // The cast truncates, so 3.7 becomes 3.
        Days = (int)sliderPeaceTime.Slider.value;
        textPeaceTime.text = Days + " " + (Days == 1 ? LanguageManager.GetEntry("ui_time_title_day") : LanguageManager.GetEntry("ui_time_title_days"));
        AudioKeys.Play("aui_ui_slider00");
    }

    public void ButtonActionExit()
    {
        AIDifficultyManager.ResetPeaceTimeDaysOnLoad(Days);
        SetNull();
        AudioKeys.Play("aui_ui_click00");
    }
}
