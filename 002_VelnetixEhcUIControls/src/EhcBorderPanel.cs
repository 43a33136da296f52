using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velnetix.Ehc.UI.Controls
{
    public class EhcBorderPanel : Panel
    {
        public virtual Color BorderColor
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual int BorderWidth
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }
    }
}
