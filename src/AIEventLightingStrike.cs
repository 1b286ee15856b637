/*
 * A lightning strike event that records what was hit as a TYPE plus a set of effect infos.
 * AfterInit sets the minimum timer from seconds. Save and Load persist the type, effect infos and
 * strike position with the base data. The event finishes when every client reaches state 1, or
 * after the timer once no referenced build component is still overpowered. The location jump
 * targets the hit creature, the affected components or the ground position, depending on the type.
 */
using UnityEngine;

public class AIEventLightingStrike : AIEvent
{
    public enum COMMAND_TYPE
    {
        NULL,
        REMOVE
    }

    public enum TYPE
    {
        NULL,
        CREATURE,
        COMPONENTS,
        COMPONENTS_LP,
        GROUND,
        POINT,
        SHORT_CIRCUIT
    }

    public TYPE Type;
    public AIEventEffectInfos AIEventBCEffectInfos = new AIEventEffectInfos();
    /// <summary>
    /// Remembers the last component jumped to, so the next search can receive it by reference.
    /// </summary>
    private BuildComponent buildComponentLastFound;

    public AIEventLightingStrike()
    {
        
    }

    public void Load(SaveAIEventLightingStrike save)
    {
        LoadBase(save);

        Type = save.Type;

        AIEventBCEffectInfos.Load(save.SaveAIEventBCEffectInfos);

        Position = save.Position;
    }

    public void AfterInit(float time, long timeStamp)
    {
        // Seconds are converted to milliseconds, so 1.5 becomes 1500.
        NTTimerMinTime.ReInit(timeStamp, (long)(time * 1000));
    }

    public SaveAIEventLightingStrike Save()
    {
        SaveAIEventLightingStrike save = new SaveAIEventLightingStrike();

        SaveBase(save);

        save.Type = this.Type;
        save.SaveAIEventBCEffectInfos = AIEventBCEffectInfos.Save();

        save.Position = Position;

        return save;
    }

    public override bool CheckOwnerTypeActionClientDirect(byte type)
    {
        if (IsWFSV())
        {
            return false;
        }

        if (type == (byte)COMMAND_TYPE.REMOVE)
        {
            // The flag is set before Remove, so later commands on this client return false at the
            // check above. Only REMOVE reports true.
            isWFSV = true;

            Remove();

            return true;
        }

        return false;
    }

    public override bool IsUISlotRemovedStart()
    {
        // The slot is removed once the main owner reaches state 1 or the main player is not
        // affected.
        return CheckStateMainOwner(1) || !IsAffectedByMainPlayer();
    }

    public override REMOVE_REASON UpdateAIEventAndCheckDestroy()
    {
        if (AllClientsSameState(1))
        {
            return REMOVE_REASON.FINISHED;
        }

        if (!NTTimerMinTime.IsFinished())
        {
            return REMOVE_REASON.NULL;
        }

        // A creature strike finishes as soon as the timer ends, without checking components.
        if (Type == TYPE.CREATURE)
        {
            return REMOVE_REASON.FINISHED;
        }

        bool flag = true;

        foreach (AIEventEffectInfo aiEventEffectInfo in this.AIEventBCEffectInfos.Infos)
        {
            // Any referenced BuildComponent that is still overpowered keeps the event alive. For
            // example, if the second of three infos is overpowered, the loop stops there and the
            // method returns NULL.
            if (aiEventEffectInfo.ReferencedObject != null && aiEventEffectInfo.ReferencedObject is BuildComponent && ((BuildComponent)aiEventEffectInfo.ReferencedObject).BCM.IsOverPowered())
            {
                flag = false;

                break;
            }
        }

        return (flag) ? REMOVE_REASON.FINISHED : REMOVE_REASON.NULL;
    }

    public override string TimeLeft()
    {
        return NTTimeManager.ConvertToCoolMappedValue(NTTimerMinTime.GetTimeLeftFloat());
    }

    public override bool TryGoToLocation(int ownerID)
    {
        if (Type == TYPE.CREATURE)
        {
            // Both this branch and the component branch read Infos[0], so these types need at
            // least one effect info.
            LogInfo.TryGoToTargetPositionFromObject(this.AIEventBCEffectInfos.Infos[0].ReferencedObject);

            return true;
        }
        else if (Type == TYPE.COMPONENTS || Type == TYPE.COMPONENTS_LP || Type == TYPE.SHORT_CIRCUIT)
        {
            LogInfo.TryGoToTargetPositionFromObject(this.AIEventBCEffectInfos.Infos[0].ReferencedObject);

            // After jumping to the first hit object, the jump moves on to the component the finder
            // returns. The method reports whether one was found.
            this.buildComponentLastFound = AIEventManager.FindRightBuildComponent<BuildComponent>(AIEventBCEffectInfos.TryCreateBuildComponentList(), ref this.buildComponentLastFound);
            LogInfo.TryGoToTargetPositionFromObject(this.buildComponentLastFound);

            return buildComponentLastFound != null;
        }
        else if (Type == TYPE.GROUND)
        {
            LogInfo.TryGoToTargetPositionFromObject(this.Position);

            return true;
        }

        // NULL and POINT types have no location to jump to.
        return false;
    }
}
