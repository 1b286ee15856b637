using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The language table: every text the game shows is asked for here by key. The entries of the
/// current language are read from the JSON files in the language's folder
/// (Application.dataPath + "/" + ItemLoader.LOC_RES_FOLDER + "languages/" + folder, e.g. ".../en/").
/// Each file holds {"Entries":[{"Key":"...","Value":"..."}]}; later files overwrite earlier keys.
/// A missing folder or file leaves the table empty, and a key with no entry is returned as it is,
/// so the game still runs and shows the keys.
///
/// Inside an entry, {0}, {1}, ... are replaced by values, and each &lt;c&gt;...&lt;/c&gt; segment is
/// coloured by ReplaceColors (the n-th segment takes the n-th colour, or the last one when there
/// are fewer colours).
/// </summary>
public static class LanguageManager
{
    public enum LANGUAGE_TYPE { EN, DE, SC, RU, FR, SP, JP }

    [Serializable]
    public class JsonLanguageEntry
    {
        public string Key;
        public string Value;
    }

    [Serializable]
    public class JsonLanguageContainer
    {
        public List<JsonLanguageEntry> Entries = new List<JsonLanguageEntry>();
    }

    public const string LOC_LANGUAGES = "languages/";
    public const string COLOR_TAG_START = "<c>";
    public const string COLOR_TAG_END = "</c>";

    public static LANGUAGE_TYPE CurrentLanguageType = LANGUAGE_TYPE.EN;

    private static readonly Dictionary<string, string> entries = new Dictionary<string, string>();

    // -------------------------------------
    // Init / Load
    // -------------------------------------
    /// <summary>
    /// Reads the table of CurrentLanguageType; called once at start after init.json set the type.
    /// </summary>
    public static void Init()
    {
        entries.Clear();
        string folder = GetLanguageFolderPath(CurrentLanguageType);
        if (!Directory.Exists(folder))
        {
            Log.Writeln(Log.ERROR, "Language folder not found: " + folder);
            return;
        }

        string[] files = Directory.GetFiles(folder, "*.json");
        Array.Sort(files, StringComparer.Ordinal);
        foreach (string file in files)
        {
            try
            {
                JsonLanguageContainer jc = JsonUtility.FromJson<JsonLanguageContainer>(File.ReadAllText(file));
                if (jc == null || jc.Entries == null)
                {
                    continue;
                }
                foreach (JsonLanguageEntry e in jc.Entries)
                {
                    if (e == null || string.IsNullOrEmpty(e.Key))
                    {
                        continue;
                    }
                    entries[e.Key] = e.Value ?? string.Empty;
                }
            }
            catch (Exception ex)
            {
                // A broken file is skipped so that the other files still load.
                Log.Writeln(Log.ERROR, "Language file could not be read: " + file + " (" + ex.Message + ")");
            }
        }
    }

    /// <summary>
    /// Sets the language from its folder name as stored in init.json ("en", "de", ...); an unknown
    /// name keeps the current language. With isReload the table is read again at once.
    /// </summary>
    public static void InitLanguageType(string languageFolder, bool isReload)
    {
        foreach (LANGUAGE_TYPE type in Enum.GetValues(typeof(LANGUAGE_TYPE)))
        {
            if (string.Equals(GetLanguageFolder(type), languageFolder, StringComparison.OrdinalIgnoreCase))
            {
                CurrentLanguageType = type;
                break;
            }
        }

        if (isReload)
        {
            ReloadAll();
        }
    }

    /// <summary>
    /// Reads the table again (console command "rlf") and refreshes the texts of the UI.
    /// </summary>
    public static void ReloadAll()
    {
        Init();
        if (MainManager.UIManager != null)
        {
            MainManager.UIManager.ResetLanguages();
        }
    }

    public static string GetLanguageFolder(LANGUAGE_TYPE type)
    {
        return type.ToString().ToLowerInvariant();
    }

    private static string GetLanguageFolderPath(LANGUAGE_TYPE type)
    {
        return Application.dataPath + "/" + ItemLoader.LOC_RES_FOLDER + LOC_LANGUAGES + GetLanguageFolder(type) + "/";
    }

