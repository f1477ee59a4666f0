/*
 * Runs the catalog production tab of an exhibition: it loads or creates the exhibition's catalog,
 * lets the user add, edit, reorder and delete items, and publishes the catalog to exhibitors by
 * email. Init must run before activation, because it supplies the catalog and publication access
 * objects. The view and its catalog are built on the first activation and reused after that. Add
 * and edit clicks are passed to a new CatalogController through the visitor Accept calls.
 * Publishing uploads the file bytes the view supplies, then sends them to deduplicated recipients.
 * On success it records a catalog link and a publication, whose date the view shows as the last
 * publication.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Wellatix.Klex.Client.KlexWeb;
using Wellatix.Klex.Common;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;

namespace Wellatix.Klex.Client.ExhibitionManagement.CatalogProductionManagement
{
    public class PublicationInfo
    {
        public DateTime Date { get; set; }
    }

    public class CatalogProductionWorkItem : ExhibitionChildWorkItem
    {
        private ICatalogProductionView catalogProductionView;
        private ICatalogAccess catalogAccess;
        private IPublicationAccess publicationAccess;
        /// <summary>
        /// Set once the publish tab has been opened. From then on, every activation also refreshes
        /// the exhibitor and recipient counts.
        /// </summary>
        private bool hasPublishTabEverBeenDisplayed;
        private readonly IShell shell;
        private readonly CatalogWebApi catalogWebApi;
        private readonly IAuthTokenStore authTokenStore;
        private readonly UserInfoApiClient userInfoApiClient;
        private readonly IImageSource imageSource;
        private readonly IUserSettingsService userSettingsService;

        public CatalogProductionWorkItem(IShell shell,
                                         CatalogWebApi catalogWebApi,
                                         IAuthTokenStore authTokenStore,
                                         UserInfoApiClient userInfoApiClient,
                                         IImageSource imageSource,
                                         IUserSettingsService userSettingsService)
        {
            this.shell = shell;
            this.catalogWebApi = catalogWebApi;
            this.authTokenStore = authTokenStore;
            this.userInfoApiClient = userInfoApiClient;
            this.imageSource = imageSource;
            this.userSettingsService = userSettingsService;
        }

        public override object ImageData
        {
            get
            {
                return ExhibitionWorkItem.ExhibitionShell.CatalogProductionImageData;
            }
        }

        public override string Caption
        {
            get { return Translator.Instance.Captions["catalog"]; }
        }

        public override void Init(WorkItem parent)
        {
            base.Init(parent);
            catalogAccess = ExhibitionWorkItem.DataAccessFactory.GetCatalogAccess();
            publicationAccess = ExhibitionWorkItem.DataAccessFactory.GetPublicationAccess();
        }

        protected override string HelpTopicId
        {
            get { return "1300"; }
        }

        /// <summary>
        /// Each activation shows the same view instance again. The setup inside the null check runs
        /// only once, so the event handlers are attached only once.
        /// </summary>
        protected override async Task OnActivated()
        {
            await base.OnActivated();
            if (catalogProductionView == null)
            {
                catalogProductionView = ViewFactory.GetCatalogProductionView();

                var catalogs = new List<Catalog>();
                var translator = Translator.Instance;
                catalogAccess.FillCatalogsByExhibition(catalogs, ExhibitionWorkItem.Exhibition);

                // With no stored catalog, a new unsaved one is made with the UI language's
                // two-letter code as its only language. With several catalogs, only the first one
                // is used.
                var catalog = !catalogs.Any()
                                  ? new Catalog { Languages = new[] { translator.Language.TwoLetterISOLanguageName } }
                                  : catalogs.First();
                catalog.Exhibition = ExhibitionWorkItem.Exhibition;
                catalogProductionView.Catalog = catalog;
                catalogProductionView.SetImageSource(imageSource);
                catalogProductionView.AddItemClicked += CatalogProductionView_AddItemClicked;
                catalogProductionView.DeleteItemClicked += CatalogProductionView_DeleteItemClicked;
                catalogProductionView.EditItemClicked += CatalogProductionView_EditItemClicked;
                catalogProductionView.LanguagesChanged += CatalogProductionView_LanguageChanged;
                catalogProductionView.MoveItemClicked += CatalogProductionView_MoveItemClicked;
                catalogProductionView.PublishTabOpened += CatalogProductionView_PublishTabOpened;
                catalogProductionView.PublishCatalogClicked += CatalogProductionView_PublishCatalogClicked;
                catalogProductionView.ViewLastPublicationClicked += CatalogProductionView_ViewLastPublicationClicked;

                catalogProductionView.AddItemTypeToChoice(new DefaultCompetitionRankingListCatalogItemType());
                catalogProductionView.AddItemTypeToChoice(new OrganizationRankingListCatalogItemType());
                catalogProductionView.AddItemTypeToChoice(new EmptyPageCatalogItemType());

                foreach (var language in translator.SupportedLanguages)
                {
                    catalogProductionView.AddReportLanguage(new Language { Id = language.Id, Name = translator.Captions[language.Id] });
                }

                // The last publication is looked up only for a catalog that was loaded from
                // storage.
                if (catalogs.Any())
                {
                    var lastPublication = LastPublication;
                    var publicationInfo = lastPublication == null
                                              ? null
                                              : new PublicationInfo
                                                  {
                                                      Date = lastPublication.PublicationUtc
                                                  };
                    catalogProductionView.SetLastPublication(publicationInfo);
                }
            }

            if (hasPublishTabEverBeenDisplayed)
            {
                RefreshRecipientStatistics();
            }

            ExhibitionWorkItem.ExhibitionShell.ShowInContentArea(catalogProductionView);
        }

        private Publication LastPublication
        {
            get
            {
                // Returns the publication with the latest PublicationUtc for the current catalog,
                // or null if there is none.
                return publicationAccess.GetPublicationsByCatalog(catalogProductionView.Catalog.Id)
                    .OrderByDescending(i => i.PublicationUtc)
                    .FirstOrDefault();
            }
        }

        private void CatalogProductionView_ViewLastPublicationClicked(object sender, EventArgs e)
        {
            var publication = LastPublication;
            if (publication == null)
            {
                return;
            }

            var tokens = authTokenStore.Get();
            // A missing token leaves accessToken null. The resulting URL is opened with
            // Process.Start, which hands it to the system's default handler.
            var accessToken = tokens.HasValue ? tokens.GetValueOrDefault().AccessToken : null;

            Process.Start(ViewPublicationUrl(publication.WebPublicationId, accessToken));
        }

        private void CatalogProductionView_PublishTabOpened(object sender, EventArgs e)
        {
            hasPublishTabEverBeenDisplayed = true;
            RefreshRecipientStatistics();
        }

        private void RefreshRecipientStatistics()
        {
            // The exhibitors are taken as one array, so both counts come from the same snapshot.
            // The recipient count covers only exhibitors who want the catalog by email and have a
            // non-blank address.
            var exhibitors = Exhibitors.ToArray();
            var exhibitorCount = exhibitors.Length;
            var recipientCount = GetPublicationRecipients(exhibitors).Count();
            catalogProductionView.SetExhibitorCount(exhibitorCount);
            catalogProductionView.SetRecipientCount(recipientCount);
        }

        private void SaveCatalog()
        {
            catalogAccess.Save(catalogProductionView.Catalog);
        }

        private void CatalogProductionView_MoveItemClicked(object sender, MoveEventArgs e)
        {
            // Swaps the Sort values of the selected item and its neighbour, then saves the whole
            // catalog. For example, selected 3 and neighbour 4 become 4 and 3. The neighbour must
            // be a CatalogItem or the cast throws.
            var sort1 = catalogProductionView.SelectedCatalogItem.Sort;
            var neighbour = ((CatalogItem)e.Neighbour);
            var sort2 = neighbour.Sort;
            catalogProductionView.SelectedCatalogItem.Sort = sort2;
            neighbour.Sort = sort1;
            SaveCatalog();
        }

        private void CatalogProductionView_AddItemClicked(object sender, EventArgs e)
        {
            // Nothing happens while no item type is chosen. Otherwise the chosen type's Accept
            // opens the matching add popup.
            if (catalogProductionView.SelectedCatalogItemType != null)
            {
                var catalogController = new CatalogController(shell,
                                                              ViewFactory,
                                                              catalogProductionView.Catalog,
                                                              catalogAccess);
                catalogProductionView.SelectedCatalogItemType.Accept(catalogController);
            }
        }

        private void CatalogProductionView_EditItemClicked(object sender, EventArgs e)
        {
            // Editing dispatches on the selected item's own type, so each kind of item opens its
            // matching edit popup.
            if (catalogProductionView.SelectedCatalogItem != null)
            {
                var catalogController = new CatalogController(shell,
                                                              ViewFactory,
                                                              catalogProductionView.Catalog,
                                                              catalogAccess);
                catalogProductionView.SelectedCatalogItem.Accept(catalogController);
            }
        }

        private void CatalogProductionView_DeleteItemClicked(object sender, EventArgs e)
        {
            var catalogItem = catalogProductionView.SelectedCatalogItem;
            if (catalogItem != null)
            {
                var msg = string.Format(Translator.Instance.Captions["confirmDeleteCatalogElement"],
                                        catalogItem.Description);
                // The item is removed from the catalog and the catalog saved only after the user
                // confirms. The message shows the item's Description.
                if (shell.ShowConfirmation(msg))
                {
                    catalogProductionView.Catalog.Items.Remove(catalogItem);
                    SaveCatalog();
                }
            }
        }

        private void CatalogProductionView_LanguageChanged(object sender, DataEventArgs e)
        {
            // The event data must be a string array of language codes. It replaces the catalog's
            // language list, and the catalog is saved at once.
            catalogProductionView.Catalog.Languages = (string[])e.Data;
            SaveCatalog();
        }

        private async void CatalogProductionView_PublishCatalogClicked(object sender, GenericDataEventArgs<byte[]> e)
        {
            // Publishing needs a stored catalog Id, so an unsaved catalog stops here before
            // anything is uploaded.
            if (catalogProductionView.Catalog.IsNew)
            {
                throw new InvalidOperationException("Catalog must have been saved in order to publish it");
            }

            var catalogId = catalogProductionView.Catalog.Id;
            var exhibitionName = ExhibitionWorkItem.Exhibition.Name;
            var recipients = GetPublicationRecipients(Exhibitors)
                .Select(exhibitor => new Recipient
                {
                    Email = exhibitor.Individual.Email,
                    FirstName =  exhibitor.Individual.FirstName,
                    LastName = exhibitor.Individual.LastName,
                    Language = exhibitor.Individual.LanguageId,
                })
                .GroupBy(r => r.Email.ToLowerInvariant())
                .SelectMany(g => g.Take(1))
                .ToArray();

            // With no recipients nothing is uploaded. The view is still told publishing has
            // finished, so its publish state is reset.
            if (!recipients.Any())
            {
                catalogProductionView.PublicationComplete();
                shell.ShowInformation(Translator.Instance.Captions["noRecipientsCatalogMessage"]);
                return;
            }

            try
            {
                var catalogUploadResult = await catalogWebApi.UploadCatalog(e.Data, exhibitionName);

                // A null upload or publish result is turned into an exception, so it ends in the
                // shared catch block with the error message, and no link or publication is
                // recorded.
                if (catalogUploadResult == null)
                {
                    throw new Exception();
                }

                // The current user is added as a recipient only when their email is not already in
                // the list.
                var publicationResult = await catalogWebApi.Publish(new PublicationDto
                    {
                        FileId = catalogUploadResult.Value.LinkedFileId,
                        Recipients = recipients.Concat(await GetCurrentUserRecipient(recipients)).ToArray(),
                        ExhibitionName = exhibitionName,
                        ExhibitionId = ExhibitionWorkItem.Exhibition.Id,
                    });
                
                if (publicationResult == null)
                {
                    throw new Exception();
                }

                // The link is added before the publication is built, and the publication takes
                // linkedFile.Id as read after AddCatalogLink.
                var linkedFile = new WebCatalogFile
                {
                    CatalogId = catalogId,
                    LinkedFileId = catalogUploadResult.Value.LinkedFileId,
                    FileUploadedUtc = catalogUploadResult.Value.FileUploadedUtc
                };
                catalogAccess.AddCatalogLink(linkedFile);

                publicationAccess.AddCatalogPublication(new Publication
                    {
                        PublicationUtc = publicationResult.PublicationUtc,
                        WebCatalogFileId = linkedFile.Id,
                        WebPublicationId = publicationResult.PublicationId,
                    });

                catalogProductionView.SetLastPublication(new PublicationInfo
                    {
                        Date = publicationResult.PublicationUtc
                    });
                catalogProductionView.PublicationComplete();

                shell.ShowInformation(Translator.Instance.Captions["catalogSent"]);
            }
            catch
            {
                // Any failure in the upload, the publish call or the recording steps ends here.
                // The view is released from its publishing state and an error is shown. Records
                // added before the failure are kept.
                catalogProductionView.PublicationComplete();
                shell.ShowError(Translator.Instance.Captions["catalogPublicationError"]);
            }
        }

        /// <summary>
        /// Returns one recipient for the signed-in user, built from the user-info service, or an
        /// empty array. The array is empty when the user's email already matches a recipient,
        /// ignoring case, or when the user-info call throws.
        /// </summary>
        private async Task<Recipient[]> GetCurrentUserRecipient(IEnumerable<Recipient> otherRecipients)
        {
            try
            {
                var userInfo = await userInfoApiClient.GetUserInfo();
                if( otherRecipients
                    .Any(o => string.Equals(o.Email, userInfo.Email, StringComparison.InvariantCultureIgnoreCase)))
                {
                    return new Recipient[0];
                }

                return new[]
                    {
                        new Recipient
                            {
                                Email = userInfo.Email,
                                FirstName = userInfo.GivenName,
                                LastName = userInfo.FamilyName,
                                Language = GetUsersLanguage()
                            },
                    };
            }
            catch
            {
                return new Recipient[0];
            }
        }

        private string GetUsersLanguage()
        {
            var culture = userSettingsService.Get().Culture;
            const string fallback = "de";
            // Uses the first two letters of the user's culture, lower-cased, so "fr-CH" gives
            // "fr". A null, blank or one-character culture falls back to "de".
            return string.IsNullOrWhiteSpace(culture) || culture.Length < 2 ? fallback : culture.Substring(0, 2).ToLowerInvariant();
        }

        private IEnumerable<Exhibitor> Exhibitors
        {
            get
            {
                // Exhibitors come from the exhibition's registrations, so one with several
                // registrations appears once, as Distinct's equality decides.
                return ExhibitionWorkItem.Exhibition.Registrations.Select(r => r.Exhibitor).Distinct();
            }
        }

        private IEnumerable<Exhibitor> GetPublicationRecipients(IEnumerable<Exhibitor> exhibitors)
        {
            // Only exhibitors who chose the catalog by email and have a non-blank email address
            // are recipients.
            return exhibitors.Where(e => e.CatalogByEmail && !string.IsNullOrWhiteSpace(e.Individual.Email));
        }

        private string ViewPublicationUrl(Guid publicationId, string accessToken)
        {
            // The URL template is filled with the exhibition Id as argument 0 and the publication
            // Id as argument 1.
            return string.Format(
                AppSettings.ViewPublicationUrlTemplate,
                ExhibitionWorkItem.Exhibition.Id,
                publicationId);
        }
    }
}
