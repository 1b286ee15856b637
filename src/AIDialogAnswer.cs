using System.Collections.Generic;

/// <summary>
/// An answer the player can give: its text and colour, the keys of the conditions that must hold
/// for it to be offered and the keys of the actions it runs (both looked up in the container).
/// </summary>
public class AIDialogAnswer
{
    public string KeyThis;

    public AIDialogManager.ANSWER_COLOR_TYPE ColorType;

    public AIDialogText AIDialogText = new AIDialogText();

    public List<string> AIDialogConditions = new List<string>();

    public List<string> AIDialogActions = new List<string>();
}
