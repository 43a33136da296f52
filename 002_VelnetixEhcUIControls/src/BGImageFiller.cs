using System;
using System.Drawing;

namespace Velnetix.Ehc.UI.Controls
{
    [Serializable]
    public class BGImageFiller
    {
        public BGLayout BGLayout
        {
            get { throw new NotImplementedException(); }
        }

        public void RenderTo(Graphics g, Rectangle rect)
        {
            throw new NotImplementedException();
        }
    }

    [Serializable]
    public class BGLayout
    {
        public int Left;
        public int Top;
    }
}
