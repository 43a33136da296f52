using System;
using System.Windows.Forms;

namespace Velnetix.Ehc.Core
{
    public static class Win32
    {
        public static string GetHotketString(Keys hotkey)
        {
            throw new NotImplementedException();
        }
    }
}
