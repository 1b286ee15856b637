/// <summary>
/// State of a reactor's run as sent in NTS_BuildComponentReactorReactorStateUpdate.
/// </summary>
public class ReactorStateController
{
    /// <summary>
    /// OFF without fuel rod or generation, RUNNING while generating, DAMAGED once the health fell
    /// under the item's DamageWhenHealthUnder, MELTDOWN while the core is past its limit, EXPLODED
    /// at the end. Sent as int.
    /// </summary>
    public enum STATE { OFF, RUNNING, DAMAGED, MELTDOWN, EXPLODED }
}
