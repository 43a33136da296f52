using System;
using System.Windows.Forms;

namespace Velnetix.Ehc.UI.Controls
{
    public class ImageButtonBase : PictureBox
    {
        protected BtnStatus _status;

        public DialogResult DialogResult { get; set; }

        protected virtual void UpdateImage()
        {
            throw new NotImplementedException();
        }
    }
}
