/*
 * Lists five button states, including combined pressed-and-hovered DownHover and Inactive.
 */
namespace Velnetix.Ehc.UI.Controls
{
    public enum BtnStatus
    {
        Normal,
        Hover,
        Down,
        DownHover,
        Inactive
    }

}
