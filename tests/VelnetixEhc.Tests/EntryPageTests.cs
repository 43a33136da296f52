/*
 * Builds dictionary results by hand and checks the HTML that the edit-mode and mini parsers make
 * from them, using substring and regex matches on the returned page. Word and Result build the RS
 * objects. Word fills every LEX panel, plus an aligned sentence pair when the result is online,
 * and Result sets only the machine translation or suggestion parts that a kind string selects.
 * Parser(mini) picks the parser for each theory row, so one test body covers both layouts where
 * their output should agree and branches where it differs. The compare tests call ParseCompare on
 * the edit-mode parser only.
 */
using System;
using System.Text.RegularExpressions;
using Velnetix.Ehc.Core;
using Velnetix.Ehc.Core.EhcAPI;
using Xunit;

namespace Velnetix.Ehc.Tests
{
    /// <summary>
    /// Edit-mode, compare and mini-mode entry pages, through ParserFactory.
    /// </summary>
    public class EntryPageTests
    {
        /// <summary>
        /// Returns the mini parser when mini is true, otherwise the edit-mode one; the cast gives
        /// both branches of the conditional the IParser type.
        /// </summary>
        internal static IParser Parser(bool mini)
        {
            return mini ? ParserFactory.HtmlMiniParser : (IParser)ParserFactory.HtmlEditModeParser;
        }

        /// <summary>
        /// One part-of-speech group holding a single definition, with an optional source URL passed
        /// in percent-encoded form.
        /// </summary>
        private static SENS Sens(string pos, string d, string url = null)
        {
            return new SENS { POS = pos, SEN = new[] { new SEN { D = d, URL = url } } };
        }

        private static SENTS Sentences()
        {
            return new SENTS { COUNT = 1, ST = new[] { new SENT_P {
                T = new SENT { D = "I {1#{#*love*$}$1} you\\u0021", SIG = "s01", M = 16, URL = "http%3A%2F%2Fsent.example%2F1" },
                S = new SENT { D = "我{1#爱$1}你。" }, WA = 1 } } };
        }

        /// <summary>An online (or local) LEX result for q with every panel the service sends.</summary>
        internal static RS Word(string q, bool local)
        {
            // Local results get no sentences, so only online ones exercise the sentence panel. pt
            // and pp share one form to test that they merge, and the s form must not be shown.
            return new RS { Q = q, OriginalQ = q, IsLocal = local, SENT = local ? null : Sentences(), LEX = new LEX {
                HW = new HW { V = q, SIG = "hw01" },
                PRON = new[] { new PRON { L = "US", V = "lʌv" } },
                INF = new[] { new INF { T = "pt", IE = "loved" }, new INF { T = "pp", IE = "loved" }, new INF { T = "s", IE = "love" } },
                C_DEF = new[] { Sens("n", "爱；爱情"), Sens("web", "爱情", "http%3A%2F%2Fweb.example%2Flove") },
                H_DEF = new[] { Sens("v", "feel deep affection") },
                LCS = new[] { new COLLS { RELA = "v.+n.", LC = new[] { new LC { T1 = "fall", T2 = "in love" } } } },
                THES = new[] { new THES { POS = "v", S = new[] { "adore" }, A = new[] { "hate" } } } } };
        }

        /// <summary>
        /// kind picks the parts: "mt" gives a two-segment aligned translation, any kind starting
        /// with "sugg" gives sound-alike (PH) and look-alike (SP) suggestions, "ac" gives only AC
        /// suggestions, and "sugg+sent" adds the sentence pair; no kind sets LEX.
        /// </summary>
        private static RS Result(string kind, string q)
        {
            RS rs = new RS { Q = q, OriginalQ = q };
            if (kind == "mt") rs.MT = new MT { T = "{1#Good$1} {2#morning$2}", S = "{1#早$1}{2#上好$2}", WA = 2 };
            if (kind.StartsWith("sugg")) rs.SUGG = new SUGG { PH = new[] { new HW { V = "love", SIG = "p1" } }, SP = new[] { new HW { V = "glove" } } };
            if (kind == "ac") rs.SUGG = new SUGG { AC = new[] { new HW { V = "lover" } } };
            if (kind == "sugg+sent") rs.SENT = Sentences();
            return rs;
        }

