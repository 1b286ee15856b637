/*
 * Status trigger configuration for an NPC group. Each trigger option has a type, threshold,
 * probability and time, plus a list of weighted actions. The outer class adds the turn-to
 * settings.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AINpcGroupStatusInfo
{
    public class AINpcGroupStatusTriggerOption
    {
        public string TriggerType;
        /// <summary>
        /// Defaults to -1, while ProbabilityTrigger defaults to 1 and each action's Probability
        /// starts at 0.
        /// </summary>
        public float TriggerWhenUnder = -1f;
        public float ProbabilityTrigger = 1f;
        public float TimeTrigger = 10f;
        public bool IsTriggerOnAIPlayerKill = false;
        public List<AINpcGroupStatusTriggerInfo> AINpcGroupStatusTriggerInfos = new List<AINpcGroupStatusTriggerInfo>();
    }
    public class AINpcGroupStatusTriggerInfo
    {
        public float Probability = 0f;
        public string Action;
        public float TimeAction = 0f;
        public float ValueAction = 0f;
        public int IDAction = 0;
    }
    public bool IsTurnToActivatedOnTradeAccept = false;
    public bool IsTurnToEventActive = false;
    public float TurnToTime;
    public int TurnToAIEventItemID = -1;
    public AICEventTriggerController.TURN_TO_ACTION TurnToAction;
    public List<AINpcGroupStatusTriggerOption> AINpcGroupStatusTriggerOptions = new List<AINpcGroupStatusTriggerOption>();
}
