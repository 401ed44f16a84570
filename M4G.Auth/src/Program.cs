/*
 * Checks whether the signed-in user holds a valid license. It sets up rolling file logging and
 * reads an optional language and parent window handle from the arguments. It then forces a fresh
 * sign-in through GoogleAPIHelper, using M4G.Browser.exe from this assembly's folder. The returned
 * email goes to the license check, and the invalid-license handling runs when that check fails.
 * Exceptions are logged rather than rethrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using M4G;

// This exe checks if the current logged in user has a valid license.
namespace M4G.Auth
{
    class Program
    {
        static void Main(string[] args)
        {
           // Runs first so the file appender is in place before anything is logged.
           InitLogger();
           ILog logger = LogManager.GetLogger("M4G.Auth");

            try
            {
                //Check if the current user is valid or there
                string browserPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\M4G.Browser.exe";
                string language = "en-US";
                long hwnd = 0;
                try
                {
                    if( args != null && args.Length > 0 )
                    {
                        language = args[0];
                        // With only one argument, language keeps args[0], the index error is
                        // swallowed and hwnd stays 0; a non-numeric second argument also leaves
                        // hwnd at 0.
                        hwnd = long.Parse(args[1]);
                    }
                }
                catch{}
                //always re-authenticate
                var ui = GoogleAPIHelper.GetUserInfo(browserPath, language, new IntPtr(hwnd), true);
                string email = ui.Email;
                // A blank email skips the license check, so nothing is shown to the user.
                if(!String.IsNullOrWhiteSpace(email)){
                    //check for valid license
                    var licenseAuthenticationSuccl = MapiForGmailServerHelper.CheckLicenseValidityAsync(email);
                    if(!licenseAuthenticationSuccl)
                    {
                        //display license validation
                        Utils.HandleInvalidLicense(true, hwnd);
                    }
                }
            }
            catch (AggregateException ae)
            {
                foreach (var e in ae.InnerExceptions)
                {
                    // Each inner message is logged with the outer exception's stack trace, not its
                    // own.
                    logger.Error(e.Message);
                    logger.Error(ae.StackTrace);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                logger.Error(ex.StackTrace);
                if (ex.InnerException != null) logger.Error(ex.InnerException.Message);
            }
        }

        private static void InitLogger()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            path = Path.Combine(path, "mapi4gmail\\logs\\mapi4gmail.auth.log");
            PatternLayout patternLayout = new PatternLayout();
            patternLayout.ConversionPattern = "%date [%thread] %5level (%logger:%line) - %message%newline";
            RollingFileAppender roller = new RollingFileAppender();
            roller.AppendToFile = true;
            // The file rolls at 1024KB and keeps 10 backups, so the logs stay under about 11 files
            // of that size.
            roller.MaximumFileSize = "1024KB";
            roller.MaxSizeRollBackups = 10;
            roller.File = path;
            roller.Layout = patternLayout;
            patternLayout.ActivateOptions();
            roller.ActivateOptions();
            BasicConfigurator.Configure(roller);
        }
    }
}
