using System.Collections.Generic;

/// <summary>
/// Outcome of a herd's attack event (AIControllerAnimalHerd in ATTACK or ATTACK_PLANT): the herd
/// fails once it lost half of the members it started with (or all), and succeeds once it destroyed
/// its plants or every target of its direct attack is down. While no member fights, the quit
/// timer of the mode runs (TimeQuitEventAttackDirect / TimeQuitEventAttackPlants of the herd's
/// AIAnimalHerdAttackEventInfo); when it runs out the herd gives up: a success when it brought down a target or a plant,
/// else a failure.
/// </summary>
public class AICAnimalHerdAttackEventController
{
    public bool IsEventFailed;

    public bool IsEventSuccess;

    /// <summary>
    /// True while at least one member is in a fight.
    /// </summary>
    public bool IsInActiveAttack;

    public NTTimerCoolDown NTTimerCheckQuitEventDirect = new NTTimerCoolDown(30000L);

    public NTTimerCoolDown NTTimerCheckQuitEventPlants = new NTTimerCoolDown(30000L);

    public int CountMembersStart;

    public int PlantsToDestroy;

    public int PlantsDestroyed;

    /// <summary>
    /// Game time of the last moment a member fought (or the event start).
    /// </summary>
    private long timeStampLastActive;

    public void Start(AIAnimalHerdAttackEventInfo info, int countMembers, int plantsToDestroy, long timeStamp)
    {
        IsEventFailed = false;
        IsEventSuccess = false;
        IsInActiveAttack = false;
        CountMembersStart = countMembers;
        PlantsToDestroy = plantsToDestroy;
        PlantsDestroyed = 0;
        timeStampLastActive = timeStamp;
        AIAnimalHerdAttackEventInfo i = info ?? new AIAnimalHerdAttackEventInfo();
        NTTimerCheckQuitEventDirect.ReInit(timeStamp, timeStamp, (long)(i.TimeQuitEventAttackDirect * 1000f));
        NTTimerCheckQuitEventPlants.ReInit(timeStamp, timeStamp, (long)(i.TimeQuitEventAttackPlants * 1000f));
    }

    public void AddPlantDestroyed()
    {
        PlantsDestroyed++;
    }

    /// <summary>
    /// isPlants picks the quit timer and the success rule of the mode; targetsTotal and
    /// targetsDown count the direct targets and those of them that are down.
    /// </summary>
    public void Update(List<Creature> creatures, bool isPlants, int targetsTotal, int targetsDown, long timeStamp)
    {
        int alive = 0;
        bool isFighting = false;
        foreach (Creature creature in creatures)
        {
            CreatureStatusController statusController = Creature.TryGetStatusControllerOfCreature(creature);
            if (statusController == null || !statusController.IsAlive())
            {
                continue;
            }
            alive++;
            CreatureCombatController combatController = Creature.TryGetCombatControllerOfCreature(creature);
            if (combatController != null && (combatController.IsInMeleeCombat || combatController.IsInRangeCombat))
            {
                isFighting = true;
            }
        }

        IsInActiveAttack = isFighting;
        if (isFighting)
        {
            timeStampLastActive = timeStamp;
        }
        NTTimerCheckQuitEventDirect.ReInit(timeStampLastActive, timeStamp, NTTimerCheckQuitEventDirect.MaxTime);
        NTTimerCheckQuitEventPlants.ReInit(timeStampLastActive, timeStamp, NTTimerCheckQuitEventPlants.MaxTime);

        IsEventFailed = alive == 0 || (CountMembersStart > 1 && alive * 2 < CountMembersStart);
        if (IsEventFailed)
        {
            IsEventSuccess = false;
            return;
        }

        if (isPlants)
        {
            IsEventSuccess = PlantsToDestroy > 0 && PlantsDestroyed >= PlantsToDestroy;
            if (!IsEventSuccess && NTTimerCheckQuitEventPlants.Check())
            {
                IsEventSuccess = PlantsDestroyed > 0;
                IsEventFailed = PlantsDestroyed == 0;
            }
        }
        else
        {
            IsEventSuccess = targetsTotal > 0 && targetsDown >= targetsTotal;
            if (!IsEventSuccess && NTTimerCheckQuitEventDirect.Check())
            {
                IsEventSuccess = targetsDown > 0;
                IsEventFailed = targetsDown == 0;
            }
        }
    }
}
