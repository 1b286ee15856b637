using System.Collections.Generic;

/// <summary>
/// One dialog of the dialog file: its fields, answers, actions and conditions, each stored under
/// its key, and the field the dialog starts with.
/// </summary>
public class AIDialogContainer
{
    public string KeyThis;

    public AIDialogField AIDialogFieldStart;

    public Dictionary<string, AIDialogField> AIDialogFields = new Dictionary<string, AIDialogField>();

    public Dictionary<string, AIDialogAnswer> AIDialogAnswers = new Dictionary<string, AIDialogAnswer>();

    public Dictionary<string, AIDialogAction> AIDialogActions = new Dictionary<string, AIDialogAction>();

    public Dictionary<string, AIDialogCondition> AIDialogConditions = new Dictionary<string, AIDialogCondition>();
}
