/*
 * Tests of the client's top level, driven through ClientHarness: starting the shell, opening an
 * exhibition from the list or from the settings, the about popup, the backup and restore round
 * trip, and switching the language. One test needs no container. It checks the rule that
 * activating a work item first deactivates its active sibling, and that the sibling can cancel
 * this. Tests that touch files create their own test databases in a using block.
 */
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NSubstitute;
using Wellatix.Klex.Client;
using Wellatix.Klex.Client.ExhibitionList;
using Wellatix.Klex.Common;
using Wellatix.Klex.Tests.DataAccess;
using Xunit;

namespace Wellatix.Klex.Tests.Client
{
    public class KlexClientTests
    {
        private readonly ClientHarness harness = new ClientHarness();

        [Fact]
        public async Task StartShowsTheShellWithTheExhibitionList()
        {
            await harness.Client.Start();

            harness.Shell.Received().Start();
            harness.Shell.Received().ShowInContentArea(harness.ExhibitionListView);
            // Received(1) requires exactly one navigation item with this text, so a second start
            // path adding the item again would fail.
            harness.Shell.NavigationView.Received(1).AddItem(Arg.Is<INavigationItem>(i => i.Text == "exhibitions"));
        }

        [Fact]
        public async Task ALocalExhibitionOpenedFromTheListShowsItsEightWorkItemsAndActivatesTheFirst()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                // A fake offline exhibition pointing at the test folder makes the list show
                // exactly one entry, which Single then picks.
                var local = Substitute.For<IOfflineExhibition>();
                local.ExhibitionDirectory.Returns(databases.Folder);
                harness.OfflineExhibitions.AddOfflineExhibition(local);
                await harness.Client.Start();
                // The open runs inside an event handler, so OpenFromList waits until the shell
                // hides its loading indicator.
                await harness.OpenFromList(harness.ListedExhibitions.Single());

                var exhibition = harness.Client.Children.OfType<ExhibitionWorkItem>().Single();
                Assert.Equal("Kleintierschau Bern 2025", exhibition.Exhibition.Name);
                // The exhibition gets eight children; the first becomes active, and the client's
                // first child is no longer active.
                Assert.Equal(8, exhibition.Children.Count);
                Assert.True(exhibition.Children[0].IsActive);
                Assert.False(harness.Client.Children[0].IsActive);
                harness.ExhibitionViews.GetExhibitionShell().NavigationView.Received(8).AddItem(Arg.Any<INavigationItem>());
                // The setting is a property on a fake, which keeps the value the client assigned.
                Assert.Equal(databases.Folder, harness.Settings.PreviousOpenExhibitionDirectory);
            }
        }

        [Fact]
        public async Task StartReopensThePreviousExhibitionWhenTheSettingsAskForIt()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                // Both settings are set before Start, because Start is where they are read.
                harness.Settings.MustOpenPreviousExhibition = true;
                harness.Settings.PreviousOpenExhibitionDirectory = databases.Folder;

                await harness.Client.Start();

                Assert.Equal(databases.Folder, harness.Client.Children.OfType<ExhibitionWorkItem>().Single().ExhibitionDirectory);
                // When the previous exhibition is reopened, the exhibition list is never put into
                // the content area.
                harness.Shell.DidNotReceive().ShowInContentArea(harness.ExhibitionListView);
            }
        }

        [Fact]
        public async Task AboutShowsTheAboutViewInAPopup()
        {
            await harness.Client.Start();

            harness.Shell.AboutClicked += Raise.Event();

            // GetAboutView returns the same auto-substitute for every call, so this is the view
            // the client showed.
            harness.Shell.Received().ShowInPopup(harness.ViewFactory.GetAboutView());
        }

        [Fact]
        public async Task ActivatingAWorkItemDeactivatesItsSiblingUnlessThatCancels()
        {
            // Three plain work items, first and second being siblings under root, are enough to
            // exercise activation without a container.
            var root = new Guarded();
            var first = new Guarded();
            var second = new Guarded();
            first.Init(root);
            second.Init(root);
            await first.Activate();

            await second.Activate();
            Assert.False(first.IsActive);

            // From here on the second item refuses to be deactivated. Activating the first then
            // leaves the second active and the first inactive, and the call does not throw.
            second.Cancel = true;
            await first.Activate();
            Assert.True(second.IsActive);
            Assert.False(first.IsActive);
        }

        private class Guarded : WorkItem
        {
            public bool Cancel;

            /// <summary>
            /// Copies the test's Cancel field into the args, so a test can switch the refusal on
            /// and off.
            /// </summary>
            protected override void OnDeactivating(CancelEventArgs e) => e.Cancel = Cancel;
        }

        [Fact]
        public async Task ABackupRestoresAsANewCopyOfTheExhibition()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                await harness.Client.Start();
                await harness.Client.OpenExhibition(databases.Folder);
                var view = harness.ViewFactory.GetBackupRestoreView();
                // The backup file is placed in the parent of the exhibition folder, outside the
                // folder being backed up.
                view.Path.Returns(Path.Combine(databases.Folder, "..", "backup.zip"));

                // The same stubbed path serves both buttons, so the restore reads the archive the
                // backup just wrote.
                harness.Shell.BackupRestoreClicked += Raise.Event();
                view.BackupClicked += Raise.Event();
                view.RestoreClicked += Raise.Event();

                // The restore adds exactly one offline exhibition, in a folder other than the
                // source. It holds rating.sqlite and becomes the open exhibition.
                var restored = harness.OfflineExhibitions.Exhibitions.Single();
                Assert.NotEqual(databases.Folder, restored.ExhibitionDirectory);
                Assert.True(File.Exists(Path.Combine(restored.ExhibitionDirectory, "rating.sqlite")));
                Assert.Equal(restored.ExhibitionDirectory, harness.Client.Children.OfType<ExhibitionWorkItem>().Single().ExhibitionDirectory);
                // The restored folder is deleted here because it is a different folder from the
                // test databases.
                Directory.Delete(restored.ExhibitionDirectory, true);
            }
        }

        [Fact]
        public async Task TheConfigurationSwitchesTheLanguage()
        {
            await harness.Client.Start();
            var view = harness.ViewFactory.GetConfigurationView();
            // Each CreateItem call returns a new fake, so every language item keeps its own Text.
            view.LanguageMenu.CreateItem().Returns(_ => Substitute.For<ILanguageMenuItem>());

            harness.Shell.ShowConfigurationClicked += Raise.Event();
            // The French item is found among the arguments of AddItem by the Text the
            // configuration code assigned to it.
            var french = view.LanguageMenu.ReceivedCalls().Where(c => c.GetMethodInfo().Name == "AddItem").Select(c => c.GetArguments()[0]).OfType<ILanguageMenuItem>().Single(i => i.Text == "Français");
            view.LanguageMenu.SelectedItem = french;
            view.SaveClicked += Raise.Event();

            // Translator.Instance is a single static instance, so the switched language stays in
            // effect for the rest of the process.
            Assert.Equal(new CultureInfo("fr-CH"), Translator.Instance.Language);
            Assert.Equal("fr-CH", harness.Settings.Culture);
            harness.Shell.Received().Reset();
        }
    }
}
