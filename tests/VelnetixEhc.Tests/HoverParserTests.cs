/*
 * Builds lookup results (RS) of several kinds and checks the HTML that
 * ParserFactory.HtmlHoverParser renders from them. The hover layout, ParseDictEntry_Hover, is
 * checked by fragments it must contain and must lack. The edit and mini layouts, ParseDictEntry
 * and ParseDictEntry_Mini, must start with exactly the page that HtmlEditModeParser or
 * HtmlMiniParser gives for the same result, with the related-phrase links appended after it. Make
 * picks a fixture by a kind string. QueryLink gives the expected end of each phrase's anchor.
 */
using System.Collections.Generic;
using Velnetix.Ehc.Core;
using Velnetix.Ehc.Core.EhcAPI;
using Xunit;

namespace Velnetix.Ehc.Tests
{
    public class HoverParserTests
    {
        /// <summary>
        /// Related phrases passed to the parsers. Each one is expected back as a QueryLink anchor
        /// wherever phrases are shown.
        /// </summary>
        private static readonly IList<string> Phrases = new List<string> { "fall in love", "love affair" };

        /// <summary>
        /// One SEN per definition, all sharing one URL. No definitions gives an empty array, not
        /// null.
        /// </summary>
        private static SEN[] Sen(params string[] defs)
        {
            SEN[] sen = new SEN[defs.Length];
            for (int i = 0; i < defs.Length; i++) sen[i] = new SEN { D = defs[i], URL = "http://example.org/love" };
            return sen;
        }

        /// <summary>
        /// A dictionary result whose LEX has the headword q, a US pronunciation, a plural
        /// inflection and the given definition groups: cdef becomes C_DEF (the Chinese definitions)
        /// and hdef becomes H_DEF (the English ones). Either may be null to model an entry without
        /// that half. isLocal marks a result from the local dictionary.
        /// </summary>
        private static RS Lex(string q, bool isLocal, SENS[] cdef, SENS[] hdef)
        {
            return new RS
            {
                Q = q,
                OriginalQ = q,
                IsLocal = isLocal,
                LEX = new LEX
                {
                    HW = new HW { V = q, SIG = "SIG1" },
                    PRON = new[] { new PRON { L = "US", V = "lʌv" } },
                    INF = new[] { new INF { T = "pl", IE = "loves" } },
                    C_DEF = cdef,
                    H_DEF = hdef
                }
            };
        }

        /// <summary>
        /// Wraps the definitions in a single SENS group under one part of speech, for use as C_DEF
        /// or H_DEF.
        /// </summary>
        private static SENS[] Ec(string pos, params string[] defs) { return new[] { new SENS { POS = pos, SEN = Sen(defs) } }; }

        private static SENT_P Pair(string en, string cn)
        {
            return new SENT_P { T = new SENT { D = en, URL = "http://example.org/s" }, S = new SENT { D = cn } };
        }

