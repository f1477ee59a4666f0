using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using NSubstitute;
using Wellatix.Klex.Client;
using Wellatix.Klex.Client.ExhibitionManagement;
using Wellatix.Klex.Client.KlexWeb;
using Wellatix.Klex.Common;
using Wellatix.Klex.Tests.DataAccess;
using Xunit;

namespace Wellatix.Klex.Tests.Web
{
    public class WebPlatformTests
    {
        private static readonly Guid Sample = TestDatabases.ExhibitionId;

        [Fact]
        public async Task SignsInWithTheRightPasswordOnlyAndRenewsTheTokensWithoutTheDialog()
        {
            var wrong = new WebHarness("wrong");
            Assert.Null(await wrong.Resolve<Auth>().Authenticate());
            wrong.LoginResults.Received().WrongUsernameOrPassword();

            var harness = new WebHarness();
            var auth = harness.Resolve<Auth>();
            var accessToken = await auth.Authenticate();
            harness.LoginResults.Received().Success();
            harness.ViewFactory.ClearReceivedCalls();
            var renewed = await auth.Authenticate();
            Assert.NotNull(renewed);
            Assert.NotEqual(accessToken, renewed);
            harness.ViewFactory.DidNotReceive().LoginWithDialog(Arg.Any<ILoginViewController>());
            Assert.Equal("Anna", (await harness.Resolve<UserInfoApiClient>().GetUserInfo()).GivenName);
        }

        [Fact]
        public async Task ListsTheServersExhibitionsAndOpensOneItDownloads()
        {
            var harness = new WebHarness();
            await harness.Client.Start();
            var listed = (IEnumerable<IListExhibition>)harness.ExhibitionListView.ReceivedCalls().Last(c => c.GetMethodInfo().Name == "SetExhibitions").GetArguments()[0];
            harness.ExhibitionListView.SelectedExhibition.Returns(listed.Single(e => e.ExhibitionName == "Kleintierschau Bern 2025"));
            var opened = WebHarness.Called(harness.Shell, s => s.HideLoadingIndicator());
            harness.ExhibitionListView.ExhibitionOpen += Raise.Event();
            await opened;

            var exhibition = harness.Client.Children.OfType<ExhibitionWorkItem>().Single();
            try
            {
                Assert.Equal(Sample, exhibition.Exhibition.Id);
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
            var listed = ((IEnumerable<IListExhibition>)harness.ExhibitionListView.ReceivedCalls().Last(c => c.GetMethodInfo().Name == "SetExhibitions").GetArguments()[0]).First();
            var unknown = Guid.NewGuid();
            listed.GetType().GetProperty("ExhibitionId").SetValue(listed, unknown);
            harness.ExhibitionListView.SelectedExhibition.Returns(listed);
            var opened = WebHarness.Called(harness.Shell, s => s.HideLoadingIndicator());
            harness.ExhibitionListView.ExhibitionOpen += Raise.Event();
            await opened;

            harness.Shell.Received().ShowToastError("exhibitionOpenError");
            Assert.Empty(harness.Client.Children.OfType<ExhibitionWorkItem>());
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
                var pdf = Encoding.ASCII.GetBytes("%PDF-1.4 " + Guid.NewGuid());
                view.PublishCatalogClicked += Raise.EventWith(new GenericDataEventArgs<byte[]>(pdf));
                await published;

                var upload = WebHarness.Server.Catalogs.Single(c => c.Value.Pdf.SequenceEqual(pdf));
                Assert.Equal("Kleintierschau Bern 2025", upload.Value.ExhibitionName);
                var publication = WebHarness.Server.Publications.Single(p => (Guid)p["FileId"] == upload.Key);
                Assert.Equal("ruth.keller@example.ch marie.favre@example.ch anna.muster@example.ch", string.Join(" ", publication["Recipients"].Select(r => r["Email"])));
                Assert.Equal(upload.Key, databases.Factory.GetCatalogAccess().GetCatalogLinks(view.Catalog.Id).Single().LinkedFileId);
                Assert.Equal((Guid)publication["publicationId"], databases.Factory.GetPublicationAccess().GetPublicationsByCatalog(view.Catalog.Id).Single().WebPublicationId);
            }
        }

        [Fact]
        public void TheUpdateCheckFindsTheNewerVersionOfTheManifest()
        {
            WebHarness.Server.Version = new Version(Assembly.GetEntryAssembly().GetName().Version.Major + 1, 0, 0, 0).ToString();
            var checker = Activator.CreateInstance(typeof(KlexClient).Assembly.GetType("Wellatix.Klex.Client.ApplicationUpdate.UpdateChecker"));
            PropertyInfo Property(string name) => checker.GetType().GetProperty(name);
            Property("UpdateManifestUrl").SetValue(checker, WebHarness.Server.BaseUrl + "update/manifest.xml");
            checker.GetType().GetMethod("CheckForUpdate").Invoke(checker, null);

            Assert.Equal("NewVersionAvailable", Property("UpdateStatus").GetValue(checker).ToString());
            Assert.Equal(new Version(WebHarness.Server.Version), Property("UpdateVersion").GetValue(checker));
            Assert.StartsWith("Klex", new WebClient().DownloadString((Uri)Property("DownloadFileUrl").GetValue(checker)));
        }

        [Fact]
        public async Task ABreedPictureIsReadFromTheBundleDownloadedOnlyWhenChanged()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                var harness = new WebHarness();
                harness.Resolve<ExhibitionStorage>().ExhibitionDirectory = databases.Folder;
                await harness.Resolve<Auth>().Authenticate();
                var downloader = harness.Resolve<IImageBundleDownloader>();
                await downloader.DownloadIfUpdated(Sample);
                var images = harness.Resolve<IImageSource>();

                Assert.Equal(new byte[] { 137, 80, 78, 71 }, images.GetBreedImage(Sample, TestDatabases.SampleId("B1", 1)).Take(4));
                Assert.Null(images.GetBreedImage(Sample, TestDatabases.SampleId("B1", 3)));
                var bundle = Path.Combine(databases.Folder, "imageBundle.zip");
                File.WriteAllText(bundle, "newer than the server's");
                await downloader.DownloadIfUpdated(Sample);
                Assert.Equal("newer than the server's", File.ReadAllText(bundle));
            }
        }
    }
}
