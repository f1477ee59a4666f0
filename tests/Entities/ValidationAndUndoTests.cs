/*
 * Checks registration validation of judged points, checks that Backup and Restore undo edits on an
 * animal and on a registration with its boxes, and checks the length rule for form letter titles.
 */
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;
using Xunit;

namespace Wellatix.Klex.Tests.Entities
{
    public class ValidationAndUndoTests
    {
        private readonly SampleShow show = new SampleShow();

        /// <summary>
        /// The standard's range of 80 to 100 rules out 101, and 94.3 fails with halfPointError
        /// while 95.5 passes.
        /// </summary>
        [Theory]
        [InlineData(95.5, null)]
        [InlineData(101, "pointsNotInRangeError")]
        [InlineData(94.3, "halfPointError")]
        public void ARegistrationTakesInTheResultsOfItsAnimals(double points, string error)
        {
            var results = show.Register(show.Red, "A", 1, points).Validate();

            Assert.Equal(error == null, results.IsValid);
            if (error != null)
            {
                Assert.Contains(results, r => r.Message == error);
            }
        }

        [Fact]
        public void RestoreTakesAnEditedAnimalBack()
        {
            var animal = show.Register(show.Red, "A", 1, 95).FirstBox.Animals[0];
            // The backup is taken before the edits, so Restore must bring back gender, judgement
            // and status as they were at registration.
            var backup = animal.Backup();
            animal.Gender = Animal.Female;
            animal.Judgement = new NumericRating(90);
            animal.Status = AnimalStatus.NotPresent;

            animal.Restore(backup);

            Assert.Equal(Animal.Male, animal.Gender);
            Assert.Equal(95, animal.Judgement.Value);
            Assert.Equal(AnimalStatus.Valid, animal.Status);
        }

        [Fact]
        public void RestoreTakesARegistrationAndItsBoxesBack()
        {
            var registration = show.Register(show.Red, "A", 1, 95);
            // The box number is set before the backup so that the restored value 7 can be told
            // apart from an unset number.
            registration.FirstBox.Number = 7;
            var backup = registration.Backup();
            registration.IsAwardPickedUp = true;
            registration.FirstBox.Number = 8;
            registration.FirstBox.Animals[0].Judgement = null;

            registration.Restore(backup);

            Assert.False(registration.IsAwardPickedUp);
            Assert.Equal(7, registration.FirstBox.Number);
            Assert.Equal(95, registration.FirstBox.Animals[0].Judgement.Value);
        }

        /// <summary>
        /// A null title and a short one pass, while the third string is padded past a hundred
        /// characters and fails.
        /// </summary>
        [Theory]
        [InlineData(null, true)]
        [InlineData("Anmeldebestätigung", true)]
        [InlineData("a title longer than one hundred characters ..................................................................", false)]
        public void AFormLetterTitleIsEitherLeftOutOrShort(string title, bool valid)
        {
            var letter = new FormLetter { LanguageId = "de", Name = "Bestätigung", SenderAddress = "Verein", HeaderTitle = title };

            Assert.Equal(valid, letter.Validate().IsValid);
        }
    }
}
