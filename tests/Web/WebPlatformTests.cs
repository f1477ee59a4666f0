using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using NSubstitute;
using Wellatix.Klex.Client;
using Wellatix.Klex.Client.KlexWeb;
using Wellatix.Klex.Common;
using Wellatix.Klex.Tests.Client;
using Wellatix.Klex.Tests.DataAccess;
using Xunit;

namespace Wellatix.Klex.Tests.Web
{
    /// <summary>
    /// The jobs that reach the web platform. They run alone, as the update offered to one client
    /// would reach every other one started meanwhile.
    /// </summary>
    [Collection(nameof(Alone))]
    public class WebPlatformTests
    {
        /// <summary>
        /// The opened server exhibition carries this same id.
        /// </summary>
        private static readonly Guid Sample = TestDatabases.ExhibitionId;

        [Fact]
        public async Task SignsInWithTheRightPasswordOnlyAndRenewsTheTokensWithoutTheDialog()
        {
            var wrong = new WebHarness("wrong");
            // With the wrong password Authenticate returns null instead of throwing, and the login
            // results hear why.
            Assert.Null(await wrong.Resolve<Auth>().Authenticate());
            wrong.LoginResults.Received().WrongUsernameOrPassword();

            var harness = new WebHarness();
            var auth = harness.Resolve<Auth>();
            var accessToken = await auth.Authenticate();
            harness.LoginResults.Received().Success();
            // Clearing the recorded calls lets the check below see only the second Authenticate.
            harness.ViewFactory.ClearReceivedCalls();
            // The second call gets a new access token from the stored tokens without opening the
            // dialog.
            var renewed = await auth.Authenticate();
            Assert.NotNull(renewed);
            Assert.NotEqual(accessToken, renewed);
            harness.ViewFactory.DidNotReceive().LoginWithDialog(Arg.Any<ILoginViewController>());
            // The user info is read with the tokens from the sign-in above.
            Assert.Equal("Anna", (await harness.Resolve<UserInfoApiClient>().GetUserInfo()).GivenName);
        }

        [Fact]
        public async Task TheShellSignsOutAndIn()
        {
            var harness = new WebHarness();
            await harness.Client.Start(); // signed in to list the user's exhibitions
            harness.Shell.ClearReceivedCalls();

            // Signing out is checked right after the event, with no awaiting, and leaves the token
            // store empty.
            harness.Shell.LogoutClicked += Raise.Event();
            harness.Shell.Received().SetLoggedOut();
            Assert.Null(harness.TokenStore.Get());

            // The task is set up before the event so the asynchronous SetLoggedIn is not missed.
            var signedIn = WebHarness.Called(harness.Shell, s => s.SetLoggedIn());
            harness.Shell.LoginClicked += Raise.Event();
            await signedIn;
            harness.Shell.Received().SetLoggedIn();
        }

        [Fact]
        public async Task ListsTheServersExhibitionsAndOpensOneItDownloads()
        {
            var harness = new WebHarness();
            await harness.Client.Start();
            await harness.OpenFromList(harness.ListedExhibitions.Single(e => e.ExhibitionName == "Kleintierschau Bern 2025"));

            var exhibition = harness.Client.Children.OfType<ExhibitionWorkItem>().Single();
            // The finally removes the downloaded folder even when an assert fails.
            try
            {
                Assert.Equal(Sample, exhibition.Exhibition.Id);
                // The directory opened is the one the offline exhibition list records.
                Assert.Equal(exhibition.ExhibitionDirectory, harness.OfflineExhibitions.Exhibitions.Single().ExhibitionDirectory);
                Assert.True(File.Exists(Path.Combine(exhibition.ExhibitionDirectory, "rating.sqlite")));
                Assert.True(File.Exists(Path.Combine(exhibition.ExhibitionDirectory, "imageBundle.zip")));
            }
            finally
            {
                Directory.Delete(exhibition.ExhibitionDirectory, true);
            }
        }

        [Fact]
        public async Task AFailedPlanningDatabaseDownloadIsShownAndNothingOpens()
        {
            var harness = new WebHarness();
            await harness.Client.Start();
            var listed = harness.ListedExhibitions.First();
            var unknown = Guid.NewGuid();
            // A fresh id unknown to the server makes the planning database download fail; the
            // property is set through reflection.
            listed.GetType().GetProperty("ExhibitionId").SetValue(listed, unknown);
            await harness.OpenFromList(listed);

            harness.Shell.Received().ShowToastError("exhibitionOpenError");
            Assert.Empty(harness.Client.Children.OfType<ExhibitionWorkItem>());
            // The client has already created a folder under local application data for the id;
            // Directory.Delete throws if it is missing, so this also checks that it exists.
            Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Klexpo", "Exhibitions", unknown.ToString()), true);
        }

        [Fact]
        public async Task PublishesTheCatalogToItsRecipientsAndRecordsThePublication()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                var harness = new WebHarness();
                await harness.Activate(await harness.OpenExhibition(databases.Folder), "CatalogProductionWorkItem");
                var view = harness.ExhibitionViews.GetCatalogProductionView();
                view.LanguagesChanged += Raise.EventWith(new DataEventArgs(new[] { "de" }));
                var published = WebHarness.Called(view, v => v.PublicationComplete());
                // A Guid in the content makes the bytes unique, so Single finds this upload among
                // those the shared server already holds.
                var pdf = Encoding.ASCII.GetBytes("%PDF-1.4 " + Guid.NewGuid());
                view.PublishCatalogClicked += Raise.EventWith(new GenericDataEventArgs<byte[]>(pdf));
                await published;

