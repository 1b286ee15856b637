using System;
using System.Collections.Generic;

/// <summary>
/// Keeps the dialogs read from the dialog file (one AIDialogContainer per key) and turns the
/// string keys of the file into the enums the dialogs use. The enum member names are the keys:
/// a key is parsed upper case, an unknown or empty key gives the NONE member.
/// </summary>
public static class AIDialogManager
{
    /// <summary>
    /// What a placeholder of a dialog text is replaced with; the matching value stands at the same
    /// index of AIDialogText.KeysTextRem / ActionValues.
    /// </summary>
    public enum TEXT_REPLACE_TYPE
    {
        NONE,
        NPC_NAME,
        NPC_NAME_TARGET,
        PLAYER_NAME,
        COLONY_NAME,
        AIPLAYER_NAME,
        ITEM_NAME,
        VALUE,
        LANGUAGE_KEY
    }

    /// <summary>
    /// What an answer does once it is chosen; sent as a byte to the interaction event.
    /// </summary>
    public enum ACTION_TYPE
    {
        NONE,
        GO_TO_FIELD,
        CLOSE,
        TRADE,
        BARTER,
        RECRUIT,
        BUY_CAPTIVES,
        QUEST,
        LEAVE,
        ATTACK,
        CHARISMA
    }

    /// <summary>
    /// What happens when a field is shown.
    /// </summary>
    public enum FIELD_ACTION_TYPE
    {
        NONE,
        OPEN_TRADE,
        OPEN_QUEST,
        OPEN_SKILLS,
        CLOSE,
        TUTORIAL
    }

    /// <summary>
    /// Colour of an answer button.
    /// </summary>
    public enum ANSWER_COLOR_TYPE
    {
        NONE,
        DEFAULT,
        POSITIVE,
        NEGATIVE,
        NEUTRAL,
        SPECIAL
    }

    /// <summary>
    /// When an answer is offered; the condition's BValue is the result it must have.
    /// </summary>
    public enum ANSWER_CONDITION_TYPE
    {
        NONE,
        IS_TRADER,
        IS_BARTER,
        IS_QUEST,
        IS_CAPTIVE,
        IS_HOSTILE,
        IS_MAIN_PLAYER,
        IS_DEFAULT_DIALOG
    }

    private static Dictionary<string, AIDialogContainer> aiDialogContainers = new Dictionary<string, AIDialogContainer>();

    /// <summary>
    /// A later container with the same key replaces the earlier one.
    /// </summary>
    public static void LoadAIDialogContainer(AIDialogContainer aiDialogContainer)
    {
        aiDialogContainers[aiDialogContainer.KeyThis] = aiDialogContainer;
    }

    public static bool IsAIDialogExisting(string key)
    {
        return !string.IsNullOrEmpty(key) && aiDialogContainers.ContainsKey(key);
    }

    /// <summary>
    /// Null when no dialog has the key.
    /// </summary>
    public static AIDialogContainer GetAIDialogContainer(string key)
    {
        AIDialogContainer aiDialogContainer;
        if (string.IsNullOrEmpty(key) || !aiDialogContainers.TryGetValue(key, out aiDialogContainer))
        {
            return null;
        }
        return aiDialogContainer;
    }

    public static TEXT_REPLACE_TYPE GetTRTOfKey(string key)
    {
        return ParseKey(key, TEXT_REPLACE_TYPE.NONE);
    }

    public static ACTION_TYPE GetActionTypeOfKey(string key)
    {
        return ParseKey(key, ACTION_TYPE.NONE);
    }

    public static FIELD_ACTION_TYPE GetFieldActionTypeOfKey(string key)
    {
        return ParseKey(key, FIELD_ACTION_TYPE.NONE);
    }

    public static ANSWER_COLOR_TYPE GetAnswerColorTypeOfKey(string key)
    {
        return ParseKey(key, ANSWER_COLOR_TYPE.NONE);
    }

    public static ANSWER_CONDITION_TYPE GetAnswerConditionTypeOfKey(string key)
    {
        return ParseKey(key, ANSWER_CONDITION_TYPE.NONE);
    }

    private static T ParseKey<T>(string key, T fallback) where T : struct
    {
        if (string.IsNullOrEmpty(key))
        {
            return fallback;
        }

        T value;
        if (Enum.TryParse<T>(key.ToUpper(), out value) && Enum.IsDefined(typeof(T), value))
        {
            return value;
        }
        return fallback;
    }
}
