/*
 * Panel that fills its whole client rectangle with a BGImageFiller before the base painting runs.
 * Assigning a filler invalidates the panel, a null filler draws nothing, and rendering exceptions
 * are discarded so that base painting still happens.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Velnetix.Ehc.UI.Controls
{
    public class EhcImagePanel : EhcBorderPanel
    {
        BGImageFiller _bgImage;
        public BGImageFiller BGImage
        {
            set
            {
                _bgImage = value;
                this.Invalidate();
            }
            get
            {
                return _bgImage;
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                if (_bgImage != null)
                {
                    _bgImage.RenderTo(e.Graphics, new Rectangle(0, 0, Width, Height));
                }
            }
            catch (Exception)
            {
            }
            base.OnPaint(e);
        }
    }
}
