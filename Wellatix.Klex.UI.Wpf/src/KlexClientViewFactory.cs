/*
 * Creates the WPF windows and dialogs that the client layer asks for through
 * IKlexClientViewFactory. The shell is created lazily once and reused on later calls. The
 * selection popup takes that shell as its owner, so its Owner stays null unless GetShell has run
 * first. Each other Get method returns a new instance on every call.
 */
using System;
using Wellatix.Klex.Client.ExhibitionManagement;
using Wellatix.Klex.Client.KlexWeb;
using Wellatix.Klex.Client.ApplicationUpdate;
using Wellatix.Klex.Client;

namespace Wellatix.Klex.UI.Wpf
{
    class KlexClientViewFactory : IKlexClientViewFactory
    {
        private Shell shell;
        
        public IShell GetShell()
        {
            if (this.shell == null) this.shell = new Shell();
            return this.shell;
        }

        public ISelectionPopup GetSelectionPopup()
        {
            SelectionWindow selectionWindow = new SelectionWindow();
            selectionWindow.Owner = this.shell;
            return selectionWindow;
        }

        public IApplicationUpdateView GetApplicationUpdateView()
        {
            return new ApplicationUpdateDialog();
        }

        public IExhibitionViewFactory GetExhibitionViewFactory()
        {
            return new ExhibitionViewFactory();
        }
        public IAboutWindow GetAboutView()
        {
            return new AboutWindow();
        }

        public IConfigurationView GetConfigurationView()
        {
            return new Configuration();
        }

        public ISaveFileDialog GetSaveFileDialog()
        {
            return new SaveFileDialogWrapper();
        }

        public void LoginWithDialog(ILoginViewController loginViewController)
        {
            // Runs synchronously on the application's UI thread, so callers on background threads
            // can open the login dialog; the call returns after the delegate has run.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                LoginDialog dialog = new LoginDialog();
                dialog.LoginViewController = loginViewController;
                // Prefills the username saved in the application settings; a blank or whitespace
                // value is skipped.
                string username = Wellatix.Klex.UI.Wpf.Properties.Settings.Default.Username;
                if (!String.IsNullOrWhiteSpace(username))
                {
                    dialog.SetUsername(username);
                }
                // The dialog is shown as a popup in the shell returned by Shell.Current rather
                // than as a separate window.
                Shell.Current.ShowInPopup(dialog);
            });
        }

        public IBackupRestoreView GetBackupRestoreView()
        {
            return new BackupRestoreWindow();
        }
    }
}
