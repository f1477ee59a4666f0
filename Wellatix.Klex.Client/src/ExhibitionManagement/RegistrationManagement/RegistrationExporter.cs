/*
 * Turns registrations into separator-delimited text lines under a translated heading row. The
 * constructor hands the writer, the registrations and the separator to the Exporter base. This
 * class supplies the two overrides: one writes the header row, the other writes one body line per
 * registration. Both write each field through the inherited WriteItem, put the separator between
 * fields and end the line with Environment.NewLine. The overrides share no state. They only have
 * to agree on column order and count, which the header keys and body fields both fix at 27.
 */
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement
{
    internal class RegistrationExporter : Exporter<Entities.Registration>
    {
        /// <summary>
        /// Adds no state of its own; the writer, the items and the separator are only passed on to
        /// the Exporter base.
        /// </summary>
        public RegistrationExporter(StreamWriter streamWriter, IEnumerable<Entities.Registration> registrations, string separator)
        :base(streamWriter, registrations, separator)
        {
        }

        /// <summary>
        /// Writes one line per registration. Column order and count must match WriteHeaderToStream
        /// exactly, or values end up under the wrong heading.
        /// </summary>
        protected override void WriteBodyToStream(StreamWriter stream, Entities.Registration registration, string separator)
        {
            // Each field's third WriteItem argument is chosen per column. Member number, year of
            // birth and the breed, colour, unit and box fields pass false, and the other text
            // fields pass true.
            this.WriteItem(stream, registration.Individual.MemberNumber, false);
            stream.Write(separator);
            this.WriteItem(stream, registration.Individual.RingNumber, true);
            stream.Write(separator);
            this.WriteItem(stream, registration.Individual.Salutation, true);
            stream.Write(separator);
            this.WriteItem(stream, registration.Individual.LastName, true);
            stream.Write(separator);
            this.WriteItem(stream, registration.Individual.FirstName, true);
            stream.Write(separator);
            // The year of birth fills the column headed by the ageGroup caption, the sixth
            // heading.
            this.WriteItem(stream, registration.Individual.YearOfBirth, false);
            stream.Write(separator);
            this.WriteItem(stream, registration.Individual.LanguageId, true);
            stream.Write(separator);
            this.WriteItem(stream, registration.Individual.Address1, true);
            stream.Write(separator);
            this.WriteItem(stream, registration.Individual.Address2, true);
            stream.Write(separator);
            this.WriteItem(stream, registration.Individual.ZipCode, true);
            stream.Write(separator);
            this.WriteItem(stream, registration.Individual.City, true);
            stream.Write(separator);
            this.WriteItem(stream, registration.Individual.Phone, true);
            stream.Write(separator);
            this.WriteItem(stream, registration.Individual.Email, true);
            stream.Write(separator);
            // Young-breeder state is written as translated yes/no text, not as a boolean.
            var youngBreederText = registration.Exhibitor.IsIndividualYoungBreeder ? Translator.Instance["yes"] : Translator.Instance["no"];
            // The yes/no text comes from the translator at export time, so it follows the UI
            // language active when Export runs.
            this.WriteItem(stream, youngBreederText, true);
            stream.Write(separator);
            // An empty field fills the judge column so the following columns stay aligned with the
            // header.
            this.WriteItem(stream, string.Empty, true);
            stream.Write(separator);
            // All organization names go into one field, joined by comma and space, e.g. "A, B".
            var organizationInformation = string.Join(", ", registration.Individual.Organizations.Select(o => o.Name));
            // A registrant with no organizations gives an empty string from string.Join, so the
            // column is still written.
            this.WriteItem(stream, organizationInformation, true);
            stream.Write(separator);
            // The standard name is read through the breed, so a registration has no separate
            // standard field here.
            this.WriteItem(stream, registration.Breed.Standard.Name, false);
            stream.Write(separator);
            this.WriteItem(stream, registration.Breed.Name, false);
            stream.Write(separator);
            // Colour is written only for colour-level nodes or mixed entries; otherwise the field
            // stays empty but its separator is still written.
            if (registration.Node.Level == NodeLevel.Color)
            {
                this.WriteItem(stream, registration.Node.Name, false);
            }
            else if (registration.IsMixed)
            {
                this.WriteItem(stream, Translator.Instance["mixed"], false);
            }
            // This separator is written after the if/else, so a row with neither a colour node nor
            // a mixed entry still keeps 27 columns.
            stream.Write(separator);
            this.WriteItem(stream, registration.Unit.Name, false);
            stream.Write(separator);
            // Always six box columns: boxes past the sixth are not exported, and missing boxes
            // leave empty fields. Example: 2 boxes give 2 numbers and 4 empty fields.
            for (int i = 0; i < 6; i++)
            {
                if (registration.Boxes.Count > i)
                {
                    // Boxes fill the box columns in list order, so the first box in the list
                    // always lands under box1.
                    var box = registration.Boxes[i];
                    // Number is nullable, and a null Nullable ToString gives an empty string, so a
                    // box without a number looks the same as a missing box.
                    this.WriteItem(stream, box.Number.ToString(), false);
                }
                // The separator is written on every pass, including after the sixth box, so gender
                // starts right after the sixth box column.
                stream.Write(separator);
            }
            // Gender is the last column and has no trailing separator before the line break.
            this.WriteItem(stream, registration.AnimalGenders, true);

            // Environment.NewLine is the platform's line terminator, for example "\r\n" on
            // Windows, so line endings depend on where the export runs.
            stream.Write(System.Environment.NewLine);
        }

        /// <summary>
        /// The heading row has 27 columns, the same as each body line.
        /// </summary>
        protected override void WriteHeaderToStream(StreamWriter stream, string separator)
        {
            // Every heading passes true to WriteItem, whatever flag the matching body field uses,
            // since all headings are translated captions.
            WriteItem(stream, Translator.Instance["memberNumber"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["ringNumber"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["salutation"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["name"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["firstName"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["ageGroup"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["language"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["address1"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["address2"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["postalCodeShort"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["city"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["phoneNumber"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["email"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["youngBreeder"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["judge"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["organizations"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["standard"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["breed"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["color"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["unit"], true);
            stream.Write(separator);
            // The six box headings map one to one onto the six iterations of the body's box loop;
            // changing the loop limit needs the same change here.
            WriteItem(stream, Translator.Instance["box1"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["box2"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["box3"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["box4"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["box5"], true);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance["box6"], true);
            stream.Write(separator);
            // Gender is the last heading with no separator after it, matching the body line so
            // both rows have the same number of separators.
            WriteItem(stream, Translator.Instance["gender"], true);

            // The header line ends the same way as each body line, so the first registration
            // starts on its own line.
            stream.Write(System.Environment.NewLine);
        }
    }
}
