using System.Windows.Threading;
using MelvoVan.Extensions;
using NLog;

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
        /// <summary>
        /// Marking the exception handled keeps the dispatcher running, so a UI error is reported
        /// rather than ending the application.
        /// </summary>
        void App_OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            ReportError(e.Exception);
            e.Handled = true;
        }
    }
}
