using System;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Velnetix.Ehc.Core
{
    /// <summary>
    /// Text helpers shared by the parsers and the UI controls: language checks, the lookup
    /// service's text escapes, and measuring and fitting text for drawing.
    /// </summary>
    public static class TextHelper
    {
        public const string LANG_ZHCHS = "zh-chs";
        private const string LANG_EN = "en";

        /// <summary>
        /// The service escapes characters the way JSON strings do: \uXXXX, \n, \t, \r, and a
        /// backslash before any other character stands for that character.
        /// </summary>
        private static readonly Regex _serviceEscape = new Regex(@"\\(u[0-9a-fA-F]{4}|[\s\S])", RegexOptions.Compiled);

        /// <summary>
        /// Separator between the two sides of a compare query, as TabDesc writes its title.
        /// </summary>
        private static readonly string[] _compareSeparator = new string[] { "对比" };

        #region language

        /// <summary>
        /// LANG_ZHCHS when the text holds a Chinese character, otherwise English.
        /// </summary>
        public static string GetLanguageFromString(string source)
        {
            if (!string.IsNullOrEmpty(source))
            {
                foreach (char c in source)
                {
                    if (IsChinese(c)) return LANG_ZHCHS;
                }
            }
            return LANG_EN;
        }

        /// <summary>
        /// True for a CJK unified ideograph.
        /// </summary>
        public static bool IsChinese(char c)
        {
            return c >= '\u4e00' && c <= '\u9fff';
        }

        public static bool IsNullOrWhiteSpace(string source)
        {
            if (source == null) return true;
            foreach (char c in source)
            {
                if (!char.IsWhiteSpace(c)) return false;
            }
            return true;
        }

        #endregion

        #region escapes

        /// <summary>
        /// Display text of a service string. Markup already in the string is kept as it is.
        /// </summary>
        public static string UnescapesForText(string source)
        {
            if (string.IsNullOrEmpty(source)) return string.Empty;
            return _serviceEscape.Replace(source, DecodeEscape);
        }

        /// <summary>
        /// A service string made safe inside a JavaScript string literal that stands in an HTML
        /// attribute, quoted with either " or '.
        /// </summary>
        public static string UnescapesForHtml(string source)
        {
            string text = UnescapesForText(source);
            text = text.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"");
            return text.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("'", "&#39;")
                .Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>
        /// Decodes the service escapes of a headword or definition; the {#*...*$} highlight marks
        /// carry no backslash and are kept.
        /// </summary>
        public static string VelnetixStringDecode(string source)
        {
            return UnescapesForText(source);
        }

        private static string DecodeEscape(Match m)
        {
            string escape = m.Groups[1].Value;
            if (escape.Length == 5)
            {
                return ((char)Convert.ToInt32(escape.Substring(1), 16)).ToString();
            }
            switch (escape[0])
            {
                case 'n': return "\n";
                case 'r': return "\r";
                case 't': return "\t";
                default: return escape;
            }
        }

        #endregion

        #region query

        /// <summary>
        /// The host part of an address such as "proxy.example:8080" or "http://proxy.example/";
        /// empty when there is none.
        /// </summary>
        public static string GetHost(string address)
        {
            if (IsNullOrWhiteSpace(address)) return string.Empty;
            string url = address.Trim();
            if (url.IndexOf("://", StringComparison.Ordinal) < 0) url = "http://" + url;
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.Host : string.Empty;
        }

        /// <summary>
        /// The left or right side of a compare query "left 对比 right", trimmed and lower-cased;
        /// empty when the query has no two sides.
        /// </summary>
        public static string GetSubQuery(string query, bool isLeft)
        {
            if (query == null) return string.Empty;
            string[] sides = query.Split(_compareSeparator, StringSplitOptions.None);
            if (sides.Length != 2) return string.Empty;
            return sides[isLeft ? 0 : 1].Trim().ToLower();
        }

        #endregion

        #region drawing

        private const string ELLIPSIS = "...";

        /// <summary>
        /// One format for measuring and drawing, so the width DrawText returns is the width
        /// MeasureText gives; trailing spaces count, as in the blanks of a compare title.
        /// </summary>
        private static StringFormat TextFormat
        {
            get
            {
                StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
                format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
                return format;
            }
        }

        /// <summary>
        /// Size of the text drawn in one line with the given font.
        /// </summary>
        public static SizeF MeasureText(string text, Graphics g, Font font)
        {
            using (StringFormat format = TextFormat)
            {
                return g.MeasureString(text, font, PointF.Empty, format);
            }
        }

        /// <summary>
        /// Draws the text in one line with its top left at the point; returns the width drawn.
        /// </summary>
        public static float DrawText(string text, Graphics g, Brush brush, Font font, PointF point)
        {
            using (StringFormat format = TextFormat)
            {
                g.DrawString(text, font, brush, point, format);
                return g.MeasureString(text, font, PointF.Empty, format).Width;
            }
        }

        /// <summary>
        /// The text if it fits into the width, else its longest beginning that fits with "..."
        /// after it; empty when not even "..." fits.
        /// </summary>
        public static string RoundByRenderLength(string text, Graphics g, Font font, float width)
        {
            if (string.IsNullOrEmpty(text) || MeasureText(text, g, font).Width <= width)
            {
                return text;
            }

            // Binary search for the longest beginning that fits together with the ellipsis.
            int low = 0, high = text.Length - 1;
            while (low < high)
            {
                int mid = (low + high + 1) / 2;
                if (MeasureText(text.Substring(0, mid).TrimEnd() + ELLIPSIS, g, font).Width <= width)
                {
                    low = mid;
                }
                else
                {
                    high = mid - 1;
                }
            }

            string rounded = text.Substring(0, low).TrimEnd() + ELLIPSIS;
            return MeasureText(rounded, g, font).Width <= width ? rounded : string.Empty;
        }

        /// <summary>
        /// Fits two texts drawn side by side into the width together. The longer one is shortened
        /// first, down to half the width; only then is the shorter one shortened too.
        /// </summary>
        public static void RoundByRenderLength(ref string left, ref string right, Graphics g, Font font, float width)
        {
            float leftWidth = MeasureText(left, g, font).Width;
            float rightWidth = MeasureText(right, g, font).Width;
            if (leftWidth + rightWidth <= width)
            {
                return;
            }

            // A right side that fits into half stays whole and the left one takes the rest;
            // otherwise the left one is fitted into half (whole if it fits) and the right one
            // takes what the left one leaves.
            float half = width / 2;
            if (rightWidth <= half)
            {
                left = RoundByRenderLength(left, g, font, width - rightWidth);
            }
            else
            {
                left = RoundByRenderLength(left, g, font, half);
                right = RoundByRenderLength(right, g, font, width - MeasureText(left, g, font).Width);
            }
        }

        #endregion
    }
}
