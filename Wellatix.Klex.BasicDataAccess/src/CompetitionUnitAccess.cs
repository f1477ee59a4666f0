/*
 * Loads a default competition's unit settings from CompetitionUnit into a caller-supplied list.
 * Each row is linked to the matching Unit of the competition's standard and given a back reference
 * to the competition. CompetitionAccess.ProvideReference calls it for the "CompetitionUnits"
 * property.
 */
using Wellatix.Klex.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;

namespace Wellatix.Klex.BasicDataAccess
{
    internal class CompetitionUnitAccess : EntityAccessBase
    {
        private Database db;

        public CompetitionUnitAccess(Database db)
        {
            this.db = db;
        }

        public void FillCompetitionUnitsByCompetition(IList list, DefaultCompetition competition)
        {
            string commandText = "SELECT UnitId, CompetitionId, IsGenderMandatory, StrikeResult_HasAtLeastOneMale, StrikeResult_HasFollowingStrikeResult " +
                "FROM CompetitionUnit WHERE CompetitionId = " + db.BuildParameterName("CompetitionId");

            DbCommand command = db.GetSqlStringCommand(commandText);
            SqlParameters.AddGuidParameter(db, command, db.BuildParameterName("CompetitionId"), competition.Id);

            // Units are matched from competition.Standard, so a row whose UnitId is not among that
            // standard's units throws KeyNotFoundException.
            Dictionary<Guid, Unit> unitDict = competition.Standard.Units.ToDictionary(u => u.Id);

            using (IDataReader reader = db.ExecuteReader(command))
            {
                while (reader.Read())
                {
                    CompetitionUnit compUnit = CreateCompetitionUnit(reader);
                    compUnit.Unit = unitDict[DataUtil.GetGuid(reader, "UnitId")];
                    // The back reference is set here, since CreateCompetitionUnit only reads the
                    // flag columns.
                    compUnit.Competition = competition;

                    list.Add(compUnit);
                }
            }
        }

        /// <summary>
        /// Both strike-result columns are nullable. IsStrikeResultAllowed is true exactly when
        /// StrikeResult_HasFollowingStrikeResult is not NULL. A NULL in either column makes its
        /// flag false through GetValueOrDefault. So a NULL HasFollowingStrikeResult gives
        /// IsStrikeResultAllowed false and HasFollowingStrikeResult false.
        /// </summary>
        private CompetitionUnit CreateCompetitionUnit(IDataReader reader)
        {
            return new CompetitionUnit()
            {
                IsGenderMandatory = DataUtil.LongAsBool(reader, "IsGenderMandatory"),
                IsStrikeResultAllowed = DataUtil.NullableIntAsNullableBool(reader, "StrikeResult_HasFollowingStrikeResult").HasValue,
                HasFollowingStrikeResult = DataUtil.NullableIntAsNullableBool(reader, "StrikeResult_HasFollowingStrikeResult").GetValueOrDefault(),
                HasAtLeastOneMale = DataUtil.NullableIntAsNullableBool(reader, "StrikeResult_HasAtLeastOneMale").GetValueOrDefault()
            };
        }
    }
}
