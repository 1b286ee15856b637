using System.Collections.Generic;

/// <summary>
/// Defence of a nest (a nest herd, a nest or quest animals), ruled by its
/// AIAnimalNestDefenseEventInfo: damage to the nest or its animals fills a trigger that drains at
/// DamageTriggerDownSpeed per second; past DamageTriggerThresHoldHealth the defence starts
/// against the damage dealers of the last TimeDamageDealerSave seconds. While nobody fights and
/// no damage came for TimeDefendCheck seconds, the quit timer (TimeQuitEvent) runs; after a
/// defence the trigger rests for TimeWaitAfterEvent seconds. The defence fails once the nest
/// fell or no defender lives.
/// </summary>
public class AICAnimalNestDefendEventController
{
    public AIAnimalNestDefenseEventInfo AIAnimalNestDefenseEventInfo = new AIAnimalNestDefenseEventInfo();

    /// <summary>
    /// True while a defence runs (the animals go for the damage dealers).
    /// </summary>
    public bool IsAttacking;

    /// <summary>
    /// True while a defender fights or damage came in lately.
    /// </summary>
    public bool IsInActiveDefend;

    public bool IsEventFailed;

    public NTTimerCoolDown NTTimerQuitEvent = new NTTimerCoolDown(60000L);

    public float DamageTrigger;

    private long timeStampDamageTrigger = -1;

    private long timeStampLastDamage = -1;

    private long timeStampLastActive = -1;

    private long timeStampDefendEnd = -1;

    private Dictionary<StatusController, long> damageDealers = new Dictionary<StatusController, long>();

    private List<StatusController> damageDealersReturn = new List<StatusController>();

    public void Init(AIAnimalNestDefenseEventInfo info)
    {
        if (info != null)
        {
            AIAnimalNestDefenseEventInfo = info;
        }
        NTTimerQuitEvent.ReInit((long)(AIAnimalNestDefenseEventInfo.TimeQuitEvent * 1000f));
    }

    /// <summary>
    /// The StatusController behind a damage dealer (a creature, a build component or the status
    /// controller itself), null when there is none.
    /// </summary>
    public static StatusController GetStatusControllerOfDamageDealer(object damageDealer)
    {
        if (damageDealer is StatusController)
        {
            return (StatusController)damageDealer;
        }
        if (damageDealer is Creature)
        {
            return Creature.TryGetStatusControllerOfCreature(damageDealer);
        }
        if (damageDealer is BuildComponent)
        {
            return ((BuildComponent)damageDealer).BuildComponentStatusController;
        }
        return null;
    }

    /// <summary>
    /// Books damage of a dealer. True when the trigger just went past its threshold and a defence
    /// may start (none runs and the rest after the last one is over).
    /// </summary>
    public bool AddDamage(object damageDealer, float damage, long timeStamp)
    {
        StatusController statusController = GetStatusControllerOfDamageDealer(damageDealer);
        if (statusController != null)
        {
            damageDealers[statusController] = timeStamp;
        }
        timeStampLastDamage = timeStamp;

        DecreaseTrigger(timeStamp);
        DamageTrigger += damage;

        if (IsAttacking)
        {
            return false;
        }
        if (timeStampDefendEnd >= 0 && timeStamp - timeStampDefendEnd < (long)(AIAnimalNestDefenseEventInfo.TimeWaitAfterEvent * 1000f))
        {
            return false;
        }
        return DamageTrigger >= AIAnimalNestDefenseEventInfo.DamageTriggerThresHoldHealth;
    }

    private void DecreaseTrigger(long timeStamp)
    {
        if (timeStampDamageTrigger >= 0 && timeStamp > timeStampDamageTrigger)
        {
            DamageTrigger -= AIAnimalNestDefenseEventInfo.DamageTriggerDownSpeed * (timeStamp - timeStampDamageTrigger) / 1000f;
            if (DamageTrigger < 0f)
            {
                DamageTrigger = 0f;
            }
        }
        timeStampDamageTrigger = timeStamp;
    }

    /// <summary>
    /// Damage dealers of the last TimeDamageDealerSave seconds that still stand; the list is
    /// reused by the next call.
    /// </summary>
    public List<StatusController> GetDamageDealers(long timeStamp)
    {
        long keep = (long)(AIAnimalNestDefenseEventInfo.TimeDamageDealerSave * 1000f);
        damageDealersReturn.Clear();
        foreach (KeyValuePair<StatusController, long> pair in damageDealers)
        {
            if (timeStamp - pair.Value <= keep && !StatusController.IsSCDestroyed(pair.Key) && !pair.Key.IsDead())
            {
                damageDealersReturn.Add(pair.Key);
            }
        }
        damageDealers.Clear();
        foreach (StatusController statusController in damageDealersReturn)
        {
            damageDealers[statusController] = timeStamp;
        }
        return damageDealersReturn;
    }

    public void Start(long timeStamp)
    {
        IsAttacking = true;
        IsEventFailed = false;
        IsInActiveDefend = true;
        timeStampLastActive = timeStamp;
        NTTimerQuitEvent.ReInit(timeStamp, timeStamp, (long)(AIAnimalNestDefenseEventInfo.TimeQuitEvent * 1000f));
    }

    public void Stop(long timeStamp)
    {
        IsAttacking = false;
        IsInActiveDefend = false;
        DamageTrigger = 0f;
        timeStampDefendEnd = timeStamp;
    }

    /// <summary>
    /// isNestStanding is false once the nest (if the defenders have one) fell.
    /// </summary>
    public void Update(List<Creature> creatures, bool isNestStanding, long timeStamp)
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

        bool isDamagedLately = timeStampLastDamage >= 0 && timeStamp - timeStampLastDamage < (long)(AIAnimalNestDefenseEventInfo.TimeDefendCheck * 1000f);
        IsInActiveDefend = IsAttacking && (isFighting || isDamagedLately);
        if (IsInActiveDefend || timeStampLastActive < 0)
        {
            timeStampLastActive = timeStamp;
        }
        NTTimerQuitEvent.ReInit(timeStampLastActive, timeStamp, (long)(AIAnimalNestDefenseEventInfo.TimeQuitEvent * 1000f));

        IsEventFailed = !isNestStanding || alive == 0;
    }
}
