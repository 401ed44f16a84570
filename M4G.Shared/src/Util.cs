using System;
using System.Globalization;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;

namespace M4G.Shared
{
    public static class Util
    {
        public static void AddWriteRightsToCurrentUser(string folder)
        {
            try
            {
                DirectoryInfo directory = new DirectoryInfo(folder);
                DirectorySecurity security = directory.GetAccessControl();
                security.AddAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().User,
                    FileSystemRights.Write, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.None, AccessControlType.Allow));
                directory.SetAccessControl(security);
            }
            catch (PlatformNotSupportedException)
            {
                // Mono keeps no ACLs; the folder stays as it is.
            }
        }

        public static CultureInfo GetCurrentCultureInfo()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Constants.REGISTRYAPPINSTALLKEY))
            {
                string name = key?.GetValue(Constants.REGISTRYAPPLANGUAGE) as string;
                return string.IsNullOrEmpty(name) ? new CultureInfo(Constants.DEFAULTCULTURE) : new CultureInfo(name);
            }
        }
    }
}
