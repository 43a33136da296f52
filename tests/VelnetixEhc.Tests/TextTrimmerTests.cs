/*
 * Checks TextTrimmer, which cleans definition pieces separated by "$$" (dropping labels, tags and
 * brackets but keeping "(=...)" glosses) and joins the distinct non-empty pieces up to a character
 * or segment limit, plus NoTrimmer, which only swaps the separators.
 */
using Velnetix.Ehc.Core.Text;
using Xunit;

namespace Velnetix.Ehc.Tests
{
    public class TextTrimmerTests
    {
        /// <summary>
        /// Splits into seven pieces: a labelled Chinese gloss, a padded "injection", an empty
        /// piece, a bare label, "Injection" differing only in case, "shot [C]" and "jab (=a quick
        /// hit)". Only four survive cleaning and de-duplication.
        /// </summary>
        private const string Defs = "【医】注射$$ injection (informal) $$$$〈口〉$$Injection$$shot [C]$$jab (=a quick hit)";

        [Theory]
        [InlineData("【医】注射", "注射")]
        [InlineData("〈口〉酷 〔美〕", "酷")]
        [InlineData("〔US/Brit.〕 colour （英）", "colour")]
        [InlineData("a [C] <i>b</i> (old) c", "a  b  c")]
        [InlineData("pal (=friend) (slang)", "pal (=friend)")]
        [InlineData("(=friend) pal (slang)", "(=friend) pal")]
        public void CleanTextDropsTagsLabelsAndBracketsButKeepsEquals(string definition, string expected)
        {
            // The rows show that inner spaces left by removed parts stay ("a  b  c") while the
            // ends are trimmed.
            Assert.Equal(expected, TextTrimmer.CleanText(definition));
        }

        [Theory]
        [InlineData(100, "注射; injection; shot; jab (=a quick hit)")]
        [InlineData(12, "注射; injectio")]
        public void TrimByCharCountJoinsCleanDistinctPiecesUpToTheCount(int charCount, string expected)
        {
            // With a limit of 12: "注射" (2 characters) plus "; " (2) leaves 8 characters, giving
            // "injectio".
            Assert.Equal(expected, TextTrimmer.TrimByCharCount(Defs, charCount));
        }

        [Fact]
        public void TrimBySegmentCountCountsOnlyKeptPieces()
        {
            // The empty piece, the bare tag and the upper-case duplicate do not count as segments.
            Assert.Equal("注射; injection; shot", TextTrimmer.TrimBySegmentCount(Defs, 3));
            Assert.Equal("注射 | injection | shot | jab (=a quick hit)", TextTrimmer.TrimBySegmentCount(Defs, 9, " | "));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("  ")]
        [InlineData("$$〈口〉$$ (x) $$")]
        public void NothingLeftGivesEmpty(string definition)
        {
            // A null input, whitespace only, or pieces that clean away to nothing all give an
            // empty string from every method.
            Assert.Equal(string.Empty, TextTrimmer.TrimByCharCount(definition, 10));
            Assert.Equal(string.Empty, TextTrimmer.TrimBySegmentCount(definition, 2));
            Assert.Equal(string.Empty, TextTrimmer.TrimBySegmentCount(definition, 2, ", "));
        }

        [Fact]
        public void NoTrimmerOnlySwapsSeparators()
        {
            // Pieces keep their labels, brackets, padding and case; the empty piece between "$$$$"
            // leaves only one ";".
            Assert.Equal("【医】注射; injection (informal) ;〈口〉;Injection;shot [C];jab (=a quick hit)",
                new NoTrimmer().Trim("injection", Defs));
        }
    }
}
