/// <summary>
/// A check an answer needs: the condition and the result (BValue) it must give for the answer to
/// be offered.
/// </summary>
public class AIDialogCondition
{
    public string KeyThis;

    public AIDialogManager.ANSWER_CONDITION_TYPE ConditionType;

    public bool BValue;
}
