using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Key sprites by key, for the language loaded now. MainManager calls ReInit right after the language
/// files are (re)loaded, so sprites made for the previous language are dropped.
/// Nothing in the scripts says what the key sprites are made from or asks for one, so no decoding is
/// written here: the table only holds what is put into it, and ReInit empties it for the new
/// language.
/// </summary>
public static class TKeySpriteDecoder
{
    private static readonly Dictionary<string, Sprite> keySprites = new Dictionary<string, Sprite>();

    /// <summary>
    /// The language the table belongs to.
    /// </summary>
    public static LanguageManager.LANGUAGE_TYPE LanguageType { get; private set; }

    public static void ReInit()
    {
        keySprites.Clear();
        LanguageType = LanguageManager.CurrentLanguageType;
    }
}
