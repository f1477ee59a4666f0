/*
 * Creates the client's views, dialogs and popups, plus a factory for exhibition views;
 * LoginWithDialog runs login through a given controller.
 */
namespace Wellatix.Klex.Client
{
    using ApplicationUpdate;
    using ExhibitionManagement;
	using KlexWeb;

	public interface IKlexClientViewFactory
	{
		IShell GetShell();

        ISelectionPopup GetSelectionPopup();

		/// <summary>
		/// ApplicationUpdater calls this each time it shows the update dialog.
		/// </summary>
		IApplicationUpdateView GetApplicationUpdateView();

		IExhibitionViewFactory GetExhibitionViewFactory();

        IAboutWindow GetAboutView();

        IConfigurationView GetConfigurationView();

        ISaveFileDialog GetSaveFileDialog();

        IBackupRestoreView GetBackupRestoreView();

        void LoginWithDialog(ILoginViewController loginViewController);
	}
}
