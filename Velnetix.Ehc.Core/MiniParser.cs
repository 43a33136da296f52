/*
 * Renders a dictionary query result as an HTML string for a compact view by filling format
 * templates inherited from BaseParser. ParseDictEntry chooses one content block based on which
 * parts of the result are present: lexicon data first, then machine translation, then suggestions.
 * It adds a sentence area whenever sentences exist. A result with none of these parts becomes a
 * notice instead. Local lookups get a notice that depends on network state, while online ones get
 * the empty string returned by ParseOnlineNoResultNotify.
 */
using System.Text;

namespace Velnetix.Ehc.Core
{
    public class MiniParser : BaseParser, IParser
    {
        /// <summary>
        /// Title cut-off lengths, in characters, for machine translation queries; Chinese text gets
        /// the shorter limit.
        /// </summary>
        private const int MT_CHINESE_TITLE_LENGTH = 10;
        private const int MT_ENGLISH_TITLE_LENGTH = 30;

        /// <summary>
        /// Image tag shown beside the no-network warning; the loading layout does not use it.
        /// </summary>
        private static string _miniTipPic = "<img src=\"img/MiniTipBG.gif\"/>";

        #region IParser

        public string ParseDictEntry(EhcAPI.RS rs, bool isNetworkConnected, bool isEE)
        {
            //if no result, return with notification
            if (rs.LEX == null && rs.MT == null && rs.SENT == null && rs.SUGG == null)
            {
                // Local misses report the network state; online misses go to
                // ParseOnlineNoResultNotify, which in this class returns an empty string.
                if (rs.IsLocal)
                    return ParseLocalNoResultNotify(isNetworkConnected);
                else
                   return ParseOnlineNoResultNotify(rs.OriginalQ);
            }

            string dym = string.Empty, content = string.Empty, main = string.Empty, bar = string.Empty;
            // Unescaped query text; a null Q becomes an empty string, so the templates and
            // ParseMTTitle always get a string.
            string sq = rs.Q == null ? "" : ParserHelper.UnescapesForText(rs.Q);
            if (rs.LEX != null)
            {
                // On a lexicon hit, the bar holds the source marker, headword, pronunciation,
                // audio and an add-word control, and the content holds inflections plus
                // definitions.
                bar = string.Format(_dictbarcont, ParseComeFrom(rs.OriginalQ, rs.Q), sq,
                    ParseDictBarCont(rs.LEX.PRON), ParseWordAudio(rs), ParseAddWord(sq, DefinitionPos.All));

                content = string.Format(_dyndefdata, ParseDictsubbar(rs.LEX.INF), ParseDefCntr(rs, DefinitionPos.All, isEE));		//btm
            }
            else if (rs.MT != null)
            {
                // On a machine translation hit, only the title slot of the bar is filled, with the
                // query cut by ParseMTTitle.
                bar = string.Format(_dictbarcont, "", ParseMTTitle(sq), "", "", "");
                content = ParseMTSentPair(rs.MT.T, rs.MT.S, rs.MT.WA);
            }
            else if (rs.SUGG != null)
            {
                if (rs.SENT == null)
                {
                    // Suggestions with no sentences become the did-you-mean block. Its first slot
                    // uses the pinyin list when any of PH, SP or PY is set, and falls back to
                    // ParseDymSP over AC only when all three are null.
                    dym = string.Format(_dym_content, rs.SUGG.PH != null || rs.SUGG.SP != null || rs.SUGG.PY != null ? ParseDymPY(rs.SUGG.PY) : ParseDymSP(rs.SUGG.AC), ParseDymPH(rs.SUGG.PH), ParseDymSP(rs.SUGG.SP), ParseDymOnline(rs.Q));			//btm
                }
                else
                {
                    // When suggestions come with sentences, the bar shows just the query and the
                    // sentence area carries the result.
                    bar = string.Format(_dictbarcont, "", sq, "", "", "");
                }
            }
            string area = string.Format(_dictArea, bar, content);											                                //left
            string sent = rs.SENT == null ? "" : string.Format(_sentArea, ParseSENT(rs.SENT.ST));    				                                      //center
            // The local-result notice is added only for local lookups; online ones get an empty
            // slot.
            main = string.Format(_dictMain, area, sent, rs.IsLocal ? ParseLocalHasResultNotify(isNetworkConnected, DefinitionPos.All) : string.Empty);

            return string.Format(_vpage_dict, dym, main);
        }

        #endregion IParser

        #region protected

        /// <summary>
        /// A query over the limit is cut and gets "...": a 12-char Chinese query keeps 10 chars, a
        /// 30-char English one is shown whole.
        /// </summary>
        protected override string ParseMTTitle(string query)
        {
            if (string.IsNullOrEmpty(query)) return "";
            if (TextHelper.GetLanguageFromString(query) == TextHelper.LANG_ZHCHS)
            {
                return query.Length > MT_CHINESE_TITLE_LENGTH ? query.Substring(0, MT_CHINESE_TITLE_LENGTH) + "..." : query;
            }
            return query.Length > MT_ENGLISH_TITLE_LENGTH ? query.Substring(0, MT_ENGLISH_TITLE_LENGTH) + "..." : query;
        }

        /// <summary>
        /// No search result view. The no-data-on-local warning is always shown; parameter isNetWorkConnected decides whether a loading tip or a no network connection warning follows it.
        /// </summary>
        protected string ParseLocalNoResultNotify(bool isNetWorkConnected)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(LOCAL_NO_RESULT_TIPS);
            sb.Append("\n");
            sb.Append(isNetWorkConnected ? LOADING_MORE_DATA_TIP : NO_NETWORK_TIP);

            // When connected, the text goes into the loading template alone; when offline, the
            // notify template also gets the tip image.
            return isNetWorkConnected ? string.Format(_LoadingWithPic, sb.ToString()) : string.Format(_NotifyWithPic, _miniTipPic, sb.ToString());
        }

        protected override string ParseOnlineNoResultNotify(string query)
        {
            return string.Empty;
        }

        #endregion protected
    }
}
