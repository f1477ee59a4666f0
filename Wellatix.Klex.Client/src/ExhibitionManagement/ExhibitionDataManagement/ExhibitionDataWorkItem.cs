/*
 * Runs the exhibition data tab. On each activation it shows the exhibition in a new view, along
 * with the last-write time of the planning database file. The update button asks a new
 * PlanningDbManager to refresh the file at the storage's current path. When the result is Usable,
 * it updates the shown date and resets the client. The status button switches whether box numbers
 * may be assigned, after the user confirms, and then writes the exhibition back.
 */
using System;
using System.Threading.Tasks;
using Wellatix.Klex.Client.ExhibitionDatabases;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement.ExhibitionDataManagement
{
    class ExhibitionDataWorkItem : ExhibitionChildWorkItem
    {
        private IExhibitionDataView exhibitionDataView;
        private readonly Func<string, PlanningDbManager> createPlanningDbManager;
        private readonly ExhibitionStorage exhibitionStorage;

        public ExhibitionDataWorkItem(Func<string, PlanningDbManager> createPlanningDbManager, ExhibitionStorage exhibitionStorage)
        {
            this.createPlanningDbManager = createPlanningDbManager;
            this.exhibitionStorage = exhibitionStorage;
        }

        public override object ImageData
        {
            get
            {
                return ExhibitionWorkItem.ExhibitionShell.ExhibitionDataImageData;
            }
        }

        public override string Caption
        {
            get
            {
                return Translator.Instance.Captions["exhibitionData"];
            }
        }

        protected override string HelpTopicId
        {
            get { return "250"; }
        }

        protected override async Task OnActivated()
        {
            await base.OnActivated();
            // A new view is requested on each activation, and its events are attached to that new
            // instance.
            exhibitionDataView = ViewFactory.GetExhibitionDataView();
            exhibitionDataView.StatusButtonClicked += StatusButtonClicked;
            exhibitionDataView.UpdateNowButtonClicked += UpdateNowButtonClicked;
            exhibitionDataView.Exhibition = ExhibitionWorkItem.Exhibition;
            ExhibitionWorkItem.ExhibitionShell.ShowInContentArea(exhibitionDataView);
            UpdatePlanningDatabaseDate();
        }

        private async void UpdateNowButtonClicked(object sender, EventArgs e)
        {
            // The loading indicator is hidden in the finally block, so it goes away on success, on
            // a non-usable result and on an exception.
            KlexClient.Shell.ShowLoadingIndicator();
            try
            {
                // A new manager is created for each refresh, so it always uses whatever path the
                // storage holds at click time. Only a result of Usable is treated as success; any other
                // value leaves the shown date and client state untouched without a message.
                var result = await createPlanningDbManager(exhibitionStorage.CurrentPlanningDbPath).RefreshExisting(ExhibitionWorkItem.Exhibition.Id);
                if (result == PlanningDbStatus.Usable)
                {
                    // The date is read from the file again before the client reset, so the view
                    // shows the refreshed file's write time.
                    UpdatePlanningDatabaseDate();
                    await KlexClient.Reset();
                }
            }
            catch
            {
                // Any exception from the refresh or the reset shows a toast error instead of being
                // passed on.
                KlexClient.Shell.ShowToastError(Translator.Instance.Captions["updatePlanningDatabaseError"]);
            }
            finally
            {
                KlexClient.Shell.HideLoadingIndicator();
            }
        }

        private void UpdatePlanningDatabaseDate()
        {
            // Reads the file's LastWriteTime at the storage's current path, so the date follows
            // whichever planning database is in use.
            var file = new System.IO.FileInfo(exhibitionStorage.CurrentPlanningDbPath);
            exhibitionDataView.SetPlanningDatabaseDate(file.LastWriteTime);
        }

        private void StatusButtonClicked(object sender, EventArgs e)
        {
            var client = KlexClient;
            // Each click offers the change in one direction only: lock when assignment is allowed,
            // unlock when it is not. Declining the confirmation leaves the flag unchanged.
            if (exhibitionDataView.Exhibition.CanAssignBoxNumber)
            {
                if (client.Shell.ShowConfirmation(Translator.Instance.Captions["confirmAssignBoxNumberLock"]))
                {
                    exhibitionDataView.Exhibition.CanAssignBoxNumber = false;
                }
            }
            else
            {
                if (client.Shell.ShowConfirmation(Translator.Instance.Captions["confirmAssignBoxNumberUnlock"]))
                {
                    exhibitionDataView.Exhibition.CanAssignBoxNumber = true;
                }
            }
            // The update runs after either choice, including a declined confirmation.
            ExhibitionWorkItem.DataAccessFactory.GetExhibitionAccess().Update(exhibitionDataView.Exhibition);
        }
    }
}
