using System;

namespace Velnetix.Ehc.Core
{
    /// <summary>
    /// Screen position of a mouse move caught by a hook.
    /// </summary>
    public class MouseMoveEventArgs : EventArgs
    {
        public MouseMoveEventArgs(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; private set; }

        public int Y { get; private set; }
    }
}
