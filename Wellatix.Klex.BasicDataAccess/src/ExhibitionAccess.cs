/*
 * Loads the exhibition row together with its rating settings, writes those settings back, and
 * fills the exhibition's related collections on request. GetExhibition reads one row and
 * CreateExhibition maps it. ParseLabel turns the stored label XML into a Label and uses
 * GetLabelFormat to resolve the template name, while GetLabelXml writes the same XML shape for
 * Update. CreateExhibition subscribes to the entity's ReferenceRequest event, so a request for a
 * collection property is routed to Exhibition_ReferenceRequest, which fills the collection through
 * the matching access class on the same Database.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Wellatix.Klex.DataAccess;
using System.Data;
using Wellatix.Klex.BasicDataAccess.MasterData;

namespace Wellatix.Klex.BasicDataAccess
{
    #region Exhibition

    internal class ExhibitionAccess : EntityAccessBase, IExhibitionAccess
    {
        readonly Database db;
        readonly StandardAccess standardAccess;

        public ExhibitionAccess(Database db)
        {
            this.db = db;
            // StandardAccess is created once and reused for every Standards request, whereas the
            // other access classes are created anew for each request.
            this.standardAccess = new StandardAccess(db);
        }

        public Exhibition GetExhibition()
        {
            // The LEFT JOIN ON 1 = 1 pairs every Exhibition row with every RatingExhibition row
            // without using a key. When RatingExhibition is empty, its columns come back null, and
            // ifnull then makes CanAssignBoxNumber default to 1, which maps to true.
            string sql = "SELECT ExhibitionId, ExhibitionName, City, StartDate, EndDate, Deadline, ifnull(CanAssignBoxNumber, 1) as CanAssignBoxNumber, Label" +
                " FROM Exhibition LEFT JOIN RatingExhibition ON 1 = 1";
            var command = this.db.GetSqlStringCommand(sql);

            using (IDataReader reader = this.db.ExecuteReader(command))
            {
                // Only the first joined row is mapped, and any further rows are ignored. With no
                // Exhibition row the result is null.
                if (reader.Read())
                    return this.CreateExhibition(reader);
                else
                    return null;
            }
        }

        private Exhibition CreateExhibition(IDataReader reader)
        {
            var exhibition = new Exhibition();

            exhibition.Id = reader.GetGuid("ExhibitionId");
            exhibition.Name = reader.GetValue<string>("ExhibitionName");
            exhibition.City = reader.GetValue<string>("City");
            exhibition.StartDate = reader.StringAsDateTime("StartDate");
            exhibition.EndDate = reader.StringAsDateTime("EndDate");
            exhibition.Deadline = reader.StringAsDateTime("Deadline");
            // LongAsBool needs the ifnull result to come back boxed as a long, and only a value of
            // 1 maps to true.
            exhibition.CanAssignBoxNumber = reader.LongAsBool("CanAssignBoxNumber");

            string labelXml = reader.GetValue<string>("Label");
            exhibition.Label = this.ParseLabel(labelXml);

            // Subscribing here means this instance's Database answers every later collection
            // request raised by the entity.
            exhibition.ReferenceRequest += Exhibition_ReferenceRequest;

            return exhibition;
        }

        /// <summary>
        /// These element and attribute names are shared by ParseLabel and GetLabelXml so that
        /// reading and writing use one shape: a labels root, one label element carrying a template
        /// attribute, and row elements carrying field and fontSize attributes.
        /// </summary>
        const string XML_LABELS = "labels";
        const string XML_LABEL = "label";
        const string XML_ROW = "row";
        const string XML_FIELD = "field";
        const string XML_FONT_SIZE = "fontSize";
        const string XML_TEMPLATE = "template";

        private Label ParseLabel(string labelsFieldValue)
        {
            // An empty or whitespace Label column means there is no label.
            if (string.IsNullOrWhiteSpace(labelsFieldValue))
                return null;

            // Single() requires exactly one label element under the labels root, and zero or
            // several throw.
            var labelsXml = XDocument.Parse(labelsFieldValue).Element(XML_LABELS).Elements(XML_LABEL).Single();

            var label = new Label();

            var rows = from r in labelsXml.Elements(XML_ROW)
                       select new LabelRow
                       {
                           // Field names are matched to LabelField ignoring case. An unknown name
                           // or a non-integer font size throws and aborts the whole load.
                           Field = (LabelField)Enum.Parse(typeof(LabelField), r.Attribute(XML_FIELD).Value, true),
                           FontSize = int.Parse(r.Attribute(XML_FONT_SIZE).Value)
                       };

            // The row query is deferred, so the attributes are parsed here as each row is added.
            foreach (var labelRow in rows)
                label.Rows.Add(labelRow);

            label.Format = this.GetLabelFormat(labelsXml.Attribute(XML_TEMPLATE).Value);

            return label;
        }

        private string GetLabelXml(Label label)
        {
            // A missing label makes Update pass null for the Label parameter, and ParseLabel maps
            // an empty column back to null.
            if (label == null)
                return null;

            // This produces the nesting that ParseLabel expects. Rows keep their list order, and
            // Field is written as its enum name so that Enum.Parse can read it back.
            return new XDocument(
                new XElement(XML_LABELS,
                    new XElement(XML_LABEL,
                        new XAttribute(XML_TEMPLATE, label.Format.Name),
                        from r in label.Rows
                        select new XElement(XML_ROW,
                            new XAttribute(XML_FIELD, r.Field.ToString()),
                            new XAttribute(XML_FONT_SIZE, r.FontSize)
                        )
                    )
                )).ToString();
        }

        /// <summary>
        /// The name is compared case-insensitively with each of the five known format names. For
        /// example, a name that matches Zweckform3423.Name in any casing returns that format.
        /// </summary>
        private LabelFormat GetLabelFormat(string formatName)
        {
            if (string.Equals(formatName, LabelFormat.Zweckform3421.Name, StringComparison.InvariantCultureIgnoreCase))
                return LabelFormat.Zweckform3421;

            if (string.Equals(formatName, LabelFormat.Zweckform3423.Name, StringComparison.InvariantCultureIgnoreCase))
                return LabelFormat.Zweckform3423;

            if (string.Equals(formatName, LabelFormat.Zweckform3657.Name, StringComparison.InvariantCultureIgnoreCase))
                return LabelFormat.Zweckform3657;

            if (string.Equals(formatName, LabelFormat.Zweckform3666.Name, StringComparison.InvariantCultureIgnoreCase))
                return LabelFormat.Zweckform3666;

            if (string.Equals(formatName, LabelFormat.Zweckform3667.Name, StringComparison.InvariantCultureIgnoreCase))
                return LabelFormat.Zweckform3667;

            // An unknown or null name is logged and falls back to Zweckform3421 instead of failing
            // the load.
            Logger.LogError(string.Format("Unexpected label format \"{0}\" when parsing label from xml.", formatName));
            return LabelFormat.Zweckform3421;
        }


        #region IExhibitionAccess Members

        public void Update(IRatingExhibition exhibition)
        {
            // Clearing the table before inserting keeps RatingExhibition at one row, which is the
            // row GetExhibition's join pairs with the exhibition.
            var cmdDelete = this.db.GetSqlStringCommand("DELETE FROM RatingExhibition");
            this.db.ExecuteNonQuery(cmdDelete);

            string sqlInsert =
                "INSERT INTO RatingExhibition (CanAssignBoxNumber, Label)" +
                "VALUES (" +
                db.BuildParameterName("CanAssignBoxNumber") + ", " +
                db.BuildParameterName("Label") + ")";

            var cmdInsert = this.db.GetSqlStringCommand(sqlInsert);

            // The value is stored as a Boolean but read back through LongAsBool, which treats only
            // 1 as true.
            this.db.AddInParameter(cmdInsert, this.db.BuildParameterName("CanAssignBoxNumber"), DbType.Boolean, exhibition.CanAssignBoxNumber);
            this.db.AddInParameter(cmdInsert, this.db.BuildParameterName("Label"), DbType.String, this.GetLabelXml(exhibition.Label));

            this.db.ExecuteNonQuery(cmdInsert);
        }

        #endregion

        /// <summary>
        /// Dispatches on the requested property name. Each branch checks that the args hold a
        /// collection of the matching entity type and fills it for the sender, throwing if the args
        /// are of another type. Unknown names do nothing.
        /// </summary>
        private void Exhibition_ReferenceRequest(object sender, ReferenceRequestEventArgs e)
        {
            // The sender must be an Exhibition, since only CreateExhibition subscribes this
            // handler.
            var exhibition = (Exhibition)sender;

            if (e.PropertyName == "Competitions")
            {
                var competitionAccess = new CompetitionAccess(db);
                var collectionEventArgs = e as CollectionReferenceRequestEventArgs<Competition>;
                if (collectionEventArgs != null)
                    competitionAccess.FillCompetitionsByExhibition(collectionEventArgs.ReferenceCollection, exhibition);
                else
                    throw new Exception("When requesting the referenced competition for the Competitions property" +
                        "the event args must be of type CollectionReferenceRequestEventArgs.");
            }
            if (e.PropertyName == "ExhibitionRooms")
            {
                var exhibitionRoomAccess = new RoomAccess(db);
                var collectionEventArgs = e as CollectionReferenceRequestEventArgs<Room>;
                if (collectionEventArgs != null)
                    exhibitionRoomAccess.FillRoomsByExhibition(collectionEventArgs.ReferenceCollection, exhibition);
                else
                    throw new Exception("When requesting the referenced exhibitionRoom for the ExhibitionRooms property" +
                        "the event args must be of type CollectionReferenceRequestEventArgs.");
            }
            if (e.PropertyName == "Categories")
            {
                var categoryAccess = new CategoryAccess(db);
                var collectionEventArgs = e as CollectionReferenceRequestEventArgs<Category>;
                if (collectionEventArgs != null)
                    categoryAccess.FillCategoriesByExhibition(collectionEventArgs.ReferenceCollection, exhibition);
                else
                    throw new Exception("When requesting the referenced categorie for the Categories property" +
                        "the event args must be of type CollectionReferenceRequestEventArgs.");
            }
            if (e.PropertyName == "Standards")
            {
                var collectionEventArgs = e as CollectionReferenceRequestEventArgs<AnimalStandard>;
                if (collectionEventArgs != null)
                    standardAccess.FillStandardsByExhibition(collectionEventArgs.ReferenceCollection, exhibition);
                else
                    throw new Exception("When requesting the referenced standard for the Standards property" +
                        "the event args must be of type CollectionReferenceRequestEventArgs.");
            }
            if (e.PropertyName == "Judges")
            {
                var judgeAccess = new JudgeAccess(db);
                var collectionEventArgs = e as CollectionReferenceRequestEventArgs<Judge>;
                if (collectionEventArgs != null)
                    judgeAccess.FillJudgesByExhibition(collectionEventArgs.ReferenceCollection, exhibition);
                else
                    throw new Exception("When requesting the referenced judge for the Judges property" +
                        "the event args must be of type CollectionReferenceRequestEventArgs.");
            }
            if (e.PropertyName == "Registrations")
            {
                var collectionEventArgs = e as CollectionReferenceRequestEventArgs<Registration>;
                // Unlike the other branches, args of another type are ignored here instead of
                // throwing.
                if (collectionEventArgs != null)
                {
                    var accessRegistration = new RegistrationAccess(db);
                    accessRegistration.FillRegistrationsByExhibition(collectionEventArgs.ReferenceCollection, exhibition);
                }
            }
        }


    }

    #endregion
}
