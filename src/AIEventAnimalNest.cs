/// <summary>
/// A nest of animals near a colony (AIControllerAnimalNest). It shows the nest (DEFAULT), its
/// animals going for the colony (ATTACK), defending the nest (DEFEND) or the last assault when
/// the nest is about to fall (ATTACK_FINAL). The DEFAULT event lasts while the nest stands, the
/// others their time; any ends when the nest is gone.
/// </summary>
public class AIEventAnimalNest : AIEvent
{
    public enum COMMAND_TYPE
    {
        NULL,
        OKAY
    }

    public enum TYPE
    {
        DEFAULT,
        ATTACK,
        DEFEND,
        ATTACK_FINAL
    }

    public TYPE Type;

    public AIControllerAnimalNest AIController;

    private Creature creatureLastFound;

    public AIEventAnimalNest()
    {

    }

    /// <summary>
    /// time is in seconds; the timer takes milliseconds.
    /// </summary>
    public void AfterInit(int aiControllerID, TYPE type, float time, long timeStamp)
    {
        this.AIController = AIAnimalManager.GetAIControllerAs<AIControllerAnimalNest>(aiControllerID);
        this.Type = type;
        NTTimerMinTime.ReInit(timeStamp, (long)(time * 1000f));
    }

    public override bool CheckOwnerTypeActionClientDirect(byte type)
    {
        if (IsWFSV())
        {
            return false;
        }

        Close();
        return false;
    }

    /// <summary>
    /// A nest that is gone (destroyed by the players) ends as their success; the event also waits
    /// for its shortest time.
    /// </summary>
    public override REMOVE_REASON UpdateAIEventAndCheckDestroy()
    {
        if (AIController == null || AIController.IsDestoyed())
        {
            return REMOVE_REASON.SUCCESSES_WA;
        }

        if (Type == TYPE.DEFAULT)
        {
            return REMOVE_REASON.NULL;
        }

        return base.UpdateAIEventAndCheckDestroy();
    }

    public override bool IsUISlotRemovedStart()
    {
        return !IsAffectedByMainPlayer();
    }

    public override bool IsGoToLocationVisible()
    {
        return AIController != null && AIController.Creatures.Count > 0;
    }

    public override bool TryGoToLocation(int ownerID)
    {
        if (AIController == null)
        {
            return base.TryGoToLocation(ownerID);
        }

        this.creatureLastFound = AIEventManager.FindRightCreatureAttack<Creature>(AIController.Creatures, ref this.creatureLastFound);
        LogInfo.TryGoToTargetPositionFromObject(this.creatureLastFound);

        return creatureLastFound != null;
    }

    public override string GetName()
    {
        if (AIController == null)
        {
            return base.GetName();
        }

        return ItemAIEvent.Title + LanguageManager.GetEntryAndReplaceValues(PCT.DEF_VALUE_S, LanguageManager.GetEntry("ui_ingame_bcmain_title_level") + " " + AIController.GetLevel());
    }
}
