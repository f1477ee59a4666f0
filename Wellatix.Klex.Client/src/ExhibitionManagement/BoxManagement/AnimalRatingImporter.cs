/*
 * Applies an XML rating export back onto animals already loaded in the given boxes, matching each
 * 'animal' element to an animal by id. Each match is checked against the animal's registration and
 * standard (mixed unit, color, rating mode, rating range). It is saved through the animal data
 * access only if every check passes. Animals that already have a rating first need confirmation
 * through the shell, unless the user picked a "for all" answer. Per-element messages and a count
 * summary are shown together in one information box at the end.
 */
using Wellatix.Klex.Common;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace Wellatix.Klex.Client.ExhibitionManagement.BoxManagement
{
    class AnimalRatingImporter
    {
        readonly IShell shell;
        readonly IDataAccessFactory dataAccessFactory;
        /// <summary>
        /// These boxes are searched for each imported animal id; every box and every animal is
        /// scanned once per element.
        /// </summary>
        readonly IEnumerable<Box> boxes;

        public AnimalRatingImporter(IShell shell, IDataAccessFactory dataAccessFactory, IEnumerable<Box> boxes)
        {
            this.shell = shell;
            this.dataAccessFactory = dataAccessFactory;
            this.boxes = boxes;
        }

        /// <summary>
        /// Event handler whose e.Data must hold the XmlDocument to read; each child of its root
        /// element describes one animal.
        /// </summary>
        public void Import(object sender, DataEventArgs e)
        {
            var xmlDocument = (XmlDocument)e.Data;
            var xmlDocumentElement = xmlDocument.DocumentElement;

            var messages = new List<String>();
            int numberOfImports = 0;
            int numberOfErrors = 0;
            // Set by "Yes to all": from then on, rated animals are overwritten without asking.
            bool overwriteRating = false;
            // Set by "No to all": later animals that already have a rating are skipped without asking.
            bool skipRatedAnimals = false;

            var animalAccess = dataAccessFactory.GetAnimalAccess();
            foreach (XmlNode item in xmlDocumentElement.ChildNodes)
            {
                // int.Parse throws on a missing or non-numeric id, which ends the whole import
                // before the summary is shown.
                var animalId = int.Parse(item.Attributes["animalId"].InnerText);
                // Shown in messages in place of an empty box number.
                var boxNumber = "???";
                if(item.Attributes["boxNumber"].InnerText != "")
                {
                    boxNumber = item.Attributes["boxNumber"].InnerText;
                }
                var animalFound = false;
                // Per-element flags: allowImport turns false on any failed check, doImport turns
                // false on a declined overwrite, and cancelImport ends every loop.
                var allowImport = true;
                var doImport = true;
                var cancelImport = false;
                foreach (var box in boxes)
                {
                    foreach (var animal in box.Animals)
                    {
                        if (animal.Id.Equals(animalId))
                        {
                            // The question is asked only for animals that already have a
                            // judgement, and not at all after "Yes to all". The caption is
                            // formatted with the box number.
                            if(animal.Judgement != null && !overwriteRating)
                            {
                                var confirmationMessage = Translator.Instance.Captions["ratingImportConfirmation"];
                                confirmationMessage = string.Format(confirmationMessage, boxNumber);
                                // When skipRatedAnimals is set, the dialog is not shown and the
                                // answer is taken as "No to all".
                                var result = skipRatedAnimals ? MessageBoxResultExt.NoForAll : shell.ShowConfirmationWithCancelExt(confirmationMessage, MessageBoxButtonsExt.YesYesForAllNoNoForAllCancel);

                                // "No" skips this animal and counts it as an error, "No to all"
                                // this and every following rated animal; "Yes" falls through and
                                // imports it.
                                if (result == MessageBoxResultExt.No)
                                {
                                    doImport = false;
                                    numberOfErrors++;
                                }
                                else if (result == MessageBoxResultExt.YesForAll)
                                {
                                    overwriteRating = true;
                                }
                                else if (result == MessageBoxResultExt.NoForAll)
                                {
                                    doImport = false;
                                    numberOfErrors++;
                                    skipRatedAnimals = true;
                                }
                                else if (result == MessageBoxResultExt.Cancel)
                                {
                                    numberOfErrors++;
                                    cancelImport = true;
                                    // This leaves only the animal loop; the checks after it stop
                                    // the box loop and the element loop, so no later element is
                                    // read. Animals saved earlier stay saved.
                                    break;
                                }
                            }

                            // Set for any match, even a declined one, so a skipped animal does not
                            // also get a "not available" message.
                            animalFound = true;
                            
                            if (doImport)
                            {
                                Node colorNode = null;
                                double? animalRatingDouble = null;
                                Verbal verbal = null;
                                // Enum.Parse needs the exported status name to exist in
                                // AnimalStatus, otherwise it throws.
                                var animalStatus = (AnimalStatus)Enum.Parse(typeof(AnimalStatus), item.Attributes["status"].InnerText);
                                // The color is looked up only when the element carries colorId and
                                // the target is a mixed unit whose standard has a color level. An
                                // empty colorId leaves colorNode null, which later clears the
                                // animal's color.
                                if (item.Attributes["colorId"] != null && animal.Box.Registration.Node.Standard.HasColorLevel && animal.Box.Registration.IsMixed)
                                {
                                    var strColorId = item.Attributes["colorId"].InnerText;
                                    if (strColorId != "")
                                    {
                                        var colorId = Guid.Parse(strColorId);
                                        // The node is searched in the unit's standard by the
                                        // exported id.
                                        colorNode = animal.Box.Registration.Unit.Standard.FindNode(colorId);
                                        if (colorNode == null)
                                        {
                                            allowImport = false;
                                            messages.Add(
                                                string.Format(Translator.Instance.Captions["colorNotExistsInTargetSystem"],
                                                boxNumber));
                                        }
                                    }
                                }
                                else if (item.Attributes["colorId"] != null && !animal.Box.Registration.IsMixed)
                                {
                                    // The export came from a mixed unit, but the target
                                    // registration is not mixed.
                                    allowImport = false;
                                    messages.Add(
                                        string.Format(Translator.Instance.Captions["unitNotMixedInTargetSystem"],
                                        boxNumber));
                                }
                                else if (item.Attributes["colorId"] == null && animal.Box.Registration.IsMixed)
                                {
                                    // The target registration is mixed, but the export carried no
                                    // color.
                                    allowImport = false;
                                    messages.Add(
                                        string.Format(Translator.Instance.Captions["unitMixedInTargetSystem"],
                                        boxNumber));
                                }

                                // Ratings are checked only for valid animals. For any other
                                // status, animalRatingDouble and verbal stay null, so under a
                                // numeric or verbal standard a successful import clears the
                                // judgement.
                                if (animalStatus.Equals(AnimalStatus.Valid))
                                {
                                    if (animal.Box.Registration.Node.Standard.RatingMode.Equals(RatingMode.Numeric))
                                    {
                                        // A missing 'rating' attribute means the source wrote
                                        // verbal data. An empty one leaves the rating null, which
                                        // clears it on save.
                                        if (item.Attributes["rating"] != null)
                                        {
                                            if (item.Attributes["rating"].InnerText != "")
                                            {
                                                animalRatingDouble = double.Parse(item.Attributes["rating"].InnerText);
                                                // Both range checks run, and each adds its own
                                                // message; with RatingMin 0 and RatingMax 97, a
                                                // rating of 97.5 fails only the upper check.
                                                // double.Parse reads the text in the current
                                                // culture.
                                                if (animal.Box.Registration.Unit.Standard.RatingMax < animalRatingDouble)
                                                {
                                                    allowImport = false;
                                                    messages.Add(
                                                        string.Format(Translator.Instance.Captions["ratingToLarge"],
                                                        boxNumber));
                                                }
                                                if (animal.Box.Registration.Unit.Standard.RatingMin > animalRatingDouble)
                                                {
                                                    allowImport = false;
                                                    messages.Add(
                                                        string.Format(Translator.Instance.Captions["ratingToSmall"],
                                                        boxNumber));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            allowImport = false;
                                            messages.Add(
                                                string.Format(Translator.Instance.Captions["verbalRatingInTargetSystem"],
                                                boxNumber));
                                        }
                                    }
                                    else if (animal.Box.Registration.Node.Standard.RatingMode.Equals(RatingMode.Verbals))
                                    {
                                        // A missing 'verbalId' means the source wrote a numeric
                                        // rating, and an empty one leaves verbal null. A non-empty
                                        // id must match a verbal of the unit's standard;
                                        // SingleOrDefault throws if several match.
                                        if (item.Attributes["verbalId"] != null)
                                        {
                                            var strVerbalId = item.Attributes["verbalId"].InnerText;
                                            if (strVerbalId != "")
                                            {
                                                var verbalId = Guid.Parse(strVerbalId);
                                                verbal = animal.Box.Registration.Unit.Standard.Verbals
                                                    .SingleOrDefault(v => v.Id == verbalId);
                                                if (verbal == null)
                                                {
                                                    allowImport = false;
                                                    messages.Add(
                                                        string.Format(Translator.Instance.Captions["verbalNotExistsInTargetSystem"],
                                                        boxNumber));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            allowImport = false;
                                            messages.Add(
                                                string.Format(Translator.Instance.Captions["numericRatingInTargetSystem"],
                                                boxNumber));
                                        }
                                    }
                                }

                                // Only here is anything written to the animal; a failed check
                                // leaves it untouched and counts one error.
                                if (allowImport)
                                {
                                    animal.Status = animalStatus;
                                    var animalGender = item.Attributes["gender"].InnerText;
                                    // An empty gender or sales price keeps the animal's current
                                    // value.
                                    if (animalGender != "") animal.Gender = animalGender;
                                    var animalSalesPrice = item.Attributes["salesPrice"].InnerText;
                                    if (animalSalesPrice != "") animal.SalesPrice = double.Parse(animalSalesPrice);
                                    if (animal.Box.Registration.IsMixed)
                                    {
                                        // For mixed units the color is always replaced, with null
                                        // unless a color node was found.
                                        animal.Color = colorNode;
                                    }
                                    if (animal.Box.Registration.Node.Standard.RatingMode.Equals(RatingMode.Numeric))
                                    {
                                        if (animalRatingDouble != null)
                                        {
                                            animal.Judgement = new NumericRating((double)animalRatingDouble);
                                        }
                                        else
                                        {
                                            animal.Judgement = null;
                                        }
                                    }
                                    if (animal.Box.Registration.Node.Standard.RatingMode.Equals(RatingMode.Verbals))
                                    {
                                        animal.Judgement = verbal;
                                    }
                                    // The counter is raised before Save, so a throwing Save ends
                                    // the import without the summary.
                                    numberOfImports++;
                                    animalAccess.Save(animal);
                                }
                                else
                                {
                                    numberOfErrors++;
                                }
                            }
                        }

                    }
                    if (cancelImport) break;
                }
                if (cancelImport) break;

                // An unmatched element adds a message but is not counted as an error, so it is
                // left out of the total. The raw attribute is used here, not the '???'
                // placeholder.
                if (!animalFound)
                {
                    messages.Add(
                        string.Format(Translator.Instance.Captions["animalNotAvailableInTargetSystem"],
                    item.Attributes["boxNumber"].InnerText));
                }
            }
            // The summary goes first, then a blank line, then the per-element messages. The
            // caption receives imports and imports plus errors; 3 saved and 2 rejected give 3 and
            // 5.
            messages.Insert(0, string.Format(Translator.Instance.Captions["animalImportCounterResults"], numberOfImports, (numberOfImports + numberOfErrors)));
            messages.Insert(1, "");
            var message = new StringBuilder();
            foreach (var m in messages)
            {
                message.AppendLine(m);
            }
            shell.ShowInformation(message.ToString());
            
        }
    }
}
