/*
 * Holds an image placed at an X/Y offset from a reference position; the constructor defaults that
 * reference to TopLeft.
 */
using System;

namespace Velnetix.Ehc.UI.Controls
{
    [Serializable]
    public class DecorateImage
    {
        public EhcImage Img { get; set; }
        public Int32 XDistance { get; set; }
        public Int32 YDistance { get; set; }
        public PosReference PosRef { get; set; }

        public DecorateImage() { PosRef = PosReference.TopLeft; }

    }
}
