/*
 * Builds the HTML shown in the desktop dictionary's embedded pages: single and side-by-side word
 * results, the home page, the settings tabs, and the app and skin panel. Input comes from parsed
 * EhcAPI result objects (RS), XML and JSON strings, and values read from SettingHelper. Each Parse
 * method fills one format-string template and nests its output inside a larger template, so the
 * placeholder order in each template must match the argument order at its call site. The home page
 * keeps its last input and output in static fields, and hot-news data goes through a local file.
 * Most generated markup calls back into the host through window.external.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;
using Velnetix.Ehc.Core.EhcAPI;
using System.Web;
using System.IO;

namespace Velnetix.Ehc.Core
{
    /// <summary>
    /// Inherits shared templates such as _dictMain, _dictArea and _vpage_dict, and helpers such as
    /// ParseQueryWordFromSelf and ParseWordAudio, from BaseParser. Every public entry point returns
    /// a finished HTML fragment as a string.
    /// </summary>
    public class EditModeParser : BaseParser, IEditModeParser, IParser
    {
        /// <summary>
        /// Same value as the id of the ul element in _homeHotNewsRSS that receives the news list
        /// items.
        /// </summary>
        public const string HOT_NEWS_CONTAINER_ID = "hot_news_container";
        /// <summary>
        /// File name only; ReadLocalHotNewsData and SaveHotNewsDataToLocal join it to
        /// SettingHelper.UserApplicationDataFolder.
        /// </summary>
        public const string HOT_NEWS_LOCAL_FILE = "hnews.dat";
        /// <summary>
        /// Same values as the ids of the two app slots in the appRecommended template.
        /// </summary>
        public const string APP_RECOMMENDED_ID_1 = "app_recommended_1";
        public const string APP_RECOMMENDED_ID_2 = "app_recommended_2";

        /// <summary>
        /// 结果词汇未找到提示信息
        /// </summary>
        private static string _compareNoResult = "<span id=\"noneResult\">无相关结果</span>";

        #region 在线词典
        #region 搭配panel
        #region 分级panel
        /// <summary>
        /// Three slots for the collocation panel, the synonym panel and the suggestion panel, in
        /// that order. ParseacdPanel fills them, and any slot may be an empty string.
        /// </summary>
        protected static string _acdPanelCntr = "<div id=\"acdPanelCntr\">{0}{1}{2}</div>";
        #region 搭配
        /// <summary>
        /// {0} receives the li items from the ParseAcdPane1 overloads.
        /// </summary>
        protected static string _acdPanel1 = "<div id=\"AcdPanel1\" class=\"acdPanel\"><div id=\"AcdImgBar1\" class=\"acdBar\"> <span>搭配</span></div>" +
            "<div id=\"Panel\" class=\"acdPane\"><ul>{0}</ul></div></div>";
        #endregion
        #region 同近反义词
        /// <summary>
        /// {0} receives the per-part-of-speech blocks built by ParseTHES.
        /// </summary>
        protected static string _acdPanel2 =
            "<div id=\"AcdPanel2\" class=\"acdPanel\"><div id=\"AcdImgBar2\" class=\"acdBar\"> <span>同义词</span></div>" +
            "<div id=\"Pane2\" class=\"acdPane\"><ul>{0}</ul></div></div>";
        #endregion
        #region 智能推荐
        /// <summary>
        /// {0} receives items built from _panelItemDYM, each with an audio button.
        /// </summary>
        protected static string _acdPanel3 =
            "<div id=\"AcdPanel3\" class=\"acdPanel\"><div id=\"AcdImgBar3\" class=\"acdBar\"> <span>您要找的是不是</span></div><div id=\"Pane3\" class=\"acdPane\"><ul>{0}</ul></div></div>";
        #endregion
        #region 可点击词条元素
        /// <summary>
        /// {0} is the script placed in onclick and {1} is the visible text. Callers pass
        /// ParseQueryWordFromSelf output and unescaped text.
        /// </summary>
        protected static string _panelItem = "<li><a title=\"点击获取释义\" href=\"#\" onclick=\"{0}\">{1}</a></li>";
        /// <summary>
        /// {0} is the audio key handed to PlayAudio, {1} is the onclick script and {2} is the
        /// visible word.
        /// </summary>
        protected static string _panelItemDYM = "<li><span class=\"aud\" onclick='window.external.PlayAudio(\"{0}\",true)' title=\"点击朗读\"></span><a title=\"点击获取释义\" href=\"#\" onclick=\"{1}\">{2}</a></li>";
        #endregion
        #region 反义词
        /// <summary>
        /// Same shape as _panelItem, but prefixed with an antonym label and followed by a line
        /// break.
        /// </summary>
        protected static string _panelOppositeItem = "<li>(反义词) <a title=\"点击获取释义\"  href=\"#\" onclick=\"{0}\">{1}</a><br/></li>";
        #endregion
        #endregion
        #endregion
        #endregion

        #region 首页 Home.htm
        #region 主页数据缓存
        /// <summary>
        /// Static, so it is shared by every instance. It holds the last homeStr that ParseHomePage
        /// accepted and lets the method skip re-parsing identical input.
        /// </summary>
        protected static string _homePageData = string.Empty;
        /// <summary>
        /// Static copy of the last rendered home page. ParseHomePage returns it unchanged when the
        /// input is empty, repeats the previous input, or fails to parse.
        /// </summary>
        protected static string _homePageCache = string.Empty;
        #endregion
        #region 首页框架
        /// <summary>
        /// {1} comes before {0} inside the todaySent div. ParseHomePage passes the sentence as {0}
        /// and the middle columns as {1}, so the columns render above the sentence. {2} takes the
        /// bottom row.
        /// </summary>
        protected static string _home =
            "<div id=\"homeCenterCol\" class=\"homeColWide\">" +
            "<div id=\"todaySent\" class=\"todaySent\">{1}{0}</div>" +
            "{2}</div>";

        /// <summary>
        /// {0} is the hot-news column and {1} is the app column.
        /// </summary>
        protected static string _homebottom =
            "<div style=\"clear:both\">{0}{1}</div>";
        #endregion
        #region 每日一句
        /// <summary>
        /// The template starts at {1}, so the first argument ParseHomeSentPair passes (the audio
        /// signature) is not rendered. {2} takes the audio control, {4} the source link and {5} its
        /// text.
        /// </summary>
        protected static string _sentPair_Home =
            "<div class=\"sentCnt\"><h2 class=\"homeRectBar sprite_homebarbg\">每日一句</h2><div id=\"homeSent\" class=\"homeColContentWrap\"><span class=\"sent_en\">{1}</span>&nbsp;{2}" +
            "<br><span class=\"sent_cn\">{3}</span><a class=\"sent_src\" href=\"{4}\" target=\"blank\">{5}</a></div> </div>";

        /// <summary>
        /// Offline variant with no audio slot: the English text, the Chinese text, the link and the
        /// link text.
        /// </summary>
        protected static string _sentPair_Home_Local =
            "<div class=\"sentCnt\"><h2 class=\"homeRectBar sprite_homebarbg\">每日一句</h2><div id=\"homeSent\" class=\"homeColContentWrap\"><span class=\"sent_en\">{0}</span>&nbsp;" +
            "<br><span class=\"sent_cn\">{1}</span><a class=\"sent_src\" href=\"{2}\" target=\"blank\">{3}</a></div></div>";
        #endregion

        #region 左中右三栏
        /// <summary>
        /// Has only {0} and {1}. A third argument passed by ParseHomePage is accepted by
        /// string.Format but never appears in the output.
        /// </summary>
        protected static string _threeCol =
            "{0}{1}";
        #endregion
        #region 左栏
        protected static string _homeColLeft =
            "";

        protected static string _homeWordAudio =
            "<span class=\"aud\"  onclick='window.external.PlayAudio(\"{0}\",true)'  title=\"点击朗读\"></span>";
        #endregion
        #region 中栏
        protected static string _homeColMid =
            "<div class=\"homeCol homeColBottoms\">{0}" +
            "<h2 class=\"homeRectBar sprite_homebarbg\">看图识词</h2><div id=\"homeAlbum\" class=\"homeColContentWrap\">{1}</div></div>";

        /// <summary>
        /// Placeholder middle column used by the offline home page, which has no picture album.
        /// </summary>
        protected static string _homeColMidEmpty =
            "<div class=\"homeCol homeColBottoms\"></div>";

        /// <summary>
        /// {0} is the picture URL, {1} the onclick script, {2} the link text, {3} the PlayAudio key
        /// and {4} the text in the albumWord span. ParseHomeMid fills these from child nodes of the
        /// first album entry.
        /// </summary>
        protected static string _homeAlbumItem =
              "<div id=\"homeAlbumPicArea\" title=\"下一张\" style=\"cursor: pointer; background-image: url(&quot;{0}&quot;);\" onclick=\"Lingo.HomePageCtrl.NextPic();\"></div>" +
              "<div id=\"homeAlbumInfoArea\"><a title=\"点击获取释义\"  href=\"#\" onclick=\"{1}\">{2}</a>&nbsp;<span class=\"aud\" onclick='window.external.PlayAudio(\"{3}\",true)' title=\"点击朗读\"></span><span class=\"albumWord\">{4}</span></div>";

        protected static string _homeAlbumChooser =
            "<div id=\"homeAlbumChooser\">{0}</div>";

        /// <summary>
        /// Same as _homeAlbumChooserItem but marked current. Only the first album entry uses it, so
        /// the first picture starts selected.
        /// </summary>
        protected static string _homeAlbumFisrtChooser =
            "<a href=\"#\" class=\"current\" onmousedown=\"Lingo.HomePageCtrl.ChangePic(this,&quot;{0}&quot;,&quot;{1}&quot;,&quot;{2}&quot;,&quot;{3}&quot;);return false\">{4}</a>";

        /// <summary>
        /// {0}-{3} are passed to ChangePic as quoted strings and {4} is the one-based number shown
        /// as the link text.
        /// </summary>
        protected static string _homeAlbumChooserItem =
            "<a href=\"#\" onmousedown=\"Lingo.HomePageCtrl.ChangePic(this,&quot;{0}&quot;,&quot;{1}&quot;,&quot;{2}&quot;,&quot;{3}&quot;);return false\">{4}</a>";
        #endregion
        #region 右栏
        protected static string _homeColRight =
            "";
        protected static string _homeAddedWds =
            "<p><a title=\"点击获取释义\" href=\"#\" onclick=\"{0}\">{1}</a></p>";
        #endregion
        #region 热点新闻
        /// <summary>
        /// {0} receives the li elements produced by ParseHotNewsData, or nothing when parsing
        /// fails.
        /// </summary>
        protected static string _homeHotNewsRSS =
            "<DIV class=\"homeColBottomLeft homeColBottoms\"><DIV id=homeAlbumChooserRSS><a href=\"javascript:;\"  class=\"carousel_forward\" onMouseOver=\"LeftOn()\" onMouseOut=\"LeftOff()\"><img id=\"leftarrow\" src=\"img/leftoff.png\"></img><a> <a href=\"javascript:;\" class=\"carousel_back\"  onMouseOver=\"RightOn()\" onMouseOut=\"RightOff()\"><img id=\"rightarrow\" src=\"img/rightoff.png\"></img></a></DIV><H2 class=\"homeRectBar sprite_homebarbg\">英文热搜</H2><div id=\"hotnews\"><div class=\"carousel_container\"><div class=\"carousel_wrap\" id=\"hot_news_container_test\"><ul id=\"hot_news_container\">{0}</ul></div></div></div></DIV>";
        #endregion

        #region app推荐
        /// <summary>
        /// {0} and {1} fill the two app slots built by ParseLearnApp.
        /// </summary>
        protected static string appRecommended =
            "<DIV class=\"homeCol homeColBottoms\"><H2 class=\"homeRectBar sprite_homebarbg\">英语学习</H2><DIV id=\"homeAlbum\" class=\"homeColContentWrap\"><div class=\"homeColBottomApp\" id=\"app_recommended_1\">{0}</div><div class=\"homeColBottomApp\" id=\"app_recommended_2\">{1}</div></DIV></DIV>";
        #endregion
        #endregion

        #region 设置界面 Setting.htm
        #region 离线版
        /// <summary>
        /// Five panel slots, used when the translation tab is off. ParseSetting passes general,
        /// capture, proxy, update and about, in that order.
        /// </summary>
        private static string _settingContent = "<div id=\"save_failed\" class=\"message\">设置失败!</div>" +
            "<div id=\"save_success\" class=\"message\">设置已保存!</div>" +
            "<div id=\"bdict_set\"><h2>软件设置</h2><ul class=\"tabs\"><li id=\"LiGeneral\"><a href=\"#tabGeneral\">常规设置</a></li><li><a href=\"#tabCapture\">取词划词</a></li><li><a href=\"#tabProxy\">代理设置</a></li><li><a href=\"#tabUpdate\">软件更新</a></li><li><a href=\"#LinkFeedback\">反馈意见</a></li><li id=\"LiAbout\"><a href=\"#tabAbout\">关于</a></li></ul><div class=\"tab_container\">{0}{1}{2}{3}{4}</div></div>";

        /// <summary>
        /// Six panel slots with the translation-mode tab third, matching the extra li in the tab
        /// list.
        /// </summary>
        private static string _settingContentTranslatorEnable =
            "<div id=\"save_failed\" class=\"message\">设置失败!</div>" +
           "<div id=\"save_success\" class=\"message\">设置已保存!</div>" +
           "<div id=\"bdict_set\"><h2>软件设置</h2><ul class=\"tabs\"><li id=\"LiGeneral\"><a href=\"#tabGeneral\">常规设置</a></li><li><a href=\"#tabCapture\">取词划词</a></li><li><a href=\"#tabPopular\">热点翻译</a></li><li><a href=\"#tabProxy\">代理设置</a></li><li><a href=\"#tabUpdate\">软件更新</a></li><li><a href=\"#LinkFeedback\">反馈意见</a></li><li id=\"LiAbout\"><a href=\"#tabAbout\">关于</a></li></ul><div class=\"tab_container\">{0}{1}{2}{3}{4}{5}</div></div>";
        #endregion


        #region 常规配置
        /// <summary>
        /// {0}-{3} are the four startup checkboxes. {4}-{7} follow the main-window heading:
        /// close-to-tray, double-Ctrl, new-tab and the show/hide hotkey box.
        /// </summary>
        private static string _generalSetting =
            "<div id=\"tabGeneral\" class=\"tab_content\"><div class=\"hr\">{0}<br>{1}<br>{2}<br>{3}<br><br><h3>主窗口</h3>{4}<br>{5}<br>{6}<br>{7}</div></div>";

        /// <summary>
        /// {0} becomes a bare attribute word. checked ticks the box; unchecked is not a standard
        /// HTML attribute, so the box stays clear.
        /// </summary>
        private static string _autorun =
            "<h3>开启</h3><label><input type=\"checkbox\" id=\"autorun\" value =\"1\" onclick=\"var flag=this.checked;window.external.SetAutoRun(flag)\" {0} >&nbsp;&nbsp;开机随Windows自动运行</label>";

        private static string _startToTray =
            "<label><input type=\"checkbox\" id=\"icontray\" value =\"2\" onclick=\"var flag=this.checked;window.external.SetStartToTray(flag)\" {0} >&nbsp;&nbsp;启动后最小化到托盘</label>";

        private static string _showToday =
            "<label><input type=\"checkbox\" id=\"showToday\" value =\"3\" onclick=\"var flag=this.checked;window.external.SetShowToday(flag)\" {0} >&nbsp;&nbsp;开启MSN Today</label>";

        private static string _checkDefaultHPAndEngine =
           "<label><input type=\"checkbox\" id=\"checkDefaultHP\" value =\"4\" onclick=\"var flag=this.checked;window.external.SetCheckDefaultHP(flag)\" {0} >&nbsp;&nbsp;定期检查并使用必应推荐站点作为默认主页和搜索引擎</label>";

        private static string _closeToTray =
            "<label><input type=\"checkbox\" id=\"closeTotray\" value =\"5\" onclick=\"var flag=this.checked;window.external.SetCloseToTray(flag)\" {0} >&nbsp;&nbsp;关闭窗体时最小化到托盘</label>";


        private static string _doubleCtrl =
            "<label><input type=\"checkbox\" id=\"doubleCtrl\" value =\"6\" onclick=\"var flag=this.checked;window.external.SetDoubleCtrl(flag)\" {0} >&nbsp;&nbsp;双击Ctrl显示/隐藏主窗口</label>";

        private static string _showInNewTab =
            "<label><input type=\"checkbox\" id=\"showInNewTab\" value =\"7\" onclick=\"var flag=this.checked;window.external.SetShowInNewTab(flag)\" {0} >&nbsp;&nbsp;始终在新标签页中打开链接</label>";

        /// <summary>
        /// The box is read-only, so the hotkey changes only through the onkeydown handler. {0} is
        /// the text produced by Win32.GetHotketString.
        /// </summary>
        private static string _hideShowWinHotkey =
            "显示/隐藏主窗口 快捷键：<input type=\"text\" id=\"hideshowhotkey\" class=\"input\" value=\"{0}\" onkeydown=\"Shortcut.ShowShortcut(this.id);\" readonly=\"readonly\"/><br />";
        #endregion
        #region 取词
        private static string _captureSetting =
         "<div id=\"tabCapture\" class=\"tab_content\"><div class=\"hr\"><h3>屏幕取词</h3>{0}</br><h3>划词翻译</h3>{1}</div></div>";

        private static string _hoverOnOffHotkey =
            "屏幕取词开/关 快捷键：<input type=\"text\" id=\"hoverhotkey\" class=\"input\" value=\"{0}\" onkeydown=\"Shortcut.ShowShortcut(this.id);\" readonly=\"readonly\"/><br />";

        /// <summary>
        /// Option values 0, 2, 4 and 1 line up with slots {0}-{3}. ParseCaptureSetting puts
        /// SELECTED into the slot whose value equals the stored modifier.
        /// </summary>
        private static string _hoverHotKey =
             "屏幕取词方式:&nbsp;&nbsp;<select name=\"hs\" id=\"hs\" onChange=\"var id=this.options[selectedIndex].value;window.external.SetHoverCaptureModifier(id);\"> <option value=\"0\" {0} >鼠标取词</option> <option value=\"2\" {1} >Ctrl+鼠标取词</option><option value=\"4\" {2}>Shift+鼠标取词</option> <option value=\"1\" {3}>Alt+鼠标取词</option></select><br />";

        private static string _mouseGesture =
            "<label><input type=\"checkbox\" id=\"mouseGesture\" onclick=\"var flag=this.checked;window.external.SetMouseGesture(flag)\" {0}>&nbsp;&nbsp;开启鼠标手势功能</label><br />";

        private static string _ocr =
            "<label><input type=\"checkbox\" id=\"ocr\" onclick=\"var flag=this.checked;window.external.SetOCR(flag)\" {0}>&nbsp;&nbsp;开启OCR(图像文字识别，需开启屏幕取词)</label><br />";

        /// <summary>
        /// Slots {0}-{2} line up with option values 0, 1033 and 2052, and the value chosen is sent
        /// to SetOcrLanguage.
        /// </summary>
        private static string _ocrLanguage =
            "OCR取词语言:&nbsp;&nbsp;<select name=\"ocrLanguage\" id=\"ocrLanguage\" onChange=\"var id=this.options[selectedIndex].value;window.external.SetOcrLanguage(id);\"> <option value=\"0\" {0} >自动检测</option> <option value=\"1033\" {1} >英文</option><option value=\"2052\" {2}>中文</option></select><br />";

        private static string _captureChinese =
            "<label><input type=\"checkbox\" id=\"captureChinese\" onclick=\"var flag=this.checked;window.external.SetCaptureChinese(flag)\" {0}>&nbsp;&nbsp;开启中文取词</label><br/>";

        private static string _captureSystem =
            "<label><input type=\"checkbox\" id=\"captureSystem\" onclick=\"var flag=this.checked;window.external.SetCaptureSystem(flag)\" {0}>&nbsp;&nbsp;开启系统界面取词(标题栏/菜单/按钮)</label><br/>";

        private static string _selectOnOffHotkey =
            "划词翻译开/关 快捷键：<input type=\"text\" id=\"selecthotkey\" class=\"input\" value=\"{0}\" onkeydown=\"Shortcut.ShowShortcut(this.id);\" readonly=\"readonly\"/><br/>";

        private static string _showSelectIcon =
            "<label><input type=\"checkbox\" id=\"showSelectIcon\" onclick=\"var flag=this.checked;window.external.SetShowSelectIcon(flag)\" {0}>&nbsp;&nbsp;展示划译图标</label>";
        #endregion
        #region 热点翻译配置
        /// <summary>
        /// Five radio slots in display order: SS, TB, SP, TP, NA.
        /// </summary>
        private static string _PopularSetting = "<div id=\"tabPopular\" class=\"tab_content\"><div class=\"hr\"><h3>翻译模式</h3>{0}{1}{2}{3}{4}</div></div>";
        /// <summary>
        /// Radios share the name PopularNowModel, so only one can be selected. {0} gets
        /// CHECKED_PAIR for the stored mode and stays empty otherwise.
        /// </summary>
        private static string _PopularSSModel = "<label><input type=\"radio\" id=\"ssModel\" name=\"PopularNowModel\" {0} onclick=\"window.external.SavePopularNowTransModel('SS'); \">&nbsp;&nbsp;并排模式</label><br/>";
        private static string _PopularTBModel = "<label><input type=\"radio\" id=\"tbModel\" name=\"PopularNowModel\" {0} onclick=\"window.external.SavePopularNowTransModel('TB'); \">&nbsp;&nbsp;上下模式</label><br/>";
        private static string _PopularSPModel = "<label><input type=\"radio\" id=\"spModel\" name=\"PopularNowModel\" {0} onclick=\"window.external.SavePopularNowTransModel('SP'); \">&nbsp;&nbsp;悬停翻译(默认)</label><br/>";
        private static string _PopularTPModel = "<label><input type=\"radio\" id=\"tpModel\" name=\"PopularNowModel\" {0} onclick=\"window.external.SavePopularNowTransModel('TP'); \">&nbsp;&nbsp;悬停原文</label><br/>";
        private static string _PopularNAModel = "<label><input type=\"radio\" id=\"naModel\" name=\"PopularNowModel\" {0} onclick=\"window.external.SavePopularNowTransModel('NA'); \">&nbsp;&nbsp;不使用翻译帮助</label>";
        #endregion
        #region 代理设置
        /// <summary>
        /// {0} is the enable flag word, {1} the server/port block and {2} the credentials block.
        /// </summary>
        private static string _proxySetting =
            "<div id=\"tabProxy\" class=\"tab_content\"><div class=\"hr\"><h3>代理设置</h3><label><input type=\"checkbox\" id=\"enableProxy\" class=\"proxy_switch\" {0} onclick=\"Setting.SaveProxySetting()\">&nbsp;&nbsp;启用代理设置</label><button id=\"testProxyBtn\" onclick=\"Setting.RunProxyTest();\">尝试连接代理</button><br><br><div id=\"proxySettingContent\">{1}{2}</div></div></div>";

        private static string _proxyServer =
            "<div class=\"proxyDIV\">地址： <input type=\"text\" id=\"proxyAddress\" class=\"proxy_address\" value=\"{0}\" onblur=\"Setting.SaveProxyServer();\"/>&nbsp;&nbsp;端口： <input type=\"text\" class=\"proxy_port\" id=\"proxyPort\" value=\"{1}\" onkeydown=\"return Setting.FilterPortPrama()\" onblur=\"Setting.SaveProxyPort()\"  /></div>";

        /// <summary>
        /// Both values are HTML-encoded by ParseProxySetting before insertion, so quotes in them
        /// cannot end the value attribute.
        /// </summary>
        private static string _proxyAccount =
            "<div class=\"proxyDIV\">用户： <input type=\"text\" id=\"proxyUserName\" class=\"proxy_username\" value=\"{0}\" onblur=\"Setting.SaveProxyUsername()\"/>&nbsp;&nbsp;密码： <input type=\"password\" id=\"proxyPasswd\" class=\"proxy_password\" value=\"{1}\" onblur=\"Setting.SaveProxyPassword()\"/></div>";
        #endregion
        #region 软件更新
        /// <summary>
        /// {0} is the auto-update checkbox state word.
        /// </summary>
        private static string _updateSetting =
            "<div id=\"tabUpdate\" class=\"tab_content\"><h3>自动版本更新</h3><div class=\"hr\"><label><input type=\"checkbox\"  onclick=\"var flag=this.checked;window.external.SetAutoUpdate(flag)\" name=\"update\" id=\"update\" {0}>&nbsp;&nbsp;自动检测更新&nbsp;</label>&nbsp;&nbsp;&nbsp;&nbsp;<button onclick=\"window.external.RunAutoUpdate()\" >立即检测更新</button></div><h3>手动版本更新</h3><div class=\"hr\">您可以从&nbsp;<a class=\"PoweredBy\" href=\"http://dict.bing.msn.cn/\" target=\"_blank\"><span>Contoso必应词典官方网站</span></a>&nbsp;获取更新版本。</div></div>";
        #endregion
        #region 关于
        /// <summary>
        /// {0} receives the executing assembly's version string.
        /// </summary>
        private static string _aboutSetting =
            "<div id=\"tabAbout\" class=\"tab_content\"><div class=\"hr\"><img src=\"img/aboutBD.jpg\" /><br/><br/>Contoso必应词典桌面版<br/> 版本：{0} (BETA) <br/>版权所有&copy; 2012 Contoso <br/>Contoso研究院&nbsp;<a class=\"PoweredBy\" href=\"http://research.contoso.example/projects/velnetix/\" target=\"_blank\"><span>Velnetix</span></a>&nbsp;技术提供</div></div>";
        #endregion

        /// <summary>
        /// Inserted as a bare attribute in checkbox templates, where its presence ticks the box.
        /// </summary>
        public static string CHECKED = "checked";
        /// <summary>
        /// Placed where a box should stay clear. Browsers ignore it because it is not a defined
        /// attribute.
        /// </summary>
        public static string UNCHECKED = "unchecked";
        /// <summary>
        /// Marks one option of a select element as the current choice.
        /// </summary>
        private static string SELECTED = "selected";

        /// <summary>
        /// 选中项目
        /// </summary>
        public static string CHECKED_PAIR = "checked=\"checked\"";
        #endregion

        #region 应用 Apps
        #region 离线版
        /// <summary>
        /// {0} is the extensions tab and {1} the skins tab.
        /// </summary>
        private static string _appContent = "<div id=\"bdict_ext\" onmousemove=\"return false;\"><div style=\"float:left;\"><h2>软件扩展</h2><ul class=\"tabs\"><li><a href=\"#tabExtensions\">应用</a></li><li><a href=\"#tabSkins\">皮肤</a></li></ul></div><div class=\"tab_container\">{0}{1}</div></div>";
        #endregion
        /// <summary>
        /// 扩展工具
        /// </summary>
        private static string _extensions =
            "<div id=\"tabExtensions\" class=\"tab_content\"><div class=\"hr\"><h2>英语学习应用</h2><ul class=\"ext_list\"><li><a href=\"#\"><img src=\"img/newwordlist.png\" alt=\"必应生词本\" title=\"必应生词本\" onclick=\"window.external.RunNewWordList()\"/><br/>必应生词本</a></li><li><a href=\"#\" ><img src=\"img/flashcard.png\" alt=\"必应背单词\" title=\"必应背单词\" onclick=\"window.external.RunFlashCard()\" /><br/>必应背单词</a></li>{0}</ul></div>{1}</div>";
        /// <summary>
        /// 皮肤
        /// </summary>
        private static string _skins =
             "<div id=\"tabSkins\" class=\"tab_content\"><div class=\"hr\"><ul class=\"theme_list\"><li class=\"BingDict\" ><a href=\"#\" onclick=\"window.external.ChangeSkin('BingDict',false);\"><img src=\"img/BingDefault.jpg\" title=\"默认皮肤\"/><br/>默认皮肤</a></li><li class=\"Simple\"><a href=\"#\" onclick=\"window.external.ChangeSkin('Simple',false);\"><img src=\"img/Simple.jpg\" title=\"蓝色极简\"/><br/>蓝色极简</a></li><li class=\"Rabbit\"><a href=\"#\" onclick=\"window.external.ChangeSkin('Rabbit',false);\"><img src=\"img/Rabbit.png\" title=\"可爱兔宝\"/><br/>可爱兔宝</a></li>{0}</ul></div></div>";

        /// <summary>
        /// Every {0} is the same skin name: the li class, the ChangeSkin argument, the image folder
        /// and file, the title and the caption. The true argument sets these apart from the three
        /// built-in skins in _skins, which pass false.
        /// </summary>
        private static string _skinItem = "<li class=\"{0}\" ><a href=\"#\" onclick=\"window.external.ChangeSkin('{0}',true);\"><img src=\"../skin/ext/{0}/{0}.jpg\" title=\"{0}\"/><br/>{0}</a></li>";
        #endregion

        /// <summary>
        /// Builds the related-words box shown above a full entry. It returns an empty string only
        /// when the entry has no collocations, no thesaurus data and no suggestion phrases.
        /// </summary>
        private string ParseacdPanel(EhcAPI.RS rs)
        {
            // Both lexical sources are missing, so the box is worth building only if suggestion
            // phrases exist.
            if (rs.LEX.LCS == null && rs.LEX.THES == null) {
                if (rs.SUGG == null || rs.SUGG.PH == null) {
                    return "";
                }
            }

            // Each sub-panel returns "" for null or empty input, so any subset of the three panels
            // can appear. The LCS call resolves to one of the two ParseAcdPane1 overloads, chosen
            // at compile time from the type of LCS.
            return string.Format(_acdPanelCntr,
                ParseAcdPane1(rs.LEX.LCS),
                ParseAcdPanel2(rs.LEX.THES),
                rs.SUGG == null ? "" : ParseAcdPanel3(rs.SUGG.PH));
        }

        /// <summary>
        /// Concatenates one ParseTHES block per thesaurus entry into the synonym panel. Null or
        /// empty input yields "" so the container slot stays blank.
        /// </summary>
        private string ParseAcdPanel2(THES[] thesArray)
        {
            if (thesArray == null || thesArray.Length == 0) {
                return "";
            }

            StringBuilder sb = new StringBuilder();
            foreach (THES thes in thesArray) {
                sb.Append(ParseTHES(thes));
            }

            return string.Format(_acdPanel2, sb.ToString());
        }

        /// <summary>
        /// For one part of speech, emits an optional "pos." header, then a clickable item for each
        /// synonym in S, then an antonym-labelled item for each entry in A. A null entry yields "".
        /// </summary>
        private string ParseTHES(THES thes)
        {
            if (thes == null) {
                return "";
            }

            StringBuilder sb = new StringBuilder();
            if (thes.POS != null) {
                // The POS value is inserted raw, with no unescaping or encoding.
                sb.Append(thes.POS + ".<br>");
            }
            if (thes.S != null) {
                foreach (String s in thes.S) {
                    sb.Append(string.Format(_panelItem, ParseQueryWordFromSelf(s), ParserHelper.UnescapesForText(s)));
                }
            }
            if (thes.A != null) {
                foreach (String a in thes.A) {
                    sb.Append(string.Format(_panelOppositeItem, ParseQueryWordFromSelf(a), ParserHelper.UnescapesForText(a)));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Collocation panel built from headwords: each HW.V becomes one clickable item, with the
        /// script and the visible text derived from the same value.
        /// </summary>
        private string ParseAcdPane1(HW[] hwArray)
        {
            if (hwArray == null || hwArray.Length == 0) {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            foreach (HW hw in hwArray) {
                sb.Append(string.Format(_panelItem, ParseQueryWordFromSelf(hw.V), ParserHelper.UnescapesForText(hw.V)));
            }

            return string.Format(_acdPanel1, sb.ToString());
        }

        /// <summary>
        /// Collocation panel built from relation groups. Each COLLS becomes a block through
        /// ParseCOLLS, and null or empty input yields "".
        /// </summary>
        private string ParseAcdPane1(COLLS[] collArray)
        {
            if (collArray == null || collArray.Length == 0) {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            foreach (COLLS coll in collArray) {
                sb.Append(ParseCOLLS(coll));
            }
            return string.Format(_acdPanel1, sb.ToString());
        }

        /// <summary>
        /// Renders one relation group: an optional relation label, then one item per two-word
        /// collocation, with a line break always appended even when no item qualifies.
        /// </summary>
        private string ParseCOLLS(COLLS colls)
        {
            if (colls == null) {
                return "";
            }

            StringBuilder sb = new StringBuilder();
            if (colls.RELA != null) {
                sb.Append(colls.RELA + "<br>");
            }
            if (colls.LC != null) {
                foreach (LC lc in colls.LC) {
                    // Items missing either half are skipped. Otherwise the halves are joined with
                    // one space, for example T1 "make" and T2 "decision" give "make decision" for
                    // both the click script and the text.
                    if (!String.IsNullOrEmpty(lc.T1) && !String.IsNullOrEmpty(lc.T2)) {
                        sb.Append(string.Format(_panelItem, ParseQueryWordFromSelf(lc.T1 + " " + lc.T2), ParserHelper.UnescapesForText(lc.T1 + " " + lc.T2)));
                    }
                }
            }
            sb.Append("<br>");
            return sb.ToString();
        }

        /// <summary>
        /// Suggestion panel ("did you mean"). Each headword's SIG feeds the audio button and its V
        /// feeds the link.
        /// </summary>
        private string ParseAcdPanel3(HW[] hwArray)
        {
            if (hwArray == null || hwArray.Length == 0) {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            foreach (HW hw in hwArray) {
                sb.Append(string.Format(_panelItemDYM, hw.SIG, ParseQueryWordFromSelf(hw.V), ParserHelper.UnescapesForText(hw.V)));
            }
            return string.Format(_acdPanel3, sb.ToString());
        }

        /// <summary>
        /// Turns the home page's daily-sentence JSON into a SENT_P and renders it with
        /// ParseHomeSentPair. Returns "" when the source does not decode to a JSON object.
        /// </summary>
        private string GetFromJson(string source, bool isLocal)
        {

            Hashtable jsonHt = JSONParser.JsonDecode(source) as Hashtable;
            if (jsonHt == null) {
                return "";
            }

            // Both halves are created up front, so ParseHomeSentPair can read T and S without them
            // being null even if EN or CN is missing from the JSON.
            SENT_P sentPair = new SENT_P();
            sentPair.T = new SENT();
            sentPair.S = new SENT();

            int wa;
            // $WA is the number of aligned word pairs. If it is missing or not numeric, WA keeps
            // its default value and no numbered alignment markers are converted later.
            if (int.TryParse((string)jsonHt["$WA"], out wa)) {
                sentPair.WA = wa;
            }

            // EN holds the English sentence: D is the text and S its source URL, each stored under
            // a "$" key inside its own object.
            Hashtable htt = jsonHt["EN"] as Hashtable;
            if (htt != null) {
                Hashtable htD = htt["D"] as Hashtable;
                if (htD != null) {
                    sentPair.T.D = (string)htD["$"];
                }

                Hashtable htU = htt["S"] as Hashtable;
                if (htU != null) {
                    sentPair.T.URL = (string)htU["$"];
                }

                // The audio key P and the KTV_FLAG mode are read only for online data. Offline
                // rendering uses the template without audio.
                if (!isLocal) {
                    /*离线本地没有此属性*/
                    Hashtable htS = htt["P"] as Hashtable;
                    if (htS != null) {
                        sentPair.T.SIG = (string)htS["$"];
                        sentPair.T.M = KTV_FLAG;
                    }
                }

            }

            // CN holds the Chinese sentence, with the same D and S layout as EN.
            Hashtable hts = jsonHt["CN"] as Hashtable;
            if (hts != null) {
                Hashtable htD = hts["D"] as Hashtable;
                if (htD != null) {
                    sentPair.S.D = (string)htD["$"];
                }

                Hashtable htU = hts["S"] as Hashtable;
                if (htU != null) {
                    sentPair.S.URL = (string)htU["$"];
                }
            }

            // The sentence number is always 1 here, and it ends up as the last part of every
            // alignment class name.
            return ParseHomeSentPair(sentPair, 1, isLocal);
        }

        private string ParseHomeTop(XmlNode root, bool isLocal)
        {
            // The JSON sentence is the text of the node's first child. A node without children
            // makes this throw, and ParseHomePage's catch absorbs the exception.
            string xmlInfo = root.ChildNodes[0].InnerText;
            return GetFromJson(xmlInfo, isLocal);


        }

        /// <summary>
        /// Always returns an empty string. The node and flag are accepted and ignored.
        /// </summary>
        private string ParseHomeLeft(XmlNode root, bool isLocal)
        {
            return String.Empty;
        }

        /*SRD Item8-4-3*/
        private string ParseHomeMid(XmlNodeList root)
        {
            // Turns the album node list into a row of numbered picture choosers plus the first
            // picture shown large. Each entry's children are read by position: 0, 1, 2 and 3 as
            // labelled in the arguments.
            if (root == null) {
                return String.Empty;
            }

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < root.Count; i++) {
                // Only index 0 gets the chooser template carrying the current class. Labels are
                // one-based, so three entries show 1, 2, 3.
                if (i == 0) {
                    sb.Append(string.Format(_homeAlbumFisrtChooser,
                        root[i].ChildNodes[3].InnerText,//pic
                        root[i].ChildNodes[0].InnerText,//qword
                        root[i].ChildNodes[2].InnerText,//spic
                        root[i].ChildNodes[1].InnerText,//word
                        i + 1));
                } else {
                    sb.Append(string.Format(_homeAlbumChooserItem,
                        root[i].ChildNodes[3].InnerText,//pic
                        root[i].ChildNodes[0].InnerText,//qword
                        root[i].ChildNodes[2].InnerText,//spic
                        root[i].ChildNodes[1].InnerText,//word
                        i + 1));
                }
            }

            // The large picture always shows entry 0. Its picture path is prefixed with a fixed
            // host to form an absolute URL, while the chooser links pass the path as stored.
            return String.Format(_homeColMid,
                String.Format(_homeAlbumChooser, sb.ToString()),
                string.Format(_homeAlbumItem,
                    "http://dict.bing.com.cn/" + root[0].ChildNodes[3].InnerText,//pic
                    ParseQueryWordFromSelf(root[0].ChildNodes[0].InnerText),//qword
                    root[0].ChildNodes[0].InnerText,
                    root[0].ChildNodes[1].InnerText,
                    root[0].ChildNodes[2].InnerText)//spic
                );

        }

        /// <summary>
        /// Always returns an empty string, whatever list it is given.
        /// </summary>
        private string ParseHomeRight(XmlNodeList root)
        {
            return String.Empty;

        }

        /*SRD Item8-4-4*/
        private string ParseRSSNews()
        {
            // Renders the hot-news column. Data comes from ReadLocalHotNewsData, or from a
            // built-in JSON array of five items when nothing is stored.
            string data = null;
            string localRSSNewData = ReadLocalHotNewsData();
            string defaultRSSNewData = "[" +
                "{\"Description\":\"AMMAN (Reuters) - The killing of a senior Islamist rebel commander near Syria's border with Turkey could indicate a turf war between armed groups that will hamper their struggle to overthrow Syrian President Bashar al-Assad, sources told Reuters. Thaer al-Waqqas, northern commander of al-Farouq ... \",\"Link\":\" \",\"NewsImage\":\"img/news1.jpg\",\"NewsSource\":\"\",\"Title\":\"Turf war feared after Syrian rebel leader killed\"}," +
                "{\"Description\":\"Chavismo is alive and well in Venezuela, which is more than can be said with confidence about the man who inspired it. President Hugo Chavez remains so ill and incommunicado a month after undergoing cancer surgery in Cuba that he missed his inauguration Thursday, setting off new political disputes ... \",\"Link\":\" \",\"NewsImage\":\"img/news2.jpg\",\"NewsSource\":\"\",\"Title\":\"Expect a stealth leadership struggle in post-Chavez Venezuela\"}," +
                "{\"Description\":\"President Barack Obama is trying an end run around the NRA — rallying groups as varied as churches, medical organizations, retailers and the Rotary Club to build support for new gun regulations. It’s an unusual strategy but one the Obama administration has used before: projecting strength on an ... \",\"Link\":\" \",\"NewsImage\":\"img/news3.jpg\",\"NewsSource\":\"\",\"Title\":\"W.H. gun plan: Out-organize the NRA\"}," +
                "{\"Description\":\"WASHINGTON -- Starting Sunday, tens of thousands of troops from the 10th Mountain, 101st Airborne and the 1st Armored Divisions will begin boarding aircraft bound for yet another combat tour in Afghanistan. At least some of the troopers will have been in grade school when the war started in 2001 ... \",\"Link\":\" \",\"NewsImage\":\"img/news4.jpg\",\"NewsSource\":\"\",\"Title\":\"Leon Panetta On Afghanistan War Withdrawal\"}," +
                "{\"Description\":\"Jack Lew certainly fits the mold for a high-level Obama appointee. He’s been in the administration since the beginning—Deputy Secretary at the State Department, head of the Office of Management and Budget, and White House chief of staff. Lew also served in the Clinton White House, where he also ... \",\"Link\":\" \",\"NewsImage\":\"img/news5.jpg\",\"NewsSource\":\"\",\"Title\":\"Is Lew a Financial Regulator?\"}" +
                "]";
            // A non-empty stored value replaces the built-in array entirely, with no merging.
            if (!string.IsNullOrEmpty(localRSSNewData)) {
                defaultRSSNewData = localRSSNewData;
            }
            // Any exception while building the items still yields the column frame, with an empty
            // list.
            try {
                data = ParseHotNewsData(defaultRSSNewData);
                return string.Format(_homeHotNewsRSS, data);
            } catch (Exception) {
                return string.Format(_homeHotNewsRSS, "");
            }
        }

        /// <summary>
        /// Returns the cached hot-news JSON from the user data folder. If the file is missing,
        /// unreadable or empty, it returns SettingHelper.HotNewsSearch instead.
        /// </summary>
        public static string ReadLocalHotNewsData()
        {
            string hotNewsData = null;
            string localFile = Path.Combine(SettingHelper.UserApplicationDataFolder, HOT_NEWS_LOCAL_FILE);

            try {
                // The file is read as UTF-8, matching the encoding SaveHotNewsDataToLocal writes.
                StreamReader reader = new StreamReader(localFile, Encoding.UTF8);
                hotNewsData = reader.ReadToEnd();
                reader.Close();
            } catch (Exception) { }
            // Covers both a read exception, which leaves the value null, and an empty file.
            if (string.IsNullOrEmpty(hotNewsData)) {
                hotNewsData = SettingHelper.HotNewsSearch;
            }
            return hotNewsData;
        }

        /// <summary>
        /// Writes hot-news JSON to the user data folder for ReadLocalHotNewsData to pick up. Empty
        /// input returns early, so the previous file stays in place.
        /// </summary>
        public static void SaveHotNewsDataToLocal(string hotNewsData)
        {
            if (string.IsNullOrEmpty(hotNewsData)) {
                return;
            }

            string localFile = Path.Combine(SettingHelper.UserApplicationDataFolder, HOT_NEWS_LOCAL_FILE);

            try {
                // append is false, so each save replaces the whole file. Write errors are
                // swallowed and the caller is not told.
                StreamWriter writer = new StreamWriter(localFile, false, Encoding.UTF8);
                writer.Write(hotNewsData);
                writer.Flush();
                writer.Close();
            } catch (Exception) { }
        }

        /*解析jsonString*/
        public static string ParseHotNewsData(string rssSourceJsonData)
        {
            // Converts a JSON array of news objects into li elements for the hot-news list. Input
            // that is empty or not a JSON array yields an empty string.
            if (string.IsNullOrEmpty(rssSourceJsonData)) {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            // Only a top-level array is accepted; a single JSON object decodes to a Hashtable,
            // fails the cast and returns "".
            ArrayList arr = JSONParser.JsonDecode(rssSourceJsonData) as ArrayList;
            if (arr == null) {
                return string.Empty;
            }

            for (int i = 0; i < arr.Count; i++) {
                // Each array element yields a li, including elements that are not objects, which
                // produce an empty <li></li>.
                sb.Append("<li>");
                Hashtable table = arr[i] as Hashtable;
                if (table != null) {
                    string title = table["Title"] == null ? string.Empty : table["Title"].ToString();
                    // The search query keeps the full title, while the displayed title may be
                    // shortened below.
                    string query_word = table["Title"] == null ? string.Empty : table["Title"].ToString();
                    // Titles over 65 characters are cut and get "..." added. A 70-character title
                    // shows its first 65 characters plus "...", 68 in all.
                    if (title.Length > 65) {
                        title = title.Substring(0, 65) + "...";
                    }
                    string desc = table["Description"] == null ? string.Empty : table["Description"].ToString();
                    // Descriptions are capped the same way at 100 characters.
                    if (desc.Length > 100) {
                        desc = desc.Substring(0, 100) + "...";
                    }
                    // A missing or empty NewsImage falls back to a bundled error picture.
                    string pic = table["NewsImage"] == null || string.IsNullOrEmpty(table["NewsImage"].ToString()) ? "img\\rss_pic_error.png" : table["NewsImage"].ToString();
                    sb.Append("<div id=\"newspic\" class=\"homeColBottomNewsPic\"><a target=\"_blank\" href=\"");
                    // The picture, title and description each link to the same web search for the
                    // untruncated title. UrlEncode keeps spaces and ampersands in the title from
                    // breaking the query string.
                    sb.Append("http://www.bing.com/search?q=").Append(HttpUtility.UrlEncode(query_word)).Append("&intlf=0&pc=YOUR_PARTNER_CODE&mkt=zh-CN&FORM=BDCN07\">");
                    sb.Append("<img src=\"");
                    sb.Append(HttpUtility.HtmlAttributeEncode(pic));
                    sb.Append("\"></img></a></div>");

                    sb.Append("<div id=\"newstitle\" class=\"homeColBottomNewsTitle\"><a target=\"_blank\" href=\"");
                    sb.Append("http://www.bing.com/search?q=").Append(HttpUtility.UrlEncode(query_word)).Append("&intlf=0&pc=YOUR_PARTNER_CODE&mkt=zh-CN&FORM=BDCN07\">");
                    // Title and description are HTML-encoded, and the picture path is
                    // attribute-encoded, so markup characters in the feed show as text.
                    sb.Append(HttpUtility.HtmlEncode(title));
                    sb.Append("</a></div>");

                    sb.Append("<div id=\"newsdesc\" class=\"homeColBottomNewsDesc\"><a target=\"_blank\" href=\"");
                    sb.Append("http://www.bing.com/search?q=").Append(HttpUtility.UrlEncode(query_word)).Append("&intlf=0&pc=YOUR_PARTNER_CODE&mkt=zh-CN&FORM=BDCN07\">");
                    sb.Append(HttpUtility.HtmlEncode(desc));
                    sb.Append("</a></div>");
                }
                sb.Append("</li>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 推荐应用
        /// </summary>
        /// <returns></returns>
        private string ParseLearnApp()
        {
            // Builds the two fixed app tiles, each launching a named executable through RunApp.
            // The catch falls back to the frame with empty slots.
            try {
                StringBuilder sb = new StringBuilder();
                StringBuilder sb2 = new StringBuilder();
                sb.Append("<a href=\"#\"><img src=\"img/app1.png\" alt=\"\" title=\"\" onclick=\"window.external.RunApp('','NewWordList.exe')\" /></a>");
                sb2.Append("<a href=\"#\"><img src=\"img/app2.png\" alt=\"\" title=\"\" onclick=\"window.external.RunApp('','MSFlashCard.exe')\" /></a>");
                return string.Format(appRecommended, sb.ToString(), sb2.ToString());
            } catch (Exception) {
                return string.Format(appRecommended, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// 解析往返xml之间值
        /// </summary>
        /// <param name="inputXml"></param>
        /// <param name="strTagName"></param>
        /// <returns></returns>
        private static string GetInnerText(XmlDocument inputXml, string strTagName)
        {
            // Despite its name, this returns the InnerXml of the first element with the tag, so
            // child markup is kept. It returns null when no element matches.
            string strResult = null;
            XmlNodeList xnl = inputXml.GetElementsByTagName(strTagName);
            if (xnl.Count > 0) {
                strResult = xnl[0].InnerXml;
            }
            return strResult;
        }

        /*SRD Item8-4-5 Today的句对写一个panel方法*/
        private string ParseHomeSentPair(SENT_P sent, int senNum, bool isLocal)
        {
            // The English text and both sentence texts must exist. Otherwise nothing is rendered
            // and the home page shows no sentence block.
            if (sent.T == null || sent.T.D == null || sent.S.D == null) {
                return "";
            }
            string tr = "";
            string sr = "";

            // Plain emphasis markers become span tags. "{#*" is not a substring of "{##*" and
            // "*$}" is not a substring of "*$$}", so the order of these four replacements does not
            // matter.
            tr = sent.T.D.Replace("{#*", "<span>");
            tr = tr.Replace("*$}", "</span>");
            tr = tr.Replace("{##*", "<span>");
            tr = tr.Replace("*$$}", "</span>");

            // Measured after the plain markers are replaced but before the numbered ones. For
            // "{1#hello$1}" the length is 11, and with senNum 1 the class for pair 1 is "11-1-1".
            int sentLen = tr.Length;

            // Numbered markers run from 1 to WA, so WA 0 leaves them as text. "{1#" never matches
            // inside "{12#", because the character after the 1 differs.
            for (int i1 = 1; i1 <= sent.WA; i1++) {
                string alignFeature = sentLen + "-" + i1 + "-" + senNum;
                tr = tr.Replace("{" + i1 + "#", "<span class=\"" + alignFeature + "\" onmouseover=\"Lingo.AlignMan.alignWords(this, 1, 1, 1);\">");
                tr = tr.Replace("$" + i1 + "}", "</span>");
            }

            // The Chinese side uses the same sentLen from the English text, so each aligned pair
            // gets the same class name on both sides.
            sr = sent.S.D.Replace("{##*", "<span>");
            sr = sr.Replace("*$$}", "</span>");
            sr = sr.Replace("{#*", "<span>");
            sr = sr.Replace("*$}", "</span>");

            for (int i2 = 1; i2 <= sent.WA; i2++) {
                string alignFeature = sentLen + "-" + i2 + "-" + senNum;
                sr = sr.Replace("{" + i2 + "#", "<span class=" + alignFeature + " onmouseover=\"Lingo.AlignMan.alignWords(this, 1, 1, 1);\">");
                sr = sr.Replace("$" + i2 + "}", "</span>");
            }

            // Offline output has no audio. Online output adds the signature and the audio control
            // from ParseSentenceAudioKTV. Both take the source link and its domain from the
            // English URL.
            if (isLocal) {
                return string.Format(_sentPair_Home_Local,
                    ParserHelper.UnescapesForText(tr),
                    ParserHelper.UnescapesForText(sr),
                    ParseURL(sent.T.URL), GetUrlDomain(sent.T.URL));
            } else {
                return string.Format(_sentPair_Home,
                    sent.T.SIG,
                    ParserHelper.UnescapesForText(tr),
                    ParseSentenceAudioKTV(sent.T.SIG, sent.T.M),
                    ParserHelper.UnescapesForText(sr),
                    ParseURL(sent.T.URL), GetUrlDomain(sent.T.URL));
            }
        }

        /*SRD Item8-4-6*/
        private string ParseLocalDefinition(RS rs, DefinitionPos pos, bool isNetWorkConnected)
        {
            // Offline entry rendering. With no lexical data it shows the offline no-result notice,
            // whose content depends on network state and position.
            if (rs.LEX == null) {
                return ParseLocalNoResultNotify(isNetWorkConnected, pos);
            }

            string attrs = string.Empty;
            string result = string.Empty;
            string htmlPronounce = string.Empty;
            // Here the query word is only unescaped, without HTML encoding, unlike the online
            // path.
            string query_word = rs.Q == null ? "" : ParserHelper.UnescapesForText(rs.Q);
            // Offline definitions always pass false for the English-English flag.
            attrs = string.Format(_dyndefdata, ParseDictsubbar(rs.LEX.INF), ParseDefCntr(rs, pos, false));
            htmlPronounce = string.Format(_dictbarcont,
                ParseComeFrom(rs.OriginalQ, rs.Q),/* ehcQueryParams.originalQ, spellCorrect */
                query_word,
                ParseDictBarCont(rs.LEX.PRON),
                ParseWordAudio(rs),
                ParseAddWord(query_word, pos));

            // Left and Right return bare column fragments for comparison view. Any other position
            // is wrapped in _vpage_dict with an empty related-words slot.
            switch (pos) {
                case DefinitionPos.Left:
                    return string.Format(_dictMainLeft, string.Format(_dictArea, htmlPronounce, attrs), "", ParseLocalHasResultNotify(isNetWorkConnected, pos));
                case DefinitionPos.Right:
                    return string.Format(_dictMainRight, string.Format(_dictArea, htmlPronounce, attrs), "", ParseLocalHasResultNotify(isNetWorkConnected, pos));
                default:
                    result = string.Format(_dictMain, string.Format(_dictArea, htmlPronounce, attrs), "", ParseLocalHasResultNotify(isNetWorkConnected, pos));
                    return string.Format(_vpage_dict, "", result);
            }

        }

        /*SRD Item8-4-7*/
        private string ParseOnlineDefinition(RS rs, DefinitionPos pos, bool isEE)
        {
            // Counts as no result when there is no lexical data, no translation and no sentences,
            // and either no suggestions or a position other than All. In comparison columns,
            // suggestions alone are not enough.
            if ((rs.LEX == null
                && rs.MT == null
                && (rs.SENT == null || rs.SENT.COUNT == 0)
                && (rs.SUGG == null || pos != DefinitionPos.All))) {
                switch (pos) {
                    case DefinitionPos.Left:
                        return string.Format(_dictMainLeft, _compareNoResult, "", "");
                    case DefinitionPos.Right:
                        return string.Format(_dictMainRight, _compareNoResult, "", "");
                    default:
                        return ParseOnlineNoResultNotify(rs.OriginalQ);
                }
            }
            string lcs = string.Empty;
            string attrs = string.Empty;
            string dictMain = string.Empty;
            string result = string.Empty;
            string htmlPronounce = string.Empty;
            // The query is unescaped and then HTML-encoded before it goes into the title bar.
            string query_word = rs.Q != null ? HttpUtility.HtmlEncode(ParserHelper.UnescapesForText(rs.Q)) : "";


            // The related-words box is built only for the full single-entry view.
            if (rs.LEX != null && pos == DefinitionPos.All) {
                /* 1. parse antonym and synonim , SRD change.docx item 7 */
                lcs = ParseacdPanel(rs);
            }

            // Branches take priority in this order: lexical entry, then machine translation, then
            // suggestions. Only the first available one fills the title bar and body.
            if (rs.LEX != null) {
                htmlPronounce = string.Format(_dictbarcont,
               ParseComeFrom(rs.OriginalQ, rs.Q), /* ehcQueryParams.originalQ, spellCorrect */
               query_word,
               ParseDictBarCont(rs.LEX.PRON),
               ParseWordAudio(rs),
               ParseAddWord(ParserHelper.UnescapesForText(rs.Q), pos)
               );
                attrs = string.Format(_dyndefdata, ParseDictsubbar(rs.LEX.INF), ParseDefCntr(rs, pos, isEE));
            } else if (rs.MT != null) {
                // A translation shows a title built from the query and the aligned sentence pair,
                // with no pronunciation or audio.
                htmlPronounce = string.Format(_dictbarcont, "", ParseMTTitle(query_word), "", "", "");
                attrs = ParseMTSentPair(rs.MT.T, rs.MT.S, rs.MT.WA);
            } else if (rs.SUGG != null) {
                // Suggestions without example sentences use the larger "did you mean" block. Its
                // first slot shows pinyin when any of PH, SP or PY exists, and otherwise
                // autocomplete items formatted by ParseDymSP.
                if (rs.SENT == null) {
                    /* 1. parse dym , SRD Item 16*/
                    lcs = string.Format(_dym_content_bing,
                       (rs.SUGG.PH != null || rs.SUGG.SP != null || rs.SUGG.PY != null) ? ParseDymPY(rs.SUGG.PY) : ParseDymSP(rs.SUGG.AC),
                       ParseDymPH(rs.SUGG.PH),
                       ParseDymSP(rs.SUGG.SP),
                       ParseDymOnline(rs.Q)
                       );
                } else {
                    /* 1. parse dym , SRD Item16*/
                    htmlPronounce = string.Format(_dictbarcont, "", query_word, "", "", "");
                    // Suggestions with sentences show only the query title and the suggestion
                    // panel of the related-words container.
                    lcs = string.Format(_acdPanelCntr, "", "", ParseAcdPanel3(rs.SUGG.PH));
                }
            }

            // lcs is placed only in the full view. Compared columns drop it. The sentence area
            // appears whenever rs.SENT is non-null.
            switch (pos) {
                case DefinitionPos.Left:
                    return string.Format(_dictMainLeft, string.Format(_dictArea, htmlPronounce, attrs), rs.SENT == null ? "" : string.Format(_sentArea, ParseSENT(rs.SENT.ST)), "");
                case DefinitionPos.Right:
                    return string.Format(_dictMainRight, string.Format(_dictArea, htmlPronounce, attrs), rs.SENT == null ? "" : string.Format(_sentArea, ParseSENT(rs.SENT.ST)), "");
                default:
                    dictMain = string.Format(_dictMain, string.Format(_dictArea, htmlPronounce, attrs), rs.SENT == null ? "" : string.Format(_sentArea, ParseSENT(rs.SENT.ST)), "");
                    return string.Format(_vpage_dict, lcs, dictMain);
            }
        }

        private string ParseLocalNoResultNotify(bool isNetWorkConnected, DefinitionPos pos)
        {
            // Full view: the offline no-result text plus either a loading hint (online) or a
            // no-network hint, joined by a newline. A connected client gets the loading-picture
            // template and a disconnected one the notice-picture template.
            if (pos == DefinitionPos.All) {
                StringBuilder sb = new StringBuilder();
                sb.Append(LOCAL_NO_RESULT_TIPS);
                sb.Append("\n");
                sb.Append(isNetWorkConnected ? LOADING_MORE_DATA_TIP : NO_NETWORK_TIP);
                return isNetWorkConnected ? string.Format(_LoadingWithPic, sb.ToString()) : string.Format(_NotifyWithPic, _tipPic, sb.ToString());
            }
            // Comparison columns show just the short no-result span. The default arm returns the
            // span alone for positions other than All, Left and Right.
            switch (pos) {
                case DefinitionPos.Left:
                    return string.Format(_dictMainLeft, _compareNoResult, "", "");
                case DefinitionPos.Right:
                    return string.Format(_dictMainRight, _compareNoResult, "", "");
                default:
                    return _compareNoResult;
            }
        }

        public string ParseDictEntry(RS rs, bool isNetWorkConnected, bool isEE)
        {
            // Single-entry view: offline results and online results go through different
            // renderers, both at position All.
            if (rs.IsLocal) {
                return ParseLocalDefinition(rs, DefinitionPos.All, isNetWorkConnected);
            } else {
                return ParseOnlineDefinition(rs, DefinitionPos.All, isEE);
            }
        }

        /// <summary>
        /// Renders the two sides independently, so one column may be offline and the other online.
        /// Each uses its own position so it gets the matching column template.
        /// </summary>
        public string ParseCompare(RS left, RS right, bool isNetWorkConnected, bool isEE)
        {
            string leftResult;
            if (left.IsLocal) {
                leftResult = ParseLocalDefinition(left, DefinitionPos.Left, isNetWorkConnected);
            } else {
                leftResult = ParseOnlineDefinition(left, DefinitionPos.Left, isEE);
            }

            string rightResult;
            if (right.IsLocal) {
                rightResult = ParseLocalDefinition(right, DefinitionPos.Right, isNetWorkConnected);
            } else {
                rightResult = ParseOnlineDefinition(right, DefinitionPos.Right, isEE);
            }
            return string.Format(BaseParser._vpage_dict_compare, leftResult, rightResult);
        }

        /*SRD Item8-4-8*/
        /*Home Page ,Left center right*/
        public string ParseHomePage(string homeStr)
        {
            // Empty input skips parsing and returns the cached page, which is empty before the
            // first successful parse.
            if (!string.IsNullOrEmpty(homeStr)) {
                try {
                    // The input is recorded before parsing. If parsing throws, the same string
                    // later returns the earlier cached page without another attempt.
                    if (homeStr != _homePageData) {
                        _homePageData = homeStr;
                        // Offline data carries a "Local" prefix. Substring(5) removes those five
                        // letters, so "Local<home>..." becomes "<home>...".
                        if (homeStr.StartsWith("Local")) {
                            homeStr = homeStr.Substring(5);
                            XmlDocument xmlDoc = new XmlDocument();
                            xmlDoc.LoadXml(homeStr);
                            XmlElement root = xmlDoc.DocumentElement;
                            XmlNodeList sensNode = root.GetElementsByTagName("sen");
                            XmlNodeList wdsNode = root.GetElementsByTagName("wd");
                            XmlNodeList addedWdsNode = root.GetElementsByTagName("added");

                            // The first sen element holds the daily-sentence JSON. A missing
                            // element makes indexing throw, and the catch keeps the old cache.
                            string colTop = ParseHomeTop(sensNode[0], true);
                            // Offline middle row: the empty left column plus the empty middle
                            // placeholder. The right column is a third argument, which _threeCol
                            // does not render.
                            string colMid = string.Format(_threeCol,
                                ParseHomeLeft(wdsNode[0], true),
                                _homeColMidEmpty,
                                ParseHomeRight(addedWdsNode[0].ChildNodes));
                            // The hot-news column and the app column are built the same way for
                            // offline and online pages.
                            string colRSS = ParseRSSNews();
                            string colApp = ParseLearnApp();
                            _homePageCache = string.Format(_home, colTop, colMid, string.Format(_homebottom, colRSS, colApp));
                        } else {
                            // Online pages parse the whole string as XML and also read album
                            // entries for the picture column.
                            XmlDocument xmlDoc = new XmlDocument();
                            xmlDoc.LoadXml(homeStr);

                            XmlElement root = xmlDoc.DocumentElement;
                            XmlNodeList sensNode = root.GetElementsByTagName("sen");
                            XmlNodeList wdsNode = root.GetElementsByTagName("wd");
                            XmlNodeList pics = root.GetElementsByTagName("album");
                            XmlNodeList addedWdsNode = root.GetElementsByTagName("added");

                            string colTop = ParseHomeTop(sensNode[0], false);
                            //SRD 8-4-3
                            string colMid = string.Format(_threeCol, ParseHomeMid(pics[0].ChildNodes), ParseHomeLeft(wdsNode[0], false), ParseHomeRight(addedWdsNode[0].ChildNodes));
                            //SRD 8-4-4
                            string colRSS = ParseRSSNews();

                            // The bottom row nests inside _home's {2} slot.
                            string colApp = ParseLearnApp();
                            _homePageCache = string.Format(_home, colTop, colMid, string.Format(_homebottom, colRSS, colApp));
                        }
                    }

                } catch (Exception) {
                    //ignore
                }

            }
            // Returns the static cache in every case, whether freshly built, reused or unchanged
            // after a failure.
            return _homePageCache;
        }

        /*8-4-10 解析设置*/
        public string ParseSetting()
        {
            // Each tab is built before the layout is chosen. The argument order below must follow
            // the tab order in the chosen template.
            string generalSettin = ParseGeneralSetting();
            string captureSetting = ParseCaptureSetting();
            string proxySetting = ParseProxySetting();
            string updateSetting = ParseUpdateSetting();
            string aboutSetting = ParseAboutSetting();
            // When translation is enabled, the translation-mode tab goes third, matching the extra
            // tab link in that template.
            if (SettingHelper.TranslatorEnable) {
                string popularSetting = ParsePopularTranslateModelSetting();
                return string.Format(_settingContentTranslatorEnable ,
                    generalSettin, captureSetting,popularSetting, proxySetting, updateSetting,  aboutSetting);
            } else {
                return string.Format(_settingContent,
                    generalSettin, captureSetting, proxySetting, updateSetting,  aboutSetting);
            }
        }

        /*8-4-11 解析常规设置*/
        private string ParseGeneralSetting()
        {
            // Each setting picks CHECKED or UNCHECKED, which lands as a bare attribute in its
            // checkbox.
            string autorun = string.Format(_autorun, SettingHelper.AutoRun ? CHECKED : UNCHECKED);
            string startToTray = string.Format(_startToTray, SettingHelper.OnstartToTray ? CHECKED : UNCHECKED);
            string showToday = string.Format(_showToday, SettingHelper.ShowToday ? CHECKED : UNCHECKED);
            string checkDefaultHPAndEngine = string.Format(_checkDefaultHPAndEngine, SettingHelper.CheckDefaultHP ? CHECKED : UNCHECKED);
            string closeToTray = string.Format(_closeToTray, SettingHelper.CloseToTray ? CHECKED: UNCHECKED);

            string doubleCtrl = string.Format(_doubleCtrl, SettingHelper.EnableDoubleCtrl ? CHECKED : UNCHECKED);
            string showInNewTab = string.Format(_showInNewTab, SettingHelper.ForceNewTab ? CHECKED : UNCHECKED);
            // The stored hotkey is converted to display text for the read-only box.
            string hideShowWinHotkey = string.Format(_hideShowWinHotkey, Win32.GetHotketString(SettingHelper.HideShowWindowHotKey));

            return string.Format(_generalSetting, autorun, startToTray, showToday, checkDefaultHPAndEngine, closeToTray, doubleCtrl, showInNewTab, hideShowWinHotkey);

        }

        /*8-4-12 解析取词设置*/
        private string ParseCaptureSetting()
        {
            // Two accumulators, one for the screen-capture section and one for the
            // selection-translate section of _captureSetting.
            StringBuilder hover = new StringBuilder();
            StringBuilder select = new StringBuilder();

            string mousegesture = string.Format(_mouseGesture, SettingHelper.EnableMouseGesture ? CHECKED : UNCHECKED);
            string ocr = string.Format(_ocr, SettingHelper.EnableOCR ? CHECKED : UNCHECKED);

            string ocrlanguage = string.Empty;
            // The OCR language selector appears only when Chinese OCR data exists. Otherwise its
            // slot is an empty string.
            if (SettingHelper.ChsOcrDataExist()) {

                int ocrLang = SettingHelper.OCRLanguage;
                // A stored value other than 0, 1033 or 2052 marks no option, so the browser shows
                // the first option.
                ocrlanguage = string.Format(_ocrLanguage, ocrLang == 0 ? SELECTED : "", ocrLang == 1033 ? SELECTED : "", ocrLang == 2052 ? SELECTED : "");
            }

            string captureChinese = string.Format(_captureChinese, SettingHelper.EnableCaptureChinese ? CHECKED : UNCHECKED);
            string captureSystem = string.Format(_captureSystem, SettingHelper.EnableCaptureSystemUI ? CHECKED : UNCHECKED);


            // Modifier values 0, 2, 4 and 1 map to the four select slots in option order. Any
            // other value leaves all four unmarked.
            int hstate = SettingHelper.HoverCaptureModifierKey;
            string hoverhotkey = string.Format(_hoverHotKey,
                hstate == 0 ? SELECTED : "",
                hstate == 2 ? SELECTED : "",
                hstate == 4 ? SELECTED : "",
                hstate == 1 ? SELECTED : "");

            // Append order sets display order: on/off hotkey, modifier select, OCR language,
            // gesture, OCR, Chinese capture, system-UI capture.
            hover.AppendFormat(_hoverOnOffHotkey, Win32.GetHotketString(SettingHelper.HoverOnOffHotKey));
            hover.Append(hoverhotkey);
            hover.Append(ocrlanguage);
            hover.Append(mousegesture);
            hover.Append(ocr);

            hover.Append(captureChinese);
            hover.Append(captureSystem);


            // The selection hotkey and the icon option fill the second section.
            string select_hotkey = Win32.GetHotketString(SettingHelper.SelectOnOffHotkey);

            string showSelectIcon = string.Format(_showSelectIcon, SettingHelper.ShowSelectIcon ? CHECKED : UNCHECKED);
            select.AppendFormat(_selectOnOffHotkey, select_hotkey);
            select.Append(showSelectIcon);

            return string.Format(_captureSetting, hover.ToString(), select.ToString());
        }

        /// <summary>
        /// 热点翻译模式
        /// </summary>
        /// <returns></returns>
        private string ParsePopularTranslateModelSetting() {
            // Radio buttons need checked="checked", so CHECKED_PAIR is used instead of the bare
            // word. At most one radio gets it. If the stored mode matches none of the five values,
            // none is checked.
            PopularNowTranslateModel model = SettingHelper.PopularTranslateModel;
            string ss_model = string.Format(_PopularSSModel, SettingHelper.PopularTranslateModel == PopularNowTranslateModel.SS ? CHECKED_PAIR : "");            
            string tb_model = string.Format(_PopularTBModel, SettingHelper.PopularTranslateModel == PopularNowTranslateModel.TB ? CHECKED_PAIR : "");
            string sp_model = string.Format(_PopularSPModel, SettingHelper.PopularTranslateModel == PopularNowTranslateModel.SP ? CHECKED_PAIR : "");
            string tp_model = string.Format(_PopularTPModel, SettingHelper.PopularTranslateModel == PopularNowTranslateModel.TP ? CHECKED_PAIR : "");
            string na_model = string.Format(_PopularNAModel, SettingHelper.PopularTranslateModel == PopularNowTranslateModel.NA ? CHECKED_PAIR : "");
            return string.Format(_PopularSetting, ss_model, tb_model, sp_model, tp_model, na_model);
        }

        /*8-4-12 解析代理设置*/
        private string ParseProxySetting()
        {
            // The server address and both credentials are HTML-encoded before going into value
            // attributes. The port is inserted as returned.
            bool enableProxy = SettingHelper.EnableProxy;
            string proxyServer = string.Format(_proxyServer, HttpUtility.HtmlEncode(SettingHelper.ProxyServer), SettingHelper.ProxyPort);
            ProxyAccount proxyAccount = SettingHelper.GetProxyAccount();
            string account = string.Empty, password = string.Empty;
            // With no stored account, both fields are shown empty.
            if (proxyAccount != null) {
                account = proxyAccount.UserName;
                password = proxyAccount.PassWord;
            }
            string proxyAuth = string.Format(_proxyAccount, HttpUtility.HtmlEncode(account), HttpUtility.HtmlEncode(password));
            return string.Format(_proxySetting, enableProxy ? CHECKED : UNCHECKED, proxyServer, proxyAuth);
        }

        /*8-4-13 解析软件更新设置*/
        private string ParseUpdateSetting()
        {
            // Only the automatic-update checkbox depends on a setting. The rest of the tab is
            // fixed.
            return string.Format(_updateSetting, SettingHelper.AutoUpdate ? CHECKED : UNCHECKED);
        }

        /*8-4-14 解析关于*/
        private string ParseAboutSetting()
        {
            // Shows the version of the assembly this code is in.
            Version v = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            return string.Format(_aboutSetting, v.ToString());
        }

        /*8-4-9 解析软件扩展*/
        public string ParseApp()
        {
            // The extensions tab always gets empty slots for extra apps and extra content.
            string exts = "";

            exts = string.Format(_extensions , "" , "");

            // Records an instrumentation event each time the apps page is built. ParseSkin builds
            // the same markup without it.
            InstrumentationHelper.AddPluginAppInstrumentation();

            return string.Format(_appContent, exts, GenerateSkinInfo());
        }

        /*8-4-15 解析皮肤*/
        public string ParseSkin()
        {
            // Same layout as ParseApp, without the instrumentation call.
            return string.Format(_appContent, string.Format(_extensions, "", ""), GenerateSkinInfo());
        }

        public string GenerateSkinInfo()
        {
            // Skin order follows the order returned by Theme.GetAllSkinsNames. Each name becomes
            // one item after the three built-in skins in _skins, and an empty array leaves just
            // those three.
            string[] localSkins = Theme.GetAllSkinsNames();
            StringBuilder allSkinInfo = new StringBuilder();
            foreach (string skinName in localSkins) {
                allSkinInfo.AppendFormat(_skinItem, skinName);
            }
            return string.Format(_skins, allSkinInfo.ToString());
        }
    }
}
