using System;
using System.Drawing;

namespace Velnetix.Ehc.UI.Controls
{
    /// <summary>
    /// Serializable image of a style; converts to and from Image, null to null.
    /// </summary>
    [Serializable]
    public class EhcImage
    {
        private Image _image;

        public EhcImage(Image image)
        {
            _image = image;
        }

        public static implicit operator Image(EhcImage image)
        {
            return image == null ? null : image._image;
        }

        public static implicit operator EhcImage(Image image)
        {
            return image == null ? null : new EhcImage(image);
        }
    }
}
