/*
 * Models one exhibited animal in a box and its per-competition championship entries. Editable
 * properties go through SetAndNotify so changes raise notifications, and changes to the entries
 * are forwarded as an AnimalCompetitions change. GetCalculatedRating turns the judgement into the
 * value used for registration totals, and the self-validation methods check the score and the
 * colour choice. Backup, HasChangedSinceBackup and Restore all work on the same Hashtable snapshot
 * of five fields.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using Wellatix.Klex.Common;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Wellatix.Klex.Entities
{
	[HasSelfValidation]
	public class Animal : EntityWithKey<int>
	{
		/// <summary>
		/// Only read for mixed registrations; otherwise the colour comes from the registration
		/// node.
		/// </summary>
		private Node color;
		private string gender;
		private double? salesPrice;
		private ObservableReferenceCollection<AnimalCompetition> animalCompetitions;
		private AnimalStatus status;
		private IRating judgement;
		public const string Male = "m";
		public const string Female = "f";

		public Box Box { get; set; }

		[Editable]
		public Node Color
		{
			// Null without a box or registration. Mixed registrations keep their own colour per
			// animal; otherwise the registration node is the colour only when it sits at the
			// colour level.
			get
			{
				if (Box?.Registration == null) return null;
				if (Box.Registration.IsMixed) return color;

				// If breed standard has no color level, a not mixed node object still maps to registration
				return Box.Registration?.Node.Level == NodeLevel.Color ? Box.Registration.Node : null;
			}
			set
			{
				// For mixed registration only otherwise setting value will happen third party in registration
				if (Box?.Registration?.IsMixed == true) SetAndNotify(value, ref color);
			}
		}

		[Editable]
		public string Gender
		{
			get { return gender; }
			// Null and empty are both stored as null; anything other than Male or Female throws,
			// leaving the old value in place.
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					SetAndNotify((string)null, ref gender);
					return;
				}

				if (value == Male || value == Female)
					SetAndNotify(value, ref gender);
				else
					throw new ArgumentException(@"Only one of the values ""$m"" or ""$f"" are accepted for the Gender property.");
			}
		}

		[Editable]
		public IRating Judgement
		{
			get { return judgement; }
			set { SetAndNotify(value, ref judgement); }
		}

		[Editable]
		public double? SalesPrice
		{
			get { return salesPrice; }
			set { SetAndNotify(value, ref salesPrice); }
		}

		/// <summary>
		/// Null when unjudged or not Valid, which makes the animal uncounted in the registration
		/// total.
		/// </summary>
		public IRating GetCalculatedRating(RatingType ratingType)
		{
			// Absolute ratings return the judgement unchanged; relative ratings are only computed
			// when the standard has a colour level, and they need numeric ratings, otherwise an
			// exception is logged and thrown.
			if (judgement == null || status != AnimalStatus.Valid) return null;

			var registration = Box.Registration;
			if (ratingType == RatingType.Relative && registration.Node.Standard.HasColorLevel)
			{
				if (Box.Registration.Unit.Standard.RatingMode != RatingMode.Numeric)
					throw new Exception(Logger.LogError(
						"Eine relative Bewertung kann für ein Tier nicht berechnet werden, wenn Begriffe für die Bewertung verwendet werden. Box: {0}",
						Box.Number));

				Node colorNode;

				if (registration.IsMixed)
				{
					if (Color == null) return null;
					colorNode = Color;
				}
				else
					colorNode = registration.Node;

				// The relative rating is the judgement minus the colour's reference rating, e.g.
				// 95 judged against a reference of 93 gives 2; a colour without a reference rating
				// throws.
				if (colorNode.ReferenceRating != null)
					return new NumericRating(judgement.Value - colorNode.ReferenceRating.Value);
				throw new Exception(Logger.LogError(
					"Für die Berechnung einer relativen Bewertung muss für die Farbe eine Richtpunktzahl angegeben werden. Box: {0}, Farbe: {1}",
					Box.Number, colorNode.Name));
			}

			return judgement;
		}

		[Editable]
		public IReferenceCollection<AnimalCompetition> AnimalCompetitions
		{
			get
			{
				if (animalCompetitions == null)
				{
					animalCompetitions = new ObservableReferenceCollection<AnimalCompetition>();
					animalCompetitions.CollectionChanged += AnimalCompetitions_CollectionChanged;
				}

				return animalCompetitions;
			}
		}

		[Editable]
		public AnimalStatus Status
		{
			get { return status; }
			set { SetAndNotify(value, ref status); }
		}

		void AnimalCompetitions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Erzeuge ein Ereignis, damit die ChampionStatusValidationHost wissen, dass Tier-Wertungen geändert wurden
			OnPropertyChanged("AnimalCompetitions");

			// Subscribes to added entries and unsubscribes from removed ones, so championship flag
			// changes on entries in the collection reach AnimalCompetition_PropertyChanged.
			if (e.Action == NotifyCollectionChangedAction.Add)
				foreach (AnimalCompetition item in e.NewItems)
					item.PropertyChanged += AnimalCompetition_PropertyChanged;
			if (e.Action == NotifyCollectionChangedAction.Remove)
				foreach (AnimalCompetition item in e.OldItems)
					item.PropertyChanged -= AnimalCompetition_PropertyChanged;
		}

		/// <summary>
		/// Only the breed and colour champion flags are forwarded; IsSwissChampion changes raise
		/// nothing here.
		/// </summary>
		void AnimalCompetition_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Erzeuge ein Ereignis, damit die ChampionStatusValidationHost wissen, dass Tier-Wertungen geändert wurden
			if (e.PropertyName == "IsBreedChampion" || e.PropertyName == "IsColorChampion")
				OnPropertyChanged("AnimalCompetitions");
		}

		[SelfValidation]
		public void ValidateNumericRating(ValidationResults results)
		{
			// Checks only valid, judged animals under a numeric standard with both bounds set; any
			// exception, such as a missing box or registration, ends the check with no result.
			try
			{
				// Prüfe auf gültige Punktzahl
				var standard = Box.Registration.Unit.Standard;
				if (standard.RatingMode != RatingMode.Numeric) return;
				if (!standard.RatingMin.HasValue) return;
				if (!standard.RatingMax.HasValue) return;
				if (status != AnimalStatus.Valid) return;
				if (judgement == null) return;

				// Out of range is reported first; an in-range score must also be a multiple of
				// 0.5, so 94.5 passes and 94.3 fails.
				if (judgement.Value > standard.RatingMax.Value ||
				    judgement.Value < standard.RatingMin.Value)
				{
					results.AddResult(new ValidationResult(
						string.Format(Common.Translator.Instance.Captions["pointsNotInRangeError"],
							standard.RatingMin.Value, standard.RatingMax.Value), null, null, null, null));
				}
				else if (judgement.Value % 0.5 != 0)
				{
					results.AddResult(new ValidationResult(
						Common.Translator.Instance.Captions["halfPointError"], this, null, null, null));
				}
			}
			catch
			{
			}
		}

		[SelfValidation]
		public void ValidateBreedChildren(ValidationResults results)
		{
			// Reports a missing colour only for a judged animal in a mixed registration; reads the
			// color field directly, so the non-mixed colour derivation is not involved.
			if (Box.Registration.IsMixed && color == null)
			{
				if (Judgement != null)
				{
					results.AddResult(new ValidationResult(
						Common.Translator.Instance.Captions["chooseColor"],
						null, null, null, null));
				}
			}
		}

		public ValidationResults Validate()
		{
			return Validation.Validate(this);
		}

		public bool HasChangedSinceBackup(object backup)
		{
			// Compares against a snapshot from Backup; judgement and colour are compared by
			// reference, so an equal but different rating object counts as a change. Any other
			// argument type throws.
			var values = backup as Hashtable;
			if (values != null)
			{
				if (status != (AnimalStatus) values["status"]) return true;
				if (!ReferenceEquals(judgement, (IRating) values["judgement"])) return true;
				if (!ReferenceEquals(color, (Node)values["color"])) return true;
				if (gender != (string)values["gender"]) return true;
				if (salesPrice != (double?)values["salesPrice"]) return true;
				return false;
			}

			throw new ArgumentException(
				"The argument of the Animal's HasChangedSinceBackup() method must be the return value of the Backup() function.",
				nameof(backup));
		}

		public override object Backup()
		{
			// Snapshots the backing fields, not the derived properties, so the colour entry holds
			// only the per-animal colour.
			return new Hashtable
			{
				{"status", status},
				{"judgement", judgement},
				{"color", color},
				{"gender", gender},
				{"salesPrice", salesPrice}
			};
		}

		public override void Restore(object backup)
		{
			// Writes back only differing values, through the property setters so change
			// notifications fire and the Gender checks apply; Color is restored only while the
			// registration is mixed.
			var values = backup as Hashtable;
			if (values != null)
			{
				if (status != (AnimalStatus) values["status"])
					Status = (AnimalStatus) values["status"];
				if (!ReferenceEquals(judgement, values["judgement"]))
					Judgement = (IRating) values["judgement"];
				if (!ReferenceEquals(color, values["color"]))
					Color = (Node) values["color"];
				if (gender != (string) values["gender"])
					Gender = (string) values["gender"];
				if (salesPrice != (double?) values["salesPrice"])
					SalesPrice = (double?) values["salesPrice"];
			}
			else
				throw new ArgumentException(
					"The argument of the Animal's Restore() method must be the return value of the Backup() function.",
					nameof(backup));
		}

		public AnimalCompetition GetAnimalCompetitionByCompetition(DefaultCompetition competition)
		{
			// Linear scan returning the first entry whose competition Equals the argument, or null
			// when none matches.
			if (competition == null) throw new ArgumentNullException(nameof(competition));
			foreach (var instance in AnimalCompetitions)
				if (instance.Competition.Equals(competition)) return instance;
			return null;
		}

		public string BreedAndColor
		{
			get
			{
				// Without an own colour, a colour-level registration node supplies breed and
				// colour, otherwise only the breed name is shown; with a colour, that node is
				// combined.
				if (Color == null)
					return Box.Registration.Node.Level == NodeLevel.Color
						? Node.CombineBreedAndColor(" ", Box.Registration.Node, null)
						: Box.Registration.Breed.Name;
				return Node.CombineBreedAndColor(" ", Color, null);

			}
		}

		public Node BreedSize => Box?.Registration?.BreedSize;

		public Node SubGroup => Box?.Registration?.SubGroup;

		public AgeClass AgeClass => Box?.Registration?.AgeClass;

		/// <summary>
		/// Exhibitor name in reversed form, a space, then BreedAndColor; requires box, registration
		/// and exhibitor to be set.
		/// </summary>
		public string ExhibitorBreedAndColor => Box.Registration.Exhibitor.Individual.FullNameReversed + " " + BreedAndColor;
	}

	/// <summary>
	/// Links an animal to one competition and holds its championship flags; IsNew is set from
	/// outside through SetIsNew rather than derived.
	/// </summary>
	public class AnimalCompetition : Entity
	{
		bool isNew;

		private bool isBreedChampion;
		private bool isColorChampion;
		private bool isSwissChampion;

		public AnimalCompetition(Animal animal, DefaultCompetition competition)
		{
			Animal = animal ?? throw new ArgumentNullException(nameof(animal));
			Competition = competition ?? throw new ArgumentNullException(nameof(competition));
		}

		public override bool IsNew
		{
			get { return isNew; }
		}

		public void SetIsNew(bool value)
		{
			isNew = value;
		}

		[Editable]
		public bool IsBreedChampion
		{
			get { return isBreedChampion; }
			set { SetAndNotify(value, ref isBreedChampion); }
		}

		[Editable]
		public bool IsColorChampion
		{
			get { return isColorChampion; }
			set { SetAndNotify(value, ref isColorChampion); }
		}

		[Editable]
		public bool IsSwissChampion
		{
			get { return isSwissChampion; }
			set { SetAndNotify(value, ref isSwissChampion); }
		}

		public Animal Animal { get; }

		public DefaultCompetition Competition { get; }
	}
}
