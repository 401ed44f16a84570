using System;
using System.Diagnostics;
using Google.Apis.Oauth2.v2.Data;
using M4G.GoogleApiWorker;
using Newtonsoft.Json;

namespace M4G
{
    public static class GoogleAPIHelper
    {
        /// <summary>
        /// Signs the user in through the browser at browserPath, which prints the access token, and
        /// reads the account with it. An unknown token gives a Userinfo without Email.
        /// </summary>
        public static Userinfo GetUserInfo(string browserPath, string language, IntPtr hwnd, bool reauthenticate)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(browserPath, language + " " + hwnd + " " + reauthenticate);
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            string token;
            using (Process browser = Process.Start(startInfo))
            {
                token = browser.StandardOutput.ReadToEnd().Trim();
                browser.WaitForExit();
            }
            string json = new UserInfoRunner(token).Process(HttpHelper.ProcessGetHttpRequest);
            return JsonConvert.DeserializeObject<Userinfo>(json);
        }
    }
}
