/*
 * Reads age classes and their per-language names from the AgeClass table, outer-joined to
 * AgeClassCaption so that each caption arrives as its own row. Every reader method relies on the
 * rows of one age class arriving consecutively, either because the query sorts by AgeClassId or
 * because it filters to a single id. It folds those rows into one AgeClass whose Names gain one
 * entry per row. InitAgeClass fills the scalar fields from the first row of a group, and
 * AddAgeClassName appends the caption of each row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Wellatix.Klex.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Wellatix.Klex.BasicDataAccess.MasterData
{
    internal class AgeClassAccess : EntityAccessBase
    {
        private readonly Database db;
        /// <summary>
        /// Shared SELECT with no WHERE or ORDER BY; callers append their own clause, and the
        /// trailing space keeps the join text from running into it.
        /// </summary>
        private const string SelectStatementWithoutCondition =
        "SELECT "
            + "ac.AgeClassId, "
            + "ac.AnimalStandardId, "
            + "ac.Sort, "
            + "act.Language, "
            + "act.AgeClassName "
        + "FROM AgeClass ac "
        + "LEFT OUTER JOIN AgeClassCaption act ON ac.AgeClassId = act.AgeClassId ";

        public AgeClassAccess(Database db)
        {
            this.db = db;
        }

        public IEnumerable<AgeClass> GetAgeClassesByExhibitionId(Guid exhibitionId)
        {
            const string statement =
            "SELECT "
                + "ac.AgeClassId, "
                + "ac.AnimalStandardId, "
                + "ac.Sort, "
                + "act.Language, "
                + "act.AgeClassName "
            + "FROM AgeClass ac "
            + "LEFT OUTER JOIN AgeClassCaption act ON ac.AgeClassId = act.AgeClassId "
            + "INNER JOIN AnimalStandard s ON ac.AnimalStandardId = s.AnimalStandardId "
            + "ORDER BY ac.AgeClassId";

            var ageClasses = new List<AgeClass>();

            using (var cmd = db.GetSqlStringCommand(statement))
            using (var reader = db.ExecuteReader(cmd))
            {
                AgeClass ageClass = null;

                while (reader.Read())
                {
                    var ageClassId = Guid.Parse(DataUtil.GetValue<string>(reader, "AgeClassId"));

                    // A new object starts whenever the row's id differs from the current one, so
                    // the ORDER BY on AgeClassId is what keeps one class from being split into
                    // several list entries.
                    if (ageClass == null || ageClass.Id != ageClassId)
                    {
                        ageClass = new AgeClass();
                        InitAgeClass(reader, ageClass);
                        ageClasses.Add(ageClass);
                    }

                    var ageClassName = new AgeClassName()
                    {
                        LanguageId = DataUtil.GetValue<string>(reader, "Language"),
                        Name = DataUtil.GetValue<string>(reader, "AgeClassName"),
                    };

                    ageClass.Names.Add(ageClassName);
                }
            }

            return ageClasses;
        }

        internal AgeClass GetAgeClassById(Guid id)
        {
            // Formatting with the built parameter name turns the placeholder into, for example,
            // "WHERE ac.AgeClassId = $AgeClassId" on the SQLite database.
            const string statementWithoutCondition = SelectStatementWithoutCondition +
                " WHERE ac.AgeClassId = {0}"
                ;

            string statement = string.Format(statementWithoutCondition, db.BuildParameterName("AgeClassId"));

            var cmd = db.GetSqlStringCommand(statement);
            SqlParameters.AddGuidParameter(db, cmd, db.BuildParameterName("AgeClassId"), id);

            // Stays null when no row matches, and the method then returns null; otherwise the
            // first row initialises it and every row, one per caption, adds a name.
            AgeClass ageClass = null;

            using (IDataReader reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    if (ageClass == null)
                    {
                        ageClass = new AgeClass();
                        InitAgeClass(reader, ageClass);
                    }

                    AddAgeClassName(reader, ageClass);
                }
            }

            return ageClass;
        }

        internal void FillAgeClassesByStandard(IList<AgeClass> ageClasses, AnimalStandard standard)
        {
            // Sorting by id and then by language keeps each class's rows together and yields its
            // names in language order.
            const string statementWithoutCondition = SelectStatementWithoutCondition
                    + " WHERE AnimalStandardId = {0}"
                    + " ORDER BY ac.AgeClassId, act.Language";
            string statementParameterName = db.BuildParameterName("AnimalStandardId");
            string statement = string.Format(statementWithoutCondition, statementParameterName);

            using (var cmd = db.GetSqlStringCommand(statement))
            {
                SqlParameters.AddGuidParameter(db, cmd, statementParameterName, standard.Id);

                using (var reader = db.ExecuteReader(cmd))
                {
                    AgeClass ageClass = null;

                    while (reader.Read())
                    {
                        var ageClassId = DataUtil.GetGuid(reader, "AgeClassId");

                        if (ageClass == null || ageClass.Id != ageClassId)
                        {
                            // InitAgeClass reads StandardId again from the row, which the WHERE
                            // clause makes equal to standard.Id.
                            ageClass = new AgeClass();
                            ageClass.StandardId = standard.Id;
                            InitAgeClass(reader, ageClass);
                            ageClasses.Add(ageClass);
                        }

                        AddAgeClassName(reader, ageClass);
                    }
                }
            }
        }

        private void InitAgeClass(IDataReader reader, AgeClass ageClass)
        {
            ageClass.Id = DataUtil.GetGuid(reader, "AgeClassId");
            ageClass.StandardId = DataUtil.GetGuid(reader, "AnimalStandardId");
            ageClass.Sort = DataUtil.LongAsInt(reader, "Sort");
        }

        /// <summary>
        /// Appends one name per reader row without checking for duplicates, so a language that
        /// appears twice in the captions yields two entries.
        /// </summary>
        private void AddAgeClassName(IDataReader reader, AgeClass target)
        {
            AgeClassName ageClassName = new AgeClassName()
            {
                LanguageId = DataUtil.GetValue<string>(reader, "Language"),
                Name = DataUtil.GetValue<string>(reader, "AgeClassName"),
            };

            target.Names.Add(ageClassName);
        }
    }
}
