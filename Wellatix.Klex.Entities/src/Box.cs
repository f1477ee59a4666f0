/*
 * Models a box of animals with an editable number and judge, both set through SetAndNotify, plus a
 * node and color name taken from a single colored animal or else from the registration. Validate
 * runs the framework validator, which through the self-validation hook also folds in each animal's
 * failures. Backup stores number, judge and every animal's backup in a Hashtable.
 * HasChangedSinceBackup and Restore accept only that Hashtable and read the same keys, so Backup
 * must be called first.
 */
using Wellatix.Klex.Common;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Wellatix.Klex.Entities
{
    [HasSelfValidation]
    public class Box : EntityWithKey<int>
    {
        public IList<Animal> Animals { get; } = new List<Animal>();

        private Judge judge;
        private int? number;
        [Editable]
        public int? Number
        {
            get
            {
                return number;
            }
            set
            {
                SetAndNotify(value, ref number, "Number");
            }
        }
        [Editable]
        public Judge Judge
        {
            get
            {
                return judge;
            }
            set
            {
                SetAndNotify(value, ref judge, "Judge");
            }
        }

        public Registration Registration { get; set; }

        public Node Node
        {
            get
            {
                // A single animal with a color decides the node; with zero or several animals, or
                // a colorless one, the registration's node is used, and null is returned when
                // there is no registration.
                if (Animals != null && Animals.Count == 1 && Animals[0].Color != null)
                {
                    return Animals[0].Color;
                }
                else if (Registration != null)
                {
                    return Registration.Node;
                }
                return null;
            }
        }

        public string ColorName
        {
            get
            {
                // Same precedence as Node, giving the color's name or else the registration's
                // color name.
                if (Animals != null && Animals.Count == 1 && Animals[0].Color != null)
                {
                    return Animals[0].Color.Name;
                }
                else if (Registration != null)
                {
                    return Registration.ColorName;
                }
                return null;
            }
        }

        public bool IsRated
        {
            get
            {
                // Only Valid animals without a judgement block the rating; other statuses are
                // ignored, and an empty box counts as rated.
                foreach (Animal animal in Animals)
                {
                    // Animal is not rated yet and must be to have the box marked as rated
                    if (animal.Status == AnimalStatus.Valid && animal.Judgement == null)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public ValidationResults Validate()
        {
            return Validation.Validate(this);
        }

        public bool IsValid()
        {
            return Validate().IsValid;
        }

        /// <summary>
        /// Called by the validation framework because the class carries HasSelfValidation; each
        /// animal's failures are copied into the box's results, so one invalid animal makes the box
        /// invalid.
        /// </summary>
        [SelfValidation]
        public void ValidateAnimals(ValidationResults results)
        {
            foreach (Animal animal in Animals)
            {
                ValidationResults animalResults = animal.Validate();
                if (!animalResults.IsValid)
                {
                    results.AddAllResults(animalResults);
                }
            }
        }

        public bool HasChangedSinceBackup(object backup)
        {
            if (backup is Hashtable info)
            {
                // Fields are compared directly, and the first difference found ends the check.
                if (number != (int?)info["number"])
                {
                    return true;
                }
                else if (judge != (Judge)info["judge"])
                {
                    return true;
                }
                else
                {
                    // Check all Animals
                    foreach (var animalBackup in (Dictionary<Animal, object>)info["animalBackups"])
                    {
                        // Only animals recorded at backup time are checked, so animals added to
                        // the box later are not seen here.
                        if (animalBackup.Key.HasChangedSinceBackup(animalBackup.Value))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            else
            {
                throw new ArgumentException($"The argument of the Box' {nameof(HasChangedSinceBackup)}() method must be the return value of the {nameof(Backup)}() function.", nameof(backup));
            }
        }

        #region IBackupable Members

        public override object Backup()
        {
            // Animal backups are keyed by the animal instances themselves, so ToDictionary throws
            // if two animals in the list compare equal.
            return new Hashtable()
            {
                ["number"] = number,
                ["judge"] = judge,

                // Backup all animals
                ["animalBackups"] = Animals.ToDictionary(a => a, a => a.Backup())
            };
        }

        public override void Restore(object backup)
        {
            if (backup is Hashtable info)
            {
                // Properties are assigned only when the value differs, so SetAndNotify runs for
                // real changes only.
                if (number != (int?)info["number"])
                {
                    Number = (int?)info["number"];
                }
                if (judge != (Judge)info["judge"])
                {
                    Judge = (Judge)info["judge"];
                }

                // Restore all animals with changes
                foreach (var animalBackup in (Dictionary<Animal, object>)info["animalBackups"])
                {
                    // The Animals list itself is left unchanged; each animal recorded in the
                    // backup is restored only when its own check reports a change.
                    if (animalBackup.Key.HasChangedSinceBackup(animalBackup.Value))
                    {
                        animalBackup.Key.Restore(animalBackup.Value);
                    }
                }
            }
            else
            {
                throw new ArgumentException($"The argument of the {nameof(Box)}' {nameof(Restore)}() method must be the return value of the {nameof(Backup)}() function.", nameof(backup));
            }
        }

        #endregion
    }
}