        [Theory]
        [InlineData(false, true)]
        [InlineData(false, false)]
        [InlineData(true, false)]
        public void OnlineLex_ShowsEntryWithDefinitionsAndSentences(bool mini, bool isEE)
        {
            // Connected is true, and isEE chooses which definition language is shown; mini rows
            // run only with isEE false.
            string html = Parser(mini).ParseDictEntry(Word("love", false), true, isEE);

            // The pronunciation label and the bracketed phonetic follow the headword in the title
            // bar.
            Assert.Contains("<span class=\"defBarTitle\">love</span><span class=\"defBarProns\"><span class=\"defBarProns\">US: </span>[lʌv]", html);
            // pt and pp of one form share a link; the singular is not shown
            Assert.Contains("title=\"过去时；过去分词\" onclick=\"window.external.QueryWordFromSelf(&quot;loved&quot;);return false;\">loved</a>", html);
            Assert.DoesNotContain("单数", html);
            // EC/EE switch: the chosen side is checked and shown, the other hidden
            string shown = isEE ? "ee" : "ec", hidden = isEE ? "ec" : "ee";
            Assert.Matches("checked=\"checked\" +value=\"" + shown + "\"", html);
            Assert.Contains("<SPAN class=\"defLangTitle\">" + (isEE ? "英英释义" : "英汉释义") + "</SPAN>", html);
            Assert.Contains("<div class=\"defCnt_" + shown + "\" ><div class=\"defGroup\">", html);
            Assert.Contains("<div class=\"defCnt_" + hidden + "\" style=\"display:none\">", html);
            // Chinese definitions are numbered within their part of speech and each is followed by
            // &nbsp;.
            Assert.Contains("<div class=\"defPos\">n.</div><div class=\"defCnt\"><div><span>1</span>爱；爱情&nbsp;</div>", html);
            // Words of the English definition text become query links, here "affection" from
            // H_DEF.
            Assert.Contains("QueryWordFromSelf(&quot;affection&quot;);return false;\">affection</a>", html);
            Assert.Contains("SearchOnBingWith(\"BDCCK2\",\"爱情\")", html);
            Assert.Contains("<a class=\"sent_src\" href=\"http://web.example/love\" target=\"blank\">web.example</a>", html);
            // sentence: highlight inside the alignment span, the same alignment class on both sides
            Match en = Regex.Match(html, "<span class=\"sent_en\">I <span class=\"(\\d+-1-1)\" onmouseover=\"Lingo.AlignMan.alignWords\\(this, 1, 1, 1\\);\"><b><span class=\"hlight\">love</span></b></span> you!</span>");
            // The regex captures the alignment class instead of fixing its number, and the next
            // assertion needs the Chinese span to carry the same class, so both halves of the pair
            // line up.
            Assert.True(en.Success, html);
            Assert.Contains("<span class=\"sent_cn\">我<span class=\"" + en.Groups[1].Value + "\" onmouseover=\"Lingo.AlignMan.alignWords(this, 1, 1, 1);\">爱</span>你。</span>", html);
            // The sentence's SIG becomes the PlayVideo argument.
            Assert.Contains("PlayVideo(\"s01\")", html);
            // An online result with content shows no notify box.
            Assert.DoesNotContain("notify", html);
            // collocation and synonym panels are the edit page's alone
            if (mini)
            {
                Assert.DoesNotContain("acdPanel", html);
            }
            else
            {
                Assert.Contains("v.+n.<br><li><a title=\"点击获取释义\" href=\"#\" onclick=\"window.external.QueryWordFromSelf(&quot;fall in love&quot;);", html);
                Assert.Contains("<span>同义词</span></div><div id=\"Pane2\" class=\"acdPane\"><ul>v.<br><li>", html);
                Assert.Contains("<li>(反义词) <a title=\"点击获取释义\"  href=\"#\" onclick=\"window.external.QueryWordFromSelf(&quot;hate&quot;);", html);
            }
        }

