/*
 * Exposes one event that delivers mouse move data to subscribers.
 */
namespace Velnetix.Ehc.Core
{
    public interface IMouseHook
    {
        event MouseMoveEventHandler OnHookMouseMove;
    }
}
