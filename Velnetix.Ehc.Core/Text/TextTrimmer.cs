/*
 * Removes annotation brackets from dictionary definitions and shortens "$$"-separated definition
 * lists for compact display. CleanText runs up to three regex passes in a fixed order (domain
 * tags, language labels, then all brackets) and trims the result. Each Trim method splits on "$$",
 * cleans each piece, skips empty and case-insensitive duplicate pieces, and joins the rest until a
 * character or segment limit is reached. WordBreakerSingleton holds one shared word breaker whose
 * known-word test looks words up in the local dictionary.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;

namespace Velnetix.Ehc.Core.Text
{

    public class TextTrimmer
    {
        /// <summary>
        /// Placed only between kept definitions by TrimByCharCount and the two-argument
        /// TrimBySegmentCount.
        /// </summary>
        private static readonly String _SeparatorInText = "; ";

        /// <summary>
        /// The lazy .+? stops at the first closing bracket, so "【A】x【B】" loses both tags and keeps
        /// "x".
        /// </summary>
        private static readonly Regex _DomainPattern = new Regex(@"【.+?】|〈.+?〉", RegexOptions.IgnoreCase | RegexOptions.Compiled);	//领域标注 
        /// <summary>
        /// Only labels made of Latin letters, dots and slashes match, such as "〔US〕"; any other 〔 〕
        /// content is left for _BracketPattern.
        /// </summary>
        private static readonly Regex _LangLabelPattern = new Regex(@"〔[a-z\./]+?〕", RegexOptions.IgnoreCase | RegexOptions.Compiled);					//语言标注
        /// <summary>
        /// Run last: it also removes 〔 〕 and 〈 〉, so the narrower patterns must act first; round
        /// brackets holding "=" are kept.
        /// </summary>
        private static readonly Regex _BracketPattern = new Regex(@"〔.+?〕|（.+?）|〈.+?〉|\[.+?\]|\([^=]+?\)|<.+?>", RegexOptions.IgnoreCase | RegexOptions.Compiled);	//Remark标注
        /// <summary>
        /// The input separator; with RemoveEmptyEntries, "a$$$$b" splits into just "a" and "b".
        /// </summary>
        private static string[] _separators = new[] { "$$" };
        private static bool _filterDomainTag = true;
        private static bool _filterLanguageLabel = true;
        /// <summary>
        /// All three flags start true, and nothing in this class changes them, so every pass in
        /// CleanText runs.
        /// </summary>
        private static bool _filterAllBrackets = true;

        #region static method

        /// <summary>
        /// 清除不需要的部分
        /// </summary>
        public static string CleanText(string definition)
        {
            string ret = definition;

            if (_filterDomainTag)
            {
                ret = _DomainPattern.Replace(ret, string.Empty);
            }

            if (_filterLanguageLabel)
            {
                ret = _LangLabelPattern.Replace(ret, string.Empty);
            }

            if (_filterAllBrackets)
            {
                //清除括号需在同义词标记清除之后
                ret = _BracketPattern.Replace(ret, string.Empty);
            }

            // The trim runs after removal, so spaces left by a tag at either end go away; inner
            // double spaces stay.
            ret = ret.Trim();

            return ret;
        }

        /// <summary>
        /// 截取字符串
        /// </summary>
        public static string TrimByCharCount(string quickDefinition, int charCount)
        {
            // At most charCount characters; the last definition may be cut in the middle.
            if (TextHelper.IsNullOrWhiteSpace(quickDefinition))
                return string.Empty;
            string[] defs = quickDefinition.Split(_separators, StringSplitOptions.RemoveEmptyEntries);
            // This is reached when the input holds only separators, such as "$$$$".
            if (defs.Length == 0) return string.Empty;

            HashSet<string> set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            StringBuilder sb = new StringBuilder();
            string tmpDef;
            foreach (string s in defs)
            {
                tmpDef = CleanText(s);
                // A piece that cleans down to nothing, such as "(n.)" alone, is skipped and adds
                // no separator.
                if (TextHelper.IsNullOrWhiteSpace(tmpDef)) continue;
                // Duplicates after cleaning are dropped, ignoring case.
                if (set.Contains(tmpDef)) continue;

                set.Add(tmpDef);

                // The separator goes only between kept items, so the output never starts with ";
                // ".
                if (sb.Length > 0)
                    sb.Append(_SeparatorInText);
                sb.Append(tmpDef);
                // Stops once the limit is reached; anything beyond it is cut below.
                if (sb.Length >= charCount)
                    break;
            }

            // Example: charCount 10 with "apple$$fruit" builds "apple; fruit" (12 chars), which is
            // cut to "apple; fru". A charCount of 0 leaves an empty string.
            string ret= sb.Length > charCount ? sb.ToString().Substring(0, charCount) : sb.ToString();
            if (TextHelper.IsNullOrWhiteSpace(ret))
                return string.Empty;
            return ret;
        }

        /// <summary>
        /// 截取格式化字符串
        /// </summary>
        public static string TrimBySegmentCount(string quickDefinition, int segmentCount)
        {
            if (TextHelper.IsNullOrWhiteSpace(quickDefinition))
                return string.Empty;
            string[] defs = quickDefinition.Split(_separators, StringSplitOptions.RemoveEmptyEntries);
            if (defs.Length == 0) return string.Empty;

            HashSet<string> set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            StringBuilder sb = new StringBuilder();
            string tmpDef;
            foreach (string s in defs)
            {
                tmpDef = CleanText(s);
                if (TextHelper.IsNullOrWhiteSpace(tmpDef)) continue;
                if (set.Contains(tmpDef)) continue;

                set.Add(tmpDef);

                if (sb.Length > 0)
                    sb.Append(_SeparatorInText);
                // Example: segmentCount 2 with "a$$A$$b$$c" gives "a; b", because "A" is a
                // duplicate of "a".
                sb.Append(tmpDef);
                // Counts distinct kept definitions, so empty and duplicate pieces do not count
                // toward segmentCount.
                if (set.Count >= segmentCount)
                    break;
            }
            string ret = sb.ToString();
            if (TextHelper.IsNullOrWhiteSpace(ret))
                return string.Empty;

            return ret;
        }
        /// <summary>
        /// Same as above, but joins with the given separator instead of "; ".
        /// </summary>
        public static string TrimBySegmentCount(string quickDefinition, int segmentCount,string SeparatorInText)
        {
            if (TextHelper.IsNullOrWhiteSpace(quickDefinition))
                return string.Empty;
            string[] defs = quickDefinition.Split(_separators, StringSplitOptions.RemoveEmptyEntries);
            if (defs.Length == 0) return string.Empty;

            HashSet<string> set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            StringBuilder sb = new StringBuilder();
            string tmpDef;
            foreach (string s in defs)
            {
                tmpDef = CleanText(s);
                if (TextHelper.IsNullOrWhiteSpace(tmpDef)) continue;
                if (set.Contains(tmpDef)) continue;

                set.Add(tmpDef);

                if (sb.Length > 0)
                    sb.Append(SeparatorInText);
                sb.Append(tmpDef);
                // As in the other overload, the first kept piece is always appended before this
                // limit is checked.
                if (set.Count >= segmentCount)
                    break;
            }
            string ret = sb.ToString();
            if (TextHelper.IsNullOrWhiteSpace(ret))
                return string.Empty;

            return ret;
        }
        #endregion
    }

    /// <summary>
    /// The breaker is created once when the static field is initialised, and every caller shares it
    /// along with its HasWord callback.
    /// </summary>
    public class WordBreakerSingleton
    {
        /// <summary>
        /// 本地词典中是否存在该单词
        /// </summary>
        static bool HasWord(string word)
        {
            // A word counts as known only when the local entry has a LEX part.
            return EhcLocalDict.Instance.GetEntry(word).LEX != null;
        }

        /// <summary>
        /// 单例
        /// </summary>
        public static readonly IWordBreaker Instance = new DefaultWordBreaker(HasWord);

    }
}
