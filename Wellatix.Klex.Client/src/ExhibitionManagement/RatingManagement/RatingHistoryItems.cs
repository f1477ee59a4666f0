/*
 * Plain data holders for one rating history entry and the animals rated in it. The only logic is
 * AnimalsString, which flattens the animal list into a single line of text for display.
 */
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Wellatix.Klex.Client.ExhibitionManagement.RatingManagement
{
    public class RatingHistoryItem
    {
        public string FullName { get; set; }

        public int? BoxNumber { get; set; }

        public DateTime InputTime { get; set; }

        public string BreedName { get; internal set; }
        public string StandardName { get; internal set; }
        public string UnitName { get; internal set; }

        public string AnimalsString
        {
            get
            {
                // A null Animals list counts as empty and gives "". Each animal becomes "ColorName
                // Gender Status Judgement", and the animals are joined with " | ". A null
                // Judgement prints as nothing, so that entry ends in a space.
                return string.Join(" | ", (this.Animals?? Enumerable.Empty<RatingHistoryAnimal>()).Select(a => $"{a.ColorName} {a.Gender} {a.Status} {a.Judgement}"));
            }
        }

        public IEnumerable<RatingHistoryAnimal> Animals { get; set; }
    }

    public class RatingHistoryAnimal
    {
        public string BreedName { get; set; }

        public string ColorName { get; set; }

        public double? Judgement { get; set; }

        public AnimalStatus Status { get; set; }

        public string Gender { get; set; }
    }
}
