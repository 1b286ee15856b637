/// <summary>
/// How often an npc group looks around for enemies: in its normal stance it checks every
/// DEFAULT_INTERVAL ms whether to start defending, while defending every DEFEND_INTERVAL ms whether
/// it may stop.
/// </summary>
public class AICCombatSearchController
{
    public const long DEFAULT_INTERVAL = 1000L;

    public const long DEFEND_INTERVAL = 3000L;

    public NTTimerCoolDown ntTimerCDDefault = new NTTimerCoolDown(DEFAULT_INTERVAL);

    public NTTimerCoolDown ntTimerCDDefend = new NTTimerCoolDown(DEFEND_INTERVAL);
}
