/// <summary>
/// What an answer does: an action with its value, the field to go to next (KeyField), which menus
/// it opens or closes, and whether the client waits for the server's answer (IsWFSA).
/// </summary>
public class AIDialogAction
{
    public string KeyThis;

    public AIDialogManager.ACTION_TYPE ActionType;

    public int ActionValue = -1;

    public string KeyField;

    public bool IsCloseMenu;

    public bool IsOpenSkillMenuTarget;

    public bool IsOpenTradeMenu;

    public bool IsOpenQuestMenu;

    public bool IsWFSA;
}
