/*
 * Sets up file logging at startup and handles exceptions left unhandled on the UI dispatcher by
 * logging them and showing an error dialog. App_OnStartup must run CreateNLog before any error
 * arrives, since the static Log that ReportError writes to stays null until then.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace MelvoVanWPF
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        public static Logger Log { get; private set; }
        private void App_OnStartup(object sender, System.Windows.StartupEventArgs e)
        {
            this.CreateNLog();
        }
        void App_OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            ReportError(e.Exception);
            // Marking the exception handled keeps WPF from shutting the application down after the
            // dialog closes.
            e.Handled = true;
        }

        /// <summary>
        /// Writes every log (App.Log, Management._Logger, ...) to a file in the user's local application data folder.
        /// </summary>
        private void CreateNLog()
        {
            LoggingConfiguration config = new LoggingConfiguration();
            config.AddRuleForAllLevels(new FileTarget("file")
            {
                FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MelvoVan", "MelvoVan.log")
            });
            LogManager.Configuration = config;
            Log = LogManager.GetCurrentClassLogger();
        }

        private void ReportError(Exception ex)
        {
            Log.Error(ex, "Unhandled UI error");
            MessageBox.Show(ex.Message, "MelvoVan - Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
