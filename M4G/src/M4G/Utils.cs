using System;
using System.Windows.Forms;

namespace M4G
{
    public static class Utils
    {
        /// <summary>
        /// Shows the invalid-licence notice as a modal dialog over the window hwnd (no owner when 0).
        /// </summary>
        public static void HandleInvalidLicense(bool showNotice, long hwnd)
        {
            if (!showNotice)
            {
                return;
            }
            using (InvalidLicenceForm form = new InvalidLicenceForm())
            {
                form.ShowDialog(hwnd == 0 ? null : new WindowHandle(hwnd));
            }
        }

        /// <summary>
        /// Another program's window, known by its handle alone.
        /// </summary>
        private class WindowHandle : IWin32Window
        {
            public WindowHandle(long hwnd)
            {
                Handle = new IntPtr(hwnd);
            }

            public IntPtr Handle { get; }
        }
    }
}
