/*
 * Writes boxes as separated text through the Exporter<Box> base. Output is a header of translated
 * captions, then one line per animal with exhibition name, box number, gender, breed and color, in
 * the header's column order.
 */
using Wellatix.Klex.Entities;
using System.Collections.Generic;
using System.IO;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.Client.ExhibitionManagement.BoxManagement
{
    class BoxExporter : Exporter<Box>
    {
        public BoxExporter(StreamWriter streamWriter, IEnumerable<Box> boxesList, string separator) : base(streamWriter, boxesList, separator)
        {

        }

        protected override void WriteBodyToStream(StreamWriter stream, Box box, string separator)
        {
            // A box with no animals writes no line.
            foreach (var animal in box.Animals)
            {
                WriteItem(stream, box.Registration.Exhibition.Name);
                stream.Write(separator);
                WriteItem(stream, box.Number);
                stream.Write(separator);
                // Only "m" becomes 1.0; any other value, including null, is written as 0.1.
                WriteItem(stream, animal.Gender == "m" ? "1.0" : "0.1");
                stream.Write(separator);
                WriteItem(stream, box.Registration.Breed);
                stream.Write(separator);
                WriteItem(stream, animal.Color);
                // Lines end with the platform newline, not with a separator.
                stream.Write(System.Environment.NewLine);
            }
        }

        /// <summary>
        /// This column order must stay in step with WriteBodyToStream.
        /// </summary>
        protected override void WriteHeaderToStream(StreamWriter stream, string separator)
        {
            WriteItem(stream, Translator.Instance.Captions["exhibitionName"]);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance.Captions["boxNumber"]);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance.Captions["gender"]);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance.Captions["breed"]);
            stream.Write(separator);
            WriteItem(stream, Translator.Instance.Captions["color"]);
            stream.Write(System.Environment.NewLine);
        }
    }
}
