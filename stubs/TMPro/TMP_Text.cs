// Stand-in for TextMesh Pro (TMPro): TMP_Text, the base of TextMesh Pro texts. Keeps the text and its font style;
// SetText fills "{0}".."{7}" with numbers as TextMesh Pro does ("{0:2}" = two decimals, "{0:00.0}" = a number pattern,
// "{0}" = the number as short as it reads exactly). Nothing is drawn.
using System.Globalization;
using System.Text;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// Keeps the text in a private string, where null becomes empty, and every SetText overload
    /// only assigns to it. The float overloads first pass the source through Format, which scans it
    /// for a brace and its next closing brace. TryFormatArgument turns an index within the
    /// arguments, plus an optional format after a colon, into the number's text. A brace whose
    /// inside names no argument, such as "{9}" with two arguments, stays in the text as written.
    /// </summary>
    public abstract class TMP_Text : MaskableGraphic
    {
        private string content = string.Empty;

        public virtual string text
        {
            get { return content; }
            set { content = value ?? string.Empty; }
        }

        public FontStyles fontStyle { get; set; }

        public void SetText(string sourceText)
        {
            text = sourceText;
        }

        public void SetText(string sourceText, bool syncTextInputBox)
        {
            text = sourceText;
        }

        public void SetText(string sourceText, float arg0)
        {
            text = Format(sourceText, arg0);
        }

        public void SetText(string sourceText, float arg0, float arg1)
        {
            text = Format(sourceText, arg0, arg1);
        }

        public void SetText(string sourceText, float arg0, float arg1, float arg2)
        {
            text = Format(sourceText, arg0, arg1, arg2);
        }

        public void SetText(string sourceText, float arg0, float arg1, float arg2, float arg3)
        {
            text = Format(sourceText, arg0, arg1, arg2, arg3);
        }

        public void SetText(string sourceText, float arg0, float arg1, float arg2, float arg3, float arg4)
        {
            text = Format(sourceText, arg0, arg1, arg2, arg3, arg4);
        }

        public void SetText(string sourceText, float arg0, float arg1, float arg2, float arg3, float arg4, float arg5)
        {
            text = Format(sourceText, arg0, arg1, arg2, arg3, arg4, arg5);
        }

        public void SetText(string sourceText, float arg0, float arg1, float arg2, float arg3, float arg4, float arg5,
            float arg6)
        {
            text = Format(sourceText, arg0, arg1, arg2, arg3, arg4, arg5, arg6);
        }

        public void SetText(string sourceText, float arg0, float arg1, float arg2, float arg3, float arg4, float arg5,
            float arg6, float arg7)
        {
            text = Format(sourceText, arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
        }

        public void SetText(StringBuilder sourceText)
        {
            text = sourceText != null ? sourceText.ToString() : string.Empty;
        }

        public void SetText(char[] sourceText)
        {
            text = sourceText != null ? new string(sourceText) : string.Empty;
        }

        public void SetText(char[] sourceText, int start, int length)
        {
            text = sourceText != null ? new string(sourceText, start, length) : string.Empty;
        }

        private static string Format(string source, params float[] args)
        {
            if (string.IsNullOrEmpty(source))
            {
                return string.Empty;
            }
            StringBuilder result = new StringBuilder(source.Length + 8 * args.Length);
            int i = 0;
            while (i < source.Length)
            {
                int close = source[i] == '{' ? source.IndexOf('}', i + 1) : -1;
                if (close > i && TryFormatArgument(source.Substring(i + 1, close - i - 1), args, result))
                {
                    i = close + 1;
                    continue;
                }
                result.Append(source[i]);
                i++;
            }
            return result.ToString();
        }

        /// <summary>Appends the argument that "index" or "index:format" names; false if it names none.</summary>
        private static bool TryFormatArgument(string inner, float[] args, StringBuilder result)
        {
            int colon = inner.IndexOf(':');
            string indexPart = colon < 0 ? inner : inner.Substring(0, colon);
            string formatPart = colon < 0 ? string.Empty : inner.Substring(colon + 1);
            int index;
            if (!int.TryParse(indexPart, NumberStyles.None, CultureInfo.InvariantCulture, out index) || index >= args.Length)
            {
                return false;
            }
            float value = args[index];
            int decimals;
            if (formatPart.Length == 0)
            {
                result.Append(value.ToString(CultureInfo.InvariantCulture));
            }
            else if (int.TryParse(formatPart, NumberStyles.None, CultureInfo.InvariantCulture, out decimals)
                && formatPart.IndexOf('0') != 0)
            {
                // TextMesh Pro reads a plain number after the colon as the count of decimals.
                // Halves round away from zero (45.25 with one decimal shows 45.3).
                double rounded = System.Math.Round((double)value, System.Math.Min(decimals, 15), System.MidpointRounding.AwayFromZero);
                result.Append(rounded.ToString("F" + decimals, CultureInfo.InvariantCulture));
            }
            else
            {
                // A number pattern such as "00.0" or "0.##".
                result.Append(value.ToString(formatPart, CultureInfo.InvariantCulture));
            }
            return true;
        }
    }
}
