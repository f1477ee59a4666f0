/*
 * Main window of the WPF client. On construction it restores its size, position and zoom from the
 * user settings, and on close it writes them back. It hosts one view at a time in its content area
 * or in a modal popup, and shows translated message boxes, help files, a loading indicator and a
 * timed toast. Menu and button clicks are not acted on here but raised as plain events (help,
 * login, logout, backup and so on) for subscribers. Static helpers reach the running instance
 * through Current, so Shell must be the application's main window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Wellatix.Klex.Client;
using Wellatix.Klex.Common;
using Wellatix.Klex.UI.Wpf.Properties;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Telerik.Windows.Controls;

namespace Wellatix.Klex.UI.Wpf
{
    /// <summary>
    /// Interaction logic for Shell.xaml
    /// </summary>
    internal partial class Shell : Window, IShell
    {
        #region Constructors

        public Shell()
        {
            // The Telerik localization manager is set before InitializeComponent, so it is already
            // in place when the XAML creates the Telerik controls.
            LocalizationManager.Manager = new CaptionTelerikLocalizationManager();
            InitializeComponent();

            // navigationControl exists only after InitializeComponent, so the adapter has to be
            // built after it.
            this.navigationAdapter = new NavigationAdapter(this.navigationControl);
            this.settings = Settings.Default;

            // The XAML-defined size is captured here so it can be put back when the saved position
            // is not usable.
            double originalWidth = this.Width;
            double originalHeight = this.Height;

            if (this.settings.IsMaximized)
            {
                // When maximized, the saved Width and Height are not applied here; OnClosing still
                // stores them as the normal bounds.
                this.WindowState = WindowState.Maximized;
            }
            else
            {
                this.Width = this.settings.Width;
                this.Height = this.settings.Height;
            }

            // If the app was maximized, Left and Top mean nothing so we can't use them
            if (this.settings.Top < 0 || this.settings.Left < 0)
            {
                // Centering also drops the saved size and returns to the XAML size captured above.
                // For example, a saved Top of -1 gives the default size centered on screen.
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                this.Width = originalWidth;
                this.Height = originalHeight;
            }
            else
            {
                this.Top = this.settings.Top;
                this.Left = this.settings.Left;
            }

            // The slider is the single holder of the zoom; ZoomValue reads it and OnClosing saves
            // it.
            this.zoomSlider.Value = this.settings.Zoom;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the current <see cref="Shell"/> instance.
        /// </summary>
        public static Shell Current
        {
            // This is a hard cast: it throws if the main window is another Window type, and yields
            // null if no main window is set yet.
            get { return (Shell)Application.Current.MainWindow; }
        }
        #endregion

        #region Methods
        #region PUBLIC

        /// <summary>
        /// Replaces whatever view was shown before; only one view is in the content area at a time.
        /// </summary>
        public void ShowInContentArea(object view)
        {
            // Present the view to the 'content area'.
            this.mainContentPresenter.Content = view;
        }

        public void ClearContentArea()
        {
            this.mainContentPresenter.Content = null;
        }

        public void ShowInPopup(object view)
        {
            // A view that is already a Window is shown as is; any other object is wrapped as the
            // content of a new plain Window.
            var popup = view as Window;

            if (!(view is Window))
            {
                popup = new Window { Content = view };
            }

            // Owner is set before ShowDialog so CenterOwner has a window to center on. ShowDialog
            // blocks until the popup closes.
            popup.Owner = this;
            popup.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            popup.ShowInTaskbar = false;
            popup.ShowDialog();
        }

        public void Start()
        {
            // Shows the window non-modally; the saved bounds were already applied in the
            // constructor.
            this.Show();
        }

        /// <summary>
        /// Saves the window's size, position and zoom, which the constructor reads back; a
        /// maximized or minimized window saves its normal bounds.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The base call runs the Closing subscribers first, and any of them may cancel. A
            // cancelled close saves nothing.
            base.OnClosing(e);
            if (e.Cancel)
            {
                return;
            }

            this.settings.IsMaximized = this.WindowState == WindowState.Maximized;
            // RestoreBounds holds the normal-state bounds even while maximized or minimized. When
            // it is empty, the previously saved bounds are kept.
            var bounds = this.RestoreBounds;
            if (!bounds.IsEmpty)
            {
                this.settings.Width = bounds.Width;
                this.settings.Height = bounds.Height;
                this.settings.Top = bounds.Top;
                this.settings.Left = bounds.Left;
            }

            this.settings.Zoom = this.zoomSlider.Value;
            // Persists the settings so the next constructor run can read them.
            this.settings.Save();
        }
        #endregion

        #region OVERRIDES

        public string ContentTitle
        {
            get { return this.contentTitleTextBox.Text; }
            set { this.contentTitleTextBox.Text = value; }
        }

        /// <summary>
        /// Read-only view of the slider value, which the user changes directly.
        /// </summary>
        public double ZoomValue
        {
            get
            {
                return this.zoomSlider.Value;
            }
        }

        public INavigationView NavigationView
        {
            get
            {
                return this.navigationAdapter;
            }
        }

        /// <summary>
        /// Calls ResetCaptions on the application-wide converter resource. FindResource throws when
        /// the key is absent.
        /// </summary>
        public void Reset()
        {
            var converter = Application.Current.FindResource("enumValueToCaptionConverter") as Converters.EnumValueToCaptionConverter;
            converter.ResetCaptions();
        }

        public void ShowError(string message)
        {
            // All three message-box helpers take their title from the translated captions, keyed
            // "error", "info" and "confirmation".
            MessageBox.Show(message, Common.Translator.Instance.Captions["error"], MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public void ShowInformation(string message)
        {
            MessageBox.Show(message, Common.Translator.Instance.Captions["info"], MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public bool ShowConfirmation(string question)
        {
            var messageBoxResult = MessageBox.Show(question, Common.Translator.Instance.Captions["confirmation"],
                                                   MessageBoxButton.YesNo, MessageBoxImage.Question);
            return messageBoxResult == MessageBoxResult.Yes;
        }

        public bool? ShowConfirmationWithCancel(string question)
        {
            var messageBoxResult = MessageBox.Show(question, Common.Translator.Instance.Captions["confirmation"],
                                                   MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            // Maps Yes to true and No to false. Cancel, which includes closing the box, maps to
            // null.
            return messageBoxResult == MessageBoxResult.Yes ? true : ((messageBoxResult == MessageBoxResult.No) ? false : (bool?)null);
        }

        public MessageBoxResultExt ShowConfirmationWithCancelExt(string question, MessageBoxButtonsExt buttons)
        {
            // The caller chooses the button set; the title is the same translated confirmation
            // caption.
            return MessageBoxExt.Show(question, Common.Translator.Instance.Captions["confirmation"], buttons);
        }

        /// <summary>
        /// Opens the given topic id in the compiled help file for the current language. If the file
        /// is missing, an untranslated box shows the path it looked for.
        /// </summary>
        public void ShowHelp(string helpTopicId)
        {
            var path = GetHelpPath();

            if (File.Exists(path))
            {
                System.Windows.Forms.Help.ShowHelp(null, path, System.Windows.Forms.HelpNavigator.TopicId, helpTopicId);
            }
            else
            {
                MessageBox.Show("Missing Help File: " + path);
            }
        }

        public void ShowHelp()
        {
            var path = GetHelpPath();

            if (File.Exists(path))
            {
                System.Windows.Forms.Help.ShowHelp(null, path);
            }
            else
            {
                MessageBox.Show("Missing Help File: " + path);
            }
        }

        private static string GetHelpPath()
        {
            // Help files are expected in the same folder as the executing assembly.
            var executionDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            var fileName = GetHelpFileName(Translator.Instance.Language);
            return Path.Combine(executionDir, fileName);
        }

        private static string GetHelpFileName(System.Globalization.CultureInfo culture)
        {            
            // Only French gets the French manual; every other language, English included, gets the
            // German one. For example, "en" resolves to manual_project_de.chm.
            return culture.TwoLetterISOLanguageName == "fr" ?
                                              "manual_project_fr.chm" : "manual_project_de.chm";
        }

              
        public event EventHandler HelpClicked;
        public event EventHandler ChangeDatabaseClicked;

        public event EventHandler AboutClicked;

        /// <summary>
        /// Public, so other code can raise the same event the button raises.
        /// </summary>
        public void OnChangeDatabaseClicked()
        {
            this.ChangeDatabaseClicked?.Invoke(this, EventArgs.Empty);
        }

        private void OnAboutClicked()
        {
            this.AboutClicked?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ShowConfigurationClicked;

        private void OnShowConfigurationClicked()
        {
            this.ShowConfigurationClicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The help command only raises HelpClicked; opening the file is left to subscribers, which
        /// can call ShowHelp.
        /// </summary>
        private void HelpCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.HelpClicked?.Invoke(this, EventArgs.Empty);
        }

        private void ChangeDatabaseButton_Click(object sender, RoutedEventArgs e)
        {
            this.OnChangeDatabaseClicked();
        }

        private void AboutButton_Click(object sender, RoutedEventArgs e)
        {
            this.OnAboutClicked();
        }

        private void ConfigurationButton_Click(object sender, RoutedEventArgs e)
        {
            this.OnShowConfigurationClicked();
        }

        internal static void DisplayValidationErrorMessages(ValidationResults results)
        {
            // Reduces each validation result to its message text.
            DisplayValidationErrorMessages(results.Select(r => r.Message));
        }

        internal static void DisplayValidationErrorMessages(IEnumerable<string> errorMessages)
        {
            // Every message goes on its own line in one error box, so two failures show as two
            // lines. An empty sequence shows an empty box.
            var message = String.Join(Environment.NewLine, errorMessages);
            Current.ShowError(message);
        }

        public event EventHandler RegisterClicked;
        public event EventHandler LoginClicked;
        public event EventHandler LogoutClicked;
        public event EventHandler BackupRestoreClicked;

        private void RegisterMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.RegisterClicked?.Invoke(this, EventArgs.Empty);
        }

        private void LoginMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.LoginClicked?.Invoke(this, EventArgs.Empty);
        }

        private void MyProfileMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Hands the configured URL to Process.Start directly instead of raising an event.
            System.Diagnostics.Process.Start(Common.AppSettings.MyProfileUrl);
        }

        private void LogoutMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.LogoutClicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The two menu items are toggled so one is visible at a time. The header shows the full
        /// name, or the translated "loggedIn" caption when no name is passed.
        /// </summary>
        public void SetLoggedIn(string fullName = null)
        {
            this.loggedInMenuItem.Visibility = System.Windows.Visibility.Visible;
            this.loggedInMenuItem.Header = fullName ?? Translator.Instance.Captions["loggedIn"];
            this.notLoggedInMenuItem.Visibility = System.Windows.Visibility.Collapsed;
        }

        public void SetLoggedOut()
        {
            this.loggedInMenuItem.Visibility = System.Windows.Visibility.Collapsed;
            this.notLoggedInMenuItem.Visibility = System.Windows.Visibility.Visible;
        }

        public void ShowLoadingIndicator()
        {
            loadingIndicator.Visibility = Visibility.Visible;
        }

        public void HideLoadingIndicator()
        {
            loadingIndicator.Visibility = Visibility.Collapsed;
        }

        public void ShowToastError(string message)
        {
            // The toast appears at once. Each call starts its own five-second timer, so an earlier
            // call's timer can hide a later toast early.
            toastText.Text = message;
            toastContainer.Visibility = Visibility.Visible;

            Task.Factory.StartNew(async () => {
                await Task.Delay(5000);
                // After the delay the code runs off the UI thread, so the visibility change is
                // sent back through the Dispatcher.
                this.Dispatcher.Invoke(() => {
                    toastContainer.Visibility = Visibility.Collapsed;
                });
            });
        }

        private void BackupButton_Click(object sender, RoutedEventArgs e)
        {
            this.BackupRestoreClicked?.Invoke(this, EventArgs.Empty);
        }
        #endregion
        #endregion

        #region Fields
        /// <summary>
        /// Wraps navigationControl and is exposed through NavigationView.
        /// </summary>
        private readonly NavigationAdapter navigationAdapter;
        /// <summary>
        /// Settings.Default, read in the constructor and saved in OnClosing.
        /// </summary>
        private readonly Settings settings;
        #endregion
    }
}
