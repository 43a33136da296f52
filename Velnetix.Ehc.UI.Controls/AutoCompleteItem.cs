/*
 * Draws one suggestion row. It shows a word, in which segments wrapped in {#* and *$} get the
 * highlight font and color, then a definition after a fixed gap, sized to the remaining width.
 * ACItemVStyle carries the fonts, colors and height, and each row keeps its own copy from
 * construction. Setting ACItem decodes a headword's two strings into the word and the definition
 * and repaints the row. IsSelected switches the background and makes all text use the selected
 * foreground color.
 */
using System;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Velnetix.Ehc.UI.Controls;
using Velnetix.Ehc.Core;

namespace Velnetix.Ehc.UI
{
    /// <summary>
    /// 自动完成菜单项外观风格
    /// </summary>
    public struct ACItemVStyle
    {
        /// <summary>
        /// HLFont draws segments inside the highlight markers, WordFont draws the rest of the word,
        /// and DefFont draws the definition.
        /// </summary>
        public Velnetix.Ehc.UI.Controls.EhcFont HLFont;
        public Velnetix.Ehc.UI.Controls.EhcFont DefFont;
        public Velnetix.Ehc.UI.Controls.EhcFont WordFont;
        public Velnetix.Ehc.UI.Controls.EhcColor BgColor;
        public Velnetix.Ehc.UI.Controls.EhcColor HlForeColor;
        public Velnetix.Ehc.UI.Controls.EhcColor DeForefColor;
        public Velnetix.Ehc.UI.Controls.EhcColor WordForeColor;
        /// <summary>
        /// Serves as the row background and, while the row is selected, as the single text color.
        /// </summary>
        public Velnetix.Ehc.UI.Controls.EhcColor SelectedBackColor;
        public Velnetix.Ehc.UI.Controls.EhcColor SelectedForeColor;
        /// <summary>
        /// Row height in pixels. AutoComplete uses it to size each row and to place row n at n
        /// times this value.
        /// </summary>
        public int Height;

        /// <summary>
        /// 空的Item外观风格
        /// </summary>
        public static ACItemVStyle Empty
        {
            // Builds a new value on each call with its own Font objects: 12-point for word text,
            // 10-point for the definition, and a 20-pixel row height.
            get 
            {
                ACItemVStyle empty = new ACItemVStyle();
                empty.HLFont = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                empty.WordFont = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                empty.DefFont = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                empty.Height = 20;
                empty.BgColor = Color.White;
                empty.HlForeColor = Color.FromArgb(247, 109, 26);
                empty.WordForeColor = Color.FromArgb(5, 86, 157);
                empty.DeForefColor = Color.FromArgb(128, 128, 128);
                empty.SelectedBackColor = Color.FromArgb(6, 143, 188);
                empty.SelectedForeColor = Color.White;
                return empty;
            }
        }
    }

