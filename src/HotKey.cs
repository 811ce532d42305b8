using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MFiles
{
    class HotKey
    {
        /// <summary>
        /// Binds a system-wide key combination to a window, which then gets WM_HOTKEY with the id.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, KeyModifiers fsModifiers, Keys vk);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        [Flags]
        public enum KeyModifiers
        {
            None = 0,
            Alt = 1,
            Ctrl = 2,
            Shift = 4
        }
    }
}
