/*
 * Holds the per-state look of a TabItem: font colour, font and background for the normal, hover
 * and selected states, the two button styles, and the colour and width of the drop outline. It is
 * a plain property bag. TabItem reads it when painting and in UpdateBtnStatus, and Empty supplies
 * a usable default.
 */
using System;
using System.Drawing;

namespace Velnetix.Ehc.UI.Controls
{
    /// <summary>
    /// Serializable takes every field into binary serialization, including the background and
    /// button styles, so their types must be serializable as well.
    /// </summary>
    [Serializable]
    public class TabItemStyle
    {
        #region Visuals
        /// <summary>
        /// EhcColor is assigned from Color in the field defaults, and TabItem hands it to
        /// SolidBrush and Pen, so it converts implicitly in both directions.
        /// </summary>
        public EhcColor HoverFontColor
        {
            get
            {
                return this._hoverFontColor;
            }
            set
            {
                this._hoverFontColor = value;
            }
        }
        public EhcColor SelectedFontColor
        {
            get
            {
                return this._selectedFontColor;
            }
            set
            {
                this._selectedFontColor = value;
            }
        }
        public EhcColor NormalFontColor
        {
            get
            {
                return this._normalFontColor;
            }
            set
            {
                this._normalFontColor = value;
            }
        }
        /// <summary>
        /// EhcFont likewise takes a System.Drawing.Font here and is passed as a Font to
        /// RenderTitleTo in TabItem.
        /// </summary>
        public EhcFont HoverFont
        {
            get
            {
                return this._hoverFont;
            }
            set
            {
                this._hoverFont = value;
            }
        }
        public EhcFont SelectedFont
        {
            get
            {
                return this._selectedFont;
            }
            set
            {
                this._selectedFont = value;
            }
        }
        public EhcFont NormalFont
        {
            get
            {
                return this._normalFont;
            }
            set
            {
                this._normalFont = value;
            }
        }
        #endregion

        /// <summary>
        /// A background may be null; TabItem then draws no background and lays out the title
        /// without BGLayout insets.
        /// </summary>
        public BGImageFiller HoverBG
        {
            get
            {
                return this._hoverBG;
            }
            set
            {
                this._hoverBG = value;
            }
        }
        public BGImageFiller SelectedBG
        {
            get
            {
                return this._selectedBG;
            }
            set
            {
                this._selectedBG = value;
            }
        }
        public BGImageFiller NormalBG
        {
            get
            {
                return this._normalBG;
            }
            set
            {
                this._normalBG = value;
            }
        }
        /// <summary>
        /// TabItem puts SplitBtnStyle on its single button when the description can split, and
        /// CloseBtnStyle otherwise.
        /// </summary>
        public ImgBtnVStyle CloseBtnStyle
        {
            get
            {
                return this._closeBtnStyle;
            }
            set
            {
                this._closeBtnStyle = value;
            }
        }
        public ImgBtnVStyle SplitBtnStyle
        {
            get
            {
                return this._splitBtnStyle;
            }
            set
            {
                this._splitBtnStyle = value;
            }
        }

        public EhcColor DropIndicatorColor
        {
            get
            {
                return this._dropIndicatorColor;
            }
            set
            {
                this._dropIndicatorColor = value;
            }
        }
        /// <summary>
        /// Width of the dashed pen TabItem draws around a drop target.
        /// </summary>
        public int DropIndicatorWidth
        {
            get
            {
                return this._dropIndicatorWidth;
            }
            set
            {
                this._dropIndicatorWidth = value;
            }
        }

        #region Fields
        private BGImageFiller _hoverBG;
        private BGImageFiller _selectedBG;
        private BGImageFiller _normalBG;
        private ImgBtnVStyle _closeBtnStyle;
        private ImgBtnVStyle _splitBtnStyle;
        private EhcColor _hoverFontColor = Color.Black;
        private EhcColor _selectedFontColor = Color.Black;
        private EhcColor _normalFontColor = Color.Black;
        /// <summary>
        /// Each new style builds its own three Font objects, so instances never share fonts.
        /// </summary>
        private EhcFont _hoverFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        private EhcFont _selectedFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        private EhcFont _normalFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        private EhcColor _dropIndicatorColor = Color.FromArgb(16, 185, 240);
        private int _dropIndicatorWidth = 4;
        #endregion

        #region Empty
        /// <summary>
        /// Each read returns a new instance, so changes to one never reach another. Backgrounds
        /// stay null and both button styles become ImgBtnVStyle.Empty. Colours and fonts keep the
        /// field defaults: black text in 8.25-point Microsoft Sans Serif and a drop outline 4 wide.
        /// </summary>
        public static TabItemStyle Empty
        {
            get
            {
                TabItemStyle info = new TabItemStyle();
                info._closeBtnStyle = ImgBtnVStyle.Empty;
                info._splitBtnStyle = ImgBtnVStyle.Empty;

                return info;
            }
        }
        #endregion
    }
}
