using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using M4G.Config;
using M4G.Localization.Properties;
using M4G.Shared;
using Microsoft.Win32;
using Xunit;

namespace M4G.Tests
{
    /// <summary>
    /// The application language in the registry; each test puts the registry back as it found it.
    /// </summary>
    public class LanguageSettingTests : IDisposable
    {
        private readonly bool keyExisted;
        private readonly object storedLanguage;

        public LanguageSettingTests()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Constants.REGISTRYAPPINSTALLKEY))
            {
                keyExisted = key != null;
                storedLanguage = key?.GetValue(Constants.REGISTRYAPPLANGUAGE);
            }
        }

        public void Dispose()
        {
            if (!keyExisted)
            {
                Registry.CurrentUser.DeleteSubKeyTree(Constants.REGISTRYAPPINSTALLKEY, false);
                return;
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Constants.REGISTRYAPPINSTALLKEY))
            {
                if (storedLanguage == null)
                {
                    key.DeleteValue(Constants.REGISTRYAPPLANGUAGE, false);
                }
                else
                {
                    key.SetValue(Constants.REGISTRYAPPLANGUAGE, storedLanguage);
                }
            }
        }

        [Fact]
        public void GetCurrentCultureInfoGivesTheStoredLanguageOrTheDefault()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Constants.REGISTRYAPPINSTALLKEY))
            {
                key.SetValue(Constants.REGISTRYAPPLANGUAGE, "fr-FR");
                Assert.Equal("fr-FR", Util.GetCurrentCultureInfo().Name);
                key.DeleteValue(Constants.REGISTRYAPPLANGUAGE);
            }
            Assert.Equal(Constants.DEFAULTCULTURE, Util.GetCurrentCultureInfo().LCID);
        }

        [Fact]
        public void ApplyInTheSettingsWindowStoresTheChosenLanguage()
        {
            ChooseAndPress("de-DE", Resources.M4G_Config_ConfigForm_btApply_Caption);
            Assert.Equal("de-DE", Util.GetCurrentCultureInfo().Name);
        }

        [Fact]
        public void CancelInTheSettingsWindowLeavesTheStoredLanguage()
        {
            string before = Util.GetCurrentCultureInfo().Name;
            ChooseAndPress(before == "de-DE" ? "it-IT" : "de-DE", Resources.M4G_Config_ConfigForm_btCancel_Caption);
            Assert.Equal(before, Util.GetCurrentCultureInfo().Name);
        }

        private static void ChooseAndPress(string language, string button)
        {
            using (ConfigForm form = new ConfigForm())
            {
                form.Show();
                ComboBox languages = All(form).OfType<ComboBox>().Single();
                languages.SelectedItem = languages.Items.Cast<CultureInfo>().Single(c => c.Name == language);
                All(form).OfType<Button>().Single(b => b.Text == button).PerformClick();
            }
        }

        private static Control[] All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => All(c).Concat(new[] { c })).ToArray();
        }
    }
}
