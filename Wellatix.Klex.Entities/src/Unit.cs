using System;
using System.Collections.Generic;
using System.Linq;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.Entities
{
    /// <summary>
    /// Registration unit of a standard: a single animal, a pair, a collection. It says how many
    /// animals are registered together and how many share a box.
    /// </summary>
    public class Unit : EntityWithKey<Guid>, IComparable
    {
        public Unit()
        {
            this.NameCaptions = new List<Caption>();
            this.Codes = new List<UnitCode>();
        }

        public List<Caption> NameCaptions { get; }

        public AnimalStandard Standard { get; set; }

        public int Sort { get; set; }

        public int AnimalCount { get; set; }

        public int AnimalBoxCount { get; set; }

        public bool HasHarmonyPoints { get; set; }

        public bool IsStrikeResultPossible { get; set; }

        public bool IsMixed { get; set; }

        public bool? IsAnyColorCombinationAllowed { get; set; }

        public bool IsMaleFirst { get; set; }

        public IList<UnitCode> Codes { get; }

        /// <summary>
        /// The caption in the current UI language, else the first caption, else null.
        /// </summary>
        public string Name
        {
            get
            {
                Caption caption =
                    this.NameCaptions.FirstOrDefault(c => c.LanguageId == Translator.Instance.Language.TwoLetterISOLanguageName) ??
                    this.NameCaptions.FirstOrDefault();

                return caption?.Text;
            }
        }

        /// <summary>
        /// Boxes needed for the unit's animals; e.g. 5 animals, 2 to a box, need 3 boxes.
        /// </summary>
        public int NumberOfNecessaryBoxes
        {
            get { return (this.AnimalCount + this.AnimalBoxCount - 1) / this.AnimalBoxCount; }
        }

        public bool IsSingleBoxed
        {
            get { return this.NumberOfNecessaryBoxes == 1; }
        }

        /// <summary>
        /// Units compare by Sort.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.Sort.CompareTo(((Unit)obj).Sort);
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
