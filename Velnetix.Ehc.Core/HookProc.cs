/*
 * Callback signature that takes a code and two pointer-sized arguments and returns an int.
 */
using System;

namespace Velnetix.Ehc.Core
{
    public delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);
}
