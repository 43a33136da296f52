/*
 * Holds the look of the suggestion list: border, background, padding, width, a per-row style and
 * an image. Empty gives a gray one-pixel border and the default row style, and leaves the other
 * fields at their defaults.
 */
using System;
using System.Windows.Forms;

namespace Velnetix.Ehc.UI.Controls
{
    [Serializable]
    public class ACVStyle
    {
        #region member
        public EhcColor BorderColor;
        public EhcColor BgColor;
        public int BorderWidth;
        public Padding Padding;
        public ACItemVStyle ItemStyle;
        public EhcImage BingLogoImg { get; set; }
        
        public int Width;
        #endregion

        public static ACVStyle Empty
        {
            get 
            {
                ACVStyle st = new ACVStyle();
                st.ItemStyle = ACItemVStyle.Empty;
                st.BorderColor = System.Drawing.Color.Gray;
                st.BorderWidth = 1;
                return st;
            }
        }
    }
}
