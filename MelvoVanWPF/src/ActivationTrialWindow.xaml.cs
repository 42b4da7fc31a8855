/*
 * Runs license activation from a dialog. The constructor adapts the text to the remaining trial
 * days, and the button handler checks both text boxes and network reach before calling Activate.
 * Activate sends the computer ID, email and activation ID as a query to the configured website and
 * turns HTTP error replies into specific messages. On success the handler sets DialogResult to
 * true, which closes a window opened with ShowDialog and reports true to the caller.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Web;
using System.Windows;
using System.Windows.Controls;

namespace MelvoVanWPF
{
    /// <summary>
    /// Interaction logic for ActivationTrialWindow.xaml
    /// </summary>
    public partial class ActivationTrialWindow : Window
    {
        public ActivationTrialWindow(int daysLeft)
        {
            InitializeComponent();
            // Zero or negative days means the trial has ended, so the button text and warning
            // change; otherwise the day count becomes the window's DataContext for its bindings.
            if (daysLeft <= 0)
            {
                btnContinue.Content = "Exit Application";
                txtWarning.Text = "Your trial period has expired! Please activate.";
            }
            else
            {
                this.DataContext = daysLeft;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Email is checked before the activation ID, so only the first missing field is
            // reported per click.
            if (string.IsNullOrEmpty(UserEmail))
            {
                MessageBox.Show(this, "Please enter your registered email address", "Activate License", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            else if (string.IsNullOrEmpty(txtActivationID.Text))
            {
                MessageBox.Show(this, "Please enter your activation ID provided in your confirmation email", "Activate License", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            Uri melvovanWebSite = new Uri(Properties.Settings.Default.MelvoVanWebsite.TrimEnd('/'));
            // Both the local adapter check and the IsNetworkConnected extension on the configured
            // host must pass before any request is sent.
            if (!NetworkInterface.GetIsNetworkAvailable() || !melvovanWebSite.DnsSafeHost.ToString().IsNetworkConnected())
            {
                MessageBox.Show(this, "You need an active internet connection to activate!", "Activate", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // DialogResult stays unset on failure, leaving the dialog open so the user can correct
            // the entries and retry.
            if (!string.IsNullOrEmpty(UserEmail) && !string.IsNullOrEmpty(ActivationID) && Activate(UserEmail, ActivationID))
            {
                this.DialogResult = true;
            }
        }

        public string UserEmail
        {
            get
            {
                return txtUserEmail.Text;
            }
        }

        public string ActivationID
        {
            get
            {
                return txtActivationID.Text;
            }
        }

        bool Activate(string userEmail, string activationID)
        {
            bool isSuccess = false;
            string computerId = Management.GetComputerID();

            // TrimEnd keeps a setting that ends in '/' from producing a double slash before
            // Activate.
            UriBuilder builder = new UriBuilder(  Properties.Settings.Default.MelvoVanWebsite.TrimEnd('/') + "/Activate");
           
            // Each value is URL-encoded so characters such as '&' in the email cannot split the
            // query into extra parameters.
            builder.Query = "cid=" + HttpUtility.UrlEncode(computerId) + "&uid=" + HttpUtility.UrlEncode(userEmail) + "&aid=" + HttpUtility.UrlEncode(activationID) + "&clVer=1.0.3883.31568"; 
          
            WebClient wc = new WebClient();
            // NoCacheNoStore makes every attempt reach the server instead of reusing a cached
            // reply from an earlier try.
            wc.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
            try
            {
                // The response body is ignored: any reply without an HTTP error counts as
                // accepted. SetUserActivation's result only decides whether the success message
                // appears.
                wc.DownloadString(builder.Uri);

                if (Management.SetUserActivation(userEmail, activationID))
                {
                    MessageBox.Show("This copy of MelvoVan has been successfully activated!", "Activate License", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                isSuccess = true;
            }
            catch (WebException webe)
            {
                // Response is null when no HTTP reply arrived, such as on a timeout or failed name
                // lookup, so those cases reach the final generic message.
                HttpWebResponse status = webe.Response as HttpWebResponse;
                if (status != null && status.StatusCode == HttpStatusCode.NotFound) // 404. email/activation id not found on server
                {
                    MessageBox.Show("The email address and/or activation ID entered are incorrect!\n\nPlease re-enter the registered email address and activation ID provided in your confirmation email.", "Activate License", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else if (status != null && status.StatusCode == HttpStatusCode.InternalServerError) // 500 server error
                {
                    MessageBox.Show("There was an error in activating your license!\nPlease try again later or contact Callemex support.", "Activate License", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else if (status != null && status.StatusCode == HttpStatusCode.Forbidden)//forbidden, already activated
                {
                    MessageBox.Show("There was an error in activating your license. This activation ID has already been used on another computer.\n\nIf you feel this is incorrect or need to reinstall MelvoVan, please contact Callemex support.", "Activate License", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    MessageBox.Show("There was an error in activating your license!\nPlease try again later or contact Callemex support.", "Activate License", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            wc.Dispose();

            return isSuccess;
        }
    }
}
