using System;
using System.Drawing;

namespace Velnetix.Ehc.UI.Controls
{
    public class ImageStatusBtn : ImageButtonBase
    {
        public bool IsTrue { get; set; }
        public Image TrueNormalImage { get; set; }
        public Image TrueHoverImage { get; set; }
        public Image TrueDownImage { get; set; }
        public Image TureInactiveImage { get; set; }
        public Image FalseNormalImage { get; set; }
        public Image FalseHoverImage { get; set; }
        public Image FalseDownImage { get; set; }
        public Image FalseInactiveImage { get; set; }

        public void SetVisualStyle(ImgStatusBtnVStyle style)
        {
            throw new NotImplementedException();
        }
    }

    [Serializable]
    public class ImgStatusBtnVStyle
    {
        public ImgBtnVStyle TrueStyle { get; set; }
        public ImgBtnVStyle FalseStyle { get; set; }
    }
}
