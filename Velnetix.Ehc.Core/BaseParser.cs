/*
 * Builds HTML fragments for a dictionary result page from lookup data (RS, HW, PRON, INF, SENS,
 * SEN, SENT_P) by filling the static format-string templates declared at the top of the class.
 * Most Parse methods render one section and return an empty string when their input is null or
 * empty, so callers can drop the results straight into an outer template. ParseDefCntr is the main
 * path: it decides which definition blocks are visible, builds their header bar, and delegates to
 * ParseC_DEF, ParseH_DEF and ParseWebDef, which go through ParseSENS and ParseSEN down to
 * clickable words. Clickable words and buttons call host methods on window.external, with the
 * script text built by ParseQueryWordFromSelf. Example sentences go through ParseSENT and
 * ParseSentPair, which turn inline markers into highlight and alignment spans; the class has no
 * instance fields.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Velnetix.Ehc.Core.EhcAPI;
using Velnetix.Ehc.Core.Text;
namespace Velnetix.Ehc.Core
{
    public class BaseParser
    {
        /// <summary>
        /// Caps how many numbered senses are rendered for one part of speech in ParseSENS and
        /// ParseWebDef; with 8 SEN entries only the first 5 appear, numbered 1 to 5.
        /// </summary>
        protected const int MAX_NUMBER_OF_DEF = 5;
        protected const string MT_TIPS = "计算机翻译:";
        /// <summary>
        /// Bit mask tested against a sentence's M value in ParseSentenceAudioKTV: 16 is bit 4, so M
        /// = 18 adds the video button while M = 2 gives audio only.
        /// </summary>
        protected const int KTV_FLAG = 16;

        protected const string WEB_POS_TIP = "网络释义";
        protected const string EC_FULL_TIP = "英汉释义";
        protected const string CE_FULL_TIP = "汉英释义";
        protected const string EE_FULL_TIP = "英英释义";
        protected const string CC_FULL_TIP = "汉汉释义";

        protected const string EC_TIP = "英汉";
        protected const string CE_TIP = "汉英";
        protected const string EE_TIP = "英英";
        protected const string CC_TIP = "汉汉";

        /// <summary>
        /// A SENS whose POS equals this value holds web definitions: ParseWebDef looks for it,
        /// ParseC_DEF returns nothing when the first SENS has it, and ParseSENS renders neither a
        /// POS label nor numbered entries for it.
        /// </summary>
        protected const string WEB_POS = "web";

        protected const string LOCAL_NO_RESULT_TIPS = "本地查询无相关结果。";
        /// <summary>
        /// Holds raw HTML and a click handler; it is placed into _notify as is, not escaped.
        /// </summary>
        protected const string ONLINE_NO_RESULT_TIPS = "对不起，没有找到您要查询的相关结果...<br/>要不您去必应搜索一下？<a href='#' onclick=\"window.external.SearchOnBing('ENKHL');\">点击搜索</a>";
        protected const string LOADING_MORE_DATA_TIP = "正在进行在线查询...若3秒后页面未刷新，请<a href='#' onclick=\"window.external.SearchOnBing('ENKHL');\">进行在线搜索</a>。";
        protected const string NO_NETWORK_TIP = "暂时无法连接服务器获取更多释义，请检查网络连接或稍后再试。";

        /// <summary>
        /// Title limits used by ParseMTTitle: Chinese queries are cut at 25 characters, all others
        /// at 50, with "..." appended.
        /// </summary>
        protected const int MT_CHINESE_TITLE_LENGTH = 25;
        protected const int MT_ENGLISH_TITLE_LENGTH  = 50;
        /// <summary>
        /// Number of ';' segments kept by TextTrimmer.TrimBySegmentCount when a SENS carries a
        /// plain DEF string instead of SEN entries.
        /// </summary>
        protected const int MAX_SEGMENT_COUNT = 3;
        /// <summary>
        /// GetInternalQueryHtmlForEmbeddedEngSegment splits on these separators and rejoins the
        /// trimmed pieces with _SeparatorInText, so "a;b" is shown as "a; b".
        /// </summary>
        protected static string[] _segmentSeparators = new string[] { ";" };

        protected readonly static string _SeparatorInText = "; " ;



        //vpage_dict
        protected static string _vpage_dict =
            "<div id=\"vpage_dict\">{0}{1}</div>";

        protected static string _vpage_dict_compare =
            "<div id=\"vpage_dict_compare\">{0}{1}</div>";

        //dictmain
        protected static string _dictMain =
            "<div id=\"dictmain\" class=\"dictmain\">{0}{1}{2}</div>";
        protected static string _dictMainLeft =
            "<div id=\"dictmain1\" class=\"dictmain1\">{0}{1}{2}</div>";
        protected static string _dictMainRight =
            "<div id=\"dictmain2\" class=\"dictmain2\">{0}{1}{2}</div>";

        //dictsdym
        protected static string _dym_content =
            "<div id=\"dym_content\"><p>您要找的是不是:</p>{0}{1}{2}{3}</div>";
        protected static string _dym_content_bing =
            "<div id=\"dym_content\" style=\"position:relative;height:90px;overflow-y:hidden\">{0}{1}{2}{3}</div>";
        protected static string _dym_ph =
            "<div class=\"dym_col\"><h2>音近词</h2><div>{0}</div></div>";
        protected static string _dym_ph_bing =
            "<div>音近词 : {0}</div>";

        /// <summary>
        /// {0} is the audio hash passed to PlayAudio, {1} the onclick script from
        /// ParseQueryWordFromSelf, {2} the visible word; the _bing variant uses the same indices in
        /// a different order.
        /// </summary>
        protected static string _dym_ph_Item =
            "<p><span class=\"aud\" onclick='window.external.PlayAudio(\"{0}\", true)' title=\"点击朗读\"></span><a href='#' onclick=\"{1}\">{2}</a></p>";
        protected static string _dym_ph_Item_bing =
            "<a href='#' onclick=\"{1}\"> {2} </a><span class=\"audforbingresult\" onclick='window.external.PlayAudio(\"{0}\", true)' title=\"点击朗读\"></span>";
        protected static string _dym_sp =
            "<div class=\"dym_col\"><h2>形近词</h2>{0}</div>";
        protected static string _dym_sp_bing =
            "<div>形近词 : {0}</div>";
        protected static string _dym_sp_Item =
            "<p><a href='#' onclick=\"{0}\">{1}</a></p> ";
        protected static string _dym_sp_Item_bing =
            "<a href='#' onclick=\"{0}\">{1}</a> ";

        protected static string _dym_py =
            "<div class=\"dym_col\"><h2>音转字</h2>{0}</div>";
        protected static string _dym_py_Item =
            "<p><a href='#' onclick=\"{0}\">{1}</a></p>";
        protected static string _dym_py_bing =
            "<div>音转字 : {0}</div>";
        protected static string _dym_py_Item_bing =
            "<a href='#' onclick=\"{0}\">{1}</a> ";

        /// <summary>
        /// {0} is the query text; the block is absolutely positioned at the bottom of the
        /// fixed-height, overflow-hidden _dym_content_bing container.
        /// </summary>
        protected static string _dym_online =
                        "<div style=\"height:16px;padding:3px 0;border-top:2px solid #eee;position:absolute;bottom:0px;left:0;width:100%;\"><a href=\"#\" onclick=\"window.external.SearchOnBing('ENKHL');\"  style=\"color:#000;font-weight:bold; display:block; height:16px; cursor:pointer;text-decoration:none;\"><span style=\"float:left;\">去Bing搜索<span style=\"color:red\">\"{0}\"</span>?</span><span style=\"float:right;color:blue;font-weight:normal;\">查看全部搜索结果&gt;&gt;</span></a></div>";

        //worddictd
        protected static string _wordAudio =
            "<span class=\"aud\" onclick='window.external.PlayAudio(\"{0}\",true)' title=\"点击朗读\"></span>";
        /// <summary>
        /// {0} is the word, sitting between &amp;quot; entities inside a double-quoted onclick; {1}
        /// is the position name used in the element id, and _addedWord appends "ed" so both states
        /// get different ids for the same position.
        /// </summary>
        protected static string _addWord =
            "<span id=\"add{1}\" class=\"add\" href=\"#addWord\" onclick=\"window.external.AddToNewWordList(&quot;{0}&quot;,this.id);\" title=\"添加到生词本\"></span>";
        protected static string _addedWord =
            "<span id=\"add{1}ed\" class=\"added\" href=\"#addedWord\" onclick=\"window.external.RemoveFromNewWordList(&quot;{0}&quot;,this.id);\" title=\"{0} 已添加到生词本，点击删除\"></span>";

        //dictarea
        protected static string _dictArea =
            "<div id=\"dictarea\"><div class=\"dictbar\">{0}</div><div class=\"dictcontent\">{1}</div></div>";
        protected static string _dictComeFrom =
            "<div class=\"defBarStemFyi\">[ 跳转自 {0} ]</div>";
        /// <summary>
        /// Five slots: prefix content, title, pronunciations, then two action fragments inside
        /// defBarAct.
        /// </summary>
        protected static string _dictbarcont =
            "<div class=\"dictbarcont\">{0}<span class=\"defBarTitle\">{1}</span><span class=\"defBarProns\">{2}</span><span class=\"defBarAct\">{3}{4}</span></div>";
        protected static string _defBarPronsTag =
            "<span class=\"defBarProns\">{0}: </span>";
        /// <summary>
        /// {0} is an optional language tag built from _defBarPronsTag (empty for pinyin), {1} the
        /// pronunciation, wrapped in brackets.
        /// </summary>
        protected static string _defBarProns =
            "{0}[{1}]&nbsp;&nbsp;";

        //dyndefdata
        protected static string _dyndefdata =
            "<div class=\"dyndefdata\">{0} {1}</div>";

        //dictsubbar
        protected static string _dictsubbar =
            "<div class=\"dictsubbar\"><span class=\"dictInfl\">{0}</span></div>";
        protected static string _dictinf =
            "<a href='#' title=\"{0}\" onclick=\"{1}\">{2}</a>&nbsp;&nbsp;&nbsp;";

        //defcntr
        protected static string _defCntr =
"<div class=\"defCntr\"><div class=\"defInnerCntr\">{0}{1}{2}{3}</div></div>";

        protected static string _acdBar =
            "<DIV class=\"acdBar\">{0}<SPAN class=\"defLangTitle\">{1}</SPAN></DIV>";
        /// <summary>
        /// {0} and {2} are the radio values, {1} and {3} their labels, and {4} is appended to the
        /// group name so each pane's pair acts on its own; this variant checks the first
        /// (cross-language) option, _switchRadioDefaultHomo checks the second.
        /// </summary>
        protected static string _switchRadioDefaultCross =
            "<SPAN class=\"defLangViewBtns\"><LABEL><INPUT class=\"dl_cross\" type=\"radio\" name=\"rdlg{4}\" checked=\"checked\" value=\"{0}\" onclick=\"Lingo.onSetDefLangView(this);\" onfocus=\"this.blur();\">{1}</LABEL><LABEL><INPUT class=\"dl_homo\" type=\"radio\" name=\"rdlg{4}\" value=\"{2}\" onclick=\"Lingo.onSetDefLangView(this);\" onfocus=\"this.blur();\">{3}</LABEL></SPAN>";
        protected static string _switchRadioDefaultHomo =
            "<SPAN class=\"defLangViewBtns\"><LABEL><INPUT class=\"dl_cross\" type=\"radio\" name=\"rdlg{4}\" value=\"{0}\" onclick=\"Lingo.onSetDefLangView(this);\" onfocus=\"this.blur();\">{1}</LABEL><LABEL><INPUT class=\"dl_homo\" type=\"radio\" name=\"rdlg{4}\" checked=\"checked\"  value=\"{2}\" onclick=\"Lingo.onSetDefLangView(this);\" onfocus=\"this.blur();\">{3}</LABEL></SPAN>";

        /// <summary>
        /// _defECacdBar and _defEEacdBar share one shape: {0} is the CSS class, {1} an attribute
        /// string (empty or an inline display:none style) and {2} the content.
        /// </summary>
        protected static string _defECacdBar =
            "<div class=\"{0}\" {1}>{2}</div>";
        protected static string _defEEacdBar =
            "<div class=\"{0}\" {1}>{2}</div>";
        protected static string _defWebacdBar =
            "<div class=\"defCnt_web\"><div class=\"acdBar\"><span>网络释义</span></div><div class=\"defPos\">&nbsp;</div><div class=\"defCnt\">{0}</div></div>";

        protected static string _defInnerCntr =
                "<div class=\"defInnerCntr\">{0}</div>";
        protected static string _defCnt =
                                "<div class=\"defCnt\">{0}</div>";
        protected static string _defGroup =
                                "<div class=\"defGroup\">{0}</div>";
        protected static string _defPos =
                                "<div class=\"defPos\">{0}.</div>";
        /// <summary>
        /// {0} is the 1-based sense number, {1} the definition HTML.
        /// </summary>
        protected static string _defEntry =
                                "<div><span>{0}</span>{1}&nbsp;</div>";
        protected static string _defOneLineEntry =
                                "<div>{0}&nbsp;</div>";

        /// <summary>
        /// {0} number, {1} definition HTML, {2} the related-search link, {3} the decoded source
        /// URL, {4} the shown host name.
        /// </summary>
        protected static string _webDefEntry =
                                "<div><span>{0}</span>{1}&nbsp;{2}</br><a class=\"sent_src\" href=\"{3}\" target=\"blank\">{4}</a></div>";

        protected static string _webDefSearch = 
                                "&nbsp;&nbsp;&nbsp;<a href=\"#\" onclick='window.external.SearchOnBingWith(\"BDCCK2\",\"{0}\");return false;'>相关网页</a>";

        /// <summary>
        /// {0} is the onclick script, {1} the visible word.
        /// </summary>
        protected static string _QueryableWord =
                                            "<a title=\"点击获取释义\" href='#' onclick=\"{0}\">{1}</a>";

        //sentarea
        protected static string _sentArea =
            "<div class=\"sentarea\"><div class=\"sentcontent\">{0}</div></div>";
        protected static string _dynsentdata =
            "<div class=\"sentInnerCntr\"><div class=\"acdBar\"><span>例句用法</span></div><ol start=\"1\">{0}</ol></div>";
        protected static string _sentenceAudKTV =
            "<span class=\"aud\" onclick='window.external.PlayAudio(\"{0}\",false)' title=\"点击朗读\"></span><span class=\"ktv\" onclick='window.external.PlayVideo(\"{1}\");' title=\"点击观看视频\"></span>";
        protected static string _sentenceAud =
                            "<span class=\"aud\" onclick='window.external.PlayAudio(\"{0}\",false)' title=\"点击朗读\"></span>";
        /// <summary>
        /// {0} English sentence HTML, {1} audio/video buttons, {2} Chinese sentence HTML, {3}
        /// source URL, {4} source host name.
        /// </summary>
        protected static string _sentPair =
            "<li class=\"sentPair\"><span class=\"sent_en\">{0}</span>&nbsp;{1}<br><span class=\"sent_cn\">{2}</span><br><a class=\"sent_src\" href=\"{3}\" target=\"blank\">{4}</a></li>";
        protected static string _sentPair_MT =
                            "<br><div class=\"acdBar\"><span>{0}</span></div><div class=\"mtresult\"><span class=\"sent_en\">{1}</span><span class=\"sent_cn\">{2}</span></div>";

        protected static string _notify =
            "<br/><br/><div id=\"notify\" class=\"notify\">{0}</div>";
        protected static string _notifyLeft =
                    "<br/><br/><div id=\"notifyLeft\" class=\"notify\">{0}</div>";
        protected static string _notifyRight =
                    "<br/><br/><div id=\"notifyRight\" class=\"notify\">{0}</div>";

        protected static string _NotifyWithPic =
            "<div class=\"NotifyWithPic\">{0}<span>{1}</span></div>";

        protected static string _LoadingWithPic =
                        "<div class=\"QueryLoading\"><div class=\"QueryLoadingContainer\"><img src=\"img/load.gif\"/></div><span>{0}</span></div>";

        protected static string _tipPic =
                    "<img src=\"img/MainTipBG.gif\"/>";
        /// <summary>
        /// The query is placed between &amp;quot; entities because this script ends up inside a
        /// double-quoted onclick attribute; "return false" keeps the '#' link from navigating.
        /// </summary>
        protected static string _queryWordFromSelf =
                    "window.external.QueryWordFromSelf(&quot;{0}&quot;);return false;";


        /// <summary>
        /// 如果不是中文检索词，那么返回检索词读音的Html片段。反之返回空字符串。
        /// </summary>
        /// <param name="rs"></param>
        /// <returns></returns>
        protected string ParseWordAudio(RS rs)
        {

            // Chinese queries get no audio button, even when a signature is present.
            if (TextHelper.GetLanguageFromString(rs.Q) == TextHelper.LANG_ZHCHS) return "";

            // Any missing link in rs.LEX.HW.SIG gives an empty result instead of a button with an
            // empty hash.
            if (rs.LEX == null || rs.LEX.HW == null || string.IsNullOrEmpty(rs.LEX.HW.SIG)) return "";

            return string.Format(_wordAudio, rs.LEX.HW.SIG);
        }

        /** 添加生词/已添加生词 */
        public string ParseAddWord(string word, DefinitionPos pos)
        {
            // An empty word yields no button at all.
            if (string.IsNullOrEmpty(word)) return string.Empty;

            // Membership in the new-word list decides which state is rendered; both templates get
            // the same id suffix from pos, e.g. Left gives id "addLeft" or "addLefted".
            if (SqlCeBase.IsInNWL(word))
            {
                return string.Format(_addedWord, ParserHelper.UnescapesForHtml(word), pos.ToString());
            }
            else
            {
                return string.Format(_addWord, ParserHelper.UnescapesForHtml(word), pos.ToString());
            }
        }

        protected string ParseDymPH(HW[] hwArray)//音近词
        {
            if (hwArray == null || hwArray.Length == 0) return "";
            StringBuilder builder = new StringBuilder();


            foreach (HW hw in hwArray)
            {

                // SIG feeds the audio button, V is both the visible text and the word queried on
                // click.
                builder.Append(string.Format(_dym_ph_Item_bing, hw.SIG, ParseQueryWordFromSelf(hw.V), ParserHelper.UnescapesForText(hw.V)));
            }
            // Items are wrapped in the section template only when at least one exists, so an empty
            // section never shows its heading.
            return string.Format(_dym_ph_bing, builder.ToString());
        }

        protected string ParseDymSP(HW[] hwArray)//形近词
        {
            if (hwArray == null || hwArray.Length == 0) return "";
            StringBuilder builder = new StringBuilder();

            foreach (HW hw in hwArray)
            {
                // Unlike ParseDymPH, no audio button is added for these entries.
                builder.Append(string.Format(_dym_sp_Item_bing, ParseQueryWordFromSelf(hw.V), ParserHelper.UnescapesForText(hw.V)));
            }
            return string.Format(_dym_sp_bing, builder.ToString());
        }

        protected string ParseDymPY(HW[] hwArray)//音转字
        {
            if (hwArray == null || hwArray.Length == 0) return "";
            StringBuilder builder = new StringBuilder();

            foreach (HW hw in hwArray)
            {
                // Same item shape as ParseDymSP: onclick script plus unescaped visible text.
                builder.Append(string.Format(_dym_py_Item_bing, ParseQueryWordFromSelf(hw.V), ParserHelper.UnescapesForText(hw.V)));
            }
            return string.Format(_dym_py_bing, builder.ToString());
        }

        protected string ParseDymOnline(string query)//联网补充
        {
            if (string.IsNullOrEmpty(query)) return "";
            // An empty query suppresses the whole search footer.
            return string.Format(_dym_online, ParserHelper.UnescapesForText(query));
        }


        /// <summary>
        /// 拼装Div#dictbar,Class=dictbar里包含的DIV，也就是黄色条里的信息，包含正体和音标信息和它的横线。
        /// 返回示例
        /// <div class="dictbarcont"><span class="defBarTitle">love</span> <span class="defBarProns">[lʌv]</span><span class="defBarProns">[lʌv]</span></div>
        /// </summary>
        /// <param name="pronArray">灵格斯返回的PRON数组</param>
        /// <returns></returns>
        protected string ParseDictBarCont(PRON[] pronArray)
        {
            if (pronArray == null || pronArray.Length == 0) return "";

            StringBuilder defMainResultBuil = new StringBuilder();
            foreach (PRON pron in pronArray)
            {
                // Pinyin entries get no language tag; any other entry is prefixed with its L
                // value, e.g. L "US" and V "lʌv" give a tagged span followed by "[lʌv]" and two
                // non-breaking spaces.
                if (pron.L == "PY")
                {
                    defMainResultBuil.Append(
                        string.Format(_defBarProns, "", ParserHelper.UnescapesForText(pron.V)));
                }
                else
                {
                    defMainResultBuil.Append(
                        string.Format(_defBarProns,
                            string.Format(_defBarPronsTag, pron.L),
                            ParserHelper.UnescapesForText(pron.V)));
                }
            }
            return defMainResultBuil.ToString();
        }

        /// <summary>
        /// 跳转自原来的查询词
        /// </summary>
        /// <param name="originalQuery"></param>
        /// <param name="newQuery"></param>
        protected string ParseComeFrom(string originalQuery, string newQuery)
        {
            // A null newQuery means no redirect happened, so no "jumped from" note is shown.
            if (newQuery == null) return string.Empty;

            // newQuery is unescaped before the comparison so an escaped form of the same text
            // counts as equal.
            newQuery = ParserHelper.UnescapesForText(newQuery);

            // The comparison ignores case, so "Love" and "love" produce no note.
            if (string.Compare(originalQuery, newQuery, true) == 0) return "";

            return string.Format(_dictComeFrom, originalQuery);
        }

        /// <summary>
        /// 拼装原词形转换信息#dictsubbar
        /// eg:
        /// <div class="dictsubbar"><span class="dictInfl">现在复数: <a href="/word-id/abandons">abandons</a>;过去分词/过去式: <a href="/word-id/abandoned">abandoned</a>;现在分词: <a href="/word-id/abandoning">abandoning</a></span></div>
        /// </summary>
        /// <param name="infArray">灵格斯返回的INF数组</param>
        /// <returns></returns>
        protected string ParseDictsubbar(INF[] infArray)
        {
            if (infArray == null || infArray.Length == 0) return "";

            StringBuilder subrBarResultBuil = new StringBuilder();
            //IEs里面是原词形，T是词形的类型

            Dictionary<string, string> mapper = new Dictionary<string, string>();

            foreach (INF inf in infArray)
            {
                // Only inflection types known to ParserHelper._inflMapping are shown, and type "s"
                // is always skipped.
                if (ParserHelper._inflMapping.ContainsKey(inf.T) && inf.T != "s")
                {
                    // Entries are grouped by inflected form, so one form serving two types appears
                    // once with both labels joined by a full-width semicolon, e.g.
                    // "labelA；labelB".
                    if (mapper.ContainsKey(inf.IE))
                    {
                        mapper[inf.IE] = mapper[inf.IE] + "；" + ParserHelper._inflMapping[inf.T];
                    }
                    else
                    {
                        mapper.Add(inf.IE, ParserHelper._inflMapping[inf.T]);
                    }
                }
            }

            foreach (KeyValuePair<string, string> kv in mapper)
            {
                // Each link's title is the joined type labels, its click queries the inflected
                // form and its text is the unescaped form.
                subrBarResultBuil.Append(
                    string.Format(_dictinf,
                                         kv.Value,
                                         ParseQueryWordFromSelf(kv.Key),
                                         ParserHelper.UnescapesForText(kv.Key))
                                );

            }

            // If no INF entry qualifies, the dictsubbar wrapper is still returned with empty
            // content rather than an empty string.
            return string.Format(_dictsubbar,
                                 subrBarResultBuil.ToString());
        }
        /// <summary>
        /// 拼装词组信息
        /// </summary>
        /// <param name="hwArray"></param>
        /// <returns></returns>
        protected string ParsePHRASE(HW[] hwArray)
        {
            StringBuilder builder = new StringBuilder();

            if (hwArray == null || hwArray.Length == 0) return "";

            return builder.ToString();
        }



        /// <summary>
        /// 拼装三片区域中左边或右边的大片区域，可以是英文片中文，也可以是中文片英
        /// 每一个英文词或中文词都支持查询功能
        /// </summary>
        /// <param name="rs"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        protected string ParseDefCntr(RS rs, DefinitionPos pos, bool isEE)
        {

            // Precondition: rs.OriginalQ must be non-empty; its first character alone decides
            // whether the query counts as Chinese, which selects CE/CC versus EC/EE labels and
            // classes.
            bool isChinese = TextHelper.IsChinese(rs.OriginalQ[0]);

            string defBarResult = string.Empty;//黄色条

            string CDEF_R = string.Empty;    //英汉结果
            string HDEF_R = string.Empty;    //英英结果
            string webDefResult = string.Empty;    //网络结果
            string notifyResult = string.Empty;//最终的通知信息

            //=====
            if (rs.IsLocal)
            {
                // Local results only have the cross-language block, always shown and with no web
                // or same-language block.
                CDEF_R = ParseC_DEF(rs.LEX.C_DEF, isChinese,true);
            }
            else
            {
                //1)离线英汉结果中，如果没有离线英英结果，那么显示离线英汉结果
                //2)离线的时候不需要拼装网络释义
                CDEF_R = ParseC_DEF(rs.LEX.C_DEF, isChinese, (rs.LEX.H_DEF == null || !isEE));
                // Visibility rules: the cross-language block is shown when there is no H_DEF or
                // isEE is false; the same-language block is shown when there is no C_DEF or isEE
                // is true. With both present and isEE true, C_DEF is hidden and H_DEF shown.
                HDEF_R = ParseH_DEF(rs.LEX.H_DEF, isChinese, (rs.LEX.C_DEF == null ? true : isEE));
                // Web definitions live inside the C_DEF array as the SENS with POS "web";
                // isChinese is passed as the segment flag.
                webDefResult = ParseWebDef(rs.LEX.C_DEF, isChinese);
            }

            //拼装#defCntr下的一层#defInnerCntr
            //拼装英汉

            //拼装区块的菜单，根据OriginalQ来判断是中还是英
            //如果是离线结果就直接用英汉或汉英的菜单栏。

            if (rs.IsLocal)
            {
                // Local results get a plain header with no language switch.
                defBarResult = string.Format(_acdBar,
                                      string.Empty,
                                      isChinese ? CE_FULL_TIP : EC_FULL_TIP
                                     );
            }
            else if (CDEF_R != string.Empty && HDEF_R != string.Empty)
            {
                // With both blocks present, a radio pair is added; isEE picks which radio is
                // checked and which full title is shown, and pos keeps the radio group name unique
                // per pane.
                if (isChinese)
                {
                    if (isEE)
                    {
                        //cc
                        defBarResult = string.Format(_acdBar,
                                string.Format(_switchRadioDefaultHomo, 
                                                "ce", CE_TIP, "cc", CC_TIP, pos.ToString()),
                                CC_FULL_TIP);
                    }
                    else
                    {
                        //ce
                        defBarResult = string.Format(_acdBar,
                                string.Format(_switchRadioDefaultCross,
                                                "ce", CE_TIP, "cc", CC_TIP, pos.ToString()),
                                CE_FULL_TIP);
                    }
                }
                else if (isEE)
                {
                    // English query, same-language view: the second radio ("ee") is checked.
                    defBarResult = string.Format(_acdBar,
                                string.Format(_switchRadioDefaultHomo,
                                                "ec", EC_TIP, "ee", EE_TIP, pos.ToString()),
                                EE_FULL_TIP);
                }
                else
                {
                    // English query, cross-language view: the first radio ("ec") is checked.
                    defBarResult = string.Format(_acdBar,
                                string.Format(_switchRadioDefaultCross,
                                                "ec", EC_TIP, "ee", EE_TIP, pos.ToString()),
                                EC_FULL_TIP);
                }

            }
            else if (CDEF_R != string.Empty)
            {
                // Only one block present: a plain header named after that block, with no switch.
                defBarResult = string.Format(_acdBar,
                                     string.Empty,
                                     isChinese ? CE_FULL_TIP : EC_FULL_TIP
                                    );
            }
            else if (HDEF_R != string.Empty)
            {
                defBarResult = string.Format(_acdBar,
                                     string.Empty,
                                     isChinese ? CC_FULL_TIP : EE_FULL_TIP
                                    );
            }

            // When neither block has content the header is empty, but the container and any web
            // block are still returned.
            return string.Format(_defCntr,
                                defBarResult,
                                CDEF_R,
                                HDEF_R,
                                webDefResult);
        }

        protected string ParseWebDef(SENS[] sensArray,bool isNeedSegmentClickable)
        {
            if (sensArray == null || sensArray.Length == 0) return string.Empty;
            StringBuilder sensResult = new StringBuilder();
            foreach (SENS sens in sensArray)
            {
                if (sens.POS == WEB_POS)
                {
                    // Caps web entries at MAX_NUMBER_OF_DEF; the 1-based loop index doubles as the
                    // shown number.
                    int count = sens.SEN.Length > MAX_NUMBER_OF_DEF ? MAX_NUMBER_OF_DEF : sens.SEN.Length;
                    for (int i = 1; i <= count; i++)
                    {
                        sensResult.Append(ParseWebSEN(sens.SEN[i - 1], i,isNeedSegmentClickable));
                    }
                    // Returns at the first web SENS; any later SENS with POS "web" is ignored.
                    return string.Format(_defWebacdBar, sensResult.ToString());//web
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 拼装英汉
        /// </summary>
        /// <param name="sensArray"></param>
        /// <param name="isChineseQuery"></param>
        /// <returns></returns>
        protected string ParseC_DEF(SENS[] sensArray, bool isChineseQuery, bool isDisplayedAsDefault)
        {
            // The first SENS must have a non-null POS; if it is the web group (compared in lower
            // case) the whole cross-language block is dropped.
            if (sensArray == null || sensArray.Length == 0||sensArray[0].POS.ToLower()==WEB_POS) return "";

            StringBuilder sensResult = new StringBuilder();
            foreach (SENS sens in sensArray)
            {
                // For Chinese queries each ';'-separated English rendering becomes one link; for
                // English queries each embedded English word of 3 or more letters is linked.
                sensResult.Append(ParseSENS(sens,isChineseQuery));
            }

            if (isChineseQuery)
            {
                // Blocks that are not the default view are still emitted, only hidden with an
                // inline display:none style.
                return string.Format(_defECacdBar,
                                    "defCnt_ce",//class
                                    isDisplayedAsDefault ? string.Empty : "style=\"display:none\"",
                    sensResult.ToString());
            }
            else
            {
                return string.Format(_defECacdBar,
                                                    "defCnt_ec",//class
                                                    isDisplayedAsDefault ? string.Empty : "style=\"display:none\"",
                    sensResult.ToString());
            }
        }

        protected string ParseLocalC_DEF(SENS[] sensArray, bool isChineseQuery)
        {
            // Same guard as ParseC_DEF, including the lower-cased check of the first SENS's POS.
            if (sensArray == null || sensArray.Length == 0 || sensArray[0].POS.ToLower() == WEB_POS) return "";

            StringBuilder sensResult = new StringBuilder();
            foreach (SENS sens in sensArray)
            {
                // Each SENS is rendered through ParseOneLineSENS, and the resulting block is never
                // hidden.
                sensResult.Append(ParseOneLineSENS(sens));
            }

            if (isChineseQuery)
            {
                return string.Format(_defECacdBar,
                                    "defCnt_ce",//class
                 string.Empty,
                    sensResult.ToString());
            }
            else
            {
                return string.Format(_defECacdBar,
                                                    "defCnt_ec",//class
                    string.Empty,
                    sensResult.ToString());
            }
        }
        
        /// <summary>
        /// 拼装英英
        /// </summary>
        /// <param name="sensArray"></param>
        /// <param name="queryIsChinese"></param>
        /// <returns></returns>
        protected string ParseH_DEF(SENS[] sensArray, bool queryIsChinese, bool isDisplayedAsDefault)
        {
            // Unlike ParseC_DEF, a leading web SENS does not suppress this block.
            if (sensArray == null || sensArray.Length == 0) return string.Empty;

            StringBuilder sensResult = new StringBuilder();
            foreach (SENS sens in sensArray)
            {
                // Same-language definitions always use word mode: embedded English words are
                // linked, never whole segments.
                sensResult.Append(ParseSENS(sens, false));//EE不需要分段
            }


            if (queryIsChinese)
            {
                return string.Format(_defEEacdBar,
                                    "defCnt_cc",//class
                                    isDisplayedAsDefault ? string.Empty : "style=\"display:none\"",
                    sensResult.ToString());
            }
            else
            {
                return string.Format(_defEEacdBar,
                                                    "defCnt_ee",//class
                                                    isDisplayedAsDefault ? string.Empty : "style=\"display:none\"",
                    sensResult.ToString());
            }
        }

        protected string ParseSENS(SENS sens, bool isNeedSegmentClickable)
        {
            if (sens == null) return "";

            StringBuilder prepSens = new StringBuilder();
            if (sens.SEN != null)
            {
                // Only the first MAX_NUMBER_OF_DEF senses are rendered.
                int count = sens.SEN.Length > MAX_NUMBER_OF_DEF ? MAX_NUMBER_OF_DEF : sens.SEN.Length;

                StringBuilder senHtml = new StringBuilder();

                // A web SENS produces neither a POS label nor numbered entries here, leaving only
                // an empty defCnt.
                if (sens.POS != WEB_POS)
                {
                    prepSens.Append(string.Format(_defPos,//POS
                                          sens.POS));
                    for (int i = 1; i <= count; i++)
                    {
                        senHtml.Append(ParseSEN(sens.SEN[i - 1], i,isNeedSegmentClickable));
                    }
                }

                // Appended even for web SENS, so the group always holds a defCnt wrapper.
                prepSens.Append(string.Format(_defCnt,//DEF
                                       senHtml.ToString()));
            }
            else
            {
                // With no SEN entries, the POS label is followed by the single DEF string, cut to
                // MAX_SEGMENT_COUNT segments and unescaped before links are added.
                prepSens.Append(
                    string.Format(_defPos,//POS
                    sens.POS));
                if (isNeedSegmentClickable)
                {
                    prepSens.Append(string.Format(_defCnt, 
                                           GetInternalQueryHtmlForEmbeddedEngSegment(ParserHelper.UnescapesForText(TextTrimmer.TrimBySegmentCount(sens.DEF, MAX_SEGMENT_COUNT))))); 
                }
                else
                {
                    prepSens.Append(string.Format(_defCnt, 
                                           GetInternalQueryHtmlForEmbeddedEngWords(ParserHelper.UnescapesForText(TextTrimmer.TrimBySegmentCount(sens.DEF, MAX_SEGMENT_COUNT))))); 
                }
            }



            // Every SENS, including one with no SEN entries, becomes exactly one defGroup.
            return string.Format(_defGroup, prepSens.ToString());
        }

        protected string ParseOneLineSENS(SENS sens)
        {
            if (sens == null) return "";

            StringBuilder prepSens = new StringBuilder();
            StringBuilder senHtml = new StringBuilder();

            // The POS label is omitted for the web group; the definition container stays empty.
            if (sens.POS != WEB_POS)
            {
                prepSens.Append(string.Format(_defPos,
                                      sens.POS));
            }

            prepSens.Append(string.Format(_defCnt,
                                   senHtml.ToString()));
            return string.Format(_defGroup, prepSens.ToString());
        }

        protected string GetWebSearchQueryHref(string source)
        {
            // {0} is inserted as given; ParseWebSEN passes HTML-unescaped text.
            return string.Format(_webDefSearch, source);
        }

        protected string GetInternalQueryHtmlForEmbeddedEngWords(string source)
        {
            // Links each run of 3 or more ASCII letters or hyphens between word boundaries, so in
            // "to be in love" only "love" is linked; .NET treats CJK characters as word
            // characters, so English letters directly touching Chinese text have no boundary and
            // stay unlinked.
            return Regex.Replace(
                source,
                @"\b([A-Z\-a-z]{3,})\b",
                new MatchEvaluator(ReplaceWordWithHref));
        }

 


        /// <summary>
        /// 对Source中包含的多个分段，拼装为一个可内部查询的HTML，不包括头部的pos
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        protected string GetInternalQueryHtmlForEmbeddedEngSegment(string source)
        {
            // RemoveEmptyEntries drops empty pieces, so "love;affection;" yields two items, shown
            // as links joined by "; "; an input with no pieces returns an empty string.
            string[] splited = source.Split(_segmentSeparators, StringSplitOptions.RemoveEmptyEntries);
            if( splited.Length == 0 )
                return string.Empty;

            StringBuilder returned = new StringBuilder();
            foreach (string item in splited)
            {
                // The separator goes only between items, never before the first.
                if (returned.Length > 0)
                    returned.Append(_SeparatorInText);
                returned.Append(GetClickableWord(item.Trim()));
            }
            return returned.ToString();

        }

        protected string ReplaceWordWithHref(Match m)
        {
            // Called by Regex.Replace once per match; the matched text becomes a clickable link.
            return GetClickableWord(m.ToString());
        }


        private string GetClickableWord(string word)
        {
            // Blank or whitespace-only text yields nothing instead of an empty link.
            if( TextHelper.IsNullOrWhiteSpace(word) )
                return string.Empty;
            return 
                 string.Format(_QueryableWord,
                                      ParseQueryWordFromSelf(word),
                                      word
                                     );
        }

        protected string ParseSEN(SEN sen, int num,bool isNeedSegmentClickable)
        {
            if (isNeedSegmentClickable)
            {
                // Segment mode links each ';'-separated piece of D as a whole; the number is
                // 1-based from the caller.
                return string.Format(_defEntry,
                                   num.ToString(),//[1]
                                   GetInternalQueryHtmlForEmbeddedEngSegment(ParserHelper.UnescapesForText(sen.D)));//DEF
            }
            else
            {
                // Word mode links only embedded English words of 3 or more letters.
                return string.Format(_defEntry,
                                   num.ToString(),//[1]
                                   GetInternalQueryHtmlForEmbeddedEngWords(ParserHelper.UnescapesForText(sen.D)));//DEF
            }
        }
        protected string ParseWebSEN(SEN sen, int num, bool isNeedSegmentClickable)//For web
        {
            string defResult;
            if (isNeedSegmentClickable)
            {
                defResult = GetInternalQueryHtmlForEmbeddedEngSegment(ParserHelper.UnescapesForText(sen.D));
            }
            else
            {
                defResult = GetInternalQueryHtmlForEmbeddedEngWords(ParserHelper.UnescapesForText(sen.D));
            }

            // The related-search link uses HTML-unescaped raw D, separate from the linked text
            // shown above it.
            string serchMore = GetWebSearchQueryHref(ParserHelper.UnescapesForHtml(sen.D));

            // The URL is shown decoded, and the link text is its host name when the URL parses.
            return string.Format(_webDefEntry,
                    num.ToString(),//[1]
                    defResult,//DEF
                    serchMore,
                    ParseURL(sen.URL),
                    GetUrlDomain(sen.URL));
        }

        /// <summary>
        /// 拼装例句
        /// </summary>
        /// <param name="sentArray"></param>
        /// <returns></returns>
        protected string ParseSENT(SENT_P[] sentArray)
        {
            if (sentArray == null || sentArray.Length == 0) return "";

            StringBuilder sentPair = new StringBuilder();
            // Pre-incremented below, so the first pair is numbered 1; the number keeps alignment
            // class names of different pairs apart.
            int senNum = 0;
            foreach (SENT_P sent in sentArray)
            {
                sentPair.Append(ParseSentPair(sent, ++senNum));
            }

            return string.Format(_dynsentdata, sentPair.ToString());
        }

        protected string ParseSentPair(SENT_P sent, int senNum)
        {
            // A pair missing either side's text is skipped entirely, without using up its number.
            if (sent.T == null || sent.T.D == null || sent.S == null || sent.S.D == null) return "";


            //英文和中文的彩色大括号不是同一个方案的,这里一起转换一下
            //这里主要为了替换彩色大括号然后由以下方法进行彩色对齐

            string tD = "";
            string sD = "";


            // Neither highlight marker occurs inside the other ("{#*" versus "{##*", "*$}" versus
            // "*$$}"), so the replace order does not matter.
            tD = sent.T.D.Replace("{#*","<b><span class=\"hlight\">");
            tD = tD.Replace("*$}","</span></b>");

            tD = tD.Replace("{##*","<b><span class=\"hlight\">");
            tD = tD.Replace("*$$}","</span></b>");


            // Length of the English text after highlight conversion, taken before alignment
            // markers are replaced, and reused for the Chinese side so both share one prefix.
            int length = (tD.Length);//span的class因该预留

            // WA is the number of alignment groups; group i is marked "{i#" ... "$i}". With length
            // 120, i = 2 and pair 3, both sentences get spans of class "120-2-3", so matching
            // words carry the same class.
            for (int i = 1; i <= sent.WA; i++)
            {
                string para = length + "-" + i + "-" + senNum;
                tD = tD.Replace("{" + i + "#", "<span class=\"" + para
                    + "\" onmouseover=\"Lingo.AlignMan.alignWords(this, 1, 1, 1);\">"
                    );

                tD = tD.Replace("$" + i + "}", "</span>"
                    );
            }

            // The Chinese side gets the same highlight conversion and the same class names as the
            // English side.
            sD = sent.S.D.Replace("{##*", "<b><span class=\"hlight\">");
            sD = sD.Replace("*$$}", "</span></b>");
            sD = sD.Replace("{#*", "<b><span class=\"hlight\">");
            sD = sD.Replace("*$}", "</span></b>");

            for (int i = 1; i <= sent.WA; i++)
            {
                string para = length + "-" + i + "-" + senNum;
                sD = sD.Replace("{" + i + "#", "<span class=\"" + para
                    + "\" onmouseover=\"Lingo.AlignMan.alignWords(this, 1, 1, 1);\">"
                    );

                sD = sD.Replace("$" + i + "}", "</span>"
                    );
            }


            // Unescaping runs after the markup has been inserted; only T supplies the audio hash,
            // the M flags and the source URL.
            return string.Format(_sentPair,
                                    ParserHelper.UnescapesForText(tD),
                                    ParseSentenceAudioKTV(sent.T.SIG,sent.T.M),
                                    ParserHelper.UnescapesForText(sD),
                                    ParseURL(sent.T.URL),
                                    GetUrlDomain(sent.T.URL));
        }

        protected string ParseSentenceAudioKTV(string audHash,int m)
        {
            // No audio hash means no buttons, whatever the flags are.
            if (audHash == null) return "";
            // KTV_FLAG set in m adds a video button that reuses the audio hash, e.g. m = 16 or 18.
            if ((m & KTV_FLAG) != 0)//处理KTV
            {
                return string.Format(_sentenceAudKTV, audHash, audHash);
            }

            return string.Format(_sentenceAud, audHash);
        }

        protected string ParseURL(string url)
        {
            if (string.IsNullOrEmpty(url)) return string.Empty;
            try
            {
                // Decodes %XX escapes, so an encoded "%3A%2F%2F" becomes "://".
                return Uri.UnescapeDataString(url);
            }
            catch (Exception)
            {
                // If decoding throws, only "%3A" is turned back into ':' and the rest is left as
                // is.
                return url.Replace("%3A", ":");
            }
        }

        protected string GetUrlDomain(string url)
        {
            if (string.IsNullOrEmpty(url)) return string.Empty;
            try
            {
                // Relative or malformed URLs throw in the Uri constructor; the decoded string is
                // then returned as the shown text.
                var uri = new Uri(ParseURL(url));
                return uri.Host;
            }
            catch (Exception)
            {
                return ParseURL(url);
            }
        }

        protected string ParseMTSentPair(string source, string result, int wa)
        {
            // A null source gives nothing; when wa is at least 1, result must be non-null, since
            // it is edited in the same loop.
            if (source == null) return "";


            // Pair number is fixed at 1 and the length is the raw source length, so class names
            // follow the "length-i-1" pattern.
            int length = source.Length;
            int senNum = 1;
            for (int i = 1; i <= wa; i++)
            {
                string para = length + "-" + i + "-" + senNum;

                source = source.Replace("{" + i + "#", "<span class=\"" + para
                    + "\" onmouseover=\"Lingo.AlignMan.alignWords(this, 1, 1, 1);\">"
                    );
                source = source.Replace("$" + i + "}", "</span>"
                    );
                result = result.Replace("{" + i + "#", "<span class=\"" + para
                            + "\" onmouseover=\"Lingo.AlignMan.alignWords(this, 1, 1, 1);\">"
                            );
                result = result.Replace("$" + i + "}", "</span>");
            }


            // No highlight conversion happens here; only alignment markers become spans.
            return string.Format(_sentPair_MT,
                                    MT_TIPS,
                                    ParserHelper.UnescapesForText(source),
                                    ParserHelper.UnescapesForText(result)
                                    );
        }

        /// <summary>
        /// Turns highlight markers into HTML but strips alignment markers "{i#" and "$i}" for i
        /// from 1 to wa, leaving plain text.
        /// </summary>
        protected string RendeSentS(string source, int wa)
        {
            if (source == null) return "";

            source = source.Replace("{##*", "<b><span class=\"hlight\">");
            source = source.Replace("*$$}", "</span></b>");
            source = source.Replace("{#*", "<b><span class=\"hlight\">");
            source = source.Replace("*$}", "</span></b>");
            for (int i = 1; i <= wa; i++)
            {
                source = source.Replace("{" + i + "#", "");
                source = source.Replace("$" + i + "}", "");
            }

            // If unescaping throws, the already converted but still escaped text is returned.
            try
            {
                return ParserHelper.UnescapesForText(source);
            }
            catch(Exception)
            {
                return source;
            }
        }

        /// <summary>
        /// 如果当前查询没有返回在线结果，那么要给出结果，如果返回了结果，则什么也不用给出。
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        protected virtual string ParseOnlineNoResultNotify(string query)
        {
            // The query is not used; subclasses can override this to tailor the message.
            return string.Format(_notify, ONLINE_NO_RESULT_TIPS);
        }

        protected string ParseLocalHasResultNotify(bool isNetWorkConnected, DefinitionPos pos)
        {
            // The generic template is the fallback for any position other than Left or Right; e.g.
            // Right with no network gives the notifyRight block with NO_NETWORK_TIP.
            string returnvalue = string.Format(_notify, isNetWorkConnected ? LOADING_MORE_DATA_TIP : NO_NETWORK_TIP);

            switch (pos)
            {
                case DefinitionPos.Left:
                    returnvalue = string.Format(_notifyLeft, isNetWorkConnected ? LOADING_MORE_DATA_TIP : NO_NETWORK_TIP);
                    break;
                case DefinitionPos.Right:
                    returnvalue = string.Format(_notifyRight, isNetWorkConnected ? LOADING_MORE_DATA_TIP : NO_NETWORK_TIP);
                    break;
                default:
                    break;
            }

            return returnvalue;
        }

        protected virtual string ParseMTTitle(string query)
        {
            if (string.IsNullOrEmpty(query)) return "";

            // A 30-character Chinese query becomes its first 25 characters plus "...", and a
            // 60-character English query its first 50 plus "...".
            if (TextHelper.GetLanguageFromString(query) == TextHelper.LANG_ZHCHS)
            {
                if (query.Length > MT_CHINESE_TITLE_LENGTH)
                {
                    return query.Substring(0, MT_CHINESE_TITLE_LENGTH) + "...";
                }
                return query;
            }
            else
            {
                if (query.Length > MT_ENGLISH_TITLE_LENGTH)
                {
                    return query.Substring(0, MT_ENGLISH_TITLE_LENGTH) + "...";
                }
                return query;
            }
        }

        /// <summary>
        /// Builds the onclick script behind most clickable words in this class; an empty query
        /// gives an empty script.
        /// </summary>
        protected string ParseQueryWordFromSelf(string query)
        {
            if (string.IsNullOrEmpty(query)) return "";

            // The word is HTML-unescaped before it is placed between the &quot; entities of
            // _queryWordFromSelf.
            query = ParserHelper.UnescapesForHtml(query);
            return string.Format(_queryWordFromSelf, query);
        }

    }
}