    // -------------------------------------
    // Entries
    // -------------------------------------
    /// <summary>
    /// The text of key in the current language; null or empty keys give an empty text, unknown
    /// keys give the key itself.
    /// </summary>
    public static string GetEntry(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return string.Empty;
        }
        string value;
        if (entries.TryGetValue(key, out value))
        {
            return value;
        }
        return key;
    }

    /// <summary>
    /// Translates a list of keys; null or empty keys are kept as they are instead of being looked
    /// up. A null list gives an empty list.
    /// </summary>
    public static List<string> GetEntrysNotReplaceNullOrEmpty(List<string> keys)
    {
        List<string> list = new List<string>();
        if (keys == null)
        {
            return list;
        }
        foreach (string key in keys)
        {
            list.Add(string.IsNullOrEmpty(key) ? key : GetEntry(key));
        }
        return list;
    }

    public static string GetEntryAndReplaceValues(string key, params string[] values)
    {
        return ReplaceValues(GetEntry(key), values);
    }

    public static string GetEntryAndReplaceValuesJob(string key, params string[] values)
    {
        return ReplaceValuesJob(GetEntry(key), values);
    }

    /// <summary>
    /// Replaces the values highlighted: bold and/or italic.
    /// </summary>
    public static string GetEntryAndReplaceValuesHL(string key, bool isBold, bool isItalic, params string[] values)
    {
        string[] hl = new string[values == null ? 0 : values.Length];
        for (int i = 0; i < hl.Length; i++)
        {
            string v = values[i] ?? string.Empty;
            if (isItalic)
            {
                v = "<i>" + v + "</i>";
            }
            if (isBold)
            {
                v = "<b>" + v + "</b>";
            }
            hl[i] = v;
        }
        return ReplaceValues(GetEntry(key), hl);
    }

    // -------------------------------------
    // Replace
    // -------------------------------------
    /// <summary>
    /// Puts values[i] in place of every {i} in text, e.g. "{0} ate {1}" with ("Anna", "bread")
    /// gives "Anna ate bread". Placeholders without a value stay in the text; null values become
    /// empty.
    /// </summary>
    public static string ReplaceValues(string text, params string[] values)
    {
        if (string.IsNullOrEmpty(text) || values == null)
        {
            return text ?? string.Empty;
        }
        for (int i = 0; i < values.Length; i++)
        {
            text = text.Replace("{" + i + "}", values[i] ?? string.Empty);
        }
        return text;
    }

    /// <summary>
    /// Job descriptions show their values in bold, e.g. "Equips <b>Rifle</b>".
    /// </summary>
    public static string ReplaceValuesJob(string text, params string[] values)
    {
        return ReplaceValuesBold(text, values);
    }

    private static string ReplaceValuesBold(string text, string[] values)
    {
        string[] bold = new string[values == null ? 0 : values.Length];
        for (int i = 0; i < bold.Length; i++)
        {
            bold[i] = "<b>" + (values[i] ?? string.Empty) + "</b>";
        }
        return ReplaceValues(text, bold);
    }

    /// <summary>
    /// Turns each &lt;c&gt;...&lt;/c&gt; segment into a rich-text colour tag; the n-th segment takes
    /// colors[n], or the last colour when there are fewer. With isBold the segments are bold too.
    /// Without colours the markers are only removed.
    /// </summary>
    public static string ReplaceColors(string text, bool isBold, params Color[] colors)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text ?? string.Empty;
        }

        StringBuilder sb = new StringBuilder();
        int index = 0;
        int segment = 0;
        while (index < text.Length)
        {
            int start = text.IndexOf(COLOR_TAG_START, index, StringComparison.Ordinal);
            if (start < 0)
            {
                sb.Append(text, index, text.Length - index);
                break;
            }
            int end = text.IndexOf(COLOR_TAG_END, start + COLOR_TAG_START.Length, StringComparison.Ordinal);
            if (end < 0)
            {
                // An open marker without its end colours the rest of the text.
                end = text.Length;
            }

            sb.Append(text, index, start - index);
            string inner = text.Substring(start + COLOR_TAG_START.Length, end - start - COLOR_TAG_START.Length);
            sb.Append(ColorText(inner, isBold, colors, segment));

            segment++;
            index = Math.Min(text.Length, end + COLOR_TAG_END.Length);
        }
        return sb.ToString();
    }

    private static string ColorText(string msg, bool isBold, Color[] colors, int index)
    {
        if (isBold)
        {
            msg = "<b>" + msg + "</b>";
        }
        if (colors == null || colors.Length == 0)
        {
            return msg;
        }
        Color color = colors[Math.Min(index, colors.Length - 1)];
        return "<color=#" + ColorUtility.ToHtmlStringRGBA(color) + ">" + msg + "</color>";
    }

    // -------------------------------------
    // Log messages
    // -------------------------------------
    /// <summary>
    /// A log message: the entry in colorText with its values in colorValues.
    /// </summary>
    public static string CreateMsg(string key, string[] values, Color colorText, Color colorValues)
    {
        string[] colored = new string[values == null ? 0 : values.Length];
        for (int i = 0; i < colored.Length; i++)
        {
            colored[i] = "<color=#" + ColorUtility.ToHtmlStringRGBA(colorValues) + ">" + (values[i] ?? string.Empty) + "</color>";
        }
        return "<color=#" + ColorUtility.ToHtmlStringRGBA(colorText) + ">" + ReplaceValues(GetEntry(key), colored) + "</color>";
    }

    /// <summary>
    /// A log message whose values each carry their own colour.
    /// </summary>
    public static string CreateMsg(string key, LMColorMsg[] values)
    {
        string[] colored = new string[values == null ? 0 : values.Length];
        for (int i = 0; i < colored.Length; i++)
        {
            LMColorMsg v = values[i];
            colored[i] = v == null ? string.Empty : "<color=#" + ColorUtility.ToHtmlStringRGBA(v.Color) + ">" + (v.Msg ?? string.Empty) + "</color>";
        }
        return ReplaceValues(GetEntry(key), colored);
    }
}
