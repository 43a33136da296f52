/*
 * Tests the edit-mode parser's home, hot-news, settings, app and skin pages, which read their
 * inputs from the user application data folder and the startup Skin folder. SettingsFileTest
 * removes settings.ini, the saved hot news and the OCR data file before each test and restores
 * them afterwards, so every test starts from defaults and writes only the files it needs. HomeXml
 * and Item build the home-page XML: a sentence JSON, an optional album, a word and added words.
 * The skin test creates and removes its own folders.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Velnetix.Ehc.Core;
using Xunit;

namespace Velnetix.Ehc.Tests
{
    /// <summary>Starts each test without settings.ini, hnews.dat and OCR data; puts them back after.</summary>
    public abstract class SettingsFileTest : IDisposable
    {
        /// <summary>
        /// The three files the page parsers read; the constructor and Dispose walk them by index,
        /// so _saved[i] belongs to _files[i].
        /// </summary>
        private static readonly string[] _files = { SettingHelper.SETTINGS_FILE, EditModeParser.HOT_NEWS_LOCAL_FILE, SettingHelper.CHS_OCR_DATA_FILE };
        /// <summary>
        /// Holds each file's bytes, or null when it did not exist, which tells Dispose whether to
        /// write it back or delete it.
        /// </summary>
        private readonly byte[][] _saved = new byte[_files.Length][];

        /// <summary>
        /// xUnit creates a new instance for each test and disposes it afterwards, so this runs
        /// before every test of a subclass.
        /// </summary>
        protected SettingsFileTest()
        {
            for (int i = 0; i < _files.Length; i++)
            {
                string path = AppData(_files[i]);
                _saved[i] = File.Exists(path) ? File.ReadAllBytes(path) : null;
                File.Delete(path);
            }
        }

        /// <summary>
        /// Resolves a file name under SettingHelper.UserApplicationDataFolder, where the parsers
        /// look for these files.
        /// </summary>
        protected static string AppData(string file) { return Path.Combine(SettingHelper.UserApplicationDataFolder, file); }

        /// <summary>
        /// Each argument becomes one line of settings.ini, in key=value form.
        /// </summary>
        protected static void WriteSettings(params string[] lines) { File.WriteAllLines(AppData(SettingHelper.SETTINGS_FILE), lines); }

        public void Dispose()
        {
            for (int i = 0; i < _files.Length; i++)
            {
                string path = AppData(_files[i]);
                if (_saved[i] == null) File.Delete(path);
                else File.WriteAllBytes(path, _saved[i]);
            }
        }
    }

    public class HomeSettingPageTests : SettingsFileTest
    {
        /// <summary>
        /// $WA is the alignment count, EN holds the marked text D, the percent-encoded source S and
        /// the audio id P, and CN holds the Chinese text.
        /// </summary>
        private const string SentJson =
            "{\"$WA\":\"2\",\"EN\":{\"D\":{\"$\":\"{1#Good$1} {#*morning*$} {2#world$2}\"},\"S\":{\"$\":\"http%3A%2F%2Fnews.example.com%2Fday\"},\"P\":{\"$\":\"aud42\"}}," +
            "\"CN\":{\"D\":{\"$\":\"{2#世界$2}{1#早上好$1}\"}}}";

        /// <summary>
        /// "word" occurs only in the wd element, which HomePage_Local replaces to choose a news
        /// source.
        /// </summary>
        private static string HomeXml(string album) { return "<home><sen>" + SentJson + "</sen>" + album + "<wd>word</wd><added><w>apple</w></added></home>"; }

        // an album item: qword, word, spic, pic
        private static string Item(string w) { return "<item><q>" + w + "</q><w>" + w.ToUpper() + "</w><s>s/" + w + ".jpg</s><p>p/" + w + ".jpg</p></item>"; }

        [Fact]
        public void HomePage_Online_SentenceAlbumAndBuiltInNews()
        {
            string home = HomeXml("<album>" + Item("cat") + Item("dog") + "</album>");
            string page = ParserFactory.HtmlEditModeParser.ParseHomePage(home);

            // alignment marks carry the length of the English line after the highlight marks
            Assert.Contains("<span class=\"sent_en\"><span class=\"43-1-1\" onmouseover=\"Lingo.AlignMan.alignWords(this, 1, 1, 1);\">Good</span> <span>morning</span> <span class=\"43-2-1\"", page);
            // The Chinese side writes its class unquoted. The 43 is the English line once
            // {#*morning*$} becomes <span>morning</span>: 10 + 1 + 20 + 1 + 11.
            Assert.Contains("<span class=\"sent_cn\"><span class=43-2-1 onmouseover=\"Lingo.AlignMan.alignWords(this, 1, 1, 1);\">世界</span>", page);
            Assert.Contains("PlayAudio(\"aud42\",false)", page);
            Assert.Contains("<a class=\"sent_src\" href=\"http://news.example.com/day\" target=\"blank\">news.example.com</a>", page);
            // album: a chooser per item, the first current; the first picture shown
            Assert.Contains("class=\"current\" onmousedown=\"Lingo.HomePageCtrl.ChangePic(this,&quot;p/cat.jpg&quot;,&quot;cat&quot;,&quot;s/cat.jpg&quot;,&quot;CAT&quot;);return false\">1</a>", page);
            Assert.Contains("ChangePic(this,&quot;p/dog.jpg&quot;,&quot;dog&quot;,&quot;s/dog.jpg&quot;,&quot;DOG&quot;);return false\">2</a>", page);
            Assert.Contains("url(&quot;http://dict.bing.com.cn/p/cat.jpg&quot;)", page);
            Assert.Contains("QueryWordFromSelf(&quot;cat&quot;);return false;\">cat</a>", page);
            // The base class removed the saved news file, so the built-in news list is shown.
            Assert.Contains(">Turf war feared after Syrian rebel leader killed</a>", page);

            // the same input gives the cached page even when the news changed meanwhile
            EditModeParser.SaveHotNewsDataToLocal("[{\"Title\":\"Fresh news\"}]");
            Assert.Equal(page, ParserFactory.HtmlEditModeParser.ParseHomePage(home));
            // input that cannot be parsed keeps the last page
            Assert.Equal(page, ParserFactory.HtmlEditModeParser.ParseHomePage("<home><broken>"));
        }

        [Theory]
        [InlineData("file")]
        [InlineData("setting")]
        [InlineData("none")]
        public void HomePage_Local_HotNewsSource(string source)
        {
            if (source == "file")
                EditModeParser.SaveHotNewsDataToLocal("[{\"Title\":\"From the saved file\",\"Description\":\"d\",\"NewsImage\":\"img/f.jpg\"}]");
            if (source != "none")
                WriteSettings("HotNewsSearch=[{\"Title\":\"From the setting\",\"Description\":\"d\"}]");

            // The "Local" prefix selects the local home page, and the wd element now holds the
            // source name.
            string page = ParserFactory.HtmlEditModeParser.ParseHomePage("Local" + HomeXml("").Replace("word", source));

            // the local sentence has no audio, and there is no album
            Assert.Contains("<span class=\"sent_en\"><span class=\"43-1-1\"", page);
            Assert.DoesNotContain("PlayAudio", page);
            Assert.Contains("<div class=\"homeCol homeColBottoms\"></div>", page);
            Assert.DoesNotContain("homeAlbumChooser\"", page);
            string expected = source == "file" ? "From the saved file" : source == "setting" ? "From the setting" : "Turf war feared";
            Assert.Contains(">" + expected, page);
            // Saved and setting news hold one item each; with neither, five built-in items appear,
            // counted by their newspic list items.
            Assert.Equal(source == "none" ? 5 : 1, page.Split(new[] { "<li><div id=\"newspic\"" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void HotNews_SavedDataReadBack_AndLongTextCut()
        {
            string title = new string('T', 60) + " & more";
            string desc = new string('d', 100) + "<tail>";
            string json = "[{\"Title\":\"" + title + "\",\"Description\":\"" + desc + "\"},{\"Title\":\"Short\",\"NewsImage\":\"img/n.jpg\"}]";
            EditModeParser.SaveHotNewsDataToLocal(json);
            // An empty string leaves the earlier saved data in place, as the read-back shows.
            EditModeParser.SaveHotNewsDataToLocal("");
            Assert.Equal(json, EditModeParser.ReadLocalHotNewsData());

            string html = EditModeParser.ParseHotNewsData(EditModeParser.ReadLocalHotNewsData());
            // The title keeps 65 characters (60 T plus " & mo") before "..." and escapes &
            // afterwards; the description keeps 100 and drops "<tail>".
            Assert.Contains(">" + new string('T', 60) + " &amp; mo...</a>", html);
            Assert.Contains(">" + new string('d', 100) + "...</a>", html);
            Assert.DoesNotContain("tail", html);
            // the search link keeps the whole title
            Assert.Contains("search?q=" + new string('T', 60) + "+%26+more&", html);
            // An item without NewsImage gets the error picture.
            Assert.Contains("<img src=\"img\\rss_pic_error.png\">", html);
            Assert.Contains("<img src=\"img/n.jpg\">", html);
            // JSON that is not a list yields an empty string.
            Assert.Equal(string.Empty, EditModeParser.ParseHotNewsData("{\"not\":\"a list\"}"));
        }

        [Fact]
        public void Setting_FromFile_TranslatorLayout()
        {
            // Hotkeys are given as key names or as an int Keys value, and "None" shows as an empty
            // field.
            WriteSettings("AutoRun=false", "OnstartToTray=true", "EnableOCR=true",
                "TranslatorEnable=true", "PopularTranslateModel=TB", "HideShowWindowHotKey=Control, Shift, F5",
                "HoverOnOffHotKey=None", "SelectOnOffHotkey=" + (int)(Keys.Alt | Keys.D7), "HoverCaptureModifierKey=4", "OCRLanguage=2052",
                "EnableProxy=true", "ProxyServer=proxy.example", "ProxyPort=3128", "ProxyUserName=bob", "ProxyPassWord=p&w");
            // The presence of the OCR data file enables the OCR language choice; the defaults
            // test, which lacks it, shows no choice.
            File.WriteAllText(AppData(SettingHelper.CHS_OCR_DATA_FILE), "ocr");

            string page = ParserFactory.HtmlEditModeParser.ParseSetting();

            // TranslatorEnable adds the popular-translation tab, and PopularTranslateModel=TB
            // checks its tbModel radio.
            Assert.Contains("<li><a href=\"#tabPopular\">热点翻译</a></li>", page);
            Assert.Contains("<input type=\"radio\" id=\"tbModel\" name=\"PopularNowModel\" checked=\"checked\" ", page);
            Assert.Contains("SetAutoRun(flag)\" unchecked >", page);
            Assert.Contains("SetStartToTray(flag)\" checked >", page);
            Assert.Contains("SetOCR(flag)\" checked>", page);
            // "Control, Shift, F5" renders as "Ctrl + Shift + F5", and Alt | D7 as "Alt + 7".
            Assert.Contains("id=\"hideshowhotkey\" class=\"input\" value=\"Ctrl + Shift + F5\"", page);
            Assert.Contains("id=\"hoverhotkey\" class=\"input\" value=\"\"", page);
            Assert.Contains("id=\"selecthotkey\" class=\"input\" value=\"Alt + 7\"", page);
            Assert.Contains("<option value=\"4\" selected>Shift+鼠标取词</option>", page);
            Assert.Contains("<option value=\"2052\" selected>中文</option>", page);
            Assert.Contains("id=\"enableProxy\" class=\"proxy_switch\" checked ", page);
            Assert.Contains("id=\"proxyAddress\" class=\"proxy_address\" value=\"proxy.example\"", page);
            Assert.Contains("id=\"proxyPort\" value=\"3128\"", page);
            Assert.Contains("id=\"proxyUserName\" class=\"proxy_username\" value=\"bob\"", page);
            // The proxy password is HTML-escaped in its value attribute.
            Assert.Contains("id=\"proxyPasswd\" class=\"proxy_password\" value=\"p&amp;w\"", page);
        }

        [Fact]
        public void Setting_Defaults_PlainLayout()
        {
            // Neither line sets a known key, so every setting takes its default; the unparsable
            // ProxyPort falls back to 8080.
            WriteSettings("# no keys here", "ProxyPort=not a number");

            string page = ParserFactory.HtmlEditModeParser.ParseSetting();

            Assert.DoesNotContain("tabPopular", page);
            Assert.Contains("SetAutoRun(flag)\" checked >", page);
            Assert.Contains("SetStartToTray(flag)\" unchecked >", page);
            Assert.Contains("id=\"hideshowhotkey\" class=\"input\" value=\"Ctrl + Alt + D\"", page);
            Assert.Contains("<option value=\"0\" selected >鼠标取词</option>", page);
            // no OCR data: no OCR language choice
            Assert.DoesNotContain("ocrLanguage", page);
            Assert.Contains("id=\"enableProxy\" class=\"proxy_switch\" unchecked ", page);
            Assert.Contains("id=\"proxyPort\" value=\"8080\"", page);
            Assert.Contains("id=\"proxyUserName\" class=\"proxy_username\" value=\"\"", page);
        }

        [Fact]
        public void AppAndSkinPages_ListValidSkins()
        {
            // Test skins go under Skin/ext beside the executable; each has a .tdf, and only those
            // with a .jpg should be listed.
            string skin = Path.Combine(Application.StartupPath, "Skin");
            string ext = Path.Combine(skin, "ext");
            bool hadSkin = Directory.Exists(skin);
            // The names are out of order and one lacks a .jpg, to check sorting and filtering.
            string[] names = { "ZetaTestSkin", "AlphaTestSkin", "NoJpgTestSkin" };
            try
            {
                foreach (string name in names)
                {
                    Directory.CreateDirectory(Path.Combine(ext, name));
                    File.WriteAllText(Path.Combine(ext, name, name + ".tdf"), "t");
                    if (name != "NoJpgTestSkin") File.WriteAllText(Path.Combine(ext, name, name + ".jpg"), "j");
                }

                // The app and skin pages are both expected to produce this same skin list.
                foreach (string page in new[] { ParserFactory.HtmlEditModeParser.ParseApp(), ParserFactory.HtmlEditModeParser.ParseSkin() })
                {
                    Assert.StartsWith("<div id=\"bdict_ext\"", page);
                    Assert.Contains("RunFlashCard()", page);
                    int alpha = page.IndexOf("<li class=\"AlphaTestSkin\" ><a href=\"#\" onclick=\"window.external.ChangeSkin('AlphaTestSkin',true);\"><img src=\"../skin/ext/AlphaTestSkin/AlphaTestSkin.jpg\"", StringComparison.Ordinal);
                    int zeta = page.IndexOf("<li class=\"ZetaTestSkin\" >", StringComparison.Ordinal);
                    // User skins come after the Rabbit entry, in alphabetical order.
                    Assert.True(alpha > page.IndexOf("ChangeSkin('Rabbit',false)", StringComparison.Ordinal) && zeta > alpha, page);
                    Assert.DoesNotContain("NoJpgTestSkin", page);
                    // No unfilled format placeholder is left in the page.
                    Assert.DoesNotContain("{0}", page);
                }
            }
            finally
            {
                // If Skin existed before, only the test skins are removed; otherwise the whole
                // folder created here is deleted.
                if (hadSkin) foreach (string name in names) Directory.Delete(Path.Combine(ext, name), true);
                else Directory.Delete(skin, true);
            }
        }
    }
}
