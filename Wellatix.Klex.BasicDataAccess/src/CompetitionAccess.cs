/*
 * Loads an exhibition's competitions of two kinds into one list. Default competitions come from
 * Competition, plus their last calculation time from CompetitionInput. Organization competitions
 * come from ClubCompetition, with one or two standards and the animal statuses that count. Both
 * kinds resolve standards from the exhibition's loaded standards, and each one gets this instance
 * as its ReferenceProvider. Later lazy property requests therefore return to ProvideReference,
 * which hands them to other access classes on the same Database or counts awards.
 * UpdateLastCalculationUtc writes the calculation time back to CompetitionInput as an
 * insert-or-update.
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
using Wellatix.Klex.DataAccess;

namespace Wellatix.Klex.BasicDataAccess
{
    internal class CompetitionAccess : EntityAccessBase, ICompetitionAccess, IReferenceProvider<Competition>
    {
        private readonly Database db;

        public CompetitionAccess(Database db)
        {
            this.db = db;
        }

        #region ICompetitionAccess

        public void FillCompetitionsByExhibition(IList<Competition> list, Exhibition exhibition)
        {
            // Default competitions are appended first and organization competitions after them, so
            // the list keeps that order.
            this.FillDefaultCompetitionsByExhibition(list, exhibition);
            this.FillOrganizationCompetitionsByExhibition(list, exhibition);
        }

        private void FillDefaultCompetitionsByExhibition(IList<Competition> list, Exhibition exhibition)
        {
            // The LEFT OUTER JOIN keeps competitions that have no CompetitionInput row; for those
            // LastCalculationUtc is NULL and the date becomes null. The upsert below relies on a
            // unique CompetitionId in CompetitionInput, so the join yields at most one row per
            // competition.
            string commandText = "SELECT c.CompetitionId, ExhibitionId, CompetitionName, PointCalculation, AnimalStandardId, RatingAggregation, " +
                "RankingLevel, RankingMode, Champions_BreedChampion_ChampionCode, Champions_BreedChampion_AnimalMin, Champions_ColorChampion_ChampionCode, " +
                "Champions_ColorChampion_AnimalMin, MedalDistribution, Medals_Gold_Limit, Medals_Gold_MedalCode, Medals_Silver_Limit, Medals_Silver_MedalCode, " +
                "Medals_Bronze_Limit, Medals_Bronze_MedalCode, HasSingleMedal, HasSwissChampion, ci.LastCalculationUtc " +
                "FROM Competition c " +
                "LEFT OUTER JOIN CompetitionInput ci ON c.CompetitionId = ci.CompetitionId " +
                "WHERE ExhibitionId = " + db.BuildParameterName("ExhibitionId");

            using (DbCommand command = db.GetSqlStringCommand(commandText))
            {
                SqlParameters.AddGuidParameter(db, command, db.BuildParameterName("ExhibitionId"), exhibition.Id);
                Dictionary<Guid, AnimalStandard> standardDictionary = exhibition.Standards.ToDictionary(s => s.Id);

                using (IDataReader reader = db.ExecuteReader(command))
                {
                    while (reader.Read())
                    {
                        DefaultCompetition competition = CreateDefaultCompetition(reader, exhibition);
                        competition.Exhibition = exhibition;
                        Guid animalStandardId = DataUtil.GetGuid(reader, "AnimalStandardId");
                        // Throws KeyNotFoundException if the competition's standard is not among
                        // exhibition.Standards.
                        competition.Standard = standardDictionary[animalStandardId];

                        list.Add(competition);
                    }
                }
            }
        }

        private void FillOrganizationCompetitionsByExhibition(IList<Competition> list, Exhibition exhibition)
        {
            // Yields one row per competition, standard and status combination. The INNER JOIN
            // drops club competitions with no standard row. The LEFT JOIN keeps those without
            // statuses, with AnimalStatus NULL. The ORDER BY keeps each competition's rows
            // together, and within it each standard's rows together, which the grouping loop below
            // depends on.
            string commandText = "SELECT c.ClubCompetitionId, c.ExhibitionId, c.ClubCompetitionName, c.PointCalculation, " +
                "c.RankingListSplitLimit, c.MustRestrictByBreed, c.MinRatedAnimalCount, c.MinBreederCount, c.FixAnimalCount, c.RemainingAnimalsFraction, " +
                "ocs.AnimalStandardId, ocas.AnimalStatus " +
                "FROM ClubCompetition c " +
                "LEFT OUTER JOIN ClubCompetitionAnimalStatus ocas ON c.ClubCompetitionId = ocas.ClubCompetitionId " +
                "INNER JOIN ClubCompetitionAnimalStandard ocs ON c.ClubCompetitionId = ocs.ClubCompetitionId " +
                "WHERE c.ExhibitionId = " + db.BuildParameterName("ExhibitionId") +
                " ORDER BY c.ClubCompetitionId, ocs.AnimalStandardId";

            using (DbCommand command = db.GetSqlStringCommand(commandText))
            {
                SqlParameters.AddGuidParameter(db, command, db.BuildParameterName("ExhibitionId"), exhibition.Id);
                using (IDataReader reader = db.ExecuteReader(command))
                {
                    Dictionary<Guid, AnimalStandard> standardDictionary = exhibition.Standards.ToDictionary(s => s.Id);

                    // Track the competition and standard of the current row group across
                    // iterations.
                    OrganizationCompetition competition = null;
                    AnimalStandard standard = null;

                    while (reader.Read())
                    {
                        // A new competition starts when the id changes. Rows (C1,S1,A), (C1,S1,B),
                        // (C1,S2,A), (C1,S2,B) give one competition with Standard1=S1,
                        // Standard2=S2 and statuses {A,B}.
                        if (competition == null || competition.Id != DataUtil.GetGuid(reader, "ClubCompetitionId"))
                        {
                            competition = CreateOrganizationCompetition(reader);
                            competition.Exhibition = exhibition;
                            list.Add(competition);
                            // Reset so the first standard row of the new competition counts as a
                            // new standard.
                            standard = null;
                        }

                        Guid animalStandardId = DataUtil.GetGuid(reader, "AnimalStandardId");

                        if (standard == null || standard.Id != animalStandardId)
                        {
                            // Add first or second standard
                            standard = standardDictionary[animalStandardId];
                            // The first distinct standard fills Standard1. Every later distinct
                            // standard of the same competition is written to Standard2, so with a
                            // third one the last one read stays in Standard2.
                            if (competition.Standard1 == null)
                            {
                                competition.Standard1 = standard;
                            }
                            else
                            {
                                competition.Standard2 = standard;
                            }
                        }

                        // NULL here comes from the LEFT JOIN when the competition has no status
                        // rows; such competitions keep an empty AnimalStatusToCount.
                        if (!reader.IsDBNull(reader.GetOrdinal("AnimalStatus")))
                        {
                            AnimalStatus animalStatus = (AnimalStatus)DataUtil.LongAsInt(reader, "AnimalStatus");
                            // Each status repeats once per standard row, so the Contains check
                            // keeps each status in the list only once.
                            if (!competition.AnimalStatusToCount.Contains(animalStatus))
                            {
                                competition.AnimalStatusToCount.Add(animalStatus);
                            }
                        }
                    }
                }
            }
        }

        private OrganizationCompetition CreateOrganizationCompetition(IDataReader reader)
        {
            OrganizationCompetition competition = new OrganizationCompetition();
            competition.Id = DataUtil.GetGuid(reader, "ClubCompetitionId");
            competition.Name = DataUtil.GetValue<string>(reader, "ClubCompetitionName");
            // Enum.Parse ignores case and throws if the stored text names no RatingType member.
            competition.RatingType = (RatingType)Enum.Parse(typeof(RatingType), DataUtil.GetValue<string>(reader, "PointCalculation"), true);
            // The limit is stored as a whole-number percentage and scaled to a fraction, so 75
            // becomes 0.75; NULL gives null.
            competition.RankingListSplitLimit = reader.IsDBNull(reader.GetOrdinal("RankingListSplitLimit")) ? (double?)null : (DataUtil.LongAsInt(reader, "RankingListSplitLimit") / 100.0);
            competition.MustRestrictByBreed = DataUtil.LongAsBool(reader, "MustRestrictByBreed");
            competition.MinRatedAnimalCount = DataUtil.LongAsInt(reader, "MinRatedAnimalCount");
            competition.MinBreederCount = DataUtil.LongAsInt(reader, "MinBreederCount");
            competition.FixAnimalCount = DataUtil.LongAsInt(reader, "FixAnimalCount");
            competition.RemainingAnimalsFraction = DataUtil.GetValue<double>(reader, "RemainingAnimalsFraction");

            // Lets lazy properties of this competition call back into ProvideReference.
            competition.ReferenceProvider = this;

            return competition;
        }

        private DefaultCompetition CreateDefaultCompetition(IDataReader reader, Exhibition exhibition)
        {
            DefaultCompetition competition = new DefaultCompetition();
            competition.Id = DataUtil.GetGuid(reader, "CompetitionId");
            competition.Name = DataUtil.GetValue<string>(reader, "CompetitionName");
            competition.RatingType = (RatingType)Enum.Parse(typeof(RatingType), DataUtil.GetValue<string>(reader, "PointCalculation"), true);
            competition.RatingAggregationType = (RatingAggregationType)Enum.Parse(typeof(RatingAggregationType), DataUtil.GetValue<string>(reader, "RatingAggregation"), true);

            string strRankingLevel = DataUtil.GetValue<string>(reader, "RankingLevel");
            // The text is parsed case-insensitively; an unknown name throws.
            competition.RankingLevel = (RankingLevel)Enum.Parse(typeof(RankingLevel), strRankingLevel, true);

            // True only for the exact text "OneTwoTwoFour"; any other value, including a different
            // letter case, gives false.
            competition.HasContinousRanking = DataUtil.GetValue<string>(reader, "RankingMode") == "OneTwoTwoFour";

            competition.BreedChampionAnimalMin = DataUtil.LongAsInt(reader, "Champions_BreedChampion_AnimalMin");
            competition.BreedChampionCode = DataUtil.GetValue<string>(reader, "Champions_BreedChampion_ChampionCode");
            competition.ColorChampionAnimalMin = DataUtil.LongAsInt(reader, "Champions_ColorChampion_AnimalMin");
            competition.ColorChampionCode = DataUtil.GetValue<string>(reader, "Champions_ColorChampion_ChampionCode");

            competition.AwardDistribution = (MedalDistribution)Enum.Parse(typeof(MedalDistribution), DataUtil.GetValue<string>(reader, "MedalDistribution"), true);
            competition.GoldValue = DataUtil.LongAsInt(reader, "Medals_Gold_Limit");
            competition.GoldCode = DataUtil.GetValue<string>(reader, "Medals_Gold_MedalCode");
            competition.SilverValue = DataUtil.LongAsInt(reader, "Medals_Silver_Limit");
            competition.SilverCode = DataUtil.GetValue<string>(reader, "Medals_Silver_MedalCode");
            competition.BronzeValue = DataUtil.LongAsInt(reader, "Medals_Bronze_Limit");
            competition.BronzeCode = DataUtil.GetValue<string>(reader, "Medals_Bronze_MedalCode");
            competition.HasSingleMedal = DataUtil.LongAsBool(reader, "HasSingleMedal");

            // Null check first, so a competition with no CompetitionInput row gets a null date
            // rather than a parsed one.
            competition.LastCalculationDate = reader.IsDBNull(reader.GetOrdinal("LastCalculationUtc")) ? (DateTime?)null : DataUtil.StringAsDateTime(reader, "LastCalculationUtc");
            competition.HasSwissChampion = DataUtil.LongAsBool(reader, "HasSwissChampion");

            competition.ReferenceProvider = this;

            return competition;
        }

        /// <summary>
        /// Uses SQLite's INSERT ... ON CONFLICT(CompetitionId) DO UPDATE to insert a row the first
        /// time and overwrite LastCalculationUtc after that. This needs a unique constraint on
        /// CompetitionId. The LastCalculationUtc placeholder appears twice in the SQL but is bound
        /// once, so both uses get the same value.
        /// </summary>
        public void UpdateLastCalculationUtc(DefaultCompetition competition)
        {
            string pCompetitionId = db.BuildParameterName("CompetitionId");
            string pLastCalculationUtc = db.BuildParameterName("LastCalculationUtc");

            string commandText = "INSERT INTO CompetitionInput (CompetitionId, LastCalculationUtc) VALUES (" +
                pCompetitionId +
                ", " +
                pLastCalculationUtc +
                " ) ON CONFLICT(CompetitionId) DO UPDATE SET LastCalculationUtc = " +
                pLastCalculationUtc;

            using (DbCommand command = db.GetSqlStringCommand(commandText))
            {
                SqlParameters.AddGuidParameter(db, command, db.BuildParameterName("CompetitionId"), competition.Id);
                // A null LastCalculationDate is written as null; otherwise Format.FromDate turns
                // the date into text.
                db.AddInParameter(command, db.BuildParameterName("LastCalculationUtc"), DbType.String, competition.LastCalculationDate.HasValue ? Format.FromDate(competition.LastCalculationDate.Value) : null);

                db.ExecuteNonQuery(command);
            }
        }

        #endregion

        /// <summary>
        /// Counts the competition's registration inputs holding the given award. The EXISTS clause
        /// keeps them only while that medal's code column is not NULL, so an unconfigured medal
        /// counts 0. The column name is built from the enum name, e.g. Award.Silver becomes
        /// Medals_Silver_MedalCode, so member names must match the column segments.
        /// </summary>
        private int? GetAwardCount(DefaultCompetition competition, Award award)
        {
            string commandText = "SELECT count(*) FROM RegistrationCompetitionInput rc WHERE CompetitionId = " + db.BuildParameterName("CompetitionId") +
                " AND Award = " + db.BuildParameterName("Award") +
                " AND exists(SELECT CompetitionId FROM Competition dc WHERE dc.CompetitionId = rc.CompetitionId and Medals_" + award.ToString() + "_MedalCode IS NOT NULL)";

            using (DbCommand command = db.GetSqlStringCommand(commandText))
            {
                SqlParameters.AddGuidParameter(db, command, db.BuildParameterName("CompetitionId"), competition.Id);
                // The award is bound as Int64, i.e. its numeric enum value, which must match the
                // stored Award column.
                db.AddInParameter(command, db.BuildParameterName("Award"), DbType.Int64, award);

                object value = db.ExecuteScalar(command);
                // null is returned only when the scalar is DBNull; otherwise the value is
                // converted to int.
                return value == DBNull.Value ? (int?)null : Convert.ToInt32(value);
            }
        }

        #region IReferenceProvider

        /// <summary>
        /// Answers lazy property requests by name. Collection properties are filled into the list
        /// already held by referenceContainer.ReferenceObject, while award counts replace
        /// ReferenceObject. Units, registration organizations and award counts cast the entity to
        /// DefaultCompetition, so an OrganizationCompetition there throws InvalidCastException.
        /// Unknown property names leave the container untouched.
        /// </summary>
        public void ProvideReference(Competition entity, ReferenceContainer referenceContainer, string propertyName)
        {
            switch (propertyName)
            {
                case "CompetitionUnits":
                    CompetitionUnitAccess competitionUnitAccess = new CompetitionUnitAccess(db);
                    competitionUnitAccess.FillCompetitionUnitsByCompetition((IList)referenceContainer.ReferenceObject, (DefaultCompetition)entity);
                    break;
                case "CompetitionOrganizations":
                    CompetitionOrganizationAccess competitionOrganizationAccess = new CompetitionOrganizationAccess(db);
                    competitionOrganizationAccess.FillCompetitionOrganizationsByCompetition((IList)referenceContainer.ReferenceObject, entity);
                    break;
                case "RegistrationOrganizations":
                    OrganizationAccess organizationAccess = new OrganizationAccess(db);
                    organizationAccess.FillRegistrationOrganizationsByCompetition((IList)referenceContainer.ReferenceObject, (DefaultCompetition)entity);
                    break;
                case "RegistrationCompetitions":
                    RegistrationAccess registrationAccess = new RegistrationAccess(db);
                    registrationAccess.FillRegistrationCompetitionsByCompetition((IList)referenceContainer.ReferenceObject, entity);
                    break;
                case "GoldCount":
                    referenceContainer.ReferenceObject = GetAwardCount((DefaultCompetition)entity, Award.Gold);
                    break;
                case "SilverCount":
                    referenceContainer.ReferenceObject = GetAwardCount((DefaultCompetition)entity, Award.Silver);
                    break;
                case "BronzeCount":
                    referenceContainer.ReferenceObject = GetAwardCount((DefaultCompetition)entity, Award.Bronze);
                    break;
            }
        }

        #endregion
    }
}
