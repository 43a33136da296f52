using System.Drawing;

namespace Velnetix.Ehc.UI.Controls
{
    /// <summary>
    /// Look and layout of the hover control strip, in the shape of MiniCtrlPanelStyle.
    /// </summary>
    [System.Serializable]
    public class HoverCtrlPanelStyle
    {
        public ImgBtnVStyle SearchBtnStyle;
        public ImgBtnVStyle CopyBtnStyle;
        public ImgStatusBtnVStyle PinBtnStyle;
        public ImgBtnVStyle CloseBtnStyle;
        public Point SearchBtnLocation;
        public Point CopyBtnLocation;
        public Point PinBtnLocation;
        public Point CloseBtnLocation;
        public int ControlPanelWidth;
        public int ControlPanelHeight;
        public int FormMargin;
    }
}
