/*
 * Puts three words containing an apostrophe, a double quote and an ampersand into the NewWordList
 * table of NewWordList.sdf in the user application-data folder, then checks the add-word markup
 * that HtmlEditModeParser builds for listed and unlisted words. xUnit makes a new instance for
 * each test, so the constructor seeds the rows before every test and Dispose deletes them
 * afterwards. Each SQL statement runs on its own short-lived connection through Run.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Xml.Linq;
using Velnetix.Ehc.Core;
using Xunit;

namespace Velnetix.Ehc.Tests
{
    /// <summary>
    /// Add-word markup from the user's new-word list. The words are put into the list's
    /// database as the host program does.
    /// </summary>
    public class NewWordListTests : IDisposable
    {
        /// <summary>
        /// Each word carries a character (', " or &amp;) that could end an HTML attribute or
        /// JavaScript string early if it were not escaped.
        /// </summary>
        private static readonly string[] _listed = { "rock'n'roll", "say \"hi\"", "AT&T" };

        public NewWordListTests()
        {
            SqlCeBase.IsInNWL("-");   // creates the database from its schema on first use
            // Deleting before inserting leaves exactly one row per word, even if an earlier run
            // stopped before Dispose.
            foreach (string word in _listed)
            {
                Run("DELETE FROM NewWordList WHERE Word = @word", word);
                Run("INSERT INTO NewWordList (Word) VALUES (@word)", word);
            }
        }

        public void Dispose()
        {
            foreach (string word in _listed) Run("DELETE FROM NewWordList WHERE Word = @word", word);
        }

        private static void Run(string sql, string word)
        {
            using (SqlCeConnection connection = new SqlCeConnection("Data Source=" + Path.Combine(SettingHelper.UserApplicationDataFolder, "NewWordList.sdf")))
            {
                connection.Open();
                using (SqlCeCommand command = new SqlCeCommand(sql, connection))
                {
                    command.Parameters.AddWithValue("@word", word);
                    command.ExecuteNonQuery();
                }
            }
        }

        [Theory]
        [InlineData("rock'n'roll", DefinitionPos.All, true, "rock\\'n\\'roll")]
        [InlineData("say \"hi\"", DefinitionPos.Left, true, "say \\\"hi\\\"")]
        [InlineData("AT&T", DefinitionPos.Right, true, "AT&T")]
        [InlineData("xylophone", DefinitionPos.Left, false, "xylophone")]
        public void AddWord_AddedOnlyForListedWords_WordStaysInsideAttributes(string word, DefinitionPos pos, bool listed, string jsWord)
        {
            string markup = ParserFactory.HtmlEditModeParser.ParseAddWord(word, pos);

            // parses as one element: no quote of the word closed an attribute early
            XElement span = XElement.Parse(markup);
            // XElement.Parse has already decoded entities, so these are the attribute values a
            // browser would see. A listed word gets class "added", an id ending in "ed" and
            // RemoveFromNewWordList; an unlisted word gets the add variants. jsWord is the word
            // with ' and " backslash-escaped for the JavaScript string, while & is left as it is.
            Assert.Equal(listed ? "added" : "add", (string)span.Attribute("class"));
            Assert.Equal("add" + pos + (listed ? "ed" : ""), (string)span.Attribute("id"));
            Assert.Equal("window.external." + (listed ? "RemoveFromNewWordList" : "AddToNewWordList") + "(\"" + jsWord + "\",this.id);", (string)span.Attribute("onclick"));
            Assert.Equal(listed ? jsWord + " 已添加到生词本，点击删除" : "添加到生词本", (string)span.Attribute("title"));
        }

        [Theory]
        [InlineData(false, false, "rock'n'roll", true)]
        [InlineData(false, true, "rock'n'roll", true)]
        [InlineData(true, false, "rock'n'roll", true)]
        [InlineData(false, false, "xylophone", false)]
        public void EntryTitleBar_MarksListedWord(bool mini, bool local, string word, bool listed)
        {
            string html = EntryPageTests.Parser(mini).ParseDictEntry(EntryPageTests.Word(word, local), true, false);

            // In the title bar the listed word is expected in encoded form: quotes as &quot; and
            // each escaped apostrophe as \&#39;.
            Assert.Contains(listed
                ? "<span id=\"addAlled\" class=\"added\" href=\"#addedWord\" onclick=\"window.external.RemoveFromNewWordList(&quot;rock\\&#39;n\\&#39;roll&quot;,this.id);\""
                : "<span id=\"addAll\" class=\"add\" href=\"#addWord\" onclick=\"window.external.AddToNewWordList(&quot;" + word + "&quot;,this.id);\"", html);
        }
    }
}
