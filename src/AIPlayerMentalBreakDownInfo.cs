using System.Collections.Generic;

/// <summary>
/// The mental break-downs a colonist may have while its player's tech matches AITechKey, each with
/// its chances and how long the break-down event lasts.
/// </summary>
[System.Serializable]
public class AIPlayerMentalBreakDownInfo
{
    [System.Serializable]
    public class AIPlayerMentalBreakDownProbability
    {
        public AIControllerNpcBreakDown.TYPE Type;

        /// <summary>
        /// Seconds the break-down event lasts.
        /// </summary>
        public float AIEventTime;

        public float Probability = 1f;

        /// <summary>
        /// Chance factors while the mood goes up and while it goes down.
        /// </summary>
        public float ProbabilityDMU = 1f;

        public float ProbabilityDMD = 1f;
    }

    public string AITechKey = "start";

    public List<AIPlayerMentalBreakDownProbability> AIPlayerMentalBreakDownProbabilitys = new List<AIPlayerMentalBreakDownProbability>();
}
