using System;
using System.Linq;
using Velnetix.Ehc.Core;
using Velnetix.Ehc.Core.EhcAPI;
using Velnetix.Ehc.Core.Text;
using Xunit;

namespace Velnetix.Ehc.Tests
{
    /// <summary>
    /// The shipped local dictionary (Dict\LocalDict.*, made by EncoderHelper.CompressByChar) read
    /// through EhcLocalDict.Instance.
    /// </summary>
    public class LocalDictTests
    {
        private const string NoNetworkTip = "暂时无法连接服务器获取更多释义";

        private static string Group(string pos, string def)
        {
            return "<div class=\"defGroup\"><div class=\"defPos\">" + pos + ".</div><div class=\"defCnt\">" + def + "</div></div>";
        }

        [Fact]
        public void LocalEntry_IsShownByEditAndMiniPages()
        {
            RS rs = EhcLocalDict.Instance.GetEntry("light");

            Assert.True(rs.IsLocal);
            string groups = Group("n", "光; 光线; 灯") + Group("adj", "明亮的; 轻的") + Group("v", "点燃; 照亮");
            foreach (string page in new[] {
                ParserFactory.HtmlEditModeParser.ParseDictEntry(rs, false, false),
                ParserFactory.HtmlMiniParser.ParseDictEntry(rs, false, false) })
            {
                Assert.Contains("<span class=\"defBarTitle\">light</span>", page);
                Assert.Contains("<div class=\"defCnt_ec\" >" + groups + "</div>", page);
                Assert.Contains("英汉释义", page);
                Assert.Contains(NoNetworkTip, page);
            }
        }

        /// <summary>
        /// Entries start where the ones before them end (apple is the first, water the last); the
        /// headword is matched trimmed and lower-cased, as the index stores it ("Monday" is
        /// capitalised in the raw index).
        /// </summary>
        [Theory]
        [InlineData("APPLE", "apple", "n|苹果$$苹果树")]
        [InlineData("  Monday ", "monday", "n|星期一")]
        [InlineData("Good", "good", "adj|好的$$优良的$$善良的||n|好处$$利益")]
        [InlineData("water", "water", "n|水$$水域||v|浇水$$给…饮水")]
        public void Lookup_DecodesTheWordsOwnEntry(string typed, string q, string rawLine)
        {
            RS rs = EhcLocalDict.Instance.GetEntry(typed);

            Assert.True(rs.IsLocal);
            Assert.Equal(typed, rs.OriginalQ);
            Assert.Equal(q, rs.Q);
            Assert.Equal(rawLine, string.Join("||", rs.LEX.C_DEF.Select(s => s.POS + "|" + s.DEF)));
            Assert.All(rs.LEX.C_DEF, s => Assert.Null(s.SEN));
        }

        [Fact]
        public void CapitalisedQuery_PageHasNoComeFromNotice()
        {
            RS rs = EhcLocalDict.Instance.GetEntry("APPLE");

            string page = ParserFactory.HtmlEditModeParser.ParseDictEntry(rs, false, false);

            Assert.Contains(Group("n", "苹果; 苹果树"), page);
            Assert.Contains("<span class=\"defBarTitle\">apple</span>", page);
            Assert.DoesNotContain("APPLE", page);
        }

        /// <summary>
        /// Words the index lacks (a prefix of a headword, a Chinese query) give a local RS without
        /// LEX, which both pages show as the local no-result notice.
        /// </summary>
        [Theory]
        [InlineData("banana")]
        [InlineData("appl")]
        [InlineData("苹果")]
        public void UnknownWord_GivesLocalResultWithoutLex(string word)
        {
            RS rs = EhcLocalDict.Instance.GetEntry(word);

            Assert.True(rs.IsLocal);
            Assert.Null(rs.LEX);
            Assert.Equal(word, rs.OriginalQ);
            string edit = ParserFactory.HtmlEditModeParser.ParseDictEntry(rs, false, false);
            Assert.Contains("本地查询无相关结果。", edit);
            Assert.Contains(NoNetworkTip, edit);
            string mini = ParserFactory.HtmlMiniParser.ParseDictEntry(rs, true, false);
            Assert.Contains("本地查询无相关结果。", mini);
            Assert.Contains("正在进行在线查询", mini);
        }

        [Fact]
        public void WordBreakerSingleton_IsBuiltOverTheLocalDictionary()
        {
            Assert.IsType<DefaultWordBreaker>(WordBreakerSingleton.Instance);
        }
    }
}
