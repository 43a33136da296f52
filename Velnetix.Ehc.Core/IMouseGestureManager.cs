/*
 * Disposable source that raises OnMouseGesture with gesture event data.
 */
using System;

namespace Velnetix.Ehc.Core
{
    public interface IMouseGestureManager:IDisposable
    {
        event MouseGestureEventHandler OnMouseGesture;
    }
}
