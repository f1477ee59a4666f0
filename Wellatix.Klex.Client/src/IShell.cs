/*
 * Main window contract covering content and popup areas, navigation, a loading indicator, message
 * boxes, help and login state, with events for the window's menu commands.
 */
namespace Wellatix.Klex.Client
{
    using System;
    using Common;

    public interface IShell
	{
        void ShowInContentArea(object view);
        void ClearContentArea();
        void ShowInPopup(object view);        
		void Start();
        string Title { get; set; }
        string ContentTitle { get; set; }
        INavigationView NavigationView { get; }

        event EventHandler BackupRestoreClicked;

        void Reset();
        void ShowLoadingIndicator();
        void HideLoadingIndicator();
		void ShowError(string message);
        void ShowToastError(string message);
        void ShowInformation(string message);
		/// <summary>
		/// Returns the user's answer as a bool; ShowConfirmationWithCancelExt instead returns a
		/// MessageBoxResultExt for the given button set.
		/// </summary>
		bool ShowConfirmation(string question);
        /// <summary>
        /// ApplicationUpdater calls this right after starting a downloaded update file.
        /// </summary>
        void Close();
        MessageBoxResultExt ShowConfirmationWithCancelExt(string question, MessageBoxButtonsExt messageBoxButtons);
        void ShowHelp(string helpTopicId);
        void ShowHelp();
        event EventHandler HelpClicked;
        event EventHandler ChangeDatabaseClicked;
        event EventHandler AboutClicked;
        event EventHandler ShowConfigurationClicked;
        event EventHandler RegisterClicked;
        event EventHandler LoginClicked;
        event EventHandler LogoutClicked;
        void SetLoggedIn(string fullName = null);
        void SetLoggedOut();
    }
}
