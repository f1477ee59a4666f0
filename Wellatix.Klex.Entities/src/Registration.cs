using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Wellatix.Klex.Common;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Wellatix.Klex.Entities
{
    /// <summary>
    /// Represents a registration of an exhibitor.
    /// </summary>
    [HasSelfValidation]
    public class Registration : EntityWithKey<Guid>, IComparable
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance has an additional box.
        /// </summary>
        /// <value><c>true</c> if this instance has an additional box; otherwise, <c>false</c>.</value>
        public bool HasAdditionalBox { get; set; }


        /// <summary>
        /// Occurs when a reference object is requested.
        /// </summary>
        public event EventHandler<ReferenceRequestEventArgs> ReferenceRequest;

        /// <summary>
        /// Raises the <see cref="ReferenceRequest"/> event.
        /// </summary>
        /// <param name="e">The <see cref="ReferenceRequestEventArgs"/> instance containing the event data.</param>
        protected void OnReferenceRequest(ReferenceRequestEventArgs e)
        {
            // Listeners resolve lazy references by filling the event args; with no subscriber the
            // requested reference stays null.
            ReferenceRequest?.Invoke(this, e);
        }

        /// <summary>
        /// Marks that the Node was requested once, so a null result is not requested again on every
        /// read.
        /// </summary>
        private bool isNodeLoaded = false;

        /// <summary>
        /// Gets or sets the node.
        /// </summary>
        /// <value>The node.</value>
        private Node node;

        private double? harmonyPoints;

        private ObservableReferenceCollection<RegistrationCompetition> competitions;

        private ObservableReferenceCollection<Box> boxes;

        private AgeClass ageClass;

        private bool isAwardPickedUp;

        private bool isAgeClassLoaded;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is award picked up.
        /// </summary>
        /// <value><c>true</c> if this instance is award picked up; otherwise, <c>false</c>.</value>
        [Editable]
        public bool IsAwardPickedUp
        {
            get { return this.isAwardPickedUp; }
            set
            {
                this.SetAndNotify(value, ref this.isAwardPickedUp, "IsAwardPickedUp");
            }
        }

        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        /// <value>The number.</value>
        public int Number { get; set; }

        /// <summary>
        /// Gets or sets the age class.
        /// </summary>
        /// <value>The age class.</value>
        public AgeClass AgeClass
        {
            get
            {
                // The flag is set before the request so a handler that reads AgeClass again does
                // not recurse; a null answer is kept.
                if (!this.isAgeClassLoaded)
                {
                    this.isAgeClassLoaded = true;
                    var req = new ObjectReferenceRequestEventArgs("AgeClass");
                    this.OnReferenceRequest(req);
                    this.ageClass = (AgeClass)req.ReferenceObject;
                }
                return this.ageClass;
            }
            set
            {
                this.SetAndNotify(value, ref this.ageClass, "AgeClass");
                // An explicit assignment, even of null, counts as loaded and stops any later lazy
                // request.
                this.isAgeClassLoaded = true;
            }
        }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public Unit Unit { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance's animals genders are mandatory.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance's animals genders are mandatory; otherwise, <c>false</c>.
        /// </value>
        public bool IsGenderMandatory
        {
            get
            {
                // Retrieve list of CompetitionUnit's from the DefaultCompetition of the DefaultRegistrationCompetition
                var competitionUnits = competitions?
                    .OfType<DefaultRegistrationCompetition>().SelectMany(rc => ((DefaultCompetition)rc.Competition).CompetitionUnits);

                // Only default competitions count; a registration with no competitions yet never
                // requires genders.
                return competitionUnits?.Any(cu => cu.IsGenderMandatory && cu.Unit.Equals(Unit)) ?? false;
            }
        }

        /// <summary>
        /// Initializes the boxes.
        /// </summary>
        public void InitBoxes()
        {
            // Reset the already created boxes.
            if (boxes == null)
            {
                // Boxes is created here without a reference request, so stored boxes are not
                // loaded for a new registration.
                boxes = new ObservableReferenceCollection<Box>();
            }
            else
            {
                boxes.Clear();
            }

            // Redistribute the animals in the boxes.
            var animalIndex = 0;

            // Fills box by box, up to AnimalBoxCount each; e.g. AnimalCount 5 and AnimalBoxCount 2
            // gives boxes of 2, 2 and 1 if three boxes are needed.
            for (var boxIndex = 0; boxIndex < Unit.NumberOfNecessaryBoxes; boxIndex++)
            {
                var box = new Box() { Registration = this };

                for (var i = 0; i < Unit.AnimalBoxCount && animalIndex != Unit.AnimalCount; animalIndex++, i++)
                {
                    var animal = new Animal();
                    animal.Status = AnimalStatus.Valid;
                    animal.Box = box;
                    // Every animal starts as male; females are assigned below only when codes
                    // exist.
                    animal.Gender = "m";
                    box.Animals.Add(animal);
                }
                boxes.Add(box);
            }

            // Without codes all generated animals stay male.
            if ((Unit.Codes == null) || !Unit.Codes.Any())
            {
                // There are no codes.
                return;
            }

            // The highest male count among the codes decides how many animals keep the male
            // gender.
            var maleCount = Unit.Codes.OrderByDescending(
                c => c.MaleCount).
                First().MaleCount;
            var animalNo = 0;
            // Numbers the animals row by row across boxes, so males take the first position in
            // each box before any second position; e.g. maleCount 2 with two boxes of two makes
            // both first animals male and both second animals female.
            for (var positionInBox = 0; positionInBox < Unit.AnimalBoxCount; positionInBox++)
            {
                foreach (var box in boxes)
                {
                    if (box.Animals.Count > positionInBox)
                    {
                        var animal = box.Animals[positionInBox];
                        if (animalNo >= maleCount)
                        {
                            animal.Gender = "f";
                        }
                        animalNo++;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the node.
        /// </summary>
        /// <value>The node.</value>
        public Node Node
        {
            get
            {
                if (!this.isNodeLoaded)
                {
                    this.isNodeLoaded = true;
                    var req = new ObjectReferenceRequestEventArgs("Node");
                    this.OnReferenceRequest(req);
                    this.node = (Node)req.ReferenceObject;
                }
                return this.node;
            }
            set
            {
                this.SetAndNotify(value, ref this.node, "Node");
                // Assigning null leaves the lazy load pending, so a later read still requests the
                // Node.
                if (this.node != null && !this.isNodeLoaded)
                {
                    this.isNodeLoaded = true;
                }
                // Raised again after SetAndNotify, so listeners are notified even when the value
                // did not change.
                this.OnPropertyChanged("Node");
            }
        }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>The category.</value>
        public Category Category { get; set; }

        /// <summary>
        /// Gets or sets the exhibition room.
        /// </summary>
        /// <value>The exhibition room.</value>
        public Room ExhibitionRoom { get; set; }

        /// <summary>
        /// Gets or sets the harmony points.
        /// </summary>
        /// <value>The harmony points.</value>
        [Editable]
        public double? HarmonyPoints
        {
            get { return this.harmonyPoints; }
            set
            {
                this.SetAndNotify(value, ref this.harmonyPoints, "HarmonyPoints");
            }
        }

        /// <summary>
        /// Gets or sets the exhibitor.
        /// </summary>
        /// <value>The exhibitor.</value>
        public Exhibitor Exhibitor { get; set; }

        /// <summary>
        /// Gets the <see cref="Exhibition"/>.
        /// </summary>
        public Exhibition Exhibition
        {
            get { return this.Exhibitor.Exhibition; }
        }

        /// <summary>
        /// Gets the <see cref="Individual"/>.
        /// </summary>
        public Individual Individual
        {
            get { return this.Exhibitor.Individual; }
        }

        /// <summary>
        /// Gets the competitions.
        /// </summary>
        /// <value>The competitions.</value>
        public IReferenceCollection<RegistrationCompetition> Competitions
        {
            get
            {
                if (this.competitions == null)
                {
                    this.competitions = new ObservableReferenceCollection<RegistrationCompetition>();
                    // The handler is attached only here, so competitions must be added through
                    // this property to refresh IsGenderMandatory and Awards.
                    this.competitions.CollectionChanged += Competitions_CollectionChanged;
                }
                return this.competitions;
            }
        }

        void Competitions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("IsGenderMandatory");

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Only default competitions carry awards, so only they are watched for award
                // changes.
                foreach (var registrationCompetition in e.NewItems.OfType<DefaultRegistrationCompetition>())
                {
                    registrationCompetition.PropertyChanged += RegistrationCompetition_PropertyChanged;
                }
            }
        }

        void RegistrationCompetition_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Award" || e.PropertyName == "OtherAward")
            {
                OnPropertyChanged("Awards");
            }
        }

        /// <summary>
        /// Gets the Awards of all the Competitions.
        /// </summary>
        public string Awards
        {
            get
            {
                return Competitions.OfType<DefaultRegistrationCompetition>()
                    .Select(c => c.Awards)
                    .JoinNonNullOrEmpty(" / ");
            }
        }

        /// <summary>
        /// Gets the breed.
        /// </summary>
        public Node Breed
        {
            get
            {
                // Reads the field, not the Node property, so it never triggers a lazy load; a
                // colour-level node yields its parent breed.
                if (this.node?.Level == NodeLevel.Breed)
                {
                    return this.node;
                }

                return this.node?.Parent;
            }
        }

        /// <summary>
        /// Gets the above breed name which is a concatenation of the SubGroup and BreedSize.
        /// </summary>
        public string AboveBreedName
        {
            get
            {
                return new[] { BreedSize?.Name, SubGroup?.Name }.JoinNonNullOrEmpty(" > ");
            }
        }

        /// <summary>
        /// Gets the breed and color name.
        /// </summary>
        public string BreedAndColorName
        {
            get
            {
                // Breed and Node are not null-checked; the registration must have a node before
                // this is read.
                return new[] { Breed.Name, Node.IsDummyColor ? null : this.ColorName }.JoinNonNullOrEmpty(" ");
            }
        }

        /// <summary>
        /// Gets the name of the color.
        /// </summary>
        public string ColorName
        {
            get
            {
                // Return the color name (may be the dummy node when the standard is initialized).
                if (this.Node?.Level == NodeLevel.Color)
                {
                    return this.Node.Name;
                }

                if (this.IsMixed)
                {
                    // A mixed registration sits on the breed node and has no colour node of its
                    // own to name.
                    return Translator.Instance.Captions["mixed"];
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the size corresponding to the breed.
        /// </summary>
        public Node BreedSize
        {
            get
            {
                if (this.Node?.Standard.HasBreedSizeLevel ?? false)
                {
                    return this.Node.GetAncestorNodeByLevel(NodeLevel.BreedSize);
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the sub-group corresponding to the breed.
        /// </summary>
        public Node SubGroup
        {
            get
            {
                if (this.Node?.Standard.HasSubGroupLevel ?? false)
                {
                    return this.Node.GetAncestorNodeByLevel(NodeLevel.SubGroup);
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the boxes.
        /// </summary>
        /// <value>The boxes.</value>
        [Editable]
        public IReferenceCollection<Box> Boxes
        {
            get
            {
                if (this.boxes == null)
                {
                    this.boxes = new ObservableReferenceCollection<Box>();
                    // A new registration has nothing stored, so no load is requested and it starts
                    // with no boxes.
                    if (!this.IsNew)
                    {
                        var req = new CollectionReferenceRequestEventArgs<Box>("Boxes", this.boxes);
                        this.OnReferenceRequest(req);
                    }
                }
                return this.boxes;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has mix animals.
        /// </summary>
        public bool IsMixed
        {
            // Reads the node field, so it is false until Node has been loaded or assigned.
            get { return (node?.Standard?.HasColorLevel == true) && (node.Level == NodeLevel.Breed && Unit.IsMixed); }
        }

        /// <summary>
        /// Gets the first box.
        /// </summary>
        /// <value>The first box.</value>
        public Box FirstBox
        {
            get { return Boxes.FirstOrDefault(); }
        }

        /// <summary>
        /// Gets the last box.
        /// </summary>
        /// <value>The last box.</value>
        public Box LastBox
        {
            get { return Boxes.LastOrDefault(); }
        }

        /// <summary>
        /// Gets or sets the gender of the first animal of the first box.
        /// </summary>
        /// <value>The gender of the first animal of the first box.</value>
        public string FirstAnimalGender
        {
            get
            {
                if (this.FirstBox == null || this.FirstBox.Animals == null || this.FirstBox.Animals.Count == 0 || this.FirstBox.Animals[0] == null)
                {
                    return null;
                }
                return this.FirstBox.Animals[0].Gender;
            }
            set
            {
                // The gender can be set only when the registration is a single animal in a single
                // box; otherwise the set is ignored.
                if (this.Boxes.Count != 1 || FirstBox == null || FirstBox.Animals == null || FirstBox.Animals.Count != 1 || FirstBox.Animals[0] == null)
                {
                    return;
                }
                FirstBox.Animals[0].Gender = value;
            }
        }

        /// <summary>
        /// Gets the colour of the registration's first animal, in box order.
        /// </summary>
        public Node FirstAnimalColor
        {
            get { return this.Boxes.SelectMany(b => b.Animals).Select(a => a.Color).FirstOrDefault(); }
        }

        /// <summary>
        /// Gets the box count (takes the additional box into account).
        /// </summary>
        /// <value>The box count.</value>
        public int BoxCount
        {
            // The additional box is counted without being a Box entity; e.g. 2 boxes plus an
            // additional box gives 3.
            get { return this.Boxes.Count + (this.HasAdditionalBox ? 1 : 0); }
        }

        /// <summary>
        /// Is property loaded.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>
        /// Whether a property is loaded.
        /// </returns>
        protected override bool IsPropertyLoaded(string propertyName)
        {
            switch (propertyName)
            {
                case "Boxes":
                    // Reports whether the lazy field was created or filled; any other property is
                    // treated as always loaded.
                    return this.boxes != null;

                case "Node":
                    return this.node != null;

                case "Competitions":
                    return this.competitions != null;

                default:
                    return true;
            }
        }

        internal void RefreshAnimalGenders()
        {
            this.OnPropertyChanged("AnimalGenders");
        }

        /// <summary>
        /// Gets the animal genders.
        /// </summary>
        /// <value>The animal genders.</value>
        public string AnimalGenders
        {
            get
            {
                // Gives text such as "2.1" for two males and one female; any animal with another
                // gender value makes the whole result null.
                var maleCount = 0; var femaleCount = 0;

                foreach (var animal in Boxes.SelectMany(b => b.Animals))
                {
                    if (animal.Gender == "m")
                    {
                        maleCount++;
                    }
                    else if (animal.Gender == "f")
                    {
                        femaleCount++;
                    }
                    else
                    {
                        return null;
                    }
                }
                return string.Format("{0}.{1}", maleCount, femaleCount);
            }
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns>The <see cref="ValidationResults"/>.</returns>
        public ValidationResults Validate()
        {
            return Validation.Validate(this);
        }

        /// <summary>
        /// Validates the boxes.
        /// </summary>
        /// <param name="results">The results.</param>
        [SelfValidation]
        public void ValidateBoxes(ValidationResults results)
        {
            // Boxes that were never loaded are not validated and not loaded for it.
            if (boxes == null)
            {
                return;
            }

            foreach (var box in boxes)
            {
                var res = box.Validate();
                if (!res.IsValid)
                {
                    results.AddAllResults(res);
                }
            }
        }

        /// <summary>
        /// Validates that animal genders are corresponding to one of the unit codes.
        /// </summary>
        /// <param name="results">The results.</param>
        [SelfValidation]
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters",
            Justification = "No translation needed.")]
        public void ValidateAnimalGenders(ValidationResults results)
        {
            // No code => no gender validation.
            if (this.Unit?.Codes?.Any() != true)
            {
                return;
            }

            // Gender is optional => No need to validate them.
            if (!this.IsGenderMandatory)
            {
                return;
            }

            var validMaleCount = 0;
            var validFemaleCount = 0;

            // Only the valid animals need to comply with count validation.
            var unknownGenderCount = 0;
            // Uses the property, so boxes that were not read yet are loaded first.
            foreach (var animal in this.Boxes.SelectMany(b => b.Animals).Where(a => a.Status == AnimalStatus.Valid))
            {
                if (animal.Gender == "m")
                {
                    validMaleCount++;
                }
                else if (animal.Gender == "f")
                {
                    validFemaleCount++;
                }
                else
                {
                    // Animals of unknown gender are counted but not checked against the codes.
                    unknownGenderCount++;
                }
            }

            // Check if one code is corresponding to the numbers of animals.
            if (this.Unit.Codes.Any(code => (validMaleCount <= code.MaleCount) && (validFemaleCount <= code.FemaleCount)))
            {
                return;
            }

            var codes = string.Join(", ", this.Unit.Codes.Select(c => c.ToString()));
            var errorMessage = string.Format(Translator.Instance.Captions["registrationAnimalGenderError"], this.Unit.Name, codes);

            results.AddResult(new ValidationResult(errorMessage, null, null, null, null));
        }

        /// <summary>
        /// Validates that the first boxes contains the male animals in the registration
        /// </summary>
        /// <param name="results">The results.</param>
        [SelfValidation]
        public void ValidateIsMaleFirst(ValidationResults results)
        {
            if ((this.Unit == null) || (this.Unit.AnimalCount <= 1) || !this.IsGenderMandatory)
            {
                return;
            }

            // Order cannot be checked until every box has a number.
            if (this.Boxes.Any(b => b.Number == null))
            {
                return;
            }

            if (!this.Unit.IsMaleFirst)
            {
                return;
            }

            var hasFemaleBefore = false;
            foreach (var animal in this.Boxes.OrderBy(b => b.Number).SelectMany(b => b.Animals))
            {
                // Only valid animals count; a valid male after any valid female breaks the
                // male-first order and reports once.
                hasFemaleBefore |= (animal.Status == AnimalStatus.Valid && animal.Gender == "f");

                if (animal.Status == AnimalStatus.Valid && hasFemaleBefore && animal.Gender == "m")
                {
                    string errorMessage = Translator.Instance.Captions["registrationAnimalIsMaleFistError"];
                    results.AddResult(new ValidationResult(errorMessage, null, null, null, null));
                    break;
                }
            }
        }

        /// <summary>
        /// Validates if all the colors of the registration are allowed.
        /// </summary>
        /// <param name="results">The results.</param>
        [SelfValidation]
        public void ValidateColorCombinations(ValidationResults results)
        {
            // Skipped unless the unit is mixed, explicitly forbids free combinations, has several
            // animals and the standard has colours; a null IsAnyColorCombinationAllowed also
            // skips.
            if ((this.Unit == null) || !this.Unit.IsMixed || (this.Unit.IsAnyColorCombinationAllowed != false) || (this.Unit.AnimalCount <= 1) || !this.Unit.Standard.HasColorLevel)
            {
                return; // Not mixed means that there is only one Color.
            }

            var animals = this.Boxes.SelectMany(b => b.Animals).ToList();

            var allColorIds = animals.Where(a => a.Color != null).Select(a => a.Color.Id).Distinct().ToList();
            // Animals without a colour are ignored; one distinct colour or none is no mix.
            if (allColorIds.Count < 2)
            {
                return; // Not mix.
            }

            // Check if registration is allowed by at least one color combination in breed.
            if (this.Breed.ColorCombinations.Any(cc => cc.ColorIds.Intersect(allColorIds).Count() == allColorIds.Count))
            {
                return;
            }

            var errorMessage = Translator.Instance.Captions["registrationColorCombinationError"];
            results.AddResult(new ValidationResult(errorMessage, null, null, null, null));
        }

        /// <summary>
        /// Names the registration as it sorts: breed and colour, then unit.
        /// </summary>
        public override string ToString()
        {
            return new[] { this.BreedAndColorName, this.Unit?.ToString() }.JoinNonNullOrEmpty(" ");
        }

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that 
        /// indicates whether the current instance precedes, follows or occurs in same position in the sort order as the other object.
        /// </summary>
        /// <param name="obj">Object to compare.</param>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared. 
        /// The return value has these meanings: Value Meaning Less than zero This instance precedes obj in the sort order. 
        /// Zero This instance occurs in the same position in the sort order as obj. Greater than zero This instance follows obj in the sort order.
        /// </returns>
        public int CompareTo(object obj)
        {
            var otherReg = (Registration)obj;

            // Mixed registrations of a breed sort after its single-colour ones and among
            // themselves by unit.
            if (this.Breed.Equals(otherReg.Breed))
            {
                if (this.IsMixed || otherReg.IsMixed)
                {
                    if (this.IsMixed && otherReg.IsMixed)
                    {
                        return this.Unit.CompareTo(otherReg.Unit);
                    }

                    // Mixed ones always in bottom
                    return this.IsMixed ? 1 : -1;
                }
            }

            // Otherwise ordered by node, then unit; Node and Unit must not be null.
            var compare = this.Node.CompareTo(otherReg.Node);
            return compare != 0 ? compare : this.Unit.CompareTo(otherReg.Unit);
        }
    }
}
