/*
 * Combines hover and select flags: either alone, both on, or both off.
 */
namespace Velnetix.Ehc.UI.Controls
{
    public enum SwitchStatus
    {
        HoverOnly,
        SelectOnly,
        BothOn,
        BothOff
    }
}
