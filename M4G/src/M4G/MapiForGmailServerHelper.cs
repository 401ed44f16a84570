using System;
using System.Configuration;
using System.Net.Http;
using M4G.Shared;

namespace M4G
{
    public static class MapiForGmailServerHelper
    {
        /// <summary>
        /// True only when the licence server accepts the account. Blocks on the HTTP call, so a
        /// server that does not answer throws an AggregateException.
        /// </summary>
        public static bool CheckLicenseValidityAsync(string email)
        {
            string serverUrl = ConfigurationManager.AppSettings["LicenceServerUrl"] ?? Constants.LicenceServerUrl;
            using (HttpClient client = new HttpClient())
            {
                return client.GetAsync(serverUrl + Uri.EscapeDataString(email)).Result.IsSuccessStatusCode;
            }
        }
    }
}