    /// <summary>
    /// 自动完成菜单项
    /// </summary>
    public class AutoCompleteItem: System.Windows.Forms.Control
    {
        #region Fields
        /// <summary>
        /// Horizontal pixels left between the end of the word and the start of the definition.
        /// </summary>
        private const int WORD_DEF_DIST = 15;
        #region Field: reg
        /// <summary>
        /// Matches either a highlighted span {#*...*$}, capturing the whole span as hl and its
        /// inside as content, or a run of characters without braces, captured as content. For
        /// "ab{#*cd*$}ef" the matches are ab (plain), cd (highlighted) and ef (plain). A brace
        /// outside a complete marker matches neither branch and is not drawn.
        /// </summary>
        private static Regex reg = new Regex("(?<hl>{\\#\\*(?<content>[^{}]+)\\*\\$})|(?<content>[^{}]+)",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static string GROUP_HL = "hl";
        private static string GROUP_CONTENT = "content";
        #endregion

        #region Field: _word
        private string _word;
        #endregion

        #region Field: _definition
        private string _definition;
        #endregion

        #region Field: _isSelected
        private bool _isSelected;
        #endregion
        /// <summary>
        /// This row's own copy of the style, because ACItemVStyle is a struct.
        /// </summary>
        private ACItemVStyle _visualStyle;
        #endregion

        #region Constructors
        /// <summary>
        /// Turns on user painting with double buffering so that OnPaint draws the whole row, and
        /// shows a hand cursor over it.
        /// </summary>
        public AutoCompleteItem(ACItemVStyle visualStyle)
        {
            this.SetStyle(ControlStyles.UserPaint |
              ControlStyles.SupportsTransparentBackColor |
              ControlStyles.AllPaintingInWmPaint |
              ControlStyles.OptimizedDoubleBuffer, true);

            _visualStyle = visualStyle;
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// The default style leaves the fonts null, the colors empty and the height 0.
        /// </summary>
        public AutoCompleteItem() : this(new ACItemVStyle())
        {
            
        }
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                Refresh();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        /// <summary>
        /// The background follows IsSelected. The getter returns SelectedBackColor or BgColor and
        /// ignores assigned values, and Refresh pushes the same color into the base control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                return _isSelected ? _visualStyle.SelectedBackColor : _visualStyle.BgColor;
            }
            set
            {
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ImageLayout BackgroundImageLayout
        {
            get
            {
                return base.BackgroundImageLayout;
            }
            set
            {
                base.BackgroundImageLayout = value;
            }
        }

        /// <summary>
        /// 搜索词
        /// </summary>
        public Velnetix.Ehc.Core.EhcAPI.HW ACItem
        {
            // Write-only. The headword's V and DEF strings are decoded into the word and the
            // definition. Null clears both to empty, and the row then paints only its background.
            set
            {
                if (value != null)
                {
                    _word = Velnetix.Ehc.Core.TextHelper.VelnetixStringDecode(value.V);
                    _definition = Velnetix.Ehc.Core.TextHelper.VelnetixStringDecode(value.DEF);
                }
                else
                {
                    _word = string.Empty;
                    _definition = string.Empty;
                }

                Invalidate();
            }
        }

        /// <summary>
        /// 单词
        /// </summary>
        public string Word
        {
            get { return _word; }
        }

        /// <summary>
        /// 单词定义
        /// </summary>
        public string Definition
        {
            get
            {
                return _definition;
            }
        }

        /// <summary>
        /// 获取或设置当前项是否处于选中状态
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            // Setting the flag repaints at once through Refresh, which also swaps the base
            // background color.
            set 
            { 
                _isSelected = value;
                Refresh();
            }
        }
        #endregion

        #region Method: Refresh
        /// <summary>
        /// Copies the selection-dependent color into base.BackColor before repainting, so the base
        /// painting fills the row with that color.
        /// </summary>
        public override void Refresh()
        {
            if (_isSelected)
            {
                base.BackColor = _visualStyle.SelectedBackColor;
            }
            else
            {
                base.BackColor = _visualStyle.BgColor;
            }


            base.Refresh();
        }
        #endregion

        #region Method: OnPaint
        /// <summary>
        /// Base painting runs first, then the text. Any exception while drawing the text is
        /// discarded, which leaves the row with only its background.
        /// </summary>
        protected override void OnPaint(PaintEventArgs arg)
        {
            base.OnPaint(arg);
            try
            {
                PaintInternal(arg);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Method: PaintInternal
        /// <summary>
        /// 本方法执行GDI绘图
        /// Note: 必须有入口参数PaintEventArgs,实际执行是在OnPaint事件
        /// 用户可以重载OnPaint,完成用户操作检测后,在重载的OnPaint内部,
        /// 执行PaintInternal. 这样,就不会破坏自定义控件的操作特性,同时
        /// 还允许用户任意替换控件的设计时和运行时外观.
        /// (如果简单的在OnPaint里进行设置和绘图操作会破坏上述特性,容易
        /// 导致控件的操作不当引起异常)
        /// </summary>
        /// <param name="pe"></param>
        protected void PaintInternal(PaintEventArgs pe)
        {
            // Nothing is drawn for an empty word. The Font check is on the control's own Font,
            // while the text itself is drawn with the style's fonts.
            if (!string.IsNullOrEmpty(_word) && pe != null && Font != null)
            {
                SolidBrush wordBrush = null;
                SolidBrush hlBrush = null;
                SolidBrush deBrush = null;

                try
                {
                    // While the row is selected, one brush serves the word, the highlight and the
                    // definition alike.
                    if (_isSelected)
                    {
                        wordBrush = hlBrush = deBrush = new SolidBrush(_visualStyle.SelectedForeColor);
                    }
                    else
                    {
                        wordBrush = new SolidBrush(_visualStyle.WordForeColor);
                        hlBrush = new SolidBrush(_visualStyle.HlForeColor);
                        deBrush = new SolidBrush(_visualStyle.DeForefColor);
                    }
                    Font font = null;
                    Brush brush = null;
                    // Drawing starts at the control's margin, which is 3 pixels on each side by
                    // default for a Control.
                    PointF pt = new PointF(Margin.Left, Margin.Top);
                    // Each match is drawn in turn, and X moves by the width that DrawText returns,
                    // so plain and highlighted pieces sit side by side on one line.
                    for (Match match = reg.Match(_word);match.Success;match = match.NextMatch())
                    {
                        if (match.Groups[GROUP_HL].Success)
                        {
                            font = _visualStyle.HLFont;
                            brush = hlBrush;
                        }
                        else
                        {
                            font = _visualStyle.WordFont;
                            brush = wordBrush;
                        }

                        float width = Velnetix.Ehc.Core.TextHelper.DrawText(match.Groups[GROUP_CONTENT].Value, pe.Graphics, brush, font, pt);
                        pt.X += width;
                    }
                    // For example, a margin of 3 and word pieces 40 and 20 pixels wide give X =
                    // 63, and the gap moves it to 78.
                    pt.X += WORD_DEF_DIST;

                    if (!string.IsNullOrEmpty(_definition))
                    {
                        // The definition gets the space from X to the right margin. With Width 530
                        // and X 78 that is 530 - 3 - 78 = 449 pixels, which is passed to
                        // RoundByRenderLength, and the string it returns is drawn.
                        string res = Velnetix.Ehc.Core.TextHelper.RoundByRenderLength(_definition, pe.Graphics, _visualStyle.DefFont, Width - Margin.Right - pt.X);
                        Velnetix.Ehc.Core.TextHelper.DrawText(res, pe.Graphics, deBrush, _visualStyle.DefFont, pt);
                    }
                }
                finally
                {
                    // The brushes are disposed in finally, so they are released even when drawing
                    // throws.
                    if (wordBrush != null)
                    {
                        wordBrush.Dispose();
                    }
                    if (deBrush != null)
                    {
                        deBrush.Dispose();
                    }
                    if (hlBrush != null)
                    {
                        hlBrush.Dispose();
                    }
                }
            }
        }
        #endregion

    }
}
