using UnityEngine;

/// <summary>
/// What a lightning strike or a short circuit did to one object (ReferencedObject, a build
/// component or a creature) of one owner: the damage, how long the component stays overloaded
/// (seconds, ending at TimeStampOverPoweredEnd) and the load put into its battery.
/// </summary>
public class AIEventEffectInfo
{
    public object ReferencedObject;

    public int OwnerID = -1;

    public float Damage;

    public float OverPoweredTime;

    public float BatteryValue;

    public long TimeStampOverPoweredEnd;

    /// <summary>
    /// Set once the overload of the component was taken back.
    /// </summary>
    public bool IsOverPoweredReleased;

    /// <summary>
    /// The name of the hit object, "Unknown" for anything but components and creatures.
    /// </summary>
    public static string GetNameOfReferencedObject(object referencedObject)
    {
        if (referencedObject is BuildComponent)
        {
            return ((BuildComponent)referencedObject).ItemBuildComponent.PSIItem.Title;
        }
        return Creature.TryGetFullNemeOfCreature(referencedObject);
    }

    /// <summary>
    /// One line for the event panel: the object and what happened to it.
    /// </summary>
    public static string CreateMsg(AIEventEffectInfo info)
    {
        string msg = GetNameOfReferencedObject(info.ReferencedObject);

        if (info.Damage > 0f)
        {
            msg += " | " + LanguageManager.GetEntryAndReplaceValues("ui_ingame_aievent_effect_damage", Mathf.RoundToInt(info.Damage).ToString());
        }
        if (info.OverPoweredTime > 0f)
        {
            msg += " | " + LanguageManager.GetEntryAndReplaceValues("ui_ingame_aievent_effect_overpowered", NTTimeManager.ConvertToCoolMappedValue(info.OverPoweredTime));
        }
        if (info.BatteryValue > 0f)
        {
            msg += " | " + LanguageManager.GetEntryAndReplaceValues("ui_ingame_aievent_effect_battery", Mathf.RoundToInt(info.BatteryValue).ToString());
        }
        return msg;
    }
}
