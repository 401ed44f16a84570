// Stand-in, on 127.0.0.1 only, for the two servers that M4G.Auth talks to. As Google's userinfo
// endpoint (GET oauth2/v1/userinfo?alt=json&access_token=T) it answers the account's JSON for a
// token that the M4G.Browser stand-in made from an e-mail address, and 401 with an error body for
// any other token. As the licence server it refuses every account: 403 for any other path.
using System;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace M4G.StubServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8765/";
            Start(prefix);
            Console.WriteLine("Listening on " + prefix + " until stopped.");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(string prefix)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                object answer = new { error = new { code = 403, message = "The account has no licence." } };
                context.Response.StatusCode = 403;
                if (context.Request.Url.AbsolutePath == "/oauth2/v1/userinfo")
                {
                    string email = EmailOf(context.Request.QueryString["access_token"]);
                    context.Response.StatusCode = email == null ? 401 : 200;
                    answer = email == null
                        ? new { error = new { code = 401, message = "Invalid Credentials" } }
                        : (object)new { email = email, verified_email = true };
                }
                byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private static string EmailOf(string token)
        {
            try
            {
                string email = Encoding.UTF8.GetString(Convert.FromBase64String(token.Replace('-', '+').Replace('_', '/')));
                return email.Contains("@") ? email : null;
            }
            catch (Exception)
            {
                return null; // no token, or not one that M4G.Browser made
            }
        }
    }
}
