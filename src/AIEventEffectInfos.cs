using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The effects of one lightning strike or short circuit, one AIEventEffectInfo per hit object. It
/// lists the hit components, sums the hits of one kind for the panel, and takes the overload of a
/// component back once its time is over.
/// </summary>
public class AIEventEffectInfos
{
    public List<AIEventEffectInfo> Infos = new List<AIEventEffectInfo>();

    public AIEventEffectInfo Add(object referencedObject, int ownerID, float damage, float overPoweredTime, float batteryValue, long timeStamp)
    {
        AIEventEffectInfo info = new AIEventEffectInfo
        {
            ReferencedObject = referencedObject,
            OwnerID = ownerID,
            Damage = damage,
            OverPoweredTime = overPoweredTime,
            BatteryValue = batteryValue,
            TimeStampOverPoweredEnd = timeStamp + (long)(overPoweredTime * 1000f),
            IsOverPoweredReleased = overPoweredTime <= 0f
        };
        Infos.Add(info);
        return info;
    }

    /// <summary>
    /// The hit components that still stand.
    /// </summary>
    public List<BuildComponent> TryCreateBuildComponentList()
    {
        List<BuildComponent> list = new List<BuildComponent>();
        foreach (AIEventEffectInfo info in Infos)
        {
            BuildComponent buildComponent = info.ReferencedObject as BuildComponent;
            if (buildComponent != null && !buildComponent.BuildComponentStatusController.IsDestroyed)
            {
                list.Add(buildComponent);
            }
        }
        return list;
    }

    /// <summary>
    /// One line per kind of hit object of the owner, with how many of it were hit, e.g.
    /// "Solar panel 3x".
    /// </summary>
    public List<string> CreateMsgsCombinedItem(int ownerID)
    {
        List<string> names = new List<string>();
        List<int> counts = new List<int>();
        foreach (AIEventEffectInfo info in Infos)
        {
            if (info.OwnerID != ownerID)
            {
                continue;
            }

            string name = AIEventEffectInfo.GetNameOfReferencedObject(info.ReferencedObject);
            int index = names.IndexOf(name);
            if (index < 0)
            {
                names.Add(name);
                counts.Add(1);
            }
            else
            {
                counts[index]++;
            }
        }

        List<string> msgs = new List<string>();
        for (int i = 0; i < names.Count; i++)
        {
            msgs.Add(names[i] + " " + counts[i] + "x");
        }
        return msgs;
    }

    /// <summary>
    /// Takes the overload back from every component whose time is over. True while any component
    /// is still overloaded by this event.
    /// </summary>
    public bool UpdateOverPowered(long timeStamp)
    {
        bool isAnyOverPowered = false;
        foreach (AIEventEffectInfo info in Infos)
        {
            if (info.IsOverPoweredReleased)
            {
                continue;
            }

            BuildComponent buildComponent = info.ReferencedObject as BuildComponent;
            if (buildComponent == null || buildComponent.BuildComponentStatusController.IsDestroyed)
            {
                info.IsOverPoweredReleased = true;
                continue;
            }

            if (timeStamp >= info.TimeStampOverPoweredEnd)
            {
                buildComponent.BCM.SetOverPowered(false, timeStamp);
                info.IsOverPoweredReleased = true;
                continue;
            }

            isAnyOverPowered = true;
        }
        return isAnyOverPowered;
    }

    /// <summary>
    /// Objects that no longer exist are left out.
    /// </summary>
    public void Load(SaveAIEventEffectInfos save)
    {
        Infos.Clear();
        if (save == null)
        {
            return;
        }

        for (int i = 0; i < save.NTIdentityIDs.Count; i++)
        {
            object referencedObject = NTIdentityManager.GetObjectAs<object>(save.NTIdentityIDs[i]);
            if (referencedObject == null)
            {
                continue;
            }

            Infos.Add(new AIEventEffectInfo
            {
                ReferencedObject = referencedObject,
                OwnerID = NTSettings.GetLoadMappedOwnerID(save.OwnerIDs[i]),
                Damage = save.Damages[i],
                OverPoweredTime = save.OverPoweredTimes[i],
                BatteryValue = save.BatteryValues[i],
                TimeStampOverPoweredEnd = save.TimeStampsOverPoweredEnd[i],
                IsOverPoweredReleased = save.IsOverPoweredReleased[i]
            });
        }
    }

    public SaveAIEventEffectInfos Save()
    {
        SaveAIEventEffectInfos save = new SaveAIEventEffectInfos();
        foreach (AIEventEffectInfo info in Infos)
        {
            int id = NTIdentityManager.GetIDOfObject(info.ReferencedObject);
            if (id < 0)
            {
                continue;
            }

            save.NTIdentityIDs.Add(id);
            save.OwnerIDs.Add(info.OwnerID);
            save.Damages.Add(info.Damage);
            save.OverPoweredTimes.Add(info.OverPoweredTime);
            save.BatteryValues.Add(info.BatteryValue);
            save.TimeStampsOverPoweredEnd.Add(info.TimeStampOverPoweredEnd);
            save.IsOverPoweredReleased.Add(info.IsOverPoweredReleased);
        }
        return save;
    }
}
