using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using M4G.Localization.Properties;
using M4G.Shared;

namespace M4G
{
    /// <summary>
    /// Tells the user that the account has no valid licence; the links and the Register button
    /// open the register page.
    /// </summary>
    public class InvalidLicenceForm : Form
    {
        public InvalidLicenceForm()
        {
            Text = Resources.M4G_InvalidLicenceForm_Text;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 170);

            Label lblMessageHeader = AddLabel(new Label(), Resources.M4G_InvalidLicenceForm_lblMessageHeader_Text, 12, 12);
            lblMessageHeader.Font = new Font(Font, FontStyle.Bold);
            AddLabel(new Label(), Resources.M4G_InvalidLicenceForm_lblMessage1_Text, 12, 42);
            LinkLabel linkFreeTrial = AddLabel(new LinkLabel(), Resources.M4G_InvalidLicenceForm_linkFreeTrial_Text, 12, 68);
            linkFreeTrial.LinkClicked += OpenRegisterPage;
            Label lblMessage2 = AddLabel(new Label(), Resources.M4G_InvalidLicenceForm_lblMessage2_Text, 12, 94);
            LinkLabel linkLabelHere = AddLabel(new LinkLabel(), Resources.M4G_InvalidLicenceForm_linkLabelHere_Text, 12 + lblMessage2.PreferredWidth, 94);
            linkLabelHere.LinkClicked += OpenRegisterPage;

            Button btnRegister = new Button();
            btnRegister.Text = Resources.M4G_InvalidLicenceForm_btnRegister_Text;
            btnRegister.Location = new Point(320, 130);
            btnRegister.Click += OpenRegisterPage;
            Controls.Add(btnRegister);
        }

        private T AddLabel<T>(T label, string text, int x, int y) where T : Label
        {
            label.Text = text;
            label.Location = new Point(x, y);
            label.AutoSize = true;
            Controls.Add(label);
            return label;
        }

        private void OpenRegisterPage(object sender, EventArgs e)
        {
            Process.Start(Constants.RegisterServerUrl);
        }
    }
}