                // The server keys catalogs by file id, and the publication refers to that id as
                // FileId.
                var upload = WebHarness.Server.Catalogs.Single(c => c.Value.Pdf.SequenceEqual(pdf));
                Assert.Equal("Kleintierschau Bern 2025", upload.Value.ExhibitionName);
                var publication = WebHarness.Server.Publications.Single(p => (Guid)p["FileId"] == upload.Key);
                // Recipients are listed in this order.
                Assert.Equal("ruth.keller@example.ch marie.favre@example.ch anna.muster@example.ch", string.Join(" ", publication["Recipients"].Select(r => r["Email"])));
                // The local database records both the uploaded file's id and the web publication's
                // id.
                Assert.Equal(upload.Key, databases.Factory.GetCatalogAccess().GetCatalogLinks(view.Catalog.Id).Single().LinkedFileId);
                Assert.Equal((Guid)publication["publicationId"], databases.Factory.GetPublicationAccess().GetPublicationsByCatalog(view.Catalog.Id).Single().WebPublicationId);
            }
        }

        [Fact]
        public async Task WithoutRecipientsTheUserIsToldAndTheViewLeavesItsPublishingState()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                var harness = new WebHarness();
                var exhibition = await harness.OpenExhibition(databases.Folder);
                await harness.Activate(exhibition, "CatalogProductionWorkItem");
                var view = harness.ExhibitionViews.GetCatalogProductionView();
                // With no exhibitor taking the catalog by email there are no recipients.
                exhibition.Exhibition.Registrations.ToList().ForEach(r => r.Exhibitor.CatalogByEmail = false);
                view.LanguagesChanged += Raise.EventWith(new DataEventArgs(new[] { "de" }));

                // No await: the message and PublicationComplete are checked straight after the
                // event.
                view.PublishCatalogClicked += Raise.EventWith(new GenericDataEventArgs<byte[]>(new byte[0]));

                harness.Shell.Received().ShowInformation("noRecipientsCatalogMessage");
                view.Received().PublicationComplete();
            }
        }

        [Fact]
        public async Task StartOffersTheNewerVersionAndDownloadsIt()
        {
            // The program's posts after an await have to find this context; see
            // DispatcherLikeContext.
            SynchronizationContext.SetSynchronizationContext(new DispatcherLikeContext());
            var harness = new WebHarness();
            // One major version above the test host, so the client treats it as newer.
            var offered = new Version(Assembly.GetEntryAssembly().GetName().Version.Major + 1, 0, 0, 0);
            // The version is server-wide state, reset in finally so other clients aren't offered
            // it.
            WebHarness.Server.Version = offered.ToString();
            try
            {
                var view = harness.ViewFactory.GetApplicationUpdateView();
                // Set up before Start so the popup call is caught.
                var shown = WebHarness.Called(harness.Shell, s => s.ShowInPopup(view));
                await harness.Client.Start();
                await shown;
                view.Received().Version = offered;
                var setup = Path.Combine(Path.GetTempPath(), "KlexSetup.txt");
                // File.Delete ignores a missing file; deleting first makes the check read only
                // this download.
                File.Delete(setup);
                var downloaded = WebHarness.Called(view, v => v.Close());
                view.DownloadUpdateClicked += Raise.Event();
                await downloaded;

                Assert.StartsWith("Klex " + offered, File.ReadAllText(setup));
            }
            finally
            {
                WebHarness.Server.Version = "1.1.0.0";
            }
        }

        /// <summary>
        /// Like the WPF dispatcher's context, it stays current in what is posted to it, so that the
        /// program's own posts find it after an await.
        /// </summary>
        private sealed class DispatcherLikeContext : SynchronizationContext
        {
            /// <summary>
            /// The callback runs through the base context's queue, and this context is made current
            /// on that thread first.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => base.Post(_ =>
            {
                SetSynchronizationContext(this);
                d(state);
            }, null);
        }

        [Fact]
        public async Task ABreedPictureIsReadFromTheBundleDownloadedOnlyWhenChanged()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                var harness = new WebHarness();
                // The image bundle is stored in the test databases' folder.
                harness.Resolve<ExhibitionStorage>().ExhibitionDirectory = databases.Folder;
                // The harness keeps tokens in memory, so signing in first stores them for the
                // downloader.
                await harness.Resolve<Auth>().Authenticate();
                var downloader = harness.Resolve<IImageBundleDownloader>();
                await downloader.DownloadIfUpdated(Sample);
                var images = harness.Resolve<IImageSource>();

                Assert.Equal(new byte[] { 137, 80, 78, 71 }, images.GetBreedImage(Sample, TestDatabases.SampleId("B1", 1)).Take(4));
                // A breed without a picture in the bundle gives null.
                Assert.Null(images.GetBreedImage(Sample, TestDatabases.SampleId("B1", 3)));
                var bundle = Path.Combine(databases.Folder, "imageBundle.zip");
                // The local bundle is overwritten; the second call finds no change and leaves it
                // as written.
                File.WriteAllText(bundle, "newer than the server's");
                await downloader.DownloadIfUpdated(Sample);
                Assert.Equal("newer than the server's", File.ReadAllText(bundle));
            }
        }
    }
}
