using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using M4G.Localization.Properties;
using Xunit;

namespace M4G.Tests
{
    /// <summary>
    /// M4G.Auth's sign-in and licence check against the server stand-in on the address in this
    /// project's App.config, and its invalid-licence window.
    /// </summary>
    public class AuthTests : IDisposable
    {
        private readonly HttpListener server = StubServer.Program.Start("http://127.0.0.1:18765/");

        public void Dispose()
        {
            server.Close();
        }

        [Fact]
        public void GetUserInfoGivesTheAddressTypedIntoTheBrowser()
        {
            Assert.Equal("someone@example.com", GoogleAPIHelper.GetUserInfo(BrowserTyping("someone@example.com"), "en-US", IntPtr.Zero, true).Email);
        }

        [Fact]
        public void GetUserInfoGivesNoAddressForATokenTheServerDoesNotKnow()
        {
            Assert.Null(GoogleAPIHelper.GetUserInfo(BrowserTyping("not-an-address"), "en-US", IntPtr.Zero, true).Email);
        }

        [Fact]
        public void CheckLicenseValidityIsFalseWhenTheServerRefuses()
        {
            Assert.False(MapiForGmailServerHelper.CheckLicenseValidityAsync("someone@example.com"));
        }

        [Fact]
        public void CheckLicenseValidityThrowsWhenNothingAnswers()
        {
            server.Close();
            Assert.Throws<AggregateException>(() => MapiForGmailServerHelper.CheckLicenseValidityAsync("someone@example.com"));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(4242)] // another program's window as the owner
        public void HandleInvalidLicenseShowsTheInvalidLicenceWindow(long hwnd)
        {
            string[] texts = null;
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form form = Application.OpenForms.OfType<InvalidLicenceForm>().SingleOrDefault();
                    if (form != null)
                    {
                        timer.Stop();
                        texts = new[] { form.Text }.Concat(form.Controls.Cast<Control>().Select(c => c.Text)).ToArray();
                        form.Close();
                    }
                };
                timer.Start();
                Utils.HandleInvalidLicense(true, hwnd);
            }
            Assert.Equal(new[]
            {
                Resources.M4G_InvalidLicenceForm_Text,
                Resources.M4G_InvalidLicenceForm_lblMessageHeader_Text,
                Resources.M4G_InvalidLicenceForm_lblMessage1_Text,
                Resources.M4G_InvalidLicenceForm_linkFreeTrial_Text,
                Resources.M4G_InvalidLicenceForm_lblMessage2_Text,
                Resources.M4G_InvalidLicenceForm_linkLabelHere_Text,
                Resources.M4G_InvalidLicenceForm_btnRegister_Text,
            }, texts);
        }

        /// <summary>
        /// A script that types the address into the browser stand-in beside this assembly, as a user
        /// would, and passes the sign-in arguments on to it.
        /// </summary>
        private static string BrowserTyping(string address)
        {
            string browser = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "M4G.Browser.exe");
            string script = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sh");
            File.WriteAllText(script, "#!/bin/sh\necho '" + address + "' | exec mono '" + browser + "' \"$@\"\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            return script;
        }
    }
}
