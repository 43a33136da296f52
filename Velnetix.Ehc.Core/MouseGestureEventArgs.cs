using System;

namespace Velnetix.Ehc.Core
{
    /// <summary>
    /// Carries the gesture that was recognised.
    /// </summary>
    public class MouseGestureEventArgs : EventArgs
    {
        public MouseGestureEventArgs(MouseGestureEnum mouseGesture)
        {
            MouseGesture = mouseGesture;
        }

        public MouseGestureEnum MouseGesture { get; private set; }
    }
}