        /// <summary>
        /// Each row names two fragments the page must contain. In the mt rows, the 24 in the class
        /// name equals the length of the marked-up T string "{1#Good$1} {2#morning$2}". Suggestion
        /// rows use the misspelled query lvoe, which shows up in the Bing search link.
        /// </summary>
        [Theory]
        [InlineData(false, "mt", "<span class=\"defBarTitle\">good morning</span>", "<span class=\"24-2-1\" onmouseover=\"Lingo.AlignMan.alignWords(this, 1, 1, 1);\">上好</span>")]
        [InlineData(true, "mt", "<div class=\"mtresult\"><span class=\"sent_en\"><span class=\"24-1-1\"", "<span>计算机翻译:</span>")]
        [InlineData(false, "sugg", "<div>音近词 : <a href='#' onclick=\"window.external.QueryWordFromSelf(&quot;love&quot;);return false;\"> love </a><span class=\"audforbingresult\"", "去Bing搜索<span style=\"color:red\">\"lvoe\"</span>")]
        [InlineData(true, "sugg", "<div id=\"dym_content\"><p>您要找的是不是:</p>", "<div>形近词 : <a href='#' onclick=\"window.external.QueryWordFromSelf(&quot;glove&quot;);return false;\">glove</a>")]
        [InlineData(false, "ac", "<div>形近词 : <a href='#' onclick=\"window.external.QueryWordFromSelf(&quot;lover&quot;);", "去Bing搜索")]
        [InlineData(false, "sugg+sent", "<span class=\"defBarTitle\">lvoe</span>", "<span>您要找的是不是</span></div><div id=\"Pane3\" class=\"acdPane\"><ul><li><span class=\"aud\" onclick='window.external.PlayAudio(\"p1\",true)'")]
        [InlineData(true, "sugg+sent", "<span class=\"defBarTitle\">lvoe</span>", "<li class=\"sentPair\">")]
        public void OnlineMtAndSuggestions(bool mini, string kind, string part1, string part2)
        {
            string html = Parser(mini).ParseDictEntry(Result(kind, kind == "mt" ? "good morning" : "lvoe"), true, false);

            Assert.Contains(part1, html);
            Assert.Contains(part2, html);
            // The sentence panel appears only for sugg+sent, and the did-you-mean block only when
            // suggestions come without sentences.
            Assert.Equal(kind == "sugg+sent", html.Contains("sentPair"));
            Assert.Equal(kind == "sugg" || kind == "ac", html.Contains("dym_content"));
        }

        /// <summary>
        /// Rows give the parser, the repeated character, the query length and the cut point. The
        /// edit page cuts a Latin title past 50, mini past 30, and mini cuts CJK past 10; in the
        /// last row 25 only has to exceed 12, so that title stays whole.
        /// </summary>
        [Theory]
        [InlineData(false, 'w', 60, 50)]
        [InlineData(true, 'w', 30, 30)]
        [InlineData(true, '字', 12, 10)]
        [InlineData(false, '字', 12, 25)]
        public void LongMtQuery_TitleIsCut(bool mini, char c, int length, int limit)
        {
            RS rs = Result("mt", new string(c, length));
            // For example, 60 'w' against a limit of 50 expects 50 'w' followed by "...".
            string title = length > limit ? new string(c, limit) + "..." : rs.Q;

            Assert.Contains("<span class=\"defBarTitle\">" + title + "</span>", Parser(mini).ParseDictEntry(rs, true, false));
        }

        /// <summary>
        /// Rows give the layout, whether the local result keeps its LEX, the connection state and
        /// the expected notice. With LEX the notice sits in a notify box. Without LEX it is a
        /// picture notice, and its offline background image differs between edit (MainTipBG) and
        /// mini (MiniTipBG).
        /// </summary>
        [Theory]
        [InlineData(false, true, true, "<div id=\"notify\" class=\"notify\">正在进行在线查询...")]
        [InlineData(false, true, false, "<div id=\"notify\" class=\"notify\">暂时无法连接服务器")]
        [InlineData(true, true, false, "<div id=\"notify\" class=\"notify\">暂时无法连接服务器")]
        [InlineData(false, false, true, "<img src=\"img/load.gif\"/></div><span>本地查询无相关结果。\n正在进行在线查询")]
        [InlineData(false, false, false, "<div class=\"NotifyWithPic\"><img src=\"img/MainTipBG.gif\"/><span>本地查询无相关结果。\n暂时无法连接服务器")]
        [InlineData(true, false, true, "<img src=\"img/load.gif\"/></div><span>本地查询无相关结果。\n正在进行在线查询")]
        [InlineData(true, false, false, "<div class=\"NotifyWithPic\"><img src=\"img/MiniTipBG.gif\"/><span>本地查询无相关结果。\n暂时无法连接服务器")]
        public void LocalResult_ShowsNetworkNotice(bool mini, bool hasLex, bool connected, string notice)
        {
            RS rs = Word("love", true);
            // C_DEF is replaced by one group whose DEF holds five $$-separated parts, one of them
            // repeated.
            if (!hasLex) rs.LEX = null;
            else rs.LEX.C_DEF = new[] { new SENS { POS = "v", DEF = "爱$$热爱$$爱$$喜欢$$恋爱" } };

            // isEE is true here, yet the local page still shows only the English-Chinese block.
            string html = Parser(mini).ParseDictEntry(rs, connected, true);

            Assert.Contains(notice, html);
            // The headword bar appears only when LEX is present.
            Assert.Equal(hasLex, html.Contains("<span class=\"defBarTitle\">love</span>"));
            // Traced: the parts 爱, 热爱, 爱, 喜欢, 恋爱 must render as "爱; 热爱; 喜欢", so the repeated 爱 is
            // gone and the string ends before 恋爱.
            if (hasLex)
            {
                // local: the EC block alone, no switch, no EE or web definitions, duplicates dropped
                Assert.Contains("<DIV class=\"acdBar\"><SPAN class=\"defLangTitle\">英汉释义</SPAN></DIV><div class=\"defCnt_ec\" ><div class=\"defGroup\"><div class=\"defPos\">v.</div><div class=\"defCnt\">爱; 热爱; 喜欢</div>", html);
                Assert.DoesNotContain("defCnt_ee", html);
                Assert.DoesNotContain("网络释义", html);
            }
        }

