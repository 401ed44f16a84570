using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using M4G.Localization.Properties;
using M4G.Shared;

namespace M4G.Config {
    /// <summary>
    /// The settings window: the application language, stored where Util.GetCurrentCultureInfo
    /// reads it.
    /// </summary>
    public class ConfigForm : Form {
        public const string mutexId = "M4G.Config.ConfigForm";

        private readonly ComboBox cbxAppLanguage = new ComboBox();

        public ConfigForm() {
            Text = Resources.M4G_Config_ConfigForm_Caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            ClientSize = new Size(380, 170);

            TabPage tabPageGeneral = new TabPage(Resources.M4G_Config_ConfigForm_tabPageGeneral_Caption);
            Label lblAppLanguage = new Label();
            lblAppLanguage.Text = Resources.M4G_Config_ConfigForm_lblAppLanguage_Caption;
            lblAppLanguage.Location = new Point(8, 16);
            lblAppLanguage.AutoSize = true;
            tabPageGeneral.Controls.Add(lblAppLanguage);

            CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures).OrderBy(c => c.DisplayName).ToArray();
            string current = Util.GetCurrentCultureInfo().Name;
            cbxAppLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxAppLanguage.DisplayMember = "DisplayName";
            cbxAppLanguage.Location = new Point(8, 40);
            cbxAppLanguage.Width = 340;
            cbxAppLanguage.Items.AddRange(cultures);
            cbxAppLanguage.SelectedIndex = Array.FindIndex(cultures, c => c.Name == current);
            tabPageGeneral.Controls.Add(cbxAppLanguage);

            TabControl tabControl = new TabControl();
            tabControl.Location = new Point(8, 8);
            tabControl.Size = new Size(364, 116);
            tabControl.TabPages.Add(tabPageGeneral);
            Controls.Add(tabControl);

            AddButton(Resources.M4G_Config_ConfigForm_btOK_Caption, 128).Click += (sender, e) => { Apply(); Close(); };
            AddButton(Resources.M4G_Config_ConfigForm_btCancel_Caption, 212).Click += (sender, e) => Close();
            AddButton(Resources.M4G_Config_ConfigForm_btApply_Caption, 296).Click += (sender, e) => Apply();
        }

        private Button AddButton(string text, int x) {
            Button button = new Button();
            button.Text = text;
            button.Location = new Point(x, 134);
            Controls.Add(button);
            return button;
        }

        private void Apply() {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Constants.REGISTRYAPPINSTALLKEY)) {
                key.SetValue(Constants.REGISTRYAPPLANGUAGE, ((CultureInfo)cbxAppLanguage.SelectedItem).Name);
            }
        }
    }
}
