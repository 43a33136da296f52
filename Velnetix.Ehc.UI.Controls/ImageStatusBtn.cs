/*
 * Shows one of two image sets on a button derived from ImageButtonBase: IsTrue picks the set, and
 * the base's current status (_status) picks the image within it. Both sets live in a single
 * ImgStatusBtnVStyle. IsTrue, each image property and SetVisualStyle all write their value first
 * and then call UpdateImage, so the shown Image changes at once instead of waiting for the next
 * mouse event. The tests expect the image to also follow mouse enter and press; that goes through
 * the same UpdateImage override.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace Velnetix.Ehc.UI.Controls
{
    /// <summary>
    /// Two-state button, such as a pin: one image set while IsTrue and another while not, each
    /// following the button's state as ImageButton does.
    /// </summary>
    public class ImageStatusBtn : ImageButtonBase
    {
        #region member
        /// <summary>
        /// Holds both image sets. The eight image properties read and write through its TrueStyle
        /// and FalseStyle, so replacing this object swaps every image together.
        /// </summary>
        private ImgStatusBtnVStyle _visualStyle;
        /// <summary>
        /// Starts false, so a new button shows the false set until IsTrue is set.
        /// </summary>
        private bool _isTrue;
        #endregion

        #region constructor
        public ImageStatusBtn()
        {
            // Both sets get a value here so that the property setters and UpdateImage have a set
            // to use before any style is given.
            _visualStyle = new ImgStatusBtnVStyle();
            _visualStyle.TrueStyle = ImgBtnVStyle.Empty;
            _visualStyle.FalseStyle = ImgBtnVStyle.Empty;
        }
        #endregion

        #region properties
        /// <summary>
        /// Picks the image set; the shown image changes at once.
        /// </summary>
        [Category("Behavior")]
        public bool IsTrue
        {
            get
            {
                return _isTrue;
            }
            set
            {
                // The field is stored before UpdateImage runs, because UpdateImage reads it to
                // choose the set.
                _isTrue = value;
                UpdateImage();
            }
        }

        [Category("Appearance")]
        [Description("Image to show while on and in no other state.")]
        public Image TrueNormalImage
        {
            get
            {
                return _visualStyle.TrueStyle.NormalImage;
            }
            set
            {
                _visualStyle.TrueStyle.NormalImage = value;
                UpdateImage();
            }
        }

        [Category("Appearance")]
        [Description("Image to show while on and hovered over.")]
        public Image TrueHoverImage
        {
            get
            {
                return _visualStyle.TrueStyle.HoverImage;
            }
            set
            {
                _visualStyle.TrueStyle.HoverImage = value;
                UpdateImage();
            }
        }

        [Category("Appearance")]
        [Description("Image to show while on and depressed.")]
        public Image TrueDownImage
        {
            get
            {
                return _visualStyle.TrueStyle.DownImage;
            }
            set
            {
                _visualStyle.TrueStyle.DownImage = value;
                UpdateImage();
            }
        }

        /// <summary>
        /// The true set's inactive image, shown while IsTrue and the status is Inactive; callers
        /// must use the property name exactly as it is spelled.
        /// </summary>
        [Category("Appearance")]
        [Description("Image to show while on and disabled.")]
        public Image TureInactiveImage
        {
            get
            {
                return _visualStyle.TrueStyle.InactiveImage;
            }
            set
            {
                _visualStyle.TrueStyle.InactiveImage = value;
                UpdateImage();
            }
        }

        [Category("Appearance")]
        [Description("Image to show while off and in no other state.")]
        public Image FalseNormalImage
        {
            get
            {
                return _visualStyle.FalseStyle.NormalImage;
            }
            set
            {
                _visualStyle.FalseStyle.NormalImage = value;
                UpdateImage();
            }
        }

        [Category("Appearance")]
        [Description("Image to show while off and hovered over.")]
        public Image FalseHoverImage
        {
            get
            {
                return _visualStyle.FalseStyle.HoverImage;
            }
            set
            {
                _visualStyle.FalseStyle.HoverImage = value;
                UpdateImage();
            }
        }

        [Category("Appearance")]
        [Description("Image to show while off and depressed.")]
        public Image FalseDownImage
        {
            get
            {
                return _visualStyle.FalseStyle.DownImage;
            }
            set
            {
                _visualStyle.FalseStyle.DownImage = value;
                UpdateImage();
            }
        }

        [Category("Appearance")]
        [Description("Image to show while off and disabled.")]
        public Image FalseInactiveImage
        {
            get
            {
                return _visualStyle.FalseStyle.InactiveImage;
            }
            set
            {
                _visualStyle.FalseStyle.InactiveImage = value;
                UpdateImage();
            }
        }
        #endregion

        /// <summary>
        /// Takes both image sets of the style.
        /// </summary>
        public void SetVisualStyle(ImgStatusBtnVStyle style)
        {
            // The reference is kept, not copied, so later writes through the image properties
            // change the caller's object. The style and both of its sets must be non-null, since
            // UpdateImage reads them immediately.
            _visualStyle = style;

            UpdateImage();
        }

        /// <summary>
        /// From the set that IsTrue picks: Down and DownHover both use the down image, and any
        /// state without an image falls back to the set's normal image.
        /// </summary>
        protected override void UpdateImage()
        {
            // Worked case: IsTrue true, status Down, TrueStyle with no DownImage. The switch
            // leaves null, the check below falls back to TrueStyle.NormalImage, and the button
            // shows the true normal image.
            ImgBtnVStyle set = _isTrue ? _visualStyle.TrueStyle : _visualStyle.FalseStyle;
            Image toUse = set.NormalImage;

            // Any status not listed here, such as the plain one, keeps the normal image chosen
            // just above.
            switch (_status)
            {
                case BtnStatus.Down:
                case BtnStatus.DownHover:
                    toUse = set.DownImage;
                    break;
                case BtnStatus.Hover:
                    toUse = set.HoverImage;
                    break;
                case BtnStatus.Inactive:
                    toUse = set.InactiveImage;
                    break;
            }

            // Covers states whose image was never set. The fallback stays inside the chosen set
            // and never borrows from the other one.
            if (toUse == null)
            {
                toUse = set.NormalImage;
            }

            // As in ImageButton, without a normal image the image shown stays.
            if (toUse != null)
            {
                // Image is assigned only when there is something to show, so a set with no images
                // at all leaves the previous picture in place.
                Image = toUse;
            }
        }
    }

    /// <summary>
    /// Image sets of an ImageStatusBtn: TrueStyle while IsTrue, FalseStyle while not.
    /// </summary>
    [Serializable]
    public class ImgStatusBtnVStyle
    {
        /// <summary>
        /// Used while IsTrue; must be non-null whenever UpdateImage runs.
        /// </summary>
        public ImgBtnVStyle TrueStyle { get; set; }
        /// <summary>
        /// Used while IsTrue is false; the same non-null rule applies.
        /// </summary>
        public ImgBtnVStyle FalseStyle { get; set; }
    }
}
