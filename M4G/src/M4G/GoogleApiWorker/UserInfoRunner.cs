/*
 * Builds a GET request to the OAuth2 userinfo endpoint with the access token in the query string;
 * the base class's Process then sends it.
 */
using PelvaTro.Shared.DataService;
using System.Configuration;
using System.Net.Http;

namespace M4G.GoogleApiWorker
{
    public class UserInfoRunner:ActionBaseRunner<string>
    {
        private string accessToken;
        public UserInfoRunner(string accessToken):base(accessToken)
        {
            this.accessToken = accessToken;
        }
        public override dynamic FormData()
        {
            return null;
        }

        /// <summary>
        /// When the GoogleApiUrl setting is present, it must end with a slash, since the path is
        /// appended to it directly.
        /// </summary>
        public override CustomHttpRequest FormRequest(dynamic body)
        {
            // The body argument is ignored.
            return CustomHttpRequest.Builder().WithMethod(HttpMethod.Get)
                .WithUrl($"{ConfigurationManager.AppSettings["GoogleApiUrl"] ?? "https://www.googleapis.com/"}oauth2/v1/userinfo?alt=json&access_token={accessToken}");
        }
    }
}