        /// <summary>
        /// Fixtures by kind. "online" carries both definition halves, a sentence pair and a
        /// synonym. "eeOnly" has only English definitions, and "webOnly" has only a "web" group.
        /// "mt" is a machine translation with no LEX. "sugg" is a spelling suggestion. "suggSent"
        /// has an empty SUGG plus two sentence pairs. Any other kind, such as "miss", falls to the
        /// default: an online result with nothing found.
        /// </summary>
        private static RS Make(string kind)
        {
            switch (kind)
            {
                case "online":
                    RS rs = Lex("love", false, Ec("n", "爱情", "热爱"), Ec("n", "a strong feeling of affection"));
                    rs.SENT = new SENTS { COUNT = 1, ST = new[] { Pair("I love tea.", "我爱喝茶。") } };
                    rs.LEX.THES = new[] { new THES { POS = "v", S = new[] { "adore" } } };
                    return rs;
                case "local": return Lex("kite", true, Ec("n", "风筝"), null);
                case "eeOnly": return Lex("gale", false, null, Ec("n", "a very strong wind"));
                case "webOnly": return Lex("selfie", false, Ec("web", "自拍照"), null);
                // No LEX here, so the page is built from MT alone. The tests expect the query as
                // the title and S as the translation.
                case "mt": return new RS { Q = "good morning sir", OriginalQ = "good morning sir", MT = new MT { T = "good morning sir", S = "早上好先生" } };
                // SUGG.SP lists the suggested headwords; "love" is expected back as a
                // QueryWordFromSelf link.
                case "sugg": return new RS { Q = "lvoe", OriginalQ = "lvoe", SUGG = new SUGG { SP = new[] { new HW { V = "love" } } } };
                case "suggSent":
                    return new RS
                    {
                        Q = "lovd", OriginalQ = "lovd", SUGG = new SUGG(),
                        SENT = new SENTS { COUNT = 2, ST = new[] { Pair("First pair.", "第一句。"), Pair("Second pair.", "第二句。") } }
                    };
                // The same empty result as the default but marked local, so the page is expected
                // to say that the local lookup found nothing and that an online query is running.
                case "localMiss": return new RS { Q = "zzq", OriginalQ = "zzq", IsLocal = true };
                default: return new RS { Q = "zzq", OriginalQ = "zzq" };
            }
        }

        /// <summary>
        /// The expected tail of a phrase link. The phrase sits inside &amp;quot; entities as the
        /// argument to window.external.QueryWordFromSelf, and "return false" keeps the browser from
        /// following the link.
        /// </summary>
        private static string QueryLink(string phrase)
        {
            return "onclick=\"window.external.QueryWordFromSelf(&quot;" + phrase + "&quot;);return false;\">" + phrase + "</a>";
        }

        [Fact]
        public void HoverParser_RendersOnlineEntryInEachLayoutWithPhrases()
        {
            IHoverModeParser parser = ParserFactory.HtmlHoverParser;
            RS rs = Make("online");

            string hover = parser.ParseDictEntry_Hover(rs, Phrases);
            Assert.Contains("<span class=\"defBarTitle\">love</span>", hover);
            Assert.Contains("US: </span>[lʌv]", hover);
            Assert.Contains("爱情", hover);
            Assert.Contains("I love tea.", hover);
            // compact: no inflections, no EE definitions, no synonyms, no notice
            Assert.DoesNotContain("dictsubbar", hover);
            Assert.DoesNotContain("affection", hover);
            Assert.DoesNotContain("notify", hover);
            Assert.DoesNotContain("adore", hover);
            Assert.Contains(QueryLink("fall in love"), hover);
            Assert.Contains(QueryLink("love affair"), hover);

            // edit and mini layouts are the other parsers' pages (connected, not EE), then the phrases
            string edit = parser.ParseDictEntry(rs, Phrases);
            string editPage = ParserFactory.HtmlEditModeParser.ParseDictEntry(rs, true, false);
            Assert.StartsWith(editPage, edit);
            Assert.Contains("affection", edit);
            Assert.Contains("同义词", edit);
            Assert.Contains(QueryLink("love affair"), edit.Substring(editPage.Length));

            string mini = parser.ParseDictEntry_Mini(rs, Phrases);
            // The mini page is the mini parser's output for the same flags. The test then expects
            // no synonyms in it, unlike the edit page.
            string miniPage = ParserFactory.HtmlMiniParser.ParseDictEntry(rs, true, false);
            Assert.StartsWith(miniPage, mini);
            Assert.DoesNotContain("同义词", mini);
            Assert.Contains(QueryLink("fall in love"), mini.Substring(miniPage.Length));

            // The loading page does not depend on any result, so the query word must not appear in
            // it.
            string loading = parser.GetLoadingContent();
            Assert.Contains("img/load.gif", loading);
            Assert.Contains("正在进行在线查询", loading);
            Assert.DoesNotContain("love", loading);
        }

