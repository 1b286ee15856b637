using System.Collections.Generic;

/// <summary>
/// One step of a dialog: the text the npc says, what happens when it is shown, and the keys of the
/// answers offered (looked up in the container's AIDialogAnswers).
/// </summary>
public class AIDialogField
{
    public string KeyThis;

    public bool IsTriggerTutorialCharismBarter;

    public bool IsTriggerTutorialCharismBarterRandom;

    public AIDialogManager.FIELD_ACTION_TYPE ActionType;

    public int ActionValue;

    public string ActionString;

    public AIDialogText AIDialogText = new AIDialogText();

    public List<string> AIDialogAnswers = new List<string>();
}
