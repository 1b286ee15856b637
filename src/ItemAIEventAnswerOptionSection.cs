using System.Collections.Generic;

/// <summary>
/// The answer buttons an AI event offers, in file order.
/// </summary>
[System.Serializable]
public class ItemAIEventAnswerOptionSection
{
    public List<ItemAIEventAnswerOption> ItemAIEventAnswerOptions = new List<ItemAIEventAnswerOption>();
}
