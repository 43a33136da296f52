/*
 * Keeps a small borderless, always-on-top tool window of four image buttons parked just above the
 * top-right corner of another form. The constructor subscribes to the target form's location, size
 * and visibility events. Each move or resize recomputes the position through UpdateLocation, and
 * hiding the target also hides the panel. Contain hit-tests a point against a slightly enlarged
 * area, and SetVisualStyle resizes and rearranges the buttons from a style object. Dispose removes
 * the subscriptions so the target form stops calling into a disposed panel.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Velnetix.Ehc.UI.Controls.Properties;

namespace Velnetix.Ehc.UI.Controls
{
    /// <summary>
    /// 一个窗体装饰类，用于显示悬浮按钮面板
    /// </summary>
    public class HoverCtrlDecorator : Form
    {

        private const int WS_EX_TOOLWINDOW = 128;       // 不生成任务栏按钮的窗体Border
        /// <summary>
        /// Static, so every instance shares it; SetVisualStyle overwrites it, which changes the gap
        /// used by all decorators.
        /// </summary>
        public static int FORM_MARGIN = 1;              // 距离主窗体的垂直边距
        public static int REFINE_WIDTH = 10;            // 微调CtrlPanel的是否对目标窗体做出响应范围

        private Form _targetForm;
        public ImageButton btnClose;
        public ImageButton btnCopy;
        public ImageButton btnSearch;
        public ImageStatusBtn btnPin;

        /// <summary>
        /// HoverCtrlDecorator构造函数
        /// </summary>
        /// <param name="targetForm">装饰目标对象，依附于preview</param>
        public HoverCtrlDecorator(Form targetForm)
        {
            InitializeComponent();

            // Set after InitializeComponent, so this replaces the Font scaling mode assigned
            // there.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this._targetForm = targetForm;   //Initialize target Form
            // The target form keeps references to this panel through these three handlers until
            // Dispose removes them.
            _targetForm.LocationChanged += new EventHandler(_targetForm_LocationChanged);
            _targetForm.SizeChanged += new EventHandler(_targetForm_SizeChanged);
            _targetForm.VisibleChanged += new EventHandler(_targetForm_VisibleChanged);
            UpdateLocation();

        }

        /// <summary>
        /// 窗体可见性发生改变时相应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _targetForm_VisibleChanged(object sender, EventArgs e)
        {
            // Only hides the panel; nothing here shows it again when the target becomes visible.
            if (!_targetForm.Visible)
                this.Hide();
        }

        /// <summary>
        /// 窗体大小改变时相应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _targetForm_SizeChanged(object sender, EventArgs e)
        {
            UpdateLocation();
        }

        /// <summary>
        /// 设置固定按钮的状态
        /// </summary>
        /// <param name="isPinned"></param>
        public void SetPinButtonStatus(bool isPinned)
        {
            this.btnPin.IsTrue = isPinned;
            // 设置pin提示的ToolTip文字
            if (isPinned)
                this.tpMiniCtrl.SetToolTip(this.btnPin, "解除固定");
            else
                this.tpMiniCtrl.SetToolTip(this.btnPin, "点击固定");
        }

        /// <summary>
        /// 窗体位置发生改变时相应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _targetForm_LocationChanged(object sender, EventArgs e)
        {
            UpdateLocation();
        }

        /// <summary>
        /// 判断Point是否位于DecorateBox之上
        /// </summary>
        /// <param name="cursor">参考点坐标</param>
        /// <returns>若cursor位于Form之上，则返回True，否则返回False</returns>
        public bool Contain(Point cursor)
        {
            // The tested area reaches REFINE_WIDTH pixels further left and FORM_MARGIN pixels
            // further down, covering the gap to the target form, while the right edge stays at
            // Location.X + Width. Example: location (500,100), size 113x27, REFINE_WIDTH 10 and
            // FORM_MARGIN 1 give a rectangle at (490,100) of size 123x28, so the point (495,127)
            // counts as inside.
            Rectangle boundary = new Rectangle(this.Location.X - REFINE_WIDTH, this.Location.Y, this.Width+REFINE_WIDTH, this.Height+ FORM_MARGIN);
            return boundary.Contains(cursor);
        }

        /// <summary>
        /// 更新菜单的位置
        /// </summary>
        /// <returns>如果位置改变，返回true，否则返回false</returns>
        public bool UpdateLocation()
        {
            // Right-aligns the panel with the target's desktop bounds and puts its bottom edge
            // FORM_MARGIN pixels above the target's top. Example: target Right 800 and Top 300,
            // panel 113x27, margin 1 give (687, 272).
            Point newLocation = new Point(
                    (this._targetForm.DesktopBounds.Right - this.Width),
                    (this._targetForm.DesktopBounds.Top - this.Height - FORM_MARGIN)
                    );
            if (this.Location != newLocation)
            {
                this.Location = newLocation;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// CreateParams属性
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= WS_EX_TOOLWINDOW;         // 不在TaskBar生成一个图标
                return cp;
            }
        }

        /// <summary>
        /// 设置视觉效果
        /// </summary>
        /// <param name="style"></param>
        public void SetVisualStyle(HoverCtrlPanelStyle style)
        {
            // Assigned before the resize, so the UpdateLocation call at the end already uses the
            // new gap.
            FORM_MARGIN = style.FormMargin;

            // Layout of the panel and the form is suspended so that the size and all button
            // positions change together and are laid out once on resume.
            bgPanel.SuspendLayout();
            this.SuspendLayout();
            //CtrlPanel
            this.Width = style.ControlPanelWidth;
            this.Height = style.ControlPanelHeight;

            // Search
            btnSearch.SetVisualStyle(style.SearchBtnStyle);
            // Copy
            btnCopy.SetVisualStyle(style.CopyBtnStyle);
            // Pin 
            btnPin.SetVisualStyle(style.PinBtnStyle);
            // Close
            btnClose.SetVisualStyle(style.CloseBtnStyle);

            // Adjust location of all the content
            this.btnSearch.Location = style.SearchBtnLocation;
            this.btnCopy.Location = style.CopyBtnLocation;
            this.btnPin.Location = style.PinBtnLocation;
            this.btnClose.Location = style.CloseBtnLocation;

            // The panel's size may have changed, so its position is recomputed afterwards to stay
            // anchored to the target's top-right corner.
            bgPanel.ResumeLayout(true);
            this.ResumeLayout(true);
            // update location
            UpdateLocation();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // Removing a newly created delegate still detaches the handler, because delegates
                // compare equal by method and target instance.
                _targetForm.LocationChanged -= new EventHandler(_targetForm_LocationChanged);
                _targetForm.SizeChanged -= new EventHandler(_targetForm_SizeChanged);
                _targetForm.VisibleChanged -= new EventHandler(_targetForm_VisibleChanged);
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds one tooltip per button; SetPinButtonStatus replaces the pin button's text whenever
        /// its state changes.
        /// </summary>
        private ToolTip tpMiniCtrl;
        private Panel bgPanel;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tpMiniCtrl = new ToolTip(this.components);
            this.btnCopy = new Velnetix.Ehc.UI.Controls.ImageButton();
            this.btnSearch = new Velnetix.Ehc.UI.Controls.ImageButton();
            this.btnPin = new Velnetix.Ehc.UI.Controls.ImageStatusBtn();
            this.btnClose = new Velnetix.Ehc.UI.Controls.ImageButton();
            this.bgPanel = new Panel();
            this.bgPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpMiniCtrl
            // 
            this.tpMiniCtrl.ShowAlways = true;
            // 
            // btnCopy
            // 
            this.btnCopy.BackColor = System.Drawing.Color.Transparent;
            this.btnCopy.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCopy.DownImage = global::Velnetix.Ehc.UI.Controls.Properties.Resources.H_Copy_P;
            this.btnCopy.ForeColor = System.Drawing.Color.Transparent;
            this.btnCopy.HoverImage = global::Velnetix.Ehc.UI.Controls.Properties.Resources.H_Copy_H;
            this.btnCopy.InactiveImage = null;
            this.btnCopy.Location = new System.Drawing.Point(24, 0);
            this.btnCopy.Margin = new System.Windows.Forms.Padding(0);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.NormalImage = global::Velnetix.Ehc.UI.Controls.Properties.Resources.H_Copy_N;
            this.btnCopy.Size = new System.Drawing.Size(28, 27);
            this.btnCopy.TabIndex = 3;
            this.btnCopy.TabStop = false;
            this.tpMiniCtrl.SetToolTip(this.btnCopy, "复制所有内容");
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnSearch.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSearch.DownImage = global::Velnetix.Ehc.UI.Controls.Properties.Resources.H_Search_P;
            this.btnSearch.ForeColor = System.Drawing.Color.Transparent;
            this.btnSearch.HoverImage = global::Velnetix.Ehc.UI.Controls.Properties.Resources.H_Search_H;
            this.btnSearch.InactiveImage = null;
            this.btnSearch.Location = new System.Drawing.Point(0, 0);
            this.btnSearch.Margin = new System.Windows.Forms.Padding(0);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.NormalImage = global::Velnetix.Ehc.UI.Controls.Properties.Resources.H_Search_N;
            this.btnSearch.Size = new System.Drawing.Size(28, 27);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.TabStop = false;
            this.tpMiniCtrl.SetToolTip(this.btnSearch, "去Bing搜索");
            // 
            // btnPin
            // 
            this.btnPin.BackColor = System.Drawing.Color.Transparent;
            this.btnPin.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnPin.FalseDownImage = global::Velnetix.Ehc.UI.Controls.Properties.Resources.H_unPin_P;
            this.btnPin.FalseHoverImage = global::Velnetix.Ehc.UI.Controls.Properties.Resources.H_unPin_H;
            this.btnPin.FalseInactiveImage = null;
            this.btnPin.FalseNormalImage = global::Velnetix.Ehc.UI.Controls.Properties.Resources.H_unPin_N;
            this.btnPin.IsTrue = false;
            this.btnPin.Location = new System.Drawing.Point(52, 0);
            this.btnPin.Margin = new System.Windows.Forms.Padding(0);
            this.btnPin.Name = "btnPin";
            this.btnPin.Size = new System.Drawing.Size(28, 27);
            this.btnPin.TabIndex = 0;
            this.tpMiniCtrl.SetToolTip(this.btnPin, "点击固定");
            this.btnPin.TrueDownImage = global::Velnetix.Ehc.UI.Controls.Properties.Resources.H_Pin_P;
            this.btnPin.TrueHoverImage = global::Velnetix.Ehc.UI.Controls.Properties.Resources.H_Pin_H;
            this.btnPin.TrueNormalImage = global::Velnetix.Ehc.UI.Controls.Properties.Resources.H_Pin_N;
            this.btnPin.TureInactiveImage = null;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnClose.DownImage = global::Velnetix.Ehc.UI.Controls.Properties.Resources.H_Close_P;
            this.btnClose.ForeColor = System.Drawing.Color.Transparent;
            this.btnClose.HoverImage = global::Velnetix.Ehc.UI.Controls.Properties.Resources.H_Close_H;
            this.btnClose.InactiveImage = null;
            this.btnClose.Location = new System.Drawing.Point(80, 0);
            this.btnClose.Margin = new System.Windows.Forms.Padding(0);
            this.btnClose.Name = "btnClose";
            this.btnClose.NormalImage = global::Velnetix.Ehc.UI.Controls.Properties.Resources.H_Close_N;
            this.btnClose.Size = new System.Drawing.Size(29, 27);
            this.btnClose.TabIndex = 1;
            this.btnClose.TabStop = false;
            this.tpMiniCtrl.SetToolTip(this.btnClose, "关闭");
            // 
            // bgPanel
            // 
            this.bgPanel.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.bgPanel.Controls.Add(this.btnCopy);
            this.bgPanel.Controls.Add(this.btnSearch);
            this.bgPanel.Controls.Add(this.btnPin);
            this.bgPanel.Controls.Add(this.btnClose);
            this.bgPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bgPanel.Location = new System.Drawing.Point(0, 0);
            this.bgPanel.Margin = new System.Windows.Forms.Padding(0);
            this.bgPanel.Name = "bgPanel";
            this.bgPanel.Size = new System.Drawing.Size(113, 27);
            this.bgPanel.TabIndex = 0;
            // 
            // HoverCtrlDecorator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(113, 27);
            this.Controls.Add(this.bgPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "HoverCtrlDecorator";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.bgPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }


}
