using System;
using System.Drawing;

namespace Velnetix.Ehc.UI.Controls
{
    /// <summary>
    /// Serializable font of a style; converts to and from Font, null to null.
    /// </summary>
    [Serializable]
    public class EhcFont
    {
        private Font _font;

        public EhcFont(Font font)
        {
            _font = font;
        }

        public static implicit operator Font(EhcFont font)
        {
            return font == null ? null : font._font;
        }

        public static implicit operator EhcFont(Font font)
        {
            return font == null ? null : new EhcFont(font);
        }
    }
}
