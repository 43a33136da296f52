using System;
using System.Drawing;

namespace Velnetix.Ehc.UI.Controls
{
    /// <summary>
    /// Serializable colour of a style; converts to and from Color.
    /// </summary>
    [Serializable]
    public struct EhcColor
    {
        private Color _color;

        public EhcColor(Color color)
        {
            _color = color;
        }

        public static implicit operator Color(EhcColor color)
        {
            return color._color;
        }

        public static implicit operator EhcColor(Color color)
        {
            return new EhcColor(color);
        }
    }
}
