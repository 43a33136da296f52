using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Velnetix.Ehc.UI.Controls
{
    /// <summary>
    /// Background of a style: an image stretched over the area it fills, and the layout that
    /// tells where content starts on it.
    /// </summary>
    [Serializable]
    public class BGImageFiller
    {
        #region member
        private BGLayout _layout = new BGLayout();
        #endregion

        public EhcImage Image { get; set; }

        /// <summary>
        /// Insets of the content from the image's top left corner; TabItem moves its title by them.
        /// </summary>
        public BGLayout BGLayout
        {
            get { return _layout; }
            set { _layout = value; }
        }

        /// <summary>
        /// Stretches the image over the rectangle; draws nothing without an image.
        /// </summary>
        public void RenderTo(Graphics g, Rectangle rect)
        {
            Image image = this.Image;
            if (image == null)
            {
                return;
            }

            // The image is scaled so that the centres of its edge pixels fall on the rectangle's
            // edges; the stretched edges then keep their colour instead of blending with what lies
            // past them. A side one pixel long is scaled whole, and tiling repeats that pixel.
            using (TextureBrush brush = new TextureBrush(image, WrapMode.Tile))
            {
                brush.TranslateTransform(rect.X, rect.Y);
                brush.ScaleTransform(
                    image.Width > 1 ? (float)rect.Width / (image.Width - 1) : rect.Width,
                    image.Height > 1 ? (float)rect.Height / (image.Height - 1) : rect.Height);
                brush.TranslateTransform(image.Width > 1 ? -0.5f : 0f, image.Height > 1 ? -0.5f : 0f);
                g.FillRectangle(brush, rect);
            }
        }
    }

    /// <summary>
    /// Left and top insets, in pixels, of the content area on a background image.
    /// </summary>
    [Serializable]
    public class BGLayout
    {
        public int Left;
        public int Top;
    }
}
