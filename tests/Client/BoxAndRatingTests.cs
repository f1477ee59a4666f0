/*
 * Checks the box list and the rating entry against the sample exhibition. Each test builds its own
 * databases with CreateAsync and opens them through the ClientHarness. It then plays the user's
 * part by stubbing answers on the NSubstitute views and raising their events. At the end it
 * reloads the registrations from the databases, so every assertion reads stored data, not the
 * views' objects. Most tests first call NumberBoxes, so that stored box numbers run 1 to 11 and
 * StoredBoxes index i holds box i + 1.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using NSubstitute;
using Wellatix.Klex.Client;
using Wellatix.Klex.Client.ExhibitionManagement.BoxManagement;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Tests.DataAccess;
using Xunit;
using static Wellatix.Klex.Tests.DataAccess.TestDatabases;

namespace Wellatix.Klex.Tests.Client
{
    /// <summary>
    /// The box list and the rating entry of an open exhibition, driven through fake views and read
    /// back from its databases. They run alone, so that no other test's work collects garbage
    /// while an exhibition opens.
    /// </summary>
    [Collection(nameof(Alone))]
    public class BoxAndRatingTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so each test gets its own
        /// harness and its own fake views.
        /// </summary>
        private readonly ClientHarness harness = new ClientHarness();

        /// <summary>
        /// Numbers the sample's eleven boxes 1 to 11 in registration order, as the box list does.
        /// </summary>
        internal static void NumberBoxes(TestDatabases databases)
        {
            var registrations = databases.LoadRegistrations();
            var boxes = registrations.SelectMany(r => r.Boxes).ToList();
            // This takes the exhibition from the first registration, so the sample needs at least
            // one. Numbering by registration number gives the order that the other tests expect
            // for box numbers.
            registrations[0].Exhibition.AssignBoxNumbers(boxes, 1, AssignationSortMode.RegistrationNumber);
            // Assigning only sets the numbers on the loaded boxes. Writing them here means an
            // exhibition opened afterwards already sees boxes 1 to 11.
            databases.Factory.GetBoxAccess().UpdateBoxNumbers(boxes);
        }

        /// <summary>
        /// The box list with all its boxes to work with.
        /// </summary>
        private async Task<IBoxListView> ShowBoxes(TestDatabases databases)
        {
            var exhibition = await harness.OpenExhibition(databases.Folder);
            await harness.Activate(exhibition, "BoxListWorkItem");
            var view = harness.ExhibitionViews.GetBoxListView();
            var boxes = view.Boxes;
            // The presenter sets Boxes once the work item is active, so it is read after Activate.
            // Handing it back as BoxesToWorkWith lets any command that acts on the selection act
            // on every box.
            view.BoxesToWorkWith.Returns(boxes);
            return view;
        }

        /// <summary>
        /// Boxes are ordered by stored number, and LINQ puts null numbers first, so the indexes
        /// match box numbers only after numbering.
        /// </summary>
        private static Box[] StoredBoxes(TestDatabases databases) => databases.LoadRegistrations().SelectMany(r => r.Boxes).OrderBy(b => b.Number).ToArray();

        [Fact]
        public async Task BoxNumbersAndJudgesAreAssignedAndSaved()
        {
            using (var databases = await CreateAsync())
            {
                NumberBoxes(databases);
                var view = await ShowBoxes(databases);
                var numbers = harness.ExhibitionViews.GetAssignBoxNumbersView();
                // These are the answers of the numbering dialog: start at 1, sort by name, and
                // confirm that the numbers already shown are replaced.
                numbers.FirstNumberToAssign.Returns(1);
                numbers.AssignationSortMode.Returns(AssignationSortMode.Name);
                harness.Shell.ShowConfirmation("overRideDisplayedBoxNumbers").Returns(true);
                var numberedBefore = StoredBoxes(databases).Select(b => b.Id).ToList();
                var judges = harness.ExhibitionViews.GetAssignJudgesView();
                var exhibitionJudges = view.Boxes[0].Registration.Exhibition.Judges;
                judges.SelectedJudges.Returns(exhibitionJudges.Take(2));

                // Each button opens its dialog first, and that dialog's OkClicked then does the
                // work, so the events are raised in that order.
                view.AssignBoxNumbersClicked += Raise.Event();
                // OkClicked is a CancelEventHandler, so it needs a sender and CancelEventArgs
                // instead of the parameterless Raise.Event.
                numbers.OkClicked += Raise.Event<CancelEventHandler>(numbers, new CancelEventArgs());
                view.AssignJudgesClicked += Raise.Event();
                judges.OkClicked += Raise.Event();

                var boxes = StoredBoxes(databases);
                Assert.Equal(Enumerable.Range(1, 11).Cast<int?>(), boxes.Select(b => b.Number));
                Assert.NotEqual(numberedBefore, boxes.Select(b => b.Id));
                // This compares the last digit of each judge's id in box order. Eleven boxes split
                // over the two selected judges gives six for the first and five for the second.
                Assert.Equal("11111122222", string.Concat(boxes.Select(b => b.Judge.Id.ToString().Last())));
            }
        }

        [Fact]
        public async Task BoxNumbersAssignedRightAfterOpeningAreSaved()
        {
            using (var databases = await CreateAsync())
            {
                var registrations = databases.LoadRegistrations();
                var boxes = registrations.SelectMany(r => r.Boxes).ToList();
                registrations[0].Exhibition.AssignBoxNumbers(boxes, 101, AssignationSortMode.RegistrationNumber);
                // A fresh heap, so that no collection between opening and saving ends a reader that opening left open.
                GC.Collect();
                var exhibition = await harness.OpenExhibition(databases.Folder);
                exhibition.DataAccessFactory.GetBoxAccess().UpdateBoxNumbers(boxes);

                // Range(101, 11) expects the numbers 101 to 111 to be stored.
                Assert.Equal(Enumerable.Range(101, 11).Cast<int?>(), StoredBoxes(databases).Select(b => b.Number));
            }
        }

        [Fact]
        public async Task TheBoxLabelIsSavedWithTheExhibition()
        {
            using (var databases = await CreateAsync())
            {
                var view = await ShowBoxes(databases);
                var labels = harness.ExhibitionViews.GetBoxLabelView();

                view.PrintLabelsClicked += Raise.Event();
                labels.Label.Format = LabelFormat.Zweckform3657;
                labels.Label.Rows.Add(new LabelRow { Field = LabelField.BoxNumber, FontSize = 20 });
                labels.SaveLabelClicked += Raise.Event();

                var label = databases.Factory.GetExhibitionAccess().GetExhibition().Label;
                Assert.Equal(LabelFormat.Zweckform3657, label.Format);
                Assert.Equal((LabelField.BoxNumber, 20), label.Rows.Select(r => (r.Field, r.FontSize)).Single());
            }
        }

        [Fact]
        public async Task TheBoxesAreExportedAsCsv()
        {
            using (var databases = await CreateAsync())
            {
                NumberBoxes(databases);
                var view = await ShowBoxes(databases);
                // Only the fifth and sixth boxes of the list are exported, which after numbering
                // are boxes 5 and 6.
                var lines = ExhibitionDataAndRegistrationTests.CsvLines(writer => view.BoxExport += Raise.EventWith(new ExportEventArgs<Box>(writer, view.Boxes.Skip(4).Take(2))));

                // The header plus one line per exported box gives three lines.
                Assert.Equal(("exhibitionName;boxNumber;gender;breed;color", 3), (lines[0], lines.Length));
                // Only the first three fields of each data line are compared: exhibition name, box
                // number and gender.
                Assert.Equal(new[] { "Kleintierschau Bern 2025;5;1.0", "Kleintierschau Bern 2025;6;0.1" }, lines.Skip(1).Select(l => string.Join(";", l.Split(';').Take(3))));
            }
        }

        [Fact]
        public async Task RatingsAreEnteredBoxByBoxAndTheBoxIsSavedOnLeaving()
        {
            using (var databases = await CreateAsync())
            {
                NumberBoxes(databases);
                var exhibition = await harness.OpenExhibition(databases.Folder);
                // The box-oriented view is taken before activation. Activating the rating work
                // item then shows box 1 in it.
                var view = harness.ExhibitionViews.GetRatingEntryView().BoxOrientedRatingView;
                await harness.Activate(exhibition, "RatingWorkItem");
                Assert.Equal(1, view.Box.Number);

                // Trace: Next goes to box 2, which is rated 95 and saved. Jump goes to box 9, and
                // Previous then goes to box 8, which is rated 96.5 without Save. Switching to the
                // box list must store box 8, so indexes 1 and 7 hold 95 and 96.5.
                view.NextBoxClicked += Raise.Event();
                view.Box.Animals[0].Judgement = new NumericRating(95);
                view.SaveClicked += Raise.Event();
                view.BoxNumber.Returns(9);
                view.JumpToBox += Raise.Event();
                view.PreviousBoxClicked += Raise.Event();
                view.Box.Animals[0].Judgement = new NumericRating(96.5);
                await harness.Activate(exhibition, "BoxListWorkItem");

                Assert.Equal(new double?[] { null, 95, null, null, null, null, null, 96.5, null, null, null }, StoredBoxes(databases).Select(b => b.Animals[0].Judgement?.Value));
            }
        }

        [Fact]
        public async Task RatingsExportedAsXmlAreImportedIntoTheAnimals()
        {
            using (var databases = await CreateAsync())
            {
                NumberBoxes(databases);
                var view = await ShowBoxes(databases);
                var text = new StringWriter();
                // The export writes every box through an XmlTextWriter into the StringWriter,
                // which is then parsed back.
                view.AnimalRatingExport += Raise.EventWith(new XMLExportEventArgs<Box>(new XmlTextWriter(text), view.Boxes));
                var xml = new XmlDocument();
                xml.LoadXml(text.ToString());
                // The export writes one element per animal, so eleven are expected.
                var animals = xml.DocumentElement.ChildNodes.Cast<XmlElement>().ToArray();
                Assert.Equal(11, animals.Length);
                animals[0].SetAttribute("rating", 94.5.ToString());
                animals[8].SetAttribute("verbalId", SampleId("A3", 2).ToString());
                animals[8].SetAttribute("salesPrice", 40.ToString());

                view.AnimalRatingImport += Raise.EventWith(new DataEventArgs(xml));

                var boxes = StoredBoxes(databases);
                Assert.Equal(94.5, boxes[0].Animals[0].Judgement.Value);
                Assert.Equal((96.0, 40.0), (boxes[8].Animals[0].Judgement.Value, boxes[8].Animals[0].SalesPrice.Value));
                // After importing, the result counts are reported through ShowInformation.
                harness.Shell.Received().ShowInformation(Arg.Is<string>(m => m.StartsWith("animalImportCounterResults")));
            }
        }

        [Fact]
        public async Task NoToAllKeepsTheRatingsOfThisAndEveryFollowingRatedAnimal()
        {
            using (var databases = await CreateAsync())
            {
                NumberBoxes(databases);
                // This stores ratings 90, 91 and 92 on the first three boxes, as the assertion
                // below reads them back, and leaves box 4 unrated.
                RankingAndChampionTests.Judge(databases, 90, 91, 92);
                var view = await ShowBoxes(databases);
                var text = new StringWriter();
                view.AnimalRatingExport += Raise.EventWith(new XMLExportEventArgs<Box>(new XmlTextWriter(text), view.Boxes));
                var xml = new XmlDocument();
                xml.LoadXml(text.ToString());
                foreach (XmlElement animal in xml.DocumentElement.ChildNodes)
                {
                    // Every animal now carries 95, so each of the three rated animals conflicts
                    // with its stored rating.
                    animal.SetAttribute("rating", 95.ToString());
                }

                // The first conflict is answered with NoForAll, which declines this overwrite and
                // every later one.
                harness.Shell.ShowConfirmationWithCancelExt("ratingImportConfirmation", MessageBoxButtonsExt.YesYesForAllNoNoForAllCancel).Returns(MessageBoxResultExt.NoForAll);
                view.AnimalRatingImport += Raise.EventWith(new DataEventArgs(xml));

                // The question is asked only once, because NoForAll answers the rated animals that
                // follow.
                harness.Shell.ReceivedWithAnyArgs(1).ShowConfirmationWithCancelExt(default, default);
                // Boxes 1 to 3 keep 90, 91 and 92. Box 4 had no rating, so it takes 95 without a
                // question.
                Assert.Equal(new double?[] { 90, 91, 92, 95 }, StoredBoxes(databases).Take(4).Select(b => b.Animals[0].Judgement?.Value));
            }
        }

        [Fact]
        public async Task AnImportOfAnUnknownBoxIsReported()
        {
            using (var databases = await CreateAsync())
            {
                NumberBoxes(databases);
                var view = await ShowBoxes(databases);
                var xml = new XmlDocument();
                // Box 99 does not exist among the eleven boxes, so nothing in the exhibition
                // matches this animal.
                xml.LoadXml("<animals><animal animalId='99' boxNumber='99' status='Valid' gender='m' rating='95' salesPrice='' /></animals>");

                view.AnimalRatingImport += Raise.EventWith(new DataEventArgs(xml));

                harness.Shell.Received().ShowInformation(Arg.Is<string>(m => m.Contains("animalNotAvailableInTargetSystem")));
                // The unknown animal is only reported, and no box gets a judgement.
                Assert.All(StoredBoxes(databases), b => Assert.Null(b.Animals[0].Judgement));
            }
        }
    }
}
