using TMPro;
using UnityEngine;

/// <summary>
/// General page of the in-game settings: the world's difficulty with its description, and how
/// many days of peace are left (or that peace is over). AIDifficultyManager calls the updates
/// whenever it changes either.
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

    private void OnEnable()
    {
        UpdateDifficulty();
        UpdatePeaceTime();
    }
}
