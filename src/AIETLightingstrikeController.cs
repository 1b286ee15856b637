using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lightning of thunderstorms. While it rains, every LIGHTINGSTRIKE_SPAWN_RATE seconds (drawn
/// from the range) a strike may come down, at most once per DIFF_MODIFIER_LIGHTINGSTRIKE_COOLDOWN.
/// What it hits is drawn by the weights of DIFF_MODIFIER__LIGHTINGSTRIKE_HIT_PROBABILITY (the
/// chance of no strike is scaled by DIFF_MODIFIER_LIGHTINGSTRIKE_PROBABILITY): a component of a
/// player, or the ground beside a colonist or an animal (plants count as animals' ground). One for the whole world; the rain is known
/// from the players' short circuit controllers, which the weather keeps up to date.
/// </summary>
public class AIETLightingstrikeController
{
    private enum HIT_TYPE
    {
        NONE,
        BUILDCOMPONENT,
        TERRAINPLANT,
        ANIMAL,
        NPC
    }

    /// <summary>
    /// Game time of the next check; -1 while none is planned.
    /// </summary>
    public long TimeStampNextCheck = -1;

    /// <summary>
    /// No strike before this game time.
    /// </summary>
    public long TimeStampCoolDownEnd;

    private List<BuildComponent> buildComponentsHit = new List<BuildComponent>();

    public void UpdateServer()
    {
        if (!IsRaining())
        {
            TimeStampNextCheck = -1;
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

        if (TryStrikeServer())
        {
            TimeStampCoolDownEnd = timeStamp + (long)(AIDifficultyManager.DIFF_MODIFIER_LIGHTINGSTRIKE_COOLDOWN * 1000f);
        }
    }

    private void PlanNextCheck(long timeStamp)
    {
        TimeStampNextCheck = timeStamp + (long)(TRandom.Range(AIDifficultyManager.LIGHTINGSTRIKE_SPAWN_RATE) * 1000f);
    }

    private static bool IsRaining()
    {
        foreach (KeyValuePair<int, AIETAIPlayerController> kvp in AIEventTriggerManager.AIETAIPlayerControllers)
        {
            if (kvp.Value.AIETShortCircuitController.IsRaining)
            {
                return true;
            }
        }
        return false;
    }

    private bool TryStrikeServer()
    {
        AIDifficultyManager.LIGHTINGSTRIKE_HIT_PROBABILITY p = AIDifficultyManager.DIFF_MODIFIER__LIGHTINGSTRIKE_HIT_PROBABILITY;

        TChance.Clear();
        TChance.AddTProbability(HIT_TYPE.NONE, p.VALUE_NONE * AIDifficultyManager.DIFF_MODIFIER_LIGHTINGSTRIKE_PROBABILITY);
        TChance.AddTProbability(HIT_TYPE.BUILDCOMPONENT, p.VALUE_BUILDCOMPONENT);
        TChance.AddTProbability(HIT_TYPE.TERRAINPLANT, p.VALUE_TERRAINPLANT);
        TChance.AddTProbability(HIT_TYPE.ANIMAL, p.VALUE_ANIMAL);
        TChance.AddTProbability(HIT_TYPE.NPC, p.VALUE_NPC);
        TChance.Calculate();
        if (TChance.IsEmpty())
        {
            return false;
        }

        HIT_TYPE hitType = (HIT_TYPE)TChance.GetWithProbability();
        switch (hitType)
        {
            case HIT_TYPE.BUILDCOMPONENT:
                return TryStrikeBuildComponentServer();
            case HIT_TYPE.NPC:
                return TryStrikeNearCreatureServer(NpcManager.Npcs);
            case HIT_TYPE.ANIMAL:
            case HIT_TYPE.TERRAINPLANT:
                return TryStrikeNearCreatureServer(NpcManager.Animals);
            default:
                return false;
        }
    }

    /// <summary>
    /// A standing component of a player; a strike on a lightning protector is marked COMPONENTS_LP.
    /// </summary>
    private bool TryStrikeBuildComponentServer()
    {
        buildComponentsHit.Clear();
        foreach (BuildComponent buildComponent in MainManager.BuildingManager.BuildComponentsAll)
        {
            if (buildComponent != null && !buildComponent.BuildComponentStatusController.IsDestroyed && AIPlayerManager.IsPlayer(buildComponent.NTIdentity.OwnerID))
            {
                buildComponentsHit.Add(buildComponent);
            }
        }

        if (buildComponentsHit.Count == 0)
        {
            return false;
        }

        BuildComponent target = TRandom.GetRandomValueOfList(buildComponentsHit);
        buildComponentsHit.Clear();

        AIEventLightingStrike.TYPE type = target is BuildComponentLightningProtector ? AIEventLightingStrike.TYPE.COMPONENTS_LP : AIEventLightingStrike.TYPE.COMPONENTS;
        return AIEventManager.TryAddAIEventLightingStrikeComponentServer(target, type, AIEventManager.ITEMID_LIGHTINGSTRIKE);
    }

    /// <summary>
    /// The ground beside a living creature of the list; no strike when none lives.
    /// </summary>
    private bool TryStrikeNearCreatureServer<T>(List<T> creatures) where T : Creature
    {
        Creature creatureLastFound = null;
        if (creatures.Count > 0)
        {
            // A random start, then the next living one.
            creatureLastFound = creatures[TRandom.Range(0, creatures.Count)];
        }

        Creature creature = AIEventManager.FindRightCreatureAttack<T>(creatures, ref creatureLastFound);
        if (creature == null)
        {
            return false;
        }

        return AIEventManager.TryAddAIEventLightingStrikeGroundServer(creature.transform.position);
    }

    public void Clear()
    {
        TimeStampNextCheck = -1;
        TimeStampCoolDownEnd = 0;
        buildComponentsHit.Clear();
    }

    #region SAVE & LOAD

    public void Load(SaveAIETLightingstrikeController save)
    {
        if (save == null)
        {
            return;
        }

        TimeStampNextCheck = save.TimeStampNextCheck;
        TimeStampCoolDownEnd = save.TimeStampCoolDownEnd;
    }

    public SaveAIETLightingstrikeController Save()
    {
        return new SaveAIETLightingstrikeController
        {
            TimeStampNextCheck = TimeStampNextCheck,
            TimeStampCoolDownEnd = TimeStampCoolDownEnd
        };
    }

    #endregion
}
