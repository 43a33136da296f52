using System.Collections.Generic;
using System.Text;
using Velnetix.Ehc.Core.EhcAPI;

namespace Velnetix.Ehc.Core
{
    /// <summary>
    /// Builds the pages of the hover window. The edit and mini layouts are the ones the edit-mode
    /// and mini parsers render; the hover layout is its own compact entry. Each layout is followed
    /// by the relevance phrases as clickable queries.
    /// IHoverModeParser passes no network state nor EE choice: a hover lookup goes online, so the
    /// network is taken as connected (a local result says that more is loading), and the
    /// English–Chinese definitions are shown (isEE false).
    /// </summary>
    public class HoverParser : BaseParser, IHoverModeParser
    {
        private const bool IS_NETWORK_CONNECTED = true;
        private const bool IS_EE = false;

        //relevance phrases
        protected static string _relevancePhrasePanel =
            "<div id=\"RelevancePhrase\" class=\"acdPanel\"><div class=\"acdBar\"><span>相关词组</span></div><div class=\"acdPane\"><ul>{0}</ul></div></div>";
        protected static string _relevancePhraseItem =
            "<li>{0}</li>";

        #region IHoverModeParser

        /// <summary>
        /// The edit-mode entry page, connected and not EE.
        /// </summary>
        public string ParseDictEntry(RS rs, IList<string> relenvancePhrase)
        {
            return ParserFactory.HtmlEditModeParser.ParseDictEntry(rs, IS_NETWORK_CONNECTED, IS_EE) + ParseRelevancePhrase(relenvancePhrase);
        }

        /// <summary>
        /// The mini-mode entry page, connected and not EE.
        /// </summary>
        public string ParseDictEntry_Mini(RS rs, IList<string> relevancePhrase)
        {
            return ParserFactory.HtmlMiniParser.ParseDictEntry(rs, IS_NETWORK_CONNECTED, IS_EE) + ParseRelevancePhrase(relevancePhrase);
        }

        /// <summary>
        /// The compact entry: a title bar over the short definitions (English–Chinese, or
        /// Chinese–English for a Chinese query; online results without them fall back to the EE and
        /// then the web definitions). As in the other parsers the first non-null of LEX, MT and SUGG
        /// decides the layout; of SENT only the first pair is shown alongside.
        /// </summary>
        public string ParseDictEntry_Hover(RS rs, IList<string> relevancePhrase)
        {
            return ParseHoverEntry(rs) + ParseRelevancePhrase(relevancePhrase);
        }

        /// <summary>
        /// The online-lookup tip under the loading picture.
        /// </summary>
        public string GetLoadingContent()
        {
            return string.Format(_LoadingWithPic, LOADING_MORE_DATA_TIP);
        }

        #endregion IHoverModeParser

        #region protected

        protected string ParseHoverEntry(RS rs)
        {
            // A result with nothing gets the edit page's notice: the local one tells that the online
            // lookup is running, the online one is ParseOnlineNoResultNotify.
            if (rs.LEX == null && rs.MT == null && rs.SENT == null && rs.SUGG == null)
            {
                return ParserFactory.HtmlEditModeParser.ParseDictEntry(rs, IS_NETWORK_CONNECTED, IS_EE);
            }

            string dym = string.Empty, bar = string.Empty, content = string.Empty;
            string sq = rs.Q == null ? "" : ParserHelper.UnescapesForText(rs.Q);
            if (rs.LEX != null)
            {
                bar = string.Format(_dictbarcont, ParseComeFrom(rs.OriginalQ, rs.Q), sq,
                    ParseDictBarCont(rs.LEX.PRON), ParseWordAudio(rs), ParseAddWord(sq, DefinitionPos.All));
                content = string.Format(_defInnerCntr, ParseShortDefinition(rs));
            }
            else if (rs.MT != null)
            {
                bar = string.Format(_dictbarcont, "", ParseMTTitle(sq), "", "", "");
                content = ParseMTSentPair(rs.MT.T, rs.MT.S, rs.MT.WA);
            }
            else if (rs.SUGG != null)
            {
                if (rs.SENT == null)
                {
                    dym = string.Format(_dym_content, rs.SUGG.PH != null || rs.SUGG.SP != null || rs.SUGG.PY != null ? ParseDymPY(rs.SUGG.PY) : ParseDymSP(rs.SUGG.AC), ParseDymPH(rs.SUGG.PH), ParseDymSP(rs.SUGG.SP), ParseDymOnline(rs.Q));
                }
                else
                {
                    bar = string.Format(_dictbarcont, "", sq, "", "", "");
                }
            }

            string sent = rs.SENT == null || rs.SENT.ST == null || rs.SENT.ST.Length == 0 ? "" : string.Format(_sentArea, ParseSENT(new SENT_P[] { rs.SENT.ST[0] }));
            string main = string.Format(_dictMain, string.Format(_dictArea, bar, content), sent,
                rs.IsLocal ? ParseLocalHasResultNotify(IS_NETWORK_CONNECTED, DefinitionPos.All) : string.Empty);
            return string.Format(_vpage_dict, dym, main);
        }

        /// <summary>
        /// Local results hold only the English–Chinese (Chinese–English) definitions.
        /// </summary>
        protected string ParseShortDefinition(RS rs)
        {
            bool isChinese = TextHelper.IsChinese(rs.OriginalQ[0]);
            string defs = ParseC_DEF(rs.LEX.C_DEF, isChinese, true);
            if (defs == string.Empty && !rs.IsLocal)
            {
                defs = ParseH_DEF(rs.LEX.H_DEF, isChinese, true);
                if (defs == string.Empty) defs = ParseWebDef(rs.LEX.C_DEF, isChinese);
            }
            return defs;
        }

        /// <summary>
        /// Empty for a null or empty list; blank phrases are skipped.
        /// </summary>
        protected string ParseRelevancePhrase(IList<string> relevancePhrase)
        {
            if (relevancePhrase == null || relevancePhrase.Count == 0) return string.Empty;

            StringBuilder sb = new StringBuilder();
            foreach (string phrase in relevancePhrase)
            {
                if (TextHelper.IsNullOrWhiteSpace(phrase)) continue;
                sb.Append(string.Format(_relevancePhraseItem,
                    string.Format(_QueryableWord, ParseQueryWordFromSelf(phrase), ParserHelper.UnescapesForText(phrase))));
            }
            return sb.Length == 0 ? string.Empty : string.Format(_relevancePhrasePanel, sb.ToString());
        }

        #endregion protected
    }
}
