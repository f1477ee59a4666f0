/*
 * Writes animals as one indented XML document: an 'animals' root with one 'animal' element per
 * animal. Each element's attributes carry ids, box number, status, gender and sales price, plus
 * color and rating data that depend on the animal's standard. Missing optional values are written
 * as empty strings rather than left out, so the importer can tell an empty value from an absent
 * attribute.
 */
using Wellatix.Klex.Entities;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Wellatix.Klex.Client.ExhibitionManagement.BoxManagement
{
    class AnimalRatingExporter
    {
        private List<Animal> animalList;
        private XmlTextWriter xmlTextWriter;

        public AnimalRatingExporter(XmlTextWriter xmlTextWriter, IEnumerable<Animal> animalList)
        {
            // The sequence is cast, so the caller must pass a List<Animal> at run time;
            // BoxListViewController builds one for this.
            this.animalList = (List<Animal>)animalList;
            this.xmlTextWriter = xmlTextWriter;
        }

        public void Export()
        {
            xmlTextWriter.Formatting = Formatting.Indented;

            xmlTextWriter.WriteStartDocument(false);
            // A timestamp comment in the current culture's long date and long time formats.
            xmlTextWriter.WriteComment(DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString());
            xmlTextWriter.WriteStartElement("animals");

            foreach (var animal in animalList)
            {
                xmlTextWriter.WriteStartElement("animal");
                xmlTextWriter.WriteAttributeString("exhibitionId", animal.Box.Registration.Exhibition.Id.ToString());
                xmlTextWriter.WriteAttributeString("animalId", animal.Id.ToString());
                xmlTextWriter.WriteAttributeString("boxNumber", animal.Box.Number.ToString());
                xmlTextWriter.WriteAttributeString("status", animal.Status.ToString());

                var animalGender = "";
                if (animal.Gender != null) animalGender = animal.Gender.ToString();
                xmlTextWriter.WriteAttributeString("gender", animalGender);

                // Color attributes appear only for mixed registrations under a standard with a
                // color level. The importer uses their presence or absence to check that the
                // target unit is mixed too.
                if (animal.Box.Registration.Node.Standard.HasColorLevel && animal.Box.Registration.IsMixed)
                {
                    var colorId = "";
                    var colorName = "";
                    if (animal.Color != null)
                    {
                        colorId = animal.Color.Id.ToString();
                        colorName = animal.Color.Name;
                    }
                    xmlTextWriter.WriteAttributeString("colorId", colorId);
                    xmlTextWriter.WriteAttributeString("color", colorName);
                }

                var animalRating = "";
                if (animal.Judgement != null) animalRating = animal.Judgement.ToString();
                // Numeric standards get a 'rating' attribute, and verbal ones get 'verbalId' plus
                // 'verbal' holding the text. The importer uses whichever attribute is present to
                // detect a rating mode mismatch. Any other mode writes no rating attribute.
                if (animal.Box.Registration.Node.Standard.RatingMode == RatingMode.Numeric)
                {
                    xmlTextWriter.WriteAttributeString("rating", animalRating);
                }
                else if(animal.Box.Registration.Node.Standard.RatingMode == RatingMode.Verbals)
                {
                    var verbalId = "";
                    if (animal.Judgement != null) verbalId = ((Verbal)animal.Judgement).Id.ToString();
                    xmlTextWriter.WriteAttributeString("verbalId", verbalId);
                    xmlTextWriter.WriteAttributeString("verbal", animalRating);
                }

                xmlTextWriter.WriteAttributeString("salesPrice", animal.SalesPrice.ToString());

                xmlTextWriter.WriteEndElement();
            }
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.Flush();
            // The writer passed in is closed here, so the caller cannot write to it afterwards.
            xmlTextWriter.Close();
        }
    }
}
