// Stand-in for the Unity engine (UnityEngine): the JSON text reader and writer behind
// JsonUtility. Internal helper. The reader turns text into dictionaries (objects), lists
// (arrays), strings, JsonText.Number (numbers, kept as text so nothing is lost), bools and null;
// it accepts NaN/Infinity and trailing commas. The writer produces compact text or Unity's pretty
// print (4-space indent).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
    internal static class JsonText
    {
        internal sealed class Number
        {
            public readonly string Text;
            public Number(string text) { Text = text; }
        }

        // ---- reading ----

        internal static object Parse(string json)
        {
            int i = 0;
            SkipSpace(json, ref i);
            if (i >= json.Length) throw Error("The document is empty.", i);
            object value = ReadValue(json, ref i);
            SkipSpace(json, ref i);
            if (i < json.Length) throw Error("The document root must not be followed by other values.", i);
            return value;
        }

        static ArgumentException Error(string what, int at) => new ArgumentException("JSON parse error: " + what + " (at character " + at + ")");

        static void SkipSpace(string s, ref int i)
        {
            while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
        }

        static object ReadValue(string s, ref int i)
        {
            SkipSpace(s, ref i);
            if (i >= s.Length) throw Error("Unexpected end of text.", i);
            char c = s[i];
            if (c == '{') return ReadObject(s, ref i);
            if (c == '[') return ReadArray(s, ref i);
            if (c == '"') return ReadString(s, ref i);
            if (Word(s, ref i, "true")) return true;
            if (Word(s, ref i, "false")) return false;
            if (Word(s, ref i, "null")) return null;
            if (Word(s, ref i, "NaN")) return new Number("NaN");
            if (Word(s, ref i, "Infinity")) return new Number("Infinity");
            if (Word(s, ref i, "-Infinity")) return new Number("-Infinity");
            if (c == '-' || c == '+' || c == '.' || char.IsDigit(c))
            {
                int start = i;
                while (i < s.Length && (char.IsDigit(s[i]) || "+-.eE".IndexOf(s[i]) >= 0)) i++;
                return new Number(s.Substring(start, i - start));
            }
            throw Error("Invalid value.", i);
        }

        static bool Word(string s, ref int i, string word)
        {
            if (string.CompareOrdinal(s, i, word, 0, word.Length) != 0) return false;
            i += word.Length;
            return true;
        }

        static Dictionary<string, object> ReadObject(string s, ref int i)
        {
            var result = new Dictionary<string, object>();
            i++;
            while (true)
            {
                SkipSpace(s, ref i);
                if (i >= s.Length) throw Error("Missing '}' after an object.", i);
                if (s[i] == '}')
                {
                    i++;
                    return result;
                }
                if (s[i] != '"') throw Error("Missing a name for an object member.", i);
                string key = ReadString(s, ref i);
                SkipSpace(s, ref i);
                if (i >= s.Length || s[i] != ':') throw Error("Missing ':' after a name.", i);
                i++;
                result[key] = ReadValue(s, ref i);
                SkipSpace(s, ref i);
                if (i < s.Length && s[i] == ',') i++;
                else if (i < s.Length && s[i] != '}') throw Error("Missing ',' or '}' in an object.", i);
            }
        }

        static List<object> ReadArray(string s, ref int i)
        {
            var result = new List<object>();
            i++;
            while (true)
            {
                SkipSpace(s, ref i);
                if (i >= s.Length) throw Error("Missing ']' after an array.", i);
                if (s[i] == ']')
                {
                    i++;
                    return result;
                }
                result.Add(ReadValue(s, ref i));
                SkipSpace(s, ref i);
                if (i < s.Length && s[i] == ',') i++;
                else if (i < s.Length && s[i] != ']') throw Error("Missing ',' or ']' in an array.", i);
            }
        }

        static string ReadString(string s, ref int i)
        {
            var sb = new StringBuilder();
            i++;
            while (i < s.Length)
            {
                char c = s[i++];
                if (c == '"') return sb.ToString();
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                if (i >= s.Length) break;
                char e = s[i++];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (i + 4 > s.Length) throw Error("Bad \\u escape.", i);
                        sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                        i += 4;
                        break;
                    default: sb.Append(e); break;
                }
            }
            throw Error("Missing a closing quotation mark in string.", i);
        }

        // ---- writing ----

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s ?? "")
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        internal static void NewLine(StringBuilder sb, bool pretty, int indent)
        {
            if (!pretty) return;
            sb.Append('\n');
            sb.Append(' ', indent * 4);
        }

        internal static string FormatFloat(double d, bool single)
        {
            if (double.IsNaN(d)) return "NaN";
            if (double.IsPositiveInfinity(d)) return "Infinity";
            if (double.IsNegativeInfinity(d)) return "-Infinity";
            return single ? ((float)d).ToString("R", CultureInfo.InvariantCulture) : d.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
