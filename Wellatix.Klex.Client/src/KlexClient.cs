/*
 * Builds and drives the main shell. Start wires the shell's commands and sign-in state, puts the
 * exhibition list into the navigation, and then opens either the previously open exhibition folder
 * or the list. At most one exhibition work item is held, in exhibitionWorkItem, together with its
 * navigation entry in exhibitionItem. OpenExhibition replaces both through CloseExhibition and
 * records the folder in the user settings. Reset and the restore and language commands all go back
 * through OpenExhibition. Each work item gets Init(this) before its navigation entry is added.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Wellatix.Klex.BasicDataAccess;
using Wellatix.Klex.Client.ApplicationUpdate;
using Wellatix.Klex.Client.ExhibitionDatabases;
using Wellatix.Klex.Client.ExhibitionList;
using Wellatix.Klex.Client.KlexWeb;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.Client
{
    /// <summary>
    /// The root of the work-item tree: the main shell with the exhibition list and the open
    /// exhibition, and the shell's commands.
    /// </summary>
    public class KlexClient : WorkItem
    {
        private readonly ExhibitionListWorkItem exhibitionListWorkItem;
        /// <summary>
        /// Invoked on each OpenExhibition, after the previous exhibition work item has been closed.
        /// </summary>
        private readonly Func<ExhibitionWorkItem> createExhibitionWorkItem;
        /// <summary>
        /// OpenExhibition sets its ExhibitionDirectory before it reads the current planning and
        /// rating database paths from it.
        /// </summary>
        private readonly ExhibitionStorage exhibitionStorage;
        private readonly Func<string, PlanningDbManager> createPlanningDbManager;
        private readonly Func<string, RatingDbManager> createRatingDbManager;
        private readonly IUserSettingsService userSettingsService;
        private readonly IBackupRestoreService backupRestoreService;
        private readonly IOfflineExhibitionList offlineExhibitionList;
        private readonly Auth auth;
        private readonly IImageBundleDownloader imageBundleDownloader;
        /// <summary>
        /// Null while no exhibition is open; OpenOrActivateExhibition, Reset and the backup command
        /// check for that.
        /// </summary>
        private ExhibitionWorkItem exhibitionWorkItem;
        /// <summary>
        /// Only the text of this entry changes, in Reset; exhibitionItem is removed from the
        /// navigation in CloseExhibition.
        /// </summary>
        private INavigationItem exhibitionListItem;
        private INavigationItem exhibitionItem;

        public KlexClient(IKlexClientViewFactory viewFactory,
            ExhibitionListWorkItem exhibitionListWorkItem,
            Func<ExhibitionWorkItem> createExhibitionWorkItem,
            ExhibitionStorage exhibitionStorage,
            Func<string, PlanningDbManager> createPlanningDbManager,
            Func<string, RatingDbManager> createRatingDbManager,
            IUserSettingsService userSettingsService,
            IBackupRestoreService backupRestoreService,
            IOfflineExhibitionList offlineExhibitionList,
            Auth auth,
            IImageBundleDownloader imageBundleDownloader)
        {
            ViewFactory = viewFactory;
            // The shell is taken once and kept in a get-only property, so all handlers and work
            // items use this instance.
            Shell = viewFactory.GetShell();
            this.exhibitionListWorkItem = exhibitionListWorkItem;
            this.createExhibitionWorkItem = createExhibitionWorkItem;
            this.exhibitionStorage = exhibitionStorage;
            this.createPlanningDbManager = createPlanningDbManager;
            this.createRatingDbManager = createRatingDbManager;
            this.userSettingsService = userSettingsService;
            this.backupRestoreService = backupRestoreService;
            this.offlineExhibitionList = offlineExhibitionList;
            this.auth = auth;
            this.imageBundleDownloader = imageBundleDownloader;
        }

        public IShell Shell { get; }

        public IKlexClientViewFactory ViewFactory { get; }

        /// <summary>
        /// Shows the shell with the exhibition list, or the previous exhibition when the settings
        /// ask for it, then looks for an update.
        /// </summary>
        public async Task Start()
        {
            // Settings are read first so the saved culture is set before any caption goes into the
            // navigation; a blank culture keeps the Translator's language, and an unknown culture
            // name makes CultureInfo throw.
            var settings = userSettingsService.Get();
            if (!string.IsNullOrWhiteSpace(settings.Culture))
            {
                Translator.Instance.TrySetLanguage(new CultureInfo(settings.Culture));
            }

            // Each handler is attached here, so a second call to Start would attach every handler
            // again.
            Shell.BackupRestoreClicked += Shell_BackupRestoreClicked;
            Shell.HelpClicked += (s, e) => Shell.ShowHelp(ActiveHelpTopicId);
            Shell.ChangeDatabaseClicked += async (s, e) => await exhibitionListWorkItem.Activate();
            Shell.AboutClicked += (s, e) => Shell.ShowInPopup(ViewFactory.GetAboutView());
            Shell.ShowConfigurationClicked += Shell_ShowConfigurationClicked;
            Shell.LoginClicked += async (s, e) => await auth.Authenticate();
            Shell.LogoutClicked += (s, e) => auth.Logout();
            Shell.RegisterClicked += (s, e) => Process.Start(AppSettings.UserRegistrationUrl);
            auth.AuthChanged += (s, e) => ShowLoginState();
            // Sets the initial state, since the handler above runs only when AuthChanged is
            // raised.
            ShowLoginState();

            // The list work item is set up and added before Shell.Start, so it is the first
            // navigation entry.
            exhibitionListWorkItem.Init(this);
            exhibitionListItem = AddNavigationItem(exhibitionListWorkItem);
            Shell.Start();

            // The previous folder is opened only when the setting asks for it and the folder still
            // exists; otherwise the list is shown.
            if (settings.MustOpenPreviousExhibition && Directory.Exists(settings.PreviousOpenExhibitionDirectory))
            {
                await OpenExhibition(settings.PreviousOpenExhibitionDirectory);
            }
            else
            {
                await exhibitionListWorkItem.Activate();
            }

            new ApplicationUpdater(this).Run();
        }

        private void ShowLoginState()
        {
            if (auth.IsLoggedIn)
            {
                Shell.SetLoggedIn();
            }
            else
            {
                Shell.SetLoggedOut();
            }
        }

        private INavigationItem AddNavigationItem(WorkItem workItem)
        {
            var item = Shell.NavigationView.CreateItem();
            item.Text = workItem.Caption;
            item.ImageData = workItem.ImageData;
            item.Action = new ActivateWorkItemAction(workItem);
            Shell.NavigationView.AddItem(item);
            return item;
        }

        public async Task OpenOrActivateExhibition(string exhibitionDirectory)
        {
            // Folder strings are compared exactly, so the same folder written with other case or a
            // trailing separator is opened again; when no exhibition is open the ?. yields null
            // and the folder is opened.
            if (exhibitionWorkItem?.ExhibitionDirectory == exhibitionDirectory)
            {
                await exhibitionWorkItem.Activate();
            }
            else
            {
                await OpenExhibition(exhibitionDirectory);
            }
        }

        /// <summary>
        /// Opens the exhibition in the folder in place of the open one: its planning database is
        /// checked, its rating database made ready, and the exhibition loaded from both.
        /// </summary>
        public async Task OpenExhibition(string exhibitionDirectory)
        {
            exhibitionStorage.ExhibitionDirectory = exhibitionDirectory;
            // Anything but Usable returns before CloseExhibition, so the open exhibition stays
            // shown.
            if (await createPlanningDbManager(exhibitionStorage.CurrentPlanningDbPath).OpenExisting() != PlanningDbStatus.Usable)
            {
                return;
            }

            await createRatingDbManager(exhibitionStorage.CurrentRatingDbPath).EnsureDatabaseReady();
            var dataAccessFactory = BasicDataAccessFactory.Create(exhibitionStorage.CurrentPlanningDbPath, exhibitionStorage.CurrentRatingDbPath);

            // Closing happens only after the new databases have been checked and prepared.
            CloseExhibition();
            exhibitionWorkItem = createExhibitionWorkItem();
            exhibitionWorkItem.DataAccessFactory = dataAccessFactory;
            // The exhibition is loaded before the download, which needs its Id; the directory and
            // data access are set before Init, which ExhibitionWorkItem needs.
            exhibitionWorkItem.Exhibition = dataAccessFactory.GetExhibitionAccess().GetExhibition();
            // Opening waits for the download; DownloadIfUpdated catches its own failures, so they
            // do not stop the opening.
            await imageBundleDownloader.DownloadIfUpdated(exhibitionWorkItem.Exhibition.Id);
            exhibitionWorkItem.ExhibitionDirectory = exhibitionDirectory;
            exhibitionWorkItem.Init(this);
            exhibitionItem = AddNavigationItem(exhibitionWorkItem);

            // The folder is saved on each opening, so Start can reopen it when
            // MustOpenPreviousExhibition is set.
            var settings = userSettingsService.Get();
            settings.PreviousOpenExhibitionDirectory = exhibitionDirectory;
            userSettingsService.Save(settings);

            await exhibitionWorkItem.Activate();
        }

        private void CloseExhibition()
        {
            if (exhibitionWorkItem != null)
            {
                // Removes the work item from Children and the navigation; clearing the field makes
                // a second call do nothing.
                exhibitionWorkItem.Deactivate();
                Children.Remove(exhibitionWorkItem);
                Shell.NavigationView.RemoveItem(exhibitionItem);
                exhibitionWorkItem = null;
            }
        }

        /// <summary>
        /// Shows the captions anew and reloads the open exhibition, after a language change or a
        /// new planning database.
        /// </summary>
        public async Task Reset()
        {
            // Only the list entry's text is rewritten here, because OpenExhibition replaces the
            // exhibition work item and its entry.
            exhibitionListItem.Text = exhibitionListWorkItem.Caption;
            if (exhibitionWorkItem != null)
            {
                // Reopens from the same folder, so data changed on disk, such as a new planning
                // database, is read again.
                await OpenExhibition(exhibitionWorkItem.ExhibitionDirectory);
            }
            else
            {
                await exhibitionListWorkItem.Activate();
            }
        }

        private void Shell_BackupRestoreClicked(object sender, EventArgs e)
        {
            var view = ViewFactory.GetBackupRestoreView();
            // With no exhibition open the name is null and backup is turned off; restore is not
            // turned off here.
            view.SetExhibitionName(exhibitionWorkItem?.Exhibition.Name);
            view.SetIsBackupPossible(exhibitionWorkItem != null);
            // view.Path is read when the button is clicked, not when the handler is attached.
            view.BackupClicked += (s, a) => backupRestoreService.CreateBackup(view.Path);
            view.RestoreClicked += async (s, a) =>
            {
                var restored = await backupRestoreService.RestoreBackup(view.Path);
                // A null result means nothing was restored; otherwise the exhibition joins the
                // offline list before OpenExhibition replaces any open exhibition with it.
                if (restored != null)
                {
                    offlineExhibitionList.AddOfflineExhibition(restored);
                    await OpenExhibition(restored.ExhibitionDirectory);
                }
            };
            Shell.ShowInPopup(view);
        }

        /// <summary>
        /// Offers the supported languages; saving switches to the chosen one.
        /// </summary>
        private void Shell_ShowConfigurationClicked(object sender, EventArgs e)
        {
            var view = ViewFactory.GetConfigurationView();
            foreach (var language in Translator.Instance.SupportedLanguages)
            {
                var item = view.LanguageMenu.CreateItem();
                item.Text = language.Name;
                item.Culture = language.Culture;
                view.LanguageMenu.AddItem(item);
                // Selects the item whose culture equals the Translator's language; if none
                // matches, SelectedItem is not set here.
                if (language.Culture.Equals(Translator.Instance.Language))
                {
                    view.LanguageMenu.SelectedItem = item;
                }
            }

            view.SaveClicked += async (s, a) =>
            {
                // The culture returned by TrySetLanguage, not the selected item's culture, is the
                // one saved.
                var culture = Translator.Instance.TrySetLanguage(view.LanguageMenu.SelectedItem.Culture);
                var settings = userSettingsService.Get();
                settings.Culture = culture.Name;
                userSettingsService.Save(settings);
                // The shell is reset first; then Reset rewrites the list caption and either
                // reopens the exhibition or shows the list.
                Shell.Reset();
                await Reset();
            };
            Shell.ShowInPopup(view);
        }
    }
}
