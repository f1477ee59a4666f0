/*
 * Each test opens a fresh test exhibition through ClientHarness, drives one screen by raising
 * events on its NSubstitute view fakes, and then checks the outcome by reading the databases back
 * through TestDatabases. Views are fetched again from the harness's view factory after a work item
 * is activated. NSubstitute returns the same automatic substitute for repeated calls with the same
 * arguments, so the test gets the very fake the work item talks to. Handed recovers what a work
 * item passed to such a fake, and CsvLines captures the text an export writes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using NSubstitute;
using Wellatix.Klex.BasicDataAccess;
using Wellatix.Klex.Client;
using Wellatix.Klex.Client.ExhibitionDatabases;
using Wellatix.Klex.Client.ExhibitionManagement;
using Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;
using Wellatix.Klex.Tests.DataAccess;
using Xunit;

namespace Wellatix.Klex.Tests.Client
{
    /// <summary>
    /// The exhibition data, registration and form-letter screens of an open exhibition, driven
    /// through fake views and read back from its databases.
    /// </summary>
    public class ExhibitionDataAndRegistrationTests
    {
        /// <summary>
        /// xUnit creates a new instance of the test class for every test, so each test gets its own
        /// container, client and fakes.
        /// </summary>
        private readonly ClientHarness harness = new ClientHarness();

        /// <summary>
        /// The last argument of the type that the substitute was handed, e.g. what a work item
        /// set on its view.
        /// </summary>
        internal static T Handed<T>(object substitute) => substitute.ReceivedCalls().SelectMany(c => c.GetArguments()).OfType<T>().Last();

        /// <summary>
        /// The lines that the export writes.
        /// </summary>
        internal static string[] CsvLines(Action<StreamWriter> export)
        {
            // The stream is never disposed explicitly, because ToArray still works on a
            // MemoryStream after the writer has closed it.
            var csv = new MemoryStream();
            // Disposing the writer flushes its buffered text into the stream, so the stream is
            // only read after the using block ends.
            using (var writer = new StreamWriter(csv))
            {
                export(writer);
            }

            // The text is decoded as UTF-8, the default encoding of StreamWriter.
            // RemoveEmptyEntries drops the empty piece after the final line break, but it would
            // also drop any blank line inside the output.
            return System.Text.Encoding.UTF8.GetString(csv.ToArray()).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Activation is looked up by the type name of the child work item. The returned view is
        /// the auto-substitute that work item filled, because the factory method is called again
        /// with the same arguments.
        /// </summary>
        private async Task<IRegistrationListView> ShowRegistrations(TestDatabases databases)
        {
            var exhibition = await harness.OpenExhibition(databases.Folder);
            await harness.Activate(exhibition, "RegistrationListWorkItem");
            return harness.ExhibitionViews.GetRegistrationListView();
        }

        /// <summary>
        /// One click on the status button is checked in two places: the flag saved in the
        /// exhibition table, and the flag that a work item activated afterwards hands to its view.
        /// </summary>
        [Fact]
        public async Task TheBoxNumberLockIsToggledAndSaved()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                var exhibition = await harness.OpenExhibition(databases.Folder);
                // The confirmation is stubbed before the click, because an unstubbed fake answers
                // false.
                harness.Shell.ShowConfirmation(Arg.Any<string>()).Returns(true);

                harness.ExhibitionViews.GetExhibitionDataView().StatusButtonClicked += Raise.Event();

                Assert.False(databases.Factory.GetExhibitionAccess().GetExhibition().CanAssignBoxNumber);
                await harness.Activate(exhibition, "BoxListWorkItem");
                Assert.False(harness.ExhibitionViews.GetBoxListView().CanAssignBoxNumber);
            }
        }

        /// <summary>
        /// The downloader fake hands back a prepared planning database under a new name. The test
        /// then expects the new name both in the local file and in the reopened exhibition work
        /// item.
        /// </summary>
        [Fact]
        public async Task ARefreshedPlanningDatabaseReplacesTheFileAndTheExhibitionIsReopened()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                // The download is written to the parent of the exhibition folder, so it is a
                // separate file from the databases it is meant to replace.
                var download = Path.Combine(databases.Folder, "..", "download.sqlite");
                TestDatabases.CreatePlanningDatabase(download);
                using (var connection = BasicDataAccessFactory.CreateConnection(download))
                using (var command = connection.CreateCommand())
                {
                    connection.Open();
                    // Renaming the exhibition makes the replacement visible, since it is the only
                    // difference from the current data.
                    command.CommandText = "UPDATE Exhibition SET ExhibitionName = 'Kleintierschau Bern 2026'";
                    command.ExecuteNonQuery();
                }
                // The lambda creates a new MemoryStream on each call, so every download starts
                // with a readable stream at position 0.
                harness.Container.Resolve<IPlanningDbDownloader>().DownloadPlanningDatabase(TestDatabases.ExhibitionId)
                    .Returns(_ => Task.FromResult(ResultContainer.FromResult<Stream>(new MemoryStream(File.ReadAllBytes(download)))));
                await harness.OpenExhibition(databases.Folder);

                harness.ExhibitionViews.GetExhibitionDataView().UpdateNowButtonClicked += Raise.Event();
                // The update runs asynchronously, so raising the event returns early. The loop
                // polls every 20 ms for HideLoadingIndicator, giving up after 250 rounds (about 5
                // s), and the assertions below then fail if the update never finished.
                for (int i = 0; i < 250 && !harness.Shell.ReceivedCalls().Any(c => c.GetMethodInfo().Name == nameof(IShell.HideLoadingIndicator)); i++)
                {
                    await Task.Delay(20);
                }

                Assert.Equal("Kleintierschau Bern 2026", databases.Factory.GetExhibitionAccess().GetExhibition().Name);
                Assert.Equal("Kleintierschau Bern 2026", harness.Client.Children.OfType<ExhibitionWorkItem>().Single().Exhibition.Name);
            }
        }

        [Fact]
        public async Task ARegistrationOfTheListIsEditedAndSaved()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                var view = await ShowRegistrations(databases);
                // The view received the registration list as an argument. Taking element 4 picks
                // the fifth registration, and SelectedEntity on a fake keeps the value set, so the
                // work item reads it back.
                view.SelectedEntity = Handed<IEnumerable<Registration>>(view).ElementAt(4);
                // The edit action is taken from the ListViewBehaviour the work item handed to the
                // view. Executing it does what the view's edit command would do and fills the edit
                // view's Entity.
                Handed<ListViewBehaviour<Registration>>(view).EditEntityAction.Execute(null);
                var editView = harness.ExhibitionViews.GetRegistrationEditView();
                editView.Entity.HarmonyPoints = 1.5;
                editView.Entity.Boxes[1].Animals[0].SalesPrice = 80;
                // The handler receives this args object and sets Cancel to keep the dialog open.
                // Left false, the save went through.
                var save = new CancelEventArgs();
                editView.SaveClicked += Raise.EventWith(save);

                Assert.False(save.Cancel);
                // Index 4 is compared with position 4 of the list, so the test assumes the loaded
                // registrations come in the same order as the listed ones.
                var saved = databases.LoadRegistrations()[4];
                Assert.Equal((1.5, 80.0), (saved.HarmonyPoints, saved.Boxes[1].Animals[0].SalesPrice));
            }
        }

        [Fact]
        public async Task AnInvalidRegistrationIsNotSavedAndTheDialogStaysOpen()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                var view = await ShowRegistrations(databases);
                view.SelectedEntity = Handed<IEnumerable<Registration>>(view).First();
                Handed<ListViewBehaviour<Registration>>(view).EditEntityAction.Execute(null);
                var editView = harness.ExhibitionViews.GetRegistrationEditView();
                editView.Entity.HarmonyPoints = 1.5;
                editView.Entity.Exhibitor = null; // fails to save
                var save = new CancelEventArgs();
                editView.SaveClicked += Raise.EventWith(save);

                // A cancelled save keeps the dialog open, and the error is shown with this message
                // key.
                Assert.True(save.Cancel);
                harness.Shell.Received().ShowError("unexpectedErrorMessage");
                // HarmonyPoints is still null, so not even the valid change made before the
                // failing one reached the database.
                Assert.Null(databases.LoadRegistrations()[0].HarmonyPoints);
            }
        }

        [Fact]
        public async Task ABoxNumberThatAnotherRegistrationHoldsIsRefused()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                // Numbering the boxes first makes sure another registration holds a number that
                // can be copied.
                BoxAndRatingTests.NumberBoxes(databases);
                var view = await ShowRegistrations(databases);
                view.SelectedEntity = Handed<IEnumerable<Registration>>(view).First();
                Handed<ListViewBehaviour<Registration>>(view).EditEntityAction.Execute(null);
                var editView = harness.ExhibitionViews.GetRegistrationEditView();
                var stored = databases.LoadRegistrations();
                // The number is copied from the first box of the first registration with a
                // different Id, so the clash is always with another registration.
                editView.Entity.Boxes[0].Number = stored.First(r => r.Id != editView.Entity.Id).Boxes[0].Number;
                var save = new CancelEventArgs();
                editView.SaveClicked += Raise.EventWith(save);

                Assert.True(save.Cancel);
                harness.Shell.Received().ShowError("doubleBoxNumberDifferentRegistrationError");
                // The edited registration's stored box number is compared before and after,
                // showing the refused save left it unchanged.
                Assert.Equal(stored.Single(r => r.Id == editView.Entity.Id).Boxes[0].Number, databases.LoadRegistrations().Single(r => r.Id == editView.Entity.Id).Boxes[0].Number);
            }
        }

        [Fact]
        public async Task AnAwardPickedUpIsSavedAtOnce()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                var view = await ShowRegistrations(databases);
                var registration = Handed<IEnumerable<Registration>>(view).ElementAt(2);
                // The flag is changed on the listed entity itself, and the event passes that
                // registration as sender. No save dialog follows, so the handler is expected to
                // write it to the database at once.
                registration.IsAwardPickedUp = true;

                view.RegistrationIsAwardPickedUpChanged += Raise.Event<EventHandler>(registration, EventArgs.Empty);

                Assert.True(databases.LoadRegistrations()[2].IsAwardPickedUp);
            }
        }

        [Fact]
        public async Task TheRegistrationsAreExportedAsCsv()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                var view = await ShowRegistrations(databases);
                // The export is raised inside the callback, so it writes the first five listed
                // registrations into the writer before CsvLines disposes the writer and reads the
                // text back.
                var lines = CsvLines(writer => view.RegistrationExport += Raise.EventWith(new ExportEventArgs<Registration>(writer, Handed<IEnumerable<Registration>>(view).Take(5))));

                // There is one line more than the five exported registrations, and each line, that
                // extra one included, has 27 semicolon-separated fields.
                Assert.Equal(6, lines.Length);
                Assert.All(lines, l => Assert.Equal(27, l.Split(';').Length));
                var keller = lines[5].Split(';');
                // Only the first 16 fields are compared. Text values are quoted, numbers are bare,
                // and a missing value is an empty unquoted field between two semicolons.
                Assert.Equal("1002;\"BE-23\";\"Frau\";\"Keller\";\"Ruth\";1975;\"de\";\"Seestrasse 8\";;\"3600\";\"Thun\";\"033 222 22 22\";\"ruth.keller@example.ch\";\"no\";\"\";\"Kleintierzüchter Bern, Ornithologischer Verein Thun\"", string.Join(";", keller.Take(16)));
                // Skipping 20 fields leaves the last seven: six empty ones and a quoted "1.3".
                // Fields 16 to 19 are not checked.
                Assert.Equal(";;;;;;\"1.3\"", string.Join(";", keller.Skip(20)));
            }
        }

        [Fact]
        public async Task FormLettersAreAddedWithVouchersEditedAndDeleted()
        {
            using (var databases = await TestDatabases.CreateAsync())
            {
                var view = await ShowRegistrations(databases);
                var letters = harness.ExhibitionViews.GetFormLetterListView();
                // An empty list is returned from Entities before the letter screen opens, so the
                // list has a value when it is first read.
                letters.Entities.Returns(new List<FormLetter>());
                var (addView, editView) = (Substitute.For<IFormLetterEditView>(), Substitute.For<IFormLetterEditView>());
                // Returns with two values gives addView on the first call to GetFormLetterEditView
                // and editView on every later call, so the add dialog and the edit dialog are
                // separate fakes.
                harness.ExhibitionViews.GetFormLetterEditView().Returns(addView, editView);
                // The form letter screen is reached through the button on the registration list.
                view.FormLetterClicked += Raise.Event();
                var actions = Handed<ListViewBehaviour<FormLetter>>(letters);
                // Reads the exhibition's form letters fresh from the database on every call, so
                // each check sees only what was saved.
                List<FormLetter> Stored()
                {
                    var stored = new List<FormLetter>();
                    databases.Factory.GetFormLetterAccess().FillFormLettersByExhibition(stored, databases.Factory.GetExhibitionAccess().GetExhibition());
                    return stored;
                }

                actions.AddEntityAction.Execute(null);
                addView.Entity.Name = "Preise";
                // The first voucher is a catalog order. Its count is never stubbed, so the fake
                // answers 0, which is why ("Katalog", 0) is expected below.
                addView.VoucherObjectName.Returns("Katalog");
                addView.VoucherObjectOrderType.Returns(VoucherOrderType.VoucherOrderTypeCatalog);
                addView.AddVoucherObjectClicked += Raise.Event();
                // The second voucher switches to no order type with a count of 3. Each
                // AddVoucherObjectClicked reads the values stubbed at that moment.
                addView.VoucherObjectOrderType.Returns(VoucherOrderType.VoucherOrderTypeNone);
                addView.VoucherObjectCount.Returns(3);
                addView.VoucherObjectName.Returns("Kaffee");
                addView.AddVoucherObjectClicked += Raise.Event();
                addView.SaveClicked += Raise.Event();

                letters.Received().AddToList(addView.Entity);
                var stored = Stored().Single();
                // Only Name was set. The header title equals the exhibition's name, so the add and
                // save code filled it in.
                Assert.Equal(("Preise", "Kleintierschau Bern 2025"), (stored.Name, stored.HeaderTitle));
                Assert.Equal(new[] { ("Katalog", 0), ("Kaffee", 3) }, stored.Vouchers.Select(v => (v.ObjectName, v.Count)));

                letters.SelectedEntity = addView.Entity;
                actions.EditEntityAction.Execute(null);
                // Vouchers[0] is the catalog voucher, because the vouchers come back in the order
                // they were added.
                var catalogVoucher = editView.Entity.Vouchers[0];
                editView.SelectedVoucher.Returns(catalogVoucher);
                editView.RemoveVoucherObjectClicked += Raise.Event();
                editView.SaveClicked += Raise.Event();
                Assert.Equal("Kaffee", Stored().Single().Vouchers.Single().ObjectName);

                // Opening the screen again reloads the letters, and the reloaded list holds only
                // the saved letter.
                view.FormLetterClicked += Raise.Event();
                Assert.Equal("Preise", letters.Entities.Single().Name);
                harness.Shell.ShowConfirmation("confirmDeleteFormLetter").Returns(true);
                // Deletion acts on the SelectedEntity set earlier and goes ahead only because this
                // exact confirmation key is answered true.
                actions.DeleteEntityAction.Execute(null);
                Assert.Empty(Stored());
                letters.Received().RemoveFromList(addView.Entity);
            }
        }
    }
}
