/*
 * Handler signature for gesture events that takes only the event data and no sender.
 */
namespace Velnetix.Ehc.Core
{
    public delegate void MouseGestureEventHandler(MouseGestureEventArgs e);
}
