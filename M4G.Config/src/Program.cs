using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using System.Globalization;
using log4net;
using log4net.Config;
using log4net.Core;
using M4G.Shared;
using M4G.Localization.Properties;

namespace M4G.Config {
    /// <summary>
    /// Entry point for the settings window; only one instance runs at a time, enforced by a named
    /// mutex.
    /// </summary>
    static class Program {
        private static ILog log;

        [STAThread]
        static void Main() {
            // The logger must be set up first, because every later step writes to it.
            InitLogger();
            // Registered before any type from the helper or translation libraries is touched, so
            // those loads can fall back to the subfolders.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            Run();
        }

        // Kept apart from Main: the JIT loads the libraries that a method names when it compiles it,
        // so they must first be named here, after the resolver is registered.
        private static void Run() {
            CultureInfo cultureInfo = Util.GetCurrentCultureInfo();
            CultureInfo.DefaultThreadCurrentCulture = cultureInfo;
            CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Mutex mutex = null;
            try {
                // If the mutex already exists, another copy is running; if it does not, the
                // exception leaves mutex null.
                mutex = Mutex.OpenExisting(ConfigForm.mutexId);
                log.Debug("Attempt to open existing mutex " + ConfigForm.mutexId);
            }
            catch (WaitHandleCannotBeOpenedException) {
                log.Debug("Mutex " + ConfigForm.mutexId + " does not exists");
            }
            if (mutex == null) {
                log.Debug("Creating nutex " + ConfigForm.mutexId);
                // Created owned, so this process holds it until ReleaseMutex after the window
                // closes.
                mutex = new Mutex(true, ConfigForm.mutexId);
                Application.Run(new ConfigForm());
                // Keeps the mutex reachable until the window has closed.
                GC.KeepAlive(mutex);
                log.Debug("Releasing nutex " + ConfigForm.mutexId);
                mutex.ReleaseMutex();
            } else {
                mutex.Close();
                log.Error(Resources.M4G_Config_GMail_config_already_running);
                MessageBox.Show(Resources.M4G_Config_GMail_config_already_running);
                Application.Exit();
            }
            log.Debug("Exit");
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args) {
            string executingDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string[] nameAndCulture = args.Name.Split(',');
            string name = nameAndCulture[0];
            string culture = nameAndCulture.Length < 3 ? string.Empty : nameAndCulture[2].Substring(nameAndCulture[2].IndexOf('=') + 1);
            string fileName = name + ".dll";
            string theDllFilePath;
            if (name.EndsWith(".resources")) {
                string localeDir = Path.Combine(Path.Combine(executingDir, "Locale"), culture);
                // With no folder for the culture, falls back to the Locale folder itself.
                if (! Directory.Exists(localeDir)) {
                    localeDir = Path.Combine(Path.Combine(executingDir, "Locale"), string.Empty);
                }
                theDllFilePath = Path.Combine(localeDir, fileName);
            }
            else {
                string binDir = Path.Combine(Path.Combine(executingDir, "Bin"), string.Empty);
                theDllFilePath = Path.Combine(binDir, fileName);
            }
            if (File.Exists(theDllFilePath)) {
                return Assembly.LoadFrom(theDllFilePath);
            }
            else {
                // Returning null lets normal load failure proceed.
                return null;
            }
        }

        private static void InitLogger() {
            string appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            appDataDir = Path.Combine(appDataDir, @"mapi4gmail\logs\mapi4gmail.config.log");
            // Set before Configure so the log4net configuration can use LogFileName as the file
            // path.
            GlobalContext.Properties["LogFileName"] = appDataDir;
            XmlConfigurator.Configure();
            log = LogManager.GetLogger(typeof(Program));
            log.Debug("Logger initialized");
        }

    }
}
