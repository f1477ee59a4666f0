using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Wellatix.Klex.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Wellatix.Klex.BasicDataAccess.MasterData
{
    internal class VerbalAccess : EntityAccessBase
    {
        private readonly Database db;

        internal VerbalAccess(Database db)
        {
            this.db = db;
        }

        /// <summary>
        /// Fills the given list with all verbals of the given standard. If the standard does not exist,
        /// the list will be untouched.
        /// </summary>
        /// <param name="list">list to fill</param>
        /// <param name="standard">standard for which verbals must be filled</param>
        public void FillVerbalsByStandard(IList<Verbal> list, AnimalStandard standard)
        {
            // The parameter name is built by the database so the placeholder syntax matches the
            // provider; the same name is used in the SQL text and when binding.
            var fieldAnimalStandardId = db.BuildParameterName("AnimalStandardId");

            string sql = string.Concat(
                "SELECT v.VerbalId, Value, Sort, Language, VerbalName",
                " FROM Verbal v",
                " LEFT JOIN VerbalCaption c ON v.VerbalId = c.VerbalId ", 
                " WHERE AnimalStandardId = ", fieldAnimalStandardId,
                " ORDER BY Sort, v.VerbalId");
            // The LEFT JOIN yields one row per caption, so a verbal with three captions arrives as
            // three rows sharing its VerbalId, and a verbal without captions still arrives as one
            // row.
            using (DbCommand command = db.GetSqlStringCommand(sql))
            {
                SqlParameters.AddGuidParameter(db, command, fieldAnimalStandardId, standard.Id);
                using (var reader = db.ExecuteReader(command))
                {
                    Verbal verbal = null; // verbal under construction
                    // Grouping relies on all rows of one verbal being adjacent; rows are ordered
                    // by Sort and then by VerbalId, so verbals with equal Sort do not interleave.
                    while (reader.Read())
                    {
                        // a new verbal starts in case the id changes
                        if (verbal == null || verbal.Id != DataUtil.GetGuid(reader, "VerbalId"))
                        {
                            verbal = new Verbal
                            {
                                Sort = DataUtil.LongAsInt(reader, "Sort"),
                                Value = DataUtil.GetValue<double>(reader, "Value"),
                                Id = DataUtil.GetGuid(reader, "VerbalId"),
                                Standard = standard
                            };
                            list.Add(verbal);
                        }
                        // Called for every row, including the first of each verbal, so that row's
                        // caption is not lost.
                        AddCaption(reader, verbal);
                    }
                }
            }
        }

        private static void AddCaption(IDataReader reader, Verbal verbal)
        {
            var language = DataUtil.GetValue<string>(reader, "Language"); // we expect culture letter code
            var caption = DataUtil.GetValue<string>(reader, "VerbalName");
            // Rows coming only from the LEFT JOIN have no caption; blank names are skipped so such
            // verbals keep an empty caption list.
            if (!string.IsNullOrWhiteSpace(caption))
            {
                verbal.NameCaptions.Add(new Caption(language, caption));
            }
        }

    }
}
