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
                if (hwnd == 0)
                {
                    form.ShowDialog();
                }
                else
                {
                    NativeWindow owner = new NativeWindow();
                    owner.AssignHandle(new IntPtr(hwnd));
                    form.ShowDialog(owner);
                    owner.ReleaseHandle();
                }
            }
        }
    }
}
