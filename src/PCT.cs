/// <summary>
/// Pre-made texts that are put after a name with LanguageManager.GetEntryAndReplaceValues: a value
/// in brackets, two values in brackets, a count and an amount out of a total. A language file may
/// give its own version under the same key; without one the text itself is used.
/// </summary>
public static class PCT
{
    /// <summary>
    /// " (value)", e.g. "Raiders (Level 3)".
    /// </summary>
    public const string DEF_VALUE_S = " ({0})";

    /// <summary>
    /// " (value0, value1)", e.g. "Bob (Rifle, Shield)".
    /// </summary>
    public const string DEF_VALUE2_S = " ({0}, {1})";

    /// <summary>
    /// " x count", e.g. "Wolf x3".
    /// </summary>
    public const string DEF_TIMES_X_S = " x{0}";

    /// <summary>
    /// " count/total", e.g. "Fuel 3/10".
    /// </summary>
    public const string DEF_OF2 = " {0}/{1}";
}
