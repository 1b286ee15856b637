/// <summary>
/// Key of the AIPlayerMentalBreakDownInfoFull an AI player's colonists break down by.
/// </summary>
[System.Serializable]
public class AIPlayerMentalBreakDownInfoKS
{
    public string KeyInfo = "default";
}
