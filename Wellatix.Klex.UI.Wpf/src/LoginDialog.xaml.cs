/*
 * Collects credentials and passes them to a login view controller, along with itself as result
 * collector and a cancellation token. It then reacts to the outcome that the controller reports
 * through the ILoginResultCollector methods. Each login click starts one attempt with its own
 * CancellationTokenSource, which is kept in a shared field so the cancel button and window closing
 * can reach the attempt in progress. The loading indicator is shown while the controller call is
 * awaited and hidden in the finally block, whatever the outcome.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Navigation;
using Wellatix.Klex.Client;
using Wellatix.Klex.Client.KlexWeb;
using Wellatix.Klex.Common;
using Wellatix.Klex.UI.Wpf;

namespace Wellatix.Klex.UI.Wpf
{
    public partial class LoginDialog : Window, ILoginView, ILoginResultCollector
    {
        /// <summary>
        /// Source for the attempt now running; reset to null once that attempt finishes.
        /// </summary>
        CancellationTokenSource cts;

        public LoginDialog()
        {
            this.InitializeComponent();

            this.forgotPasswordHyperlink.NavigateUri = new Uri(Wellatix.Klex.Common.AppSettings.ForgotPasswordUrl);
            this.registerHyperlink.NavigateUri = new Uri(Wellatix.Klex.Common.AppSettings.UserRegistrationUrl);
            this.Closing += this.LoginDialog_Closing;
        }

        void LoginDialog_Closing(object sender, CancelEventArgs e)
        {
            // Cancels the running attempt only when closing has been canceled and the token has
            // not already been canceled.
            if (e.Cancel && !cts.IsCancellationRequested)
            {
                cts.Cancel();
            }
        }

        public ILoginViewController LoginViewController
        {
            get;
            set;
        }

        async void LoginButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.ClearError();

            // A fresh source for each attempt, so canceling one attempt never touches a later one.
            var attemptCts = new CancellationTokenSource();
            this.cts = attemptCts;
            this.ShowLoadingIndicator();

            try
            {
                await this.LoginViewController.Login(
                    new UserLogin
                    {
                        Username = this.loginEmail.Text,
                        Password = this.loginPasswordBox.Password
                    },
                    this,
                    attemptCts.Token);
            }
            finally
            {
                attemptCts.Dispose();
                // Clears the shared field only if no newer attempt has replaced it meanwhile;
                // otherwise the newer attempt would lose its cancel handle.
                if (cts == attemptCts)
                {
                    cts = null;
                }

                HideLoadingIndicator();
            }
        }

        public class UserLogin : ICredentials
        {
            public string Username { get; set; }
            public string Password { get; set; }
        }

        void LoggingInCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Requests cancellation of the pending attempt and hides the indicator at once instead
            // of waiting for the controller call to return.
            this.cts.Cancel(false);
            this.HideLoadingIndicator();
        }

        void ShowLoadingIndicator()
        {
            this.loadingIndicator.Visibility = System.Windows.Visibility.Visible;
        }

        void HideLoadingIndicator()
        {
            this.loadingIndicator.Visibility = System.Windows.Visibility.Collapsed;
        }

        void ShowError(string message)
        {
            this.errorBlock.Text = message;
        }

        void ClearError()
        {
            this.errorBlock.Text = string.Empty;
        }

        void ILoginResultCollector.Success()
        {
            this.Close();
        }

        void ILoginResultCollector.WrongUsernameOrPassword()
        {
            this.ShowError(Translator.Instance.Captions["invalidUsernameOrPassword"]);
        }

        void ILoginResultCollector.UnexpectedError()
        {
            this.ShowError(Translator.Instance.Captions["unexpectedLoginErrorPleaseTryAgain"]);
        }

        /// <summary>
        /// The error text was already cleared when the attempt started, so a canceled attempt
        /// leaves the dialog without a message.
        /// </summary>
        void ILoginResultCollector.Canceled()
        {
            // DO nothing
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Puts focus where input is still needed: the email field when it is blank, otherwise
            // the password box, e.g. after SetUsername has filled in a name.
            if (string.IsNullOrWhiteSpace(this.loginEmail.Text))
            {
                this.loginEmail.Focus();
            }
            else
            {
                this.loginPasswordBox.Focus();
            }
        }

        private void ForgotPasswordHyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        private void RegisterHyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(e.Uri.ToString());
            e.Handled = true;
        }

        public void SetUsername(string username)
        {
            this.loginEmail.Text = username;
        }
    }
}
