/*
 * Shows a vertical list of suggestion rows, one AutoCompleteItem per headword passed to BindData,
 * stacked inside a panel that fills the control. BindData either rewrites the existing rows when
 * the count matches, or disposes them and builds new ones and then recomputes the height. Hovering
 * a row makes it the selection through SelectedIndex, which keeps at most one row highlighted and
 * raises SelectedIndexChanged. Clicking a row raises this control's Click. The ACVStyle kept by
 * SetVisualStyle is also what the designer properties edit, and each new row copies its row style
 * when the row is created.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Velnetix.Ehc.Core;

namespace Velnetix.Ehc.UI.Controls
{
    public class AutoComplete : EhcBorderPanel
    {
        #region private constant member
        private const int AC_MAX_NUMBER = 10;
        /// <summary>
        /// Extra pixels added below the last row when the control's height is computed.
        /// </summary>
        private const int SEARCHBING_DISTANCE = 5;
        #endregion

        #region  private memember

        /// <summary>
        /// Rows in display order. A row's position here equals its Tag, which the hover handler
        /// turns back into SelectedIndex.
        /// </summary>
        private List<AutoCompleteItem> _acItems = null;
        private Panel pnlSuggContainer;
        /// <summary>
        /// The handlers are stored once so that Cleanup can detach these same delegate instances
        /// from each row.
        /// </summary>
        private EventHandler _itemEnterHandler;
        private EventHandler _itemClickHandler;

        /// <summary>
        /// ACVStyle.Empty builds a fresh instance, so each control starts with its own style
        /// object.
        /// </summary>
        private ACVStyle _visualStyle = ACVStyle.Empty;

        #endregion

        #region constructor
        public AutoComplete()
        {
            this.SetStyle(ControlStyles.UserPaint |
              ControlStyles.SupportsTransparentBackColor |
              ControlStyles.AllPaintingInWmPaint |
              ControlStyles.OptimizedDoubleBuffer, true);
            _acItems = new List<AutoCompleteItem>();
            InitializeComponent();

            _itemEnterHandler = item_MouseEnter;
            _itemClickHandler = item_Click;

            SetSuggContainerSize();
        }

        private void InitializeComponent()
        {
            this.pnlSuggContainer = new System.Windows.Forms.Panel();
            this.pnlSuggContainer.SuspendLayout();
            this.SuspendLayout();

            this.pnlSuggContainer.BackColor = System.Drawing.Color.White;
            this.pnlSuggContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSuggContainer.Location = new System.Drawing.Point(0, 0);
            this.pnlSuggContainer.Name = "pnlSuggContainer";
            this.pnlSuggContainer.Size = new System.Drawing.Size(530, 211);
            this.pnlSuggContainer.TabIndex = 10;
            this.Controls.Add(this.pnlSuggContainer);

            this.Name = "AutoComplete";
            this.Size = new System.Drawing.Size(530, 211);
            this.pnlSuggContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            
        }
        #endregion
        #region add/remove
        /// <summary>
        /// Adds one row below the existing ones. With a row height of 20 and three rows already
        /// present, the new row sits at Y = 60 and gets Tag 3. ACItemVStyle is a struct, so the row
        /// keeps its own copy of the row style as it is now, and later changes through ItemHeight
        /// or the font and color properties reach only rows built afterwards.
        /// </summary>
        private void AddAutoCompleteItem(Velnetix.Ehc.Core.EhcAPI.HW headWord)
        {
            AutoCompleteItem _newItem = new AutoCompleteItem(_visualStyle.ItemStyle);
            _newItem.Location = new Point(0, _visualStyle.ItemStyle.Height * _acItems.Count);
            _newItem.Size = new Size(pnlSuggContainer.Width, _visualStyle.ItemStyle.Height);
            _newItem.Name = Guid.NewGuid().ToString();
            _newItem.Tag = _acItems.Count; //设置索引号
            _newItem.Dock = DockStyle.None;
            _newItem.ACItem = headWord;

            _newItem.MouseEnter += _itemEnterHandler;
            _newItem.Click += _itemClickHandler;

            _acItems.Add(_newItem);
            pnlSuggContainer.Controls.Add(_newItem);
        }
        #endregion
        #region public method
        public void BindData(Velnetix.Ehc.Core.EhcAPI.HW[] headwords)
        {
            // Clears the selection first. If a row was selected this raises SelectedIndexChanged,
            // and it does so even when the argument then proves to be null.
            SelectedIndex = -1;

            if (headwords == null)
                throw new ArgumentNullException("headwords");

            //reuse the existing items if the number of entries is unchanged;
            if (Count == headwords.Length)
            {
                for (int i = 0; i < Count; ++i)
                {
                    _acItems[i].ACItem = headwords[i];
                    _acItems[i].IsSelected = false;
                }
            }
            else
            {
                // The count differs, so every old row is disposed. An empty array leaves no rows
                // and a control only as tall as its padding.
                Cleanup();
                for (int i = 0; i < headwords.Length; ++i)
                {
                    AddAutoCompleteItem(headwords[i]);
                }

                SetSuggContainerSize();
            }
        }
        #endregion
        #region private method

        /// <summary>
        /// Detaches each row's handlers and disposes it, then empties both the panel and the list,
        /// and resets the index without raising SelectedIndexChanged.
        /// </summary>
        private void Cleanup()
        {
            // Handlers are removed before each row is disposed, so no disposed row still calls
            // into this control.
            for (int i = 0; i < this.Count; ++i)
            {
                _acItems[i].MouseEnter -= _itemEnterHandler;
                _acItems[i].Click -= _itemClickHandler;
                _acItems[i].Dispose();
            }

            pnlSuggContainer.Controls.Clear();
            _acItems.Clear();
            _selectedIndex = -1;
        }



        /// <summary>
        /// Height is the first row's height times the row count, plus the 5-pixel gap, plus top and
        /// bottom padding. Four 20-pixel rows with padding 2 and 2 give 80 + 5 + 4 = 89. With no
        /// rows the height is the padding alone, which is how the constructor sizes the empty
        /// control.
        /// </summary>
        private void SetSuggContainerSize()
        {
            int height = 0;
            if (_acItems.Count > 0)
            {
                height = _acItems[0].Height * _acItems.Count + SEARCHBING_DISTANCE;
            }

            Height = Padding.Top + Padding.Bottom + height;
        }

        #endregion
        #region public properties

        /// <summary>
        /// Applies the border, padding, background and width from the style and keeps the object
        /// itself, so later property changes write into it. Existing rows are disposed and not
        /// rebuilt, so BindData must be called again to show entries in the new style.
        /// </summary>
        public void SetVisualStyle(ACVStyle style)
        {
            SuspendLayout();
            _visualStyle = style;

            //sync

            base.BorderColor = _visualStyle.BorderColor;
            base.BorderWidth = _visualStyle.BorderWidth;
            Padding = _visualStyle.Padding;

            BackColor = _visualStyle.BgColor;
            Width = _visualStyle.Width;


            Cleanup();
            ResumeLayout();
            Invalidate();
        }


        /// <summary>
        /// Returns the live style object, not a copy.
        /// </summary>
        public ACVStyle GetVisualStyle()
        {
            return _visualStyle;
        }

        #endregion

        #region property
        private int _selectedIndex = -1;
        /// <summary>
        /// A value at or past Count throws, and any negative value is stored as -1, meaning no
        /// selection. With three rows, 5 throws and -7 becomes -1. Assigning the current value does
        /// nothing and raises no event. Otherwise the old row is unhighlighted, the new one is
        /// highlighted, and SelectedIndexChanged is raised once.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (value >= this.Count)
                {
                    throw new ArgumentOutOfRangeException("SelectedIndex");
                }
                else if (value < 0)
                {
                    value = -1;
                }

                if (_selectedIndex == value)
                {
                    return;
                }

                if (_selectedIndex >= 0)
                {
                    _acItems[_selectedIndex].IsSelected = false;
                }

                if (value >= 0)
                {
                    _acItems[value].IsSelected = true;
                }

                _selectedIndex = value;

                OnSelectedIndexChanged(EventArgs.Empty);
            }
        }

        public int Count
        {
            get { return _acItems.Count; }
        }

        /// <summary>
        /// Returns the selected row's word without the highlight markers that the row draws in a
        /// separate font, so "ab{#*cd*$}" yields "abcd". Returns an empty string when nothing is
        /// selected.
        /// </summary>
        public string SelectedText
        {
            get 
            {
                if (this.SelectedIndex >= 0)
                {
                    return _acItems[this.SelectedIndex].Word.Replace("{#*", "").Replace("*$}", "");
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        #endregion
        #region overrides properties
        /// <summary>
        /// The border getters read from the visual style, while the setters write both the panel
        /// and the style, which keeps the two in step.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public override Color BorderColor
        {
            get { return _visualStyle.BorderColor; }
            set
            {
                base.BorderColor = value;
                _visualStyle.BorderColor = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public override int BorderWidth
        {
            get { return _visualStyle.BorderWidth; }
            set
            {
                base.BorderWidth = value;
                _visualStyle.BorderWidth = value;
            }
        }
        #endregion
        #region  item properties
        /// <summary>
        /// Each row property reads and writes the row style held in the ACVStyle. Rows copy that
        /// style when they are created, so a change shows only on rows created afterwards.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public Font HLFont
        {
            get { return _visualStyle.ItemStyle.HLFont; }
            set { _visualStyle.ItemStyle.HLFont = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public Font DefFont
        {
            get { return _visualStyle.ItemStyle.DefFont; }
            set { _visualStyle.ItemStyle.DefFont = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public Font WordFont
        {
            get { return _visualStyle.ItemStyle.WordFont; }
            set { _visualStyle.ItemStyle.WordFont = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public Color ItemBgColor
        {
            get { return _visualStyle.ItemStyle.BgColor; }
            set { _visualStyle.ItemStyle.BgColor = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public Color HlForeColor
        {
            get { return _visualStyle.ItemStyle.HlForeColor; }
            set { _visualStyle.ItemStyle.HlForeColor = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public Color DeForefColor
        {
            get { return _visualStyle.ItemStyle.DeForefColor; }
            set { _visualStyle.ItemStyle.DeForefColor = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public Color WordForeColor
        {
            get { return _visualStyle.ItemStyle.WordForeColor; }
            set { _visualStyle.ItemStyle.WordForeColor = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public Color SelectedBackColor
        {
            get { return _visualStyle.ItemStyle.SelectedBackColor; }
            set { _visualStyle.ItemStyle.SelectedBackColor = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public Color SelectedForeColor
        {
            get { return _visualStyle.ItemStyle.SelectedForeColor; }
            set { _visualStyle.ItemStyle.SelectedForeColor = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public int ItemHeight
        {
            get { return _visualStyle.ItemStyle.Height; }
            set { _visualStyle.ItemStyle.Height = value; }
        }
        #endregion

        #region event SelectedIndexChanged
        public event EventHandler SelectedIndexChanged;

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, e);
            }
        }
        #endregion

        #region embed item event
        /// <summary>
        /// Hovering selects the row. Its Tag holds the list index that was assigned when the row
        /// was added.
        /// </summary>
        void item_MouseEnter(object sender, EventArgs e)
        {
            int index = (int)((AutoCompleteItem)sender).Tag;
            this.SelectedIndex = index;
        }

        /// <summary>
        /// Forwards a row click as this control's own Click, passing the row's event arguments.
        /// </summary>
        void item_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }
        #endregion
    }
}
