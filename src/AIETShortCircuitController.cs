using System.Collections.Generic;

/// <summary>
/// Short circuits of one player while it rains: every DIFF_MODIFIER_SHORTCIRCUIT_PROBABILITY
/// (seconds, drawn from the range) one of the player's components that has a short circuit risk
/// may short-circuit, at most once per DIFF_MODIFIER_SHORTCIRCUIT_COOLDOWN. The short circuit is a
/// lightning strike event of type SHORT_CIRCUIT on that component and its power system.
/// AIETAIPlayerController holds one per player; the player is found through AIEventTriggerManager.
/// </summary>
public class AIETShortCircuitController
{
    public bool IsRaining;

    /// <summary>
    /// Game time of the next check; -1 while none is planned.
    /// </summary>
    public long TimeStampNextCheck = -1;

    /// <summary>
    /// No short circuit before this game time.
    /// </summary>
    public long TimeStampCoolDownEnd;

    private List<BuildComponent> buildComponentsRisk = new List<BuildComponent>();

    public void SetRaining(bool isRaining)
    {
        if (isRaining && !IsRaining)
        {
            PlanNextCheck(NTTimeManager.NTTimeGame);
        }
        else if (!isRaining)
        {
            TimeStampNextCheck = -1;
        }

        IsRaining = isRaining;
    }

    public void UpdateServer()
    {
        if (!IsRaining)
        {
            return;
        }

        long timeStamp = NTTimeManager.NTTimeGame;
        if (TimeStampNextCheck < 0)
        {
            PlanNextCheck(timeStamp);
            return;
        }

        if (timeStamp < TimeStampNextCheck)
        {
            return;
        }

        PlanNextCheck(timeStamp);

        if (timeStamp < TimeStampCoolDownEnd || !DebugSettings.IS_TRIGGER_AIEVENT)
        {
            return;
        }

        MakeShortCircuitAction();
    }

    private void PlanNextCheck(long timeStamp)
    {
        TimeStampNextCheck = timeStamp + (long)(TRandom.Range(AIDifficultyManager.DIFF_MODIFIER_SHORTCIRCUIT_PROBABILITY) * 1000f);
    }

    /// <summary>
    /// One powered component of the player with a short circuit risk short-circuits; false when the
    /// player has none.
    /// </summary>
    public bool MakeShortCircuitAction()
    {
        int ownerID = GetOwnerID();
        if (ownerID < 0)
        {
            return false;
        }

        buildComponentsRisk.Clear();
        foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
        {
            if (buildComponent == null || buildComponent.NTIdentity.OwnerID != ownerID || buildComponent.BuildComponentStatusController.IsDestroyed)
            {
                continue;
            }

            if (!buildComponent.ItemBuildComponent.PSIBuildWeatherInfo.IsShortCircuitRisk || buildComponent.BCM == null || buildComponent.BCM.IsOverPowered())
            {
                continue;
            }

            buildComponentsRisk.Add(buildComponent);
        }

        if (buildComponentsRisk.Count == 0)
        {
            return false;
        }

        BuildComponent target = TRandom.GetRandomValueOfList(buildComponentsRisk);
        buildComponentsRisk.Clear();

        bool isValid = AIEventManager.TryAddAIEventLightingStrikeComponentServer(target, AIEventLightingStrike.TYPE.SHORT_CIRCUIT, AIEventManager.ITEMID_SHORTCIRCUIT);
        if (isValid)
        {
            TimeStampCoolDownEnd = NTTimeManager.NTTimeGame + (long)(AIDifficultyManager.DIFF_MODIFIER_SHORTCIRCUIT_COOLDOWN * 1000f);
        }
        return isValid;
    }

    /// <summary>
    /// The player whose controller holds this one; -1 when none does.
    /// </summary>
    private int GetOwnerID()
    {
        foreach (KeyValuePair<int, AIETAIPlayerController> kvp in AIEventTriggerManager.AIETAIPlayerControllers)
        {
            if (kvp.Value.AIETShortCircuitController == this)
            {
                return kvp.Key;
            }
        }
        return -1;
    }

    #region SAVE & LOAD

    /// <summary>
    /// Saved times are game times, so they stay valid after loading.
    /// </summary>
    public void Load(SaveAIETShortCircuitController save)
    {
        if (save == null)
        {
            return;
        }

        IsRaining = save.IsRaining;
        TimeStampNextCheck = save.TimeStampNextCheck;
        TimeStampCoolDownEnd = save.TimeStampCoolDownEnd;
    }

    public SaveAIETShortCircuitController Save()
    {
        return new SaveAIETShortCircuitController
        {
            IsRaining = IsRaining,
            TimeStampNextCheck = TimeStampNextCheck,
            TimeStampCoolDownEnd = TimeStampCoolDownEnd
        };
    }

    #endregion
}