        [Fact]
        public void OnlineMiss_EditModeShowsNoResultNotice()
        {
            // An online result with an empty sentence list and no LEX, MT or suggestions gives the
            // edit page a fixed no-result notice, compared as the whole output.
            RS nothing = new RS { Q = "qwzx", OriginalQ = "qwzx", SENT = new SENTS { COUNT = 0 } };

            Assert.Equal("<br/><br/><div id=\"notify\" class=\"notify\">对不起，没有找到您要查询的相关结果...<br/>要不您去必应搜索一下？<a href='#' onclick=\"window.external.SearchOnBing('ENKHL');\">点击搜索</a></div>",
                ParserFactory.HtmlEditModeParser.ParseDictEntry(nothing, true, false));
            // The mini parser returns an empty string for a result with nothing in it.
            Assert.Equal(string.Empty, ParserFactory.HtmlMiniParser.ParseDictEntry(new RS { Q = "qwzx", OriginalQ = "qwzx" }, true, false));
        }

        [Fact]
        public void Compare_OnlineAndLocalSideBySide()
        {
            RS local = Word("hate", true);
            // Online word on the left, local word on the right, not connected, English-Chinese
            // side chosen.
            string html = ParserFactory.HtmlEditModeParser.ParseCompare(Word("love", false), local, false, false);

            // Splitting at the dictmain2 opener separates the two columns, so the side-specific
            // ids and names can be checked in the right half.
            int right = html.IndexOf("<div id=\"dictmain2\" class=\"dictmain2\">", StringComparison.Ordinal);
            Assert.StartsWith("<div id=\"vpage_dict_compare\"><div id=\"dictmain1\" class=\"dictmain1\">", html);
            Assert.True(right > 0, html);
            string l = html.Substring(0, right), r = html.Substring(right);
            Assert.Contains("<span class=\"defBarTitle\">love</span>", l);
            Assert.Contains("name=\"rdlgLeft\"", l);
            Assert.Contains("id=\"addLeft\"", l);
            // The compare layout leaves out the collocation and synonym panels.
            Assert.DoesNotContain("acdPanel", l);
            Assert.Contains("<span class=\"defBarTitle\">hate</span>", r);
            Assert.Contains("id=\"addRight\"", r);
            // The local right side with no connection gets its own notify id.
            Assert.Contains("<div id=\"notifyRight\" class=\"notify\">暂时无法连接服务器", r);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Compare_SideWithNothingSaysNoResult(bool emptyLeft)
        {
            RS word = Word("love", false);
            // The empty side is local on the left and online on the right, so both kinds of empty
            // result are tried.
            RS empty = emptyLeft ? new RS { Q = "qwzx", OriginalQ = "qwzx", IsLocal = true } : new RS { Q = "qwzx", OriginalQ = "qwzx" };

            string html = ParserFactory.HtmlEditModeParser.ParseCompare(emptyLeft ? empty : word, emptyLeft ? word : empty, true, false);

            string n = emptyLeft ? "1" : "2";
            // The empty side's column holds only the noneResult span, and the full-page no-result
            // notice is not used.
            Assert.Contains("<div id=\"dictmain" + n + "\" class=\"dictmain" + n + "\"><span id=\"noneResult\">无相关结果</span></div>", html);
            Assert.Contains("<span class=\"defBarTitle\">love</span>", html);
            Assert.DoesNotContain("对不起", html);
        }
    }
}
