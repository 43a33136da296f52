/*
 * Three modes, Tab, App and Setting; an unset value defaults to Tab.
 */
namespace Velnetix.Ehc.UI.Controls
{
    public enum TabControlMode
    {
        Tab, App, Setting
    }
}
