using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velnetix.Ehc.UI.Controls
{
    /// <summary>
    /// Panel that draws a solid border of BorderWidth pixels in BorderColor along the inside of
    /// its edges, over whatever it or a derived panel painted before.
    /// </summary>
    public class EhcBorderPanel : Panel
    {
        #region member
        private Color _borderColor = Color.Gray;
        private int _borderWidth = 1;
        #endregion

        public EhcBorderPanel()
        {
            // The border follows the edges, so a resize repaints the whole panel.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        #region properties
        public virtual Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Width of the border in pixels; 0 draws none.
        /// </summary>
        public virtual int BorderWidth
        {
            get { return _borderWidth; }
            set
            {
                _borderWidth = value;
                Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// Base painting first, then the border on top of it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            int borderWidth = BorderWidth;
            if (borderWidth <= 0)
            {
                return;
            }

            using (SolidBrush brush = new SolidBrush(BorderColor))
            {
                e.Graphics.FillRectangle(brush, 0, 0, Width, borderWidth);
                e.Graphics.FillRectangle(brush, 0, Height - borderWidth, Width, borderWidth);
                e.Graphics.FillRectangle(brush, 0, 0, borderWidth, Height);
                e.Graphics.FillRectangle(brush, Width - borderWidth, 0, borderWidth, Height);
            }
        }
    }
}
