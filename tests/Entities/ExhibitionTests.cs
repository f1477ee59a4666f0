/*
 * Checks how Exhibition.AssignBoxNumbers numbers boxes under each sort mode. The constructor
 * registers three exhibitors in a SampleShow with differing colours, registration numbers,
 * categories, age classes and a gender. This lets the fixed modes produce the expected orders.
 * Boxes gathers the boxes of all three registrations, and ExhibitorsInNumberOrder reads their
 * exhibitor names by ascending box number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Wellatix.Klex.Entities;
using Xunit;

namespace Wellatix.Klex.Tests.Entities
{
    public class ExhibitionTests
    {
        private readonly SampleShow show = new SampleShow();
        private readonly Registration meier;
        private readonly Registration zeller;
        private readonly Registration arnold;

        public ExhibitionTests()
        {
            var young = new AgeClass { Sort = 1 };
            var old = new AgeClass { Sort = 2 };
            var first = new Category { Id = Guid.NewGuid(), Sort = 1 };
            var second = new Category { Id = Guid.NewGuid(), Sort = 2 };
            meier = show.Register(show.Blue, "Meier", 3);
            meier.Category = first;
            zeller = show.Register(show.Red, "Zeller", 1);
            zeller.Category = second;
            zeller.AgeClass = young;
            zeller.FirstAnimalGender = Animal.Female;
            arnold = show.Register(show.Red, "Arnold", 2);
            arnold.Category = first;
            arnold.AgeClass = old;
        }

        private IEnumerable<Box> Boxes
        {
            get { return new[] { meier, zeller, arnold }.SelectMany(r => r.Boxes); }
        }

        private string ExhibitorsInNumberOrder()
        {
            return string.Join(",", Boxes.OrderBy(b => b.Number).Select(b => b.Registration.Individual.LastName));
        }

        [Theory]
        [InlineData(AssignationSortMode.RegistrationNumber, "Zeller,Arnold,Meier")]
        [InlineData(AssignationSortMode.Name, "Arnold,Meier,Zeller")]
        [InlineData(AssignationSortMode.Category, "Arnold,Meier,Zeller")]
        [InlineData(AssignationSortMode.Gender, "Arnold,Zeller,Meier")]
        [InlineData(AssignationSortMode.GenderRandom, "Arnold,Zeller,Meier")]
        [InlineData(AssignationSortMode.AgeGender, "Zeller,Arnold,Meier")]
        public void BoxNumbersFollowTheSortMode(AssignationSortMode mode, string expected)
        {
            show.Exhibition.AssignBoxNumbers(Boxes, 100, mode);

            // Whatever the order, three single-box registrations starting at 100 must use exactly
            // 100, 101 and 102.
            Assert.Equal(new int?[] { 100, 101, 102 }, Boxes.Select(b => b.Number).OrderBy(n => n));
            Assert.Equal(expected, ExhibitorsInNumberOrder());
        }

        [Fact]
        public void RandomModesKeepTheStandardOrderWhereTheyAreAskedTo()
        {
            show.Exhibition.AssignBoxNumbers(Boxes, 1, AssignationSortMode.RandomInStandardOrder);
            // Meier registered the blue colour, which sorts after red. Keeping the standard order
            // therefore puts Meier's box last even though the rest is shuffled.
            Assert.Equal(3, meier.FirstBox.Number);

            show.Exhibition.AssignBoxNumbers(Boxes, 1, AssignationSortMode.Random);
            // Fully random order is only checked for numbering without gaps.
            Assert.Equal(new int?[] { 1, 2, 3 }, Boxes.Select(b => b.Number).OrderBy(n => n));
        }

        [Fact]
        public void TheBoxesOfOneRegistrationGetConsecutiveNumbers()
        {
            // The asserted numbers show that this unit yields two boxes for one registration.
            var pair = new Unit { Id = Guid.NewGuid(), Standard = show.Standard, AnimalCount = 2, AnimalBoxCount = 1 };
            var brunner = show.Register(pair, show.Red, "Brunner", 4);

            show.Exhibition.AssignBoxNumbers(Boxes.Concat(brunner.Boxes), 10, AssignationSortMode.Name);

            // By name, Arnold takes 10, Brunner's two boxes follow as 11 and 12, and then come
            // Meier and Zeller.
            Assert.Equal(new int?[] { 11, 12 }, brunner.Boxes.Select(b => b.Number));
        }
    }
}
