// Stand-in for the Google sign-in browser window (M4G.Browser.exe). It reads the account's e-mail
// address from standard input, as a user would type it into the sign-in page, and prints an access
// token made from it: its base64, with - and _ for + and / so that it travels in a query string.
// Its arguments (language, window handle, re-authenticate flag) are taken and not used.
using System;
using System.Text;

namespace M4G.Browser
{
    static class Program
    {
        static void Main()
        {
            string email = (Console.ReadLine() ?? string.Empty).Trim();
            Console.WriteLine(Convert.ToBase64String(Encoding.UTF8.GetBytes(email)).Replace('+', '-').Replace('/', '_'));
        }
    }
}
