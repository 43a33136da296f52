/*
 * Chooses which image a button shows from its state, using four images held in an ImgBtnVStyle.
 * The _status field and the Image property are inherited members. UpdateImage maps Down and
 * DownHover to DownImage, Hover to HoverImage and Inactive to InactiveImage, and otherwise uses
 * NormalImage, falling back to NormalImage when the chosen image is missing. Each image setter
 * writes into the style and then calls UpdateImage, so a change shows at once if it matches the
 * current state. The style is a class, so the object given to SetVisualStyle or returned by
 * GetVisualStyle is shared, not copied.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Velnetix.Ehc.UI.Controls
{
    public class ImageButton : ImageButtonBase
    {
        #region member
        protected ImgBtnVStyle _visualStyle;
        #endregion
        #region constructor
        public ImageButton()
            : this(ImgBtnVStyle.Empty)
        {
        }

        /// <summary>
        /// Both constructors go through SetVisualStyle, so an image is chosen as soon as the button
        /// is built.
        /// </summary>
        public ImageButton(ImgBtnVStyle style)
        {
            SetVisualStyle(style);
        }
        #endregion
        #region properties
        [Category("Appearance")]
        [Description("Image to show when the button is hovered over.")]
        public Image HoverImage
        {
            get
            {
                return _visualStyle.HoverImage;
            }
            set
            {
                _visualStyle.HoverImage = value;

                // Update things in case we're hovering over the button right now
                UpdateImage();
            }
        }

        [Category("Appearance")]
        [Description("Image to show when the button is depressed.")]
        public Image DownImage
        {
            get
            {
                return _visualStyle.DownImage;
            }
            set
            {
                _visualStyle.DownImage = value;

                // Update things in case we're hovering over the button right now
                // and the mouse is down
                UpdateImage();
            }
        }

        [Category("Appearance")]
        [Description("Image to show when the button is not in any other state.")]
        public Image NormalImage
        {
            get
            {
                return _visualStyle.NormalImage;
            }
            set
            {
                _visualStyle.NormalImage = value;

                // Update things in case we're not hovering at all 
                UpdateImage();
            }
        }

        [Category("Appearance")]
        [Description("Image to show when the button is not in any other state.")]
        public Image InactiveImage
        {
            get
            {
                return _visualStyle.InactiveImage;
            }
            set
            {
                _visualStyle.InactiveImage = value;

                // Update things in case we're not hovering at all 
                UpdateImage();
            }
        }

        #endregion

        public void SetVisualStyle(ImgBtnVStyle style)
        {
            _visualStyle = style;

            UpdateImage();
        }


        public ImgBtnVStyle GetVisualStyle()
        {
            return _visualStyle;
        }

        protected override void UpdateImage()
        {
            Image toUse = NormalImage;

            switch (_status)
            {
                case BtnStatus.Down:
                case BtnStatus.DownHover:
                    toUse = DownImage;
                    break;
                case BtnStatus.Hover:
                    toUse = HoverImage;
                    break;
                case BtnStatus.Inactive:
                    toUse = InactiveImage;
                    break;
            }

            // A missing state image falls back to NormalImage. With status Hover and no
            // HoverImage, NormalImage is shown.
            if (toUse == null)
            {
                toUse = NormalImage;
            }

            // If NormalImage is also null, the current Image is left as it was instead of being
            // cleared.
            if (toUse != null)
            {
                Image = toUse;
            }
        }
    }

    [Serializable]
    public class ImgBtnVStyle
    {
        /// <summary>
        /// Returns a new, empty instance on each call, so buttons built with the default
        /// constructor do not share one style object.
        /// </summary>
        public static ImgBtnVStyle Empty
        {
            get { return new ImgBtnVStyle(); }
        }

        public EhcImage HoverImage { get; set; }
        public EhcImage DownImage { get; set; }
        public EhcImage NormalImage { get; set; }
        public EhcImage InactiveImage { get; set; }
    }
}
