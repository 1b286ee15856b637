using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// General page of the in-game settings: the world's difficulty with its description, and how
/// many days of peace are left (or that peace is over). AIDifficultyManager calls the updates
/// whenever it changes either. It also holds the volumes and the autosave interval, which apply at
/// once and are kept in init.json (SaveAndLoadManager writes it a few seconds after the last change,
/// so dragging a slider writes once).
/// </summary>
public class UITopSettingsGeneralPanelScript : MonoBehaviour
{
    /// <summary>
    /// One in-game day in game milliseconds, as AIDifficultyManager counts peace days.
    /// </summary>
    private const long TIME_DAY = 1440000L;

    [SerializeField] private TextMeshProUGUI textDifficulty = null;
    [SerializeField] private TextMeshProUGUI textDifficultyDesc0 = null;
    [SerializeField] private TextMeshProUGUI textDifficultyDesc1 = null;
    [SerializeField] private TextMeshProUGUI textPeaceTime = null;
    [SerializeField] private UISlider uiSliderVolumeMaster = null;
    [SerializeField] private UISlider uiSliderVolumeMusic = null;
    [SerializeField] private UISlider uiSliderVolumeEffects = null;
    [SerializeField] private UISlider uiSliderVolumeAmbient = null;
    [SerializeField] private UISlider uiSliderVolumeMusicInGame = null;
    /// <summary>
    /// The autosave buttons in AUTOSAVEMODE order.
    /// </summary>
    [SerializeField] private List<UIMainSelectButtonPanelScript> uiButtonsAutoSave = new List<UIMainSelectButtonPanelScript>();

    public void UpdateDifficulty()
    {
        if (textDifficulty != null)
        {
            textDifficulty.text = LanguageManager.GetEntry("ui_newgame_menu_scenario_difficulty_" + AIDifficultyManager.CURRRENT_DIFFICULTY.ToString().ToLower());
        }
        if (textDifficultyDesc0 != null)
        {
            textDifficultyDesc0.text = AIDifficultyManager.GetDescDifficulty0();
        }
        if (textDifficultyDesc1 != null)
        {
            textDifficultyDesc1.text = AIDifficultyManager.GetDescDifficulty1();
        }
    }

    /// <summary>
    /// Started days count as whole days (a quarter day left shows one day).
    /// </summary>
    public void UpdatePeaceTime()
    {
        if (textPeaceTime == null)
        {
            return;
        }
        long timeLeft = AIDifficultyManager.GetPeaceTimeLeft(NTTimeManager.NTTimeGame);
        if (AIDifficultyManager.IS_TIME_OF_PEACE_OVER || timeLeft <= 0L)
        {
            textPeaceTime.text = LanguageManager.GetEntry("ui_ingame_settings_peacetime_over");
            return;
        }
        long daysLeft = (timeLeft + TIME_DAY - 1L) / TIME_DAY;
        textPeaceTime.text = LanguageManager.GetEntryAndReplaceValues("ui_ingame_settings_peacetime_daysleft", daysLeft.ToString());
    }

    /// <summary>
    /// Shows the current volumes and autosave interval without calling the slider actions.
    /// </summary>
    public void UpdateSettings()
    {
        Settings.IS_INVOKE_SLIDER_ACTION = false;
        uiSliderVolumeMaster.Slider.value = Settings.AUDIO_MASTER;
        uiSliderVolumeMusic.Slider.value = Settings.AUDIO_MUSIC;
        uiSliderVolumeEffects.Slider.value = Settings.AUDIO_EFFECTS;
        uiSliderVolumeAmbient.Slider.value = Settings.AUDIO_AMBIENT;
        uiSliderVolumeMusicInGame.Slider.value = Settings.AUDIO_MUSIC_INGAME;
        Settings.IS_INVOKE_SLIDER_ACTION = true;
        for (int i = 0; i < uiButtonsAutoSave.Count; i++)
        {
            uiButtonsAutoSave[i].SetSelected(i == (int)Settings.AUTOSAVE_MODE);
        }
    }

    // Hooked to the sliders' value change in the scene (0 to 1).
    public void SliderActionVolumeMaster(float value) { SetVolume(AudioManager.SetVolumeMaster, value); }
    public void SliderActionVolumeMusic(float value) { SetVolume(AudioManager.SetVolumeMusic, value); }
    public void SliderActionVolumeEffects(float value) { SetVolume(AudioManager.SetVolumeEffects, value); }
    public void SliderActionVolumeAmbient(float value) { SetVolume(AudioManager.SetVolumeAmbient, value); }
    public void SliderActionVolumeMusicInGame(float value) { SetVolume(AudioManager.SetVolumeMusicInGame, value); }

    private void SetVolume(Action<float> setVolume, float value)
    {
        if (!Settings.IS_INVOKE_SLIDER_ACTION) { return; }
        setVolume(value);
        SaveAndLoadManager.SetSaveInitToDo();
    }

    /// <summary>
    /// Hooked to the autosave buttons with their AUTOSAVEMODE value (0 every 24 hours to 3 off); the
    /// next autosave is planned from the new interval.
    /// </summary>
    public void ButtonActionAutoSave(int mode)
    {
        Settings.AUTOSAVE_MODE = (Settings.AUTOSAVEMODE)mode;
        NTTimeManager.ResetAutoSaveFromSettings();
        UpdateSettings();
        SaveAndLoadManager.SetSaveInitToDo();
        AudioKeys.Play("aui_ui_checkbox00");
    }

    private void OnEnable()
    {
        UpdateDifficulty();
        UpdatePeaceTime();
        UpdateSettings();
    }
}