        /// <summary>
        /// Each row gives '|'-separated fragments the hover must contain and one it must lack. For
        /// example, "local" shows the notify block and the online-query message and, with null
        /// phrases, no RelevancePhrase. "eeOnly" links each English definition word inside
        /// defCnt_ee. "suggSent" shows only the first sentence pair.
        /// </summary>
        [Theory]
        [InlineData("local", "<span class=\"defBarTitle\">kite</span>|风筝|id=\"notify\"|正在进行在线查询", "RelevancePhrase")]
        [InlineData("eeOnly", "<span class=\"defBarTitle\">gale</span>|>wind</a>|defCnt_ee", "notify")]
        [InlineData("webOnly", "<span class=\"defBarTitle\">selfie</span>|网络释义|自拍照", "notify")]
        [InlineData("mt", "<span class=\"defBarTitle\">good morning sir</span>|计算机翻译:|早上好先生", "notify")]
        [InlineData("sugg", "您要找的是不是|" + "QueryWordFromSelf(&quot;love&quot;)", "dictbarcont")]
        [InlineData("suggSent", "<span class=\"defBarTitle\">lovd</span>|First pair.", "Second pair.")]
        [InlineData("localMiss", "本地查询无相关结果。|img/load.gif|正在进行在线查询", "dictbarcont")]
        public void HoverLayout_FollowsTheResultKind(string kind, string expected, string absent)
        {
            string hover = ParserFactory.HtmlHoverParser.ParseDictEntry_Hover(Make(kind), null);
            // Splitting on '|' means no expected fragment may itself contain '|'.
            foreach (string part in expected.Split('|')) Assert.Contains(part, hover);
            Assert.DoesNotContain(absent, hover);
        }

        [Fact]
        public void LocalHover_ShowsNoEnglishEnglishFallback()
        {
            // Local with only English definitions. The hover is expected to keep the title but not
            // build the linked English-definition fallback that the online "eeOnly" case shows.
            RS rs = Lex("gale", true, null, Ec("n", "a very strong wind"));
            string hover = ParserFactory.HtmlHoverParser.ParseDictEntry_Hover(rs, null);
            Assert.Contains("<span class=\"defBarTitle\">gale</span>", hover);
            Assert.DoesNotContain(">wind</a>", hover);
        }

        [Fact]
        public void OnlineMiss_ShowsTheEditNoticeAndNoEntry()
        {
            // "miss" matches no case in Make, so it is the default online result with nothing
            // found.
            RS miss = Make("miss");
            string hover = ParserFactory.HtmlHoverParser.ParseDictEntry_Hover(miss, Phrases);
            string notice = ParserFactory.HtmlEditModeParser.ParseDictEntry(miss, true, false);
            Assert.StartsWith(notice, hover);
            Assert.DoesNotContain("dictbarcont", hover);
            Assert.DoesNotContain("load.gif", hover);
            Assert.Contains(QueryLink("love affair"), hover.Substring(notice.Length));
            // With null phrases the hover is exactly the edit parser's notice, with nothing added
            // after it.
            Assert.Equal(notice, ParserFactory.HtmlHoverParser.ParseDictEntry_Hover(miss, null));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        [InlineData(" ")]
        public void EmptyPhraseList_AddsNothing(string blank)
        {
            // Maps the row to a null list, an empty list, or a list holding one blank phrase. All
            // three are expected to add no phrase markup.
            IList<string> phrases = blank == null ? null : blank == "" ? new List<string>() : new List<string> { blank };
            IHoverModeParser parser = ParserFactory.HtmlHoverParser;
            RS rs = Make("mt");
            Assert.Equal(ParserFactory.HtmlEditModeParser.ParseDictEntry(rs, true, false), parser.ParseDictEntry(rs, phrases));
            Assert.Equal(ParserFactory.HtmlMiniParser.ParseDictEntry(rs, true, false), parser.ParseDictEntry_Mini(rs, phrases));
            string hover = parser.ParseDictEntry_Hover(rs, phrases);
            Assert.Contains("早上好先生", hover);
            Assert.DoesNotContain("RelevancePhrase", hover);
        }
    }
}
