using System.Collections.Generic;
using System.Windows.Forms;

namespace Velnetix.Ehc.Core
{
    public static class Win32
    {
        /// <summary>
        /// A hot key as the settings page shows it, modifiers first: "Ctrl + Alt + D"; empty for
        /// Keys.None.
        /// </summary>
        public static string GetHotketString(Keys hotkey)
        {
            List<string> parts = new List<string>();
            if ((hotkey & Keys.Control) == Keys.Control) parts.Add("Ctrl");
            if ((hotkey & Keys.Shift) == Keys.Shift) parts.Add("Shift");
            if ((hotkey & Keys.Alt) == Keys.Alt) parts.Add("Alt");
            Keys keyCode = hotkey & Keys.KeyCode;
            if (keyCode >= Keys.D0 && keyCode <= Keys.D9)
                parts.Add(((char)('0' + (keyCode - Keys.D0))).ToString());
            else if (keyCode != Keys.None)
                parts.Add(keyCode.ToString());
            return string.Join(" + ", parts.ToArray());
        }
    }
}
