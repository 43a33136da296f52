/*
 * Public serializable fields hold the styles and locations of the edit-mode and close buttons,
 * plus the panel's width, height and form margin.
 */
using System.Drawing;

namespace Velnetix.Ehc.UI.Controls
{
    [System.Serializable]
    public class MiniCtrlPanelStyle
    {
        public ImgBtnVStyle EditModeBtnStyle;
        public ImgBtnVStyle CloseBtnStyle;
        public Point EditModeBtnLocation;
        public Point CloseBtnLocation;
        public int ControlPanelWidth;
        public int ControlPanelHeight;
        public int FormMargin;
    }
}
