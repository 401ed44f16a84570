using PelvaTro.Shared.DataService;
using System.Configuration;
using System.Net.Http;

namespace M4G.GoogleApiWorker
{
    public class UserInfoRunner:ActionBaseRunner<string>
    {
        private string domain;
        public UserInfoRunner(string ctx):base(ctx)
        {
            // The constructor argument is used as the access token in the userinfo query string.
            domain = ctx;
        }
        public override dynamic FormData()
        {
            return null;
        }

        public override CustomHttpRequest FormRequest(dynamic body)
        {
            // The body argument is ignored; the builder's result is cast back to
            // CustomHttpRequest.
            return (CustomHttpRequest)CustomHttpRequest.Builder().WithMethod(HttpMethod.Get)
                .WithUrl($"{ConfigurationManager.AppSettings["GoogleApiUrl"] ?? "https://www.googleapis.com/"}oauth2/v1/userinfo?alt=json&access_token={domain}");
        }
    }
}
