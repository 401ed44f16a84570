using System.Collections.Generic;
using System.Net.Http;

namespace PelvaTro.Shared.DataService
{
    public class CustomHttpRequest
    {
        public HttpMethod Method { get; private set; }
        public string Url { get; private set; }
        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();

        public static CustomHttpRequest Builder()
        {
            return new CustomHttpRequest();
        }

        public CustomHttpRequest WithMethod(HttpMethod method)
        {
            Method = method;
            return this;
        }

        public CustomHttpRequest WithUrl(string url)
        {
            Url = url;
            return this;
        }
    }
}
