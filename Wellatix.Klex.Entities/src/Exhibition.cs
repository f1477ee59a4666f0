/*
 * Holds one exhibition's data, numbers its boxes and shares the boxes out among judges. Each
 * collection property fills itself on first read: Load creates an empty collection, raises
 * ReferenceRequest so a handler can fill it, then caches it. A handler must therefore be attached
 * before the first read; a collection read without one stays empty for good. Box numbering groups
 * boxes by registration and orders the groups by the chosen sort mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.Entities
{
    /// <summary>
    /// The exhibition; its competitions, rooms, categories, standards, judges and registrations
    /// are loaded lazily through ReferenceRequest.
    /// </summary>
    public class Exhibition : EntityWithKey<Guid>, IRatingExhibition
    {
        /// <summary>
        /// These stay null until their property is first read; Load then sets them once.
        /// </summary>
        private ObservableReferenceCollection<Competition> competitions;
        private ObservableReferenceCollection<Room> exhibitionRooms;
        private ObservableReferenceCollection<Category> categories;
        private ObservableReferenceCollection<AnimalStandard> standards;
        private ObservableReferenceCollection<Judge> judges;
        private ObservableReferenceCollection<Registration> registrations;
        private bool canAssignBoxNumber;

        /// <summary>
        /// Raised once for each collection, on its first read; the args carry the property name and
        /// the collection to fill.
        /// </summary>
        public event EventHandler<ReferenceRequestEventArgs> ReferenceRequest;

        protected void OnReferenceRequest(ReferenceRequestEventArgs e)
        {
            ReferenceRequest?.Invoke(this, e);
        }

        public string Name { get; set; }

        public string City { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public DateTime Deadline { get; set; }

        /// <summary>
        /// Notifies, so the exhibition data view shows the flag its button toggles.
        /// </summary>
        public bool CanAssignBoxNumber
        {
            get { return canAssignBoxNumber; }
            // SetAndNotify raises PropertyChanged only when the new value differs from the stored
            // one.
            set { SetAndNotify(value, ref canAssignBoxNumber); }
        }

        public Label Label { get; set; }

        public IReferenceCollection<Competition> Competitions
        {
            get { return this.Load(ref this.competitions, "Competitions"); }
        }

        public IReferenceCollection<Room> ExhibitionRooms
        {
            get { return this.Load(ref this.exhibitionRooms, "ExhibitionRooms"); }
        }

        public IReferenceCollection<Category> Categories
        {
            get { return this.Load(ref this.categories, "Categories"); }
        }

        public IReferenceCollection<AnimalStandard> Standards
        {
            get { return this.Load(ref this.standards, "Standards"); }
        }

        public IReferenceCollection<Judge> Judges
        {
            get { return this.Load(ref this.judges, "Judges"); }
        }

        public IReferenceCollection<Registration> Registrations
        {
            get { return this.Load(ref this.registrations, "Registrations"); }
        }

        /// <summary>
        /// The organizations of the registrations of every default competition, each once.
        /// </summary>
        public IEnumerable<Organization> RegistrationOrganizations
        {
            // Competitions that are not DefaultCompetition add nothing; Distinct drops
            // organizations that appear in several competitions.
            get { return this.Competitions.OfType<DefaultCompetition>().SelectMany(c => c.RegistrationOrganizations).Distinct(); }
        }

        private IReferenceCollection<T> Load<T>(ref ObservableReferenceCollection<T> collection, string propertyName)
        {
            if (collection == null)
            {
                collection = new ObservableReferenceCollection<T>();
                // The handler runs synchronously within this call, so the collection is filled by
                // the time the next line runs.
                this.OnReferenceRequest(new CollectionReferenceRequestEventArgs<T>(propertyName, collection));
                // Runs after filling, so the items the handler added become the collection's
                // starting state.
                collection.AcceptChanges();
            }
            return collection;
        }

        /// <summary>
        /// Numbers the boxes consecutively from firstNumber. The boxes of one registration stay
        /// together in their order; the registrations are ordered by the sort mode.
        /// </summary>
        public void AssignBoxNumbers(IEnumerable<Box> boxes, int firstNumber, AssignationSortMode mode)
        {
            int number = firstNumber;
            // GroupBy keeps the boxes of each registration in their input order.
            foreach (var registrationBoxes in SortForBoxNumbers(boxes.GroupBy(b => b.Registration), mode))
            {
                foreach (var box in registrationBoxes)
                {
                    // Example: firstNumber 1, registration A with two boxes and B with one, A
                    // sorted first: A's boxes get 1 and 2, and B's box gets 3.
                    box.Number = number++;
                }
            }
        }

        /// <summary>
        /// Standard order is the order of Registration.CompareTo: standard, breed tree, unit.
        /// </summary>
        private static IEnumerable<IGrouping<Registration, Box>> SortForBoxNumbers(IEnumerable<IGrouping<Registration, Box>> registrations, AssignationSortMode mode)
        {
            // Each comparison returns an independently generated result, so the order among the
            // items it compares is arbitrary.
            var random = Comparer<Registration>.Create((a, b) => RandomCompareResultGenerator.GetValue());
            switch (mode)
            {
                case AssignationSortMode.Name:
                    // Registrations with the same reversed name fall back to the Registration
                    // order.
                    return registrations.OrderBy(g => g.Key.Individual.FullNameReversed).ThenBy(g => g.Key);
                case AssignationSortMode.RegistrationNumber:
                    return registrations.OrderBy(g => g.Key.Number);
                case AssignationSortMode.Category:
                    return registrations.OrderBy(g => g.Key.Category).ThenBy(g => g.Key);
                case AssignationSortMode.Random:
                    return registrations.OrderBy(g => g.Key, random);
                case AssignationSortMode.Gender:
                    // Gender counts only among registrations that the Registration order ranks
                    // equal; registration number then breaks the remaining ties.
                    return registrations.OrderBy(g => g.Key).ThenBy(g => MalesFirst(g.Key)).ThenBy(g => g.Key.Number);
                case AssignationSortMode.GenderRandom:
                    return registrations.OrderBy(g => g.Key).ThenBy(g => MalesFirst(g.Key)).ThenBy(g => g.Key, random);
                case AssignationSortMode.AgeGender:
                    // A registration without an age class sorts before every age class, because a
                    // null Sort compares lowest.
                    return registrations.OrderBy(g => g.Key).ThenBy(g => g.Key.AgeClass?.Sort).ThenBy(g => MalesFirst(g.Key)).ThenBy(g => g.Key.Number);
                default:
                    // Every mode without its own case uses the Registration order, with remaining
                    // ties broken at random.
                    return registrations.OrderBy(g => g.Key).ThenBy(g => g.Key, random);
            }
        }

        private static int MalesFirst(Registration registration)
        {
            // Male gives 0, female 1, and any other value 2, so unknown genders come last.
            return registration.FirstAnimalGender == Animal.Male ? 0 : registration.FirstAnimalGender == Animal.Female ? 1 : 2;
        }

        /// <summary>
        /// Splits the boxes, in number order, into one run a judge, as even as possible, in the
        /// order of the judges.
        /// </summary>
        public void AssignJudges(IEnumerable<Box> boxes, IEnumerable<Judge> judges)
        {
            var judgeList = judges.ToList();
            var boxList = boxes.OrderBy(b => b.Number).ToList();
            // Without judges there is nothing to assign, and the judge lookup below would index an
            // empty list.
            if (judgeList.Count == 0)
            {
                return;
            }

            for (int i = 0; i < boxList.Count; i++)
            {
                // Example: 5 boxes and 2 judges give i*2/5 = 0, 0, 0, 1, 1, so the first judge
                // gets three boxes and the second two. Because i is below the box count, the index
                // stays below the judge count.
                boxList[i].Judge = judgeList[i * judgeList.Count / boxList.Count];
            }
        }
    }
}
