using System.Collections.Generic;

/// <summary>
/// Multiplayer settings of a quest: whether several players may take it, and the factors
/// (by number of players, index 0 for one) applied to the equipment points and the paid currency.
/// </summary>
[System.Serializable]
public class AIQuestMPInfo
{
    public bool IsMPQuest;
    public List<float> EquipmentPointFactors = new List<float>();
    public List<float> RewardCurrencyFactors = new List<float>();
}
