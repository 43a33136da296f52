/*
 * Static helpers for parsers: a table from inflection tags to Chinese labels, and two unescape
 * methods that pass straight through to TextHelper.
 */
using System.Collections.Generic;

namespace Velnetix.Ehc.Core
{
    public static class ParserHelper
    {
        /// <summary>
        /// Keyed by the short inflection tag; "un" maps to an empty string, so it yields no label.
        /// </summary>
        public static IDictionary<string, string> _inflMapping = new Dictionary<string, string>()
        {
            {"cp", "比较级"},
            {"3pps", "第三人称单数"},
            {"un", ""},
            {"pp", "过去分词"},
            {"pt", "过去时"},
            {"pl", "复数"},
            {"prp", "现在分词"},
            {"s", "单数"},
            {"sp", "最高级"}
        };

        public static string UnescapesForHtml(string source)
        {
            return TextHelper.UnescapesForHtml(source);
        }

        public static string UnescapesForText(string source)
        {
            return TextHelper.UnescapesForText(source);
        }
    }
}
