/*
 * Sends a GET request built from a CustomHttpRequest's URL and headers, and returns the response
 * body as a string, blocking until it arrives.
 */
using Google.Apis.Auth.OAuth2;
using PelvaTro.Shared.DataService;
using System.Collections.Generic;
using System.Net.Http;

namespace M4G.GoogleApiWorker
{
    public class HttpHelper
    {
        public static string ProcessGetHttpRequest(CustomHttpRequest request)
        {
            using (var client = new HttpClient())
            {
                AddHeaders(request.Headers, client);
                var response = client.GetAsync(request.Url);
                return response.Result.Content.ReadAsStringAsync().Result;
            }
        }

        private static void AddHeaders(Dictionary<string, string> headers, HttpClient client)
        {
            foreach (var kv in headers)
            {
                // Skips header format checks, and a header it rejects is dropped without an
                // exception.
                client.DefaultRequestHeaders.TryAddWithoutValidation(kv.Key, kv.Value);
            }
        }
    }
}
