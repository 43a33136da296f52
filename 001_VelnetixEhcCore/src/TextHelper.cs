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

        public static SizeF MeasureText(string text, Graphics g, Font font)
        {
            throw new NotImplementedException();
        }

        public static float DrawText(string text, Graphics g, Brush brush, Font font, PointF point)
        {
            throw new NotImplementedException();
        }

        public static string RoundByRenderLength(string text, Graphics g, Font font, float width)
        {
            throw new NotImplementedException();
        }

        public static void RoundByRenderLength(ref string left, ref string right, Graphics g, Font font, float width)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
