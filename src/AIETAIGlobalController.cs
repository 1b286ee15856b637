/// <summary>
/// The events of the world that belong to no player: new animal herds come into the world
/// (ANIMALGROUP_SPAWN_RATE seconds apart, more often the higher DIFF_MODIFIER_ANIMALGROUPS_SPAWN)
/// and animals go for the players' plants (SPAWNRATE_ANIMALPLANTATTACK seconds apart). Each is
/// planned as a game time; when it has passed the event is tried and the next one planned.
/// </summary>
public class AIETAIGlobalController
{
    /// <summary>
    /// Game time of the next herd; -1 while none is planned.
    /// </summary>
    public long TimeStampNextAnimalGroup = -1;

    /// <summary>
    /// Game time of the next attack on plants; -1 while none is planned.
    /// </summary>
    public long TimeStampNextAnimalPlantAttack = -1;

    public void Init()
    {
        long timeStamp = NTTimeManager.NTTimeGame;
        PlanAnimalGroup(timeStamp);
        PlanAnimalPlantAttack(timeStamp);
    }

    public void UpdateServer()
    {
        long timeStamp = NTTimeManager.NTTimeGame;

        if (TimeStampNextAnimalGroup < 0)
        {
            PlanAnimalGroup(timeStamp);
        }
        else if (TimeStampNextAnimalGroup < timeStamp)
        {
            PlanAnimalGroup(timeStamp);
            if (DebugSettings.IS_TRIGGER_AIEVENT)
            {
                AIAnimalManager.TrySpawnAnimalHerdServer();
            }
        }

        if (TimeStampNextAnimalPlantAttack < 0)
        {
            PlanAnimalPlantAttack(timeStamp);
        }
        else if (TimeStampNextAnimalPlantAttack < timeStamp)
        {
            PlanAnimalPlantAttack(timeStamp);
            if (DebugSettings.IS_TRIGGER_AIEVENT && !AIDifficultyManager.IsInPeaceTime(timeStamp))
            {
                AIEventManager.TryAddAIEventAnimalAttackPlantsFromCommand();
            }
        }
    }

    /// <summary>
    /// A modifier of 2 halves the time between herds; 0 (not set yet) leaves it.
    /// </summary>
    private void PlanAnimalGroup(long timeStamp)
    {
        float modifier = AIDifficultyManager.DIFF_MODIFIER_ANIMALGROUPS_SPAWN <= 0f ? 1f : AIDifficultyManager.DIFF_MODIFIER_ANIMALGROUPS_SPAWN;
        TimeStampNextAnimalGroup = timeStamp + (long)(TRandom.Range(AIDifficultyManager.ANIMALGROUP_SPAWN_RATE) / modifier * 1000f);
    }

    private void PlanAnimalPlantAttack(long timeStamp)
    {
        TimeStampNextAnimalPlantAttack = timeStamp + (long)(TRandom.Range(AIDifficultyManager.SPAWNRATE_ANIMALPLANTATTACK) * 1000f);
    }

    public void PrintUpcomingEvents()
    {
        long timeStamp = NTTimeManager.NTTimeGame;
        Log.Writeln("Upcoming Events [Global]:");
        Log.Writeln("ANIMAL_GROUP:");
        Log.Writeln("- " + TimeStampNextAnimalGroup);
        Log.Writeln("- " + NTTimeManager.ConvertToCoolMappedValue((TimeStampNextAnimalGroup - timeStamp) / 1000f));
        Log.Writeln("ANIMAL_PLANT_ATTACK:");
        Log.Writeln("- " + TimeStampNextAnimalPlantAttack);
        Log.Writeln("- " + NTTimeManager.ConvertToCoolMappedValue((TimeStampNextAnimalPlantAttack - timeStamp) / 1000f));
    }

    public void Clear()
    {
        TimeStampNextAnimalGroup = -1;
        TimeStampNextAnimalPlantAttack = -1;
    }

    #region SAVE & LOAD

    public void Load(SaveAIETAIGlobalController save)
    {
        if (save == null)
        {
            return;
        }

        TimeStampNextAnimalGroup = save.TimeStampNextAnimalGroup;
        TimeStampNextAnimalPlantAttack = save.TimeStampNextAnimalPlantAttack;
    }

    public SaveAIETAIGlobalController Save()
    {
        return new SaveAIETAIGlobalController
        {
            TimeStampNextAnimalGroup = TimeStampNextAnimalGroup,
            TimeStampNextAnimalPlantAttack = TimeStampNextAnimalPlantAttack
        };
    }

    #endregion
}
