/*
 * Main-module work item that lists exhibitions merged from the local offline list and a remote
 * service. On activation it shows its view and refreshes. Offline entries appear at once, then
 * remote entries whose id is not already offline are appended. Each row is a ListExhibition
 * subtype holding a back-reference to this work item, and its Open dispatches to
 * OpenRemoteExhibition or OpenOfflineExhibition. The remote path downloads the planning database
 * into a new numbered directory, creates the rating database, opens the exhibition, records it
 * offline and refreshes. The offline path opens or activates the existing directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Wellatix.Klex.Client.ExhibitionDatabases;
using Wellatix.Klex.Client.ExhibitionList;
using Wellatix.Klex.Client.ExhibitionManagement;
using Wellatix.Klex.Common;
using Wellatix.Klex.DataAccess.Infrastructure;

namespace Wellatix.Klex.Client
{
    public class ExhibitionListWorkItem : MainModuleWorkItem
    {
        /// <summary>
        /// Used for reading the offline list. Additions go through offlineExhibitionList, a
        /// separately injected IOfflineExhibitionList.
        /// </summary>
        private readonly IOfflineExhibitionList exhibitionListCache;
        private readonly Func<string, PlanningDbManager> createPlanningDbManager;
        private readonly IRatingDbCreator ratingDbCreator;
        private readonly IExhibitionListView exhibitionListView;
        private readonly IOfflineExhibitionList offlineExhibitionList;
        private readonly IShell shell;
        private readonly IRemoteExhibitionService remoteExhibitionService;

        public ExhibitionListWorkItem(IRemoteExhibitionService remoteExhibitionService,
            IOfflineExhibitionList exhibitionListCache,
            Func<string, PlanningDbManager> createPlanningDbManager,
            IRatingDbCreator ratingDbCreator,
            IExhibitionListView exhibitionListView,
            IOfflineExhibitionList offlineExhibitionList,
            IShell shell)
        {
            this.remoteExhibitionService = remoteExhibitionService;
            this.exhibitionListCache = exhibitionListCache;
            this.createPlanningDbManager = createPlanningDbManager;
            this.ratingDbCreator = ratingDbCreator;
            this.exhibitionListView = exhibitionListView;
            this.offlineExhibitionList = offlineExhibitionList;
            this.shell = shell;
            // Gives the view an empty list before the first refresh in OnActivated.
            exhibitionListView.SetExhibitions(Enumerable.Empty<IListExhibition>());
            exhibitionListView.ExhibitionOpen += ListView_ExhibitionOpen;
            exhibitionListView.RefreshClicked += ListView_RefreshClicked;
        }

        protected override async Task OnActivated()
        {
            await base.OnActivated();

            KlexClient.Shell.ShowInContentArea(this.exhibitionListView);

            await RefreshList();
        }


        private async Task RefreshList()
        {
            // Offline entries are shown before the network call, so the list is not blank while
            // the remote list loads.
            var newList = GetOfflineExhibitions();

            exhibitionListView.SetExhibitions(newList);

            // Drops remote entries that share an ExhibitionId with an offline entry, so a
            // downloaded exhibition appears once, as its offline row. Example: offline {A} and
            // remote {A, B} give {A offline, B remote}.
            var remoteList = (await GetRemoteExhibitions()).Where(r => !newList.Any(d => d.ExhibitionId == r.ExhibitionId));
            newList = newList.Concat(remoteList).ToList();

            exhibitionListView.SetExhibitions(newList);
        }

        private List<ListExhibition> GetOfflineExhibitions()
        {
            return exhibitionListCache
                .GetOfflineExhibitions<ListExhibition>(
                    r =>
                        new OfflineExhibition(this)
                        {
                            ExhibitionId = r.ExhibitionId,
                            ExhibitionName = r.ExhibitionName,
                            City = r.City,
                            StartDate = r.StartDate,
                            EndDate = r.EndDate,
                            ExhibitionDirectory = r.ExhibitionDirectory
                        }).ToList();
        }

        private void ListView_RefreshClicked(object sender, EventArgs e)
        {
            // Not awaited, so the refresh continues after the handler returns.
            RefreshList();
        }

        private async Task<List<ListExhibition>> GetRemoteExhibitions()
        {
            // A null result from the service becomes an empty list, so RefreshList then shows only
            // the offline entries.
            return (await remoteExhibitionService.GetRemoteExhibitions<ListExhibition>(r => new RemoteExhibition(this)
            {
                ExhibitionId = r.ExhibitionId,
                ExhibitionName = r.ExhibitionName,
                City = r.City,
                StartDate = r.StartDate,
                EndDate = r.EndDate
            }))?.ToList() ?? new List<ListExhibition>();
        }

        protected override string HelpTopicId
        {
            get
            {
                return "60";
            }
        }

        private async void ListView_ExhibitionOpen(object sender, EventArgs a)
        {
            // The selected item is one of the ListExhibition objects this work item passed to
            // SetExhibitions. The cast lets Open pick the remote or offline path.
            var exhibition = (ListExhibition)((IExhibitionListView)sender).SelectedExhibition;

            shell.ShowLoadingIndicator();
            try
            {
                // Only HttpRequestException becomes a toast. The finally hides the indicator on
                // every outcome.
                await exhibition.Open();
            }
            catch (HttpRequestException)
            {
                shell.ShowToastError(Translator.Instance.Captions["exhibitionOpenError"]);
            }
            finally
            {
                shell.HideLoadingIndicator();
            }
        }

        public override string CaptionKey
        {
            get
            {
                return "exhibitions";
            }
        }

        private async Task OpenRemoteExhibition(RemoteExhibition remoteExhibition)
        {
            // Always a new numbered folder, even if the same exhibition was downloaded before.
            var exhibitionDirectory = ExhibitionStorage.NewExhibitionDirectory(remoteExhibition.ExhibitionId);

            var exhibitionDatabasePath = ExhibitionStorage.PlanningDbPath(exhibitionDirectory);

            // Any status other than Usable counts as failure; no error is shown here.
            var status = await createPlanningDbManager(exhibitionDatabasePath).DownloadNew(remoteExhibition.ExhibitionId);

            if (status != PlanningDbStatus.Usable)
            {
                // delete the newly created directory containing the failed exhibition database
                if (Directory.Exists(exhibitionDirectory))
                {
                    Directory.Delete(exhibitionDirectory, true);
                }

                return;
            }

            // The rating database is created only after the planning download succeeded, in the
            // same directory.
            var ratingDbPath = ExhibitionStorage.RatingDbPath(exhibitionDirectory);
            await ratingDbCreator.CreateRatingDatabase(ratingDbPath);

            // Opening happens before the entry is added, so if OpenExhibition throws, the
            // directory stays on disk but is not listed offline.
            await KlexClient.OpenExhibition(exhibitionDirectory);

            offlineExhibitionList.AddOfflineExhibition(new OfflineExhibition(this)
            {
                ExhibitionId = remoteExhibition.ExhibitionId,
                ExhibitionName = remoteExhibition.ExhibitionName,
                City = remoteExhibition.City,
                StartDate = remoteExhibition.StartDate,
                EndDate = remoteExhibition.EndDate,
                ExhibitionDirectory = exhibitionDirectory
            });

            // The refresh replaces the remote row with its offline one, through the id filter in
            // RefreshList.
            await RefreshList();
        }

        private async Task OpenOfflineExhibition(OfflineExhibition offlineExhibition)
        {
            await KlexClient.OpenOrActivateExhibition(offlineExhibition.ExhibitionDirectory);
        }


        /// <summary>
        /// Common row shape. Each subclass keeps the work item so its Open can reach the private
        /// open methods.
        /// </summary>
        private abstract class ListExhibition : IListExhibition
        {
            public Guid ExhibitionId { get; set; }
            public string ExhibitionName { get; set; }
            public string City { get; set; }
            public DateTime StartDate { get; set; }
            public DateTime EndDate { get; set; }

            public int StartYear => this.StartDate.Year;

            public abstract Task Open();
        }

        private class RemoteExhibition : ListExhibition
        {
            private readonly ExhibitionListWorkItem exhibitionListWorkItem;

            public RemoteExhibition(ExhibitionListWorkItem exhibitionListWorkItem)
            {
                this.exhibitionListWorkItem = exhibitionListWorkItem;
            }

            public override Task Open()
            {
                return this.exhibitionListWorkItem.OpenRemoteExhibition(this);
            }
        }

        private class OfflineExhibition : ListExhibition, IOfflineExhibition
        {
            private readonly ExhibitionListWorkItem exhibitionListWorkItem;

            public OfflineExhibition(ExhibitionListWorkItem exhibitionListWorkItem)
            {
                this.exhibitionListWorkItem = exhibitionListWorkItem;
            }

            public string ExhibitionDirectory { get; set; }

            public override Task Open()
            {
                return this.exhibitionListWorkItem.OpenOfflineExhibition(this);
            }
        }
    }
}
