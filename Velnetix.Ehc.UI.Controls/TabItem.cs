/*
 * A WinForms control that paints one tab header from a TabDesc and a TabItemStyle and hosts a
 * single image button at its right edge. Changes to hover, selection and drop state each queue a
 * repaint. Hover and selection also re-run UpdateBtnStatus, which shows the button only while the
 * tab is hovered and picks its split or close style. Clicking the button or double-clicking the
 * tab raises CloseClicked. Painting picks background and font by state, fits the title into the
 * space left of the button, and outlines the control while a drop is over it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Velnetix.Ehc.Core;

namespace Velnetix.Ehc.UI.Controls
{
    public class TabItem : Control
    {
        #region Constants

        /// <summary>
        /// Gap between the button's right side and the control's right edge.
        /// </summary>
        private const int RIGHTSPACE = 8;
        private const int TEXT_PADDING = 8;

        #endregion

        #region Private
        private ImageButton ibtnClose;
        private ToolTip _tabToolTip;
        #endregion

        /// <summary>
        /// UpdateBtnStatus runs here before Size is set. Setting Size raises OnResize, which places
        /// the button again for 80 x 27.
        /// </summary>
        private void InitializeComponent()
        {
            this.ibtnClose = new ImageButton();
            this.SuspendLayout();
            // 
            // ibtnClose
            // 
            this.ibtnClose.BackColor = System.Drawing.Color.Transparent;
            this.ibtnClose.DialogResult = System.Windows.Forms.DialogResult.None;
            this.ibtnClose.Location = new System.Drawing.Point(0, 0);
            this.ibtnClose.Name = "ibtnClose";
            this.ibtnClose.TabIndex = 0;
            this.ibtnClose.TabStop = false;
            this.ibtnClose.Visible = false;
            this.ibtnClose.Click += new System.EventHandler(ibtnClose_Click);
            this.ibtnClose.MouseLeave += new System.EventHandler(ibtnClose_MouseLeave);
            this.DoubleClick += new EventHandler(TabItem_DoubleClick);

            this.UpdateBtnStatus();

            this.Controls.Add(this.ibtnClose);
            this.Name = "TabItem";

            this.Size = new System.Drawing.Size(80, 27);

            this.ResumeLayout(false);
        }

        /// <summary>
        /// A double-click on the tab raises CloseClicked the same way a click on the button does.
        /// </summary>
        void TabItem_DoubleClick(object sender, EventArgs e)
        {
            OnCloseClicked();
        }

        public TabItem() :this(TabDesc.Empty, TabItemStyle.Empty, null)
        {
            
        }

        public TabItem(TabDesc desc, TabItemStyle style, ToolTip toolTip)
        {
            // UserPaint and the double-buffer flags have OnPaint draw the whole control
            // off-screen. SupportsTransparentBackColor allows the Transparent BackColor set at the
            // end.
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // Both fields must be set before InitializeComponent, because its UpdateBtnStatus call
            // reads both.
            _tabDesc = desc;
            _visualStyle = style;

            this.InitializeComponent();

            // The tooltip is kept only when one is given; the TabDesc setter reuses it to refresh
            // the title tip.
            if(toolTip != null)
            {
                this._tabToolTip = toolTip;
                toolTip.SetToolTip(this.ibtnClose, "关闭标签");
                toolTip.SetToolTip(this, this.TabDesc.Title);
            }

            this.BackColor = Color.Transparent;
        }

        public event EventHandler CloseClicked;

        public bool IsCompareTab
        {
             get;set;
        }

        public bool Selected
        {
             get
            {
                return _selected;
            }
           set
            {
                // Equal values are skipped, so setting the same state again queues no repaint.
                if (this._selected != value)
                {
                    _selected = value;
                    UpdateBtnStatus();
                    this.Invalidate();
                }
            }
        }

        protected bool Hovered
        {
             get
            {
                return _hovered;
            }
            set
            {
                if (_hovered != value)
                {
                    _hovered = value;
                    UpdateBtnStatus();
                    this.Invalidate();
                }
            }
        }

        public bool IsDropEntered
        {
            get
            {
                return _isDropEntered;
            }
            set
            {
                if (value != this._isDropEntered)
                {
                    this._isDropEntered = value;
                    this.Invalidate();
                }
            }
        }

        public TabItemStyle VisualStyle
        {
            get
            {
                return this._visualStyle;
            }
            // There is no equality check here, so every assignment refreshes the button style and
            // repaints.
            set
            {
                this._visualStyle = value;
                this.UpdateBtnStatus();
                this.Invalidate();
            }
        }

        public Guid TabID
        {
            get
            {
                return this.TabDesc.TabID;
            }
        }

        public bool CanCompare
        {
            get
            {
                return this.TabDesc.CanCompare;
            }
        }

        public bool CanSplit
        {
            get
            {
                return TabDesc.CanSplit;
            }
        }

        public TabDesc TabDesc
        {
            get
            {
                return _tabDesc;
            }
            // Replacing the description refreshes the title tooltip, the button's style and
            // position, and the painted title.
            set
            {
                _tabDesc = value;

                if (_tabToolTip != null)
                {
                    _tabToolTip.SetToolTip(this, _tabDesc.Title);
                }

                UpdateBtnStatus();
                Invalidate();
            }
        }

        /// <summary>
        /// This does not invalidate the tab itself; only the button's visibility changes.
        /// </summary>
        public bool Canclose
        {
            get
            {
                return this._canClose;
            }
            set
            {
                if (value != this._canClose)
                {
                    this._canClose = value;
                    UpdateBtnStatus();
                }
            }
        }

        void ibtnClose_Click(object sender, EventArgs e)
        {
            OnCloseClicked();
        }

        /// <summary>
        /// The cursor can leave the tab from the button, and the tab then gets no MouseLeave of its
        /// own.
        /// </summary>
        void ibtnClose_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        /// <summary>
        /// Later checks overwrite earlier ones, so Selected wins over Hovered and Hovered over
        /// Normal, for both background and font. With no background, the title rectangle runs from
        /// TEXT_PADDING to the button's left edge at full height. A background's BGLayout left and
        /// top inset it further. Example: no background and a button at x 56 in a 27-high tab give
        /// a title rect of (8, 0, 48, 27).
        /// </summary>
        void PaintInternal(PaintEventArgs e)
        {
            BGImageFiller bg = this._visualStyle.NormalBG;
            if (Hovered)
            {
                bg = this._visualStyle.HoverBG;
            }

            if (Selected)
            {
                bg = this._visualStyle.SelectedBG;
            }

            if (bg != null)
            {
                bg.RenderTo(e.Graphics, new Rectangle(0, 0, base.Width, base.Height));
            }

            Color fontColor = this._visualStyle.NormalFontColor;
            Font font = this._visualStyle.NormalFont;

            if (Hovered)
            {
                fontColor = this._visualStyle.HoverFontColor;
                font = this._visualStyle.HoverFont;
            }

            if (Selected)
            {
                fontColor = this._visualStyle.SelectedFontColor;
                font = this._visualStyle.SelectedFont;
            }

            using (SolidBrush brush = new SolidBrush(fontColor))
            {
                Rectangle titleRect = new Rectangle(TEXT_PADDING, 0, this.ibtnClose.Location.X - TEXT_PADDING, base.Height);
                if (bg != null)
                {
                    titleRect = new Rectangle(bg.BGLayout.Left + TEXT_PADDING, bg.BGLayout.Top,
                        (ibtnClose.Location.X - bg.BGLayout.Left - TEXT_PADDING),
                        (base.Height - bg.BGLayout.Top));
                }
                this.TabDesc.RenderTitleTo(e.Graphics, font, brush, titleRect);
            }

            // The dashed outline is drawn last, so it sits on top of the title.
            if (_isDropEntered)
            {
                using (Pen pen = new Pen(this._visualStyle.DropIndicatorColor, this._visualStyle.DropIndicatorWidth))
                {
                    pen.DashStyle = DashStyle.Dash;
                    e.Graphics.DrawRectangle(pen, this.ClientRectangle);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs arg)
        {
            // Any exception from PaintInternal is discarded, so base.OnPaint still runs and raises
            // Paint.
            try {
                this.PaintInternal(arg);
            } catch (System.Exception)
            {}

            base.OnPaint(arg);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Centres the button vertically and places it RIGHTSPACE from the right edge. Example:
            // an 80 x 27 tab and a 16 x 16 button give startY = 11 / 2 = 5 with integer division
            // and startX = 80 - 16 - 8 = 56.
            int startY = (base.Height - ibtnClose.Height) / 2;
            int startX = base.Width - ibtnClose.Width - TabItem.RIGHTSPACE;
            ibtnClose.Location = new Point(startX, startY);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            if (!Hovered)
            {
                Hovered = true;
            }

            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (Hovered)
            {
                // Moving onto the close button raises MouseLeave on the tab while the cursor is
                // still inside it. This position check keeps Hovered, and with it the button, on
                // in that case.
                if (!this.ClientRectangle.Contains(this.PointToClient(Cursor.Position)))
                {
                    Hovered = false;
                }
            }

            base.OnMouseLeave(e);
        }

        #region Wrapped Property
        /// <summary>
        /// Hidden from the property grid and kept out of designer-generated code; the accessors
        /// only pass through to the base control.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

       
#endregion

        void UpdateBtnStatus()
        {
            // The button shows only while the tab is hovered, and then only if the tab can close
            // or can split.
            this.ibtnClose.Visible = (_canClose && _hovered) || (TabDesc.CanSplit && _hovered);
            // A splittable tab shows the split style on the same button, so a click on it still
            // raises CloseClicked.
            ibtnClose.SetVisualStyle(TabDesc.CanSplit ? _visualStyle.SplitBtnStyle : _visualStyle.CloseBtnStyle);

            int startY = (base.Height - ibtnClose.Height) / 2;
            int startX = base.Width - ibtnClose.Width - TabItem.RIGHTSPACE;
            ibtnClose.Location = new Point(startX, startY);
        }

        /// <summary>
        /// Raises CloseClicked with this control as sender; with no subscribers nothing happens.
        /// </summary>
        void OnCloseClicked()
        {
            if (this.CloseClicked != null)
            {
                this.CloseClicked(this, EventArgs.Empty);
            }
        }
        #region field
        private bool _hovered;
        private bool _canClose;
        private bool _isDropEntered;
        private bool _selected;
        private TabDesc _tabDesc;
        private TabItemStyle _visualStyle;
        #endregion
    }
}
