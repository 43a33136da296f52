/*
 * Distinguishes the left mouse button being pressed down from released.
 */
namespace Velnetix.Ehc.UI.Controls
{
    public enum DecoratorMouseStatus
    {
        LeftDown,
        LeftUp
    }


}
