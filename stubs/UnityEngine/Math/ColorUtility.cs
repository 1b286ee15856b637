// Stand-in for the Unity engine (UnityEngine): ColorUtility, conversion between colours and HTML colour strings.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class ColorUtility
    {
        /// <summary>The colour names Unity accepts, as RRGGBB.</summary>
        private static readonly Dictionary<string, string> Names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "red", "FF0000" }, { "cyan", "00FFFF" }, { "blue", "0000FF" }, { "darkblue", "0000A0" },
            { "lightblue", "ADD8E6" }, { "purple", "800080" }, { "yellow", "FFFF00" }, { "lime", "00FF00" },
            { "fuchsia", "FF00FF" }, { "white", "FFFFFF" }, { "silver", "C0C0C0" }, { "grey", "808080" },
            { "black", "000000" }, { "orange", "FFA500" }, { "brown", "A52A2A" }, { "maroon", "800000" },
            { "green", "008000" }, { "olive", "808000" }, { "navy", "000080" }, { "teal", "008080" },
            { "aqua", "00FFFF" }, { "magenta", "FF00FF" },
        };

        /// <summary>"RRGGBBAA" in upper-case hex, without '#'.</summary>
        public static string ToHtmlStringRGBA(Color color)
        {
            Color32 c = color;
            return c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2") + c.a.ToString("X2");
        }

        /// <summary>Reads "#RGB", "#RGBA", "#RRGGBB", "#RRGGBBAA" or a colour name ("red", "teal", ...).
        /// Alpha defaults to opaque. On failure color is (0, 0, 0, 0) and false is returned.</summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0f, 0f, 0f, 0f);
            if (string.IsNullOrEmpty(htmlString))
            {
                return false;
            }
            string hex;
            if (htmlString[0] == '#')
            {
                hex = htmlString.Substring(1);
            }
            else if (!Names.TryGetValue(htmlString, out hex))
            {
                return false;
            }
            if (hex.Length == 3 || hex.Length == 4)
            {
                // Short form: every digit doubled.
                char[] doubled = new char[hex.Length * 2];
                for (int i = 0; i < hex.Length; i++)
                {
                    doubled[2 * i] = hex[i];
                    doubled[2 * i + 1] = hex[i];
                }
                hex = new string(doubled);
            }
            if (hex.Length != 6 && hex.Length != 8)
            {
                return false;
            }
            if (!uint.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uint bits))
            {
                return false;
            }
            if (hex.Length == 6)
            {
                bits = (bits << 8) | 0xFF;
            }
            color = new Color32((byte)(bits >> 24), (byte)(bits >> 16), (byte)(bits >> 8), (byte)bits);
            return true;
        }
    }
}
