/*
 * Reads rows of the Organization table and maps each one to an Organization through
 * CreateOrganization. Each query builds its SQL text with db.BuildParameterName and binds the same
 * names through SqlParameters.AddGuidParameter or AddInParameter. The Fill methods append to a
 * list the caller supplies, and two of them then mark IReferenceCollection lists as unchanged. The
 * methods that return IEnumerable are iterators, so their queries run only when the result is
 * enumerated. The only state the methods share is the Database and the cached CompetitionId
 * parameter name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Wellatix.Klex.Entities;
using Wellatix.Klex.DataAccess;

namespace Wellatix.Klex.BasicDataAccess
{
    /// <summary>
    /// Implements IOrganizationAccess and adds internal lookups by id and by competition.
    /// </summary>
    internal class OrganizationAccess : EntityAccessBase, IOrganizationAccess
    {
        readonly Database db;
        /// <summary>
        /// Only FillRegistrationOrganizationsByCompetition uses this field;
        /// GetOrganizationsByCompetition builds its own CompetitionId name inline.
        /// </summary>
        readonly string competitionIdParameter;

        internal OrganizationAccess(Database db)
        {
            // The parameter name is built once here and reused by the competition queries.
            this.db = db ?? throw new ArgumentNullException(nameof(db));

            // BuildParameterName decorates the plain name in the form the database provider
            // expects, so the same call is used both in the SQL text and when binding the value.
            this.competitionIdParameter = db.BuildParameterName("CompetitionId");
        }

        /// <summary>
        /// Returns null when no row has the id. This method is internal and not part of the
        /// interface.
        /// </summary>
        internal Organization GetOrganizationById(Guid id)
        {
            string sql = "SELECT OrganizationId, OrganizationNumber, OrganizationCode, OrganizationName FROM Organization WHERE OrganizationId = " +
                db.BuildParameterName("OrganizationId");

            var command = db.GetSqlStringCommand(sql);

            // The name passed here must match the placeholder in the SQL above; both come from the
            // same BuildParameterName call.
            SqlParameters.AddGuidParameter(db, command, db.BuildParameterName("OrganizationId"), id);

            using (IDataReader reader = db.ExecuteReader(command))
            {
                // Only the first matching row is mapped; any further rows are ignored.
                if (reader.Read())
                    return CreateOrganization(reader);
                return null;
            }
        }

        /// <summary>
        /// Several organizations may share a number, so this yields every match. The query runs
        /// lazily on enumeration and keeps the reader open until enumeration ends or is disposed.
        /// </summary>
        public IEnumerable<Organization> GetOrganizationsByNumber(int number)
        {
            string sql = "SELECT OrganizationId, OrganizationNumber, OrganizationCode, OrganizationName FROM Organization WHERE OrganizationNumber = " +
                db.BuildParameterName("OrganizationNumber");
            var command = db.GetSqlStringCommand(sql);
            
            // The number is bound as Int64 because CreateOrganization reads the column back as a
            // 64-bit value.
            db.AddInParameter(command, db.BuildParameterName("OrganizationNumber"), DbType.Int64, number);

            // Because this is an iterator, the command runs at the first MoveNext, not when the
            // method is called, and database errors surface at that point.
            using (var reader = db.ExecuteReader(command))
            {
                while (reader.Read())
                {
                    yield return CreateOrganization(reader);
                }
            }
        }

        /// <summary>
        /// Loads every organization with no filter. New items are appended, so anything already in
        /// the list is kept.
        /// </summary>
        public void FillOrganizations(IList<Organization> list)
        {
            string sql = "SELECT OrganizationId, OrganizationNumber, OrganizationCode, OrganizationName FROM Organization";

            // This overload takes the command type and text directly, since the query has no
            // parameters.
            using (IDataReader reader = db.ExecuteReader(CommandType.Text, sql))
            {
                while (reader.Read())
                {
                    Organization org = CreateOrganization(reader);
                    list.Add(org);
                }
            }

            // Accepts changes so the save methods doesn't save the read entities.
            if (list is IReferenceCollection<Organization> referenceableList)
                referenceableList.AcceptChanges();
        }

        public void FillOrganizationsByMemberId(IList<Organization> list, Guid memberId)
        {
            // The EXISTS check returns each organization once, even if the member is linked to it
            // more than once.
            string sql =
                "SELECT OrganizationId, OrganizationNumber, OrganizationCode, OrganizationName " +
                "FROM Organization o " +
                "WHERE exists(" +
                  "SELECT OrganizationId " +
                  "FROM MemberOrganization m " +
                  "WHERE m.OrganizationId=o.OrganizationId " +
                    $"AND m.MemberId = {db.BuildParameterName("MemberId")})";

            var command = db.GetSqlStringCommand(sql);

            SqlParameters.AddGuidParameter(db, command, db.BuildParameterName("MemberId"), memberId);

            using (IDataReader reader = db.ExecuteReader(command))
            {
                while (reader.Read())
                {
                    Organization org = CreateOrganization(reader);
                    list.Add(org);
                }
            }

            // Accepts changes so the save methods doesn't save the read entities.
            if (list is IReferenceCollection<Organization> referenceableList)
                referenceableList.AcceptChanges();
        }

        /// <summary>
        /// Every query in this class selects exactly these four columns, so they all share this
        /// mapper. It sets scalar fields only and loads no related entities.
        /// </summary>
        private Organization CreateOrganization(IDataReader reader)
        {
            var org = new Organization();

            org.Id = reader.GetGuid("OrganizationId");
            // The number is stored as a 64-bit integer and narrowed to int; null stays null.
            org.Number = (int?)DataUtil.GetValue<long?>(reader, "OrganizationNumber");
            org.Code = reader.GetValue<string>("OrganizationCode");
            org.Name = reader.GetValue<string>("OrganizationName");

            return org;
        }

        /// <summary>
        /// Lists organizations of members registered in the competition, whether as a regular or
        /// club competition, limited to the competition's exhibition.
        /// </summary>
        internal void FillRegistrationOrganizationsByCompetition(IList list, DefaultCompetition competition)
        {
            // Using exists instead of distinct to prevent the authority column to influence the distinct clause.
            string sql = "SELECT OrganizationId, OrganizationNumber, OrganizationCode, OrganizationName " +
                "FROM Organization o " +
                "WHERE exists(" +
                    "SELECT DISTINCT OrganizationId " +
                    "FROM MemberOrganization om " +
                    "    INNER JOIN Member e ON om.MemberId = e.MemberId " +
                    "    INNER JOIN Registration r ON e.MemberId = r.MemberIdRegistered " +
                    "    INNER JOIN (" +
                         "SELECT RegistrationId, CompetitionId FROM RegistrationCompetition " +
                         "UNION ALL " +
                         "SELECT RegistrationId, ClubCompetitionId as CompetitionId FROM RegistrationClubCompetition " +
                     ") rc ON r.RegistrationId = rc.RegistrationId " +
                 $"WHERE rc.CompetitionId = {competitionIdParameter} and o.OrganizationId = om.OrganizationId and e.ExhibitionId = {db.BuildParameterName("ExhibitionId")}) ";

            // The CompetitionId placeholder and its binding both use the cached field, so the two
            // names always agree.
            var command = db.GetSqlStringCommand(sql);

            SqlParameters.AddGuidParameter(db, command, competitionIdParameter, competition.Id);
            // competition.Exhibition must be set, because its Id is read here to limit the results
            // to one exhibition.
            SqlParameters.AddGuidParameter(db, command, db.BuildParameterName("ExhibitionId"), competition.Exhibition.Id);

            // The list is a non-generic IList, so it accepts the Organization objects without a
            // type check.
            using (var reader = db.ExecuteReader(command))
            {
                while (reader.Read())
                {
                    var org = CreateOrganization(reader);
                    list.Add(org);
                }
            }
        }

        /// <summary>
        /// Matches organizations linked to the id either as a competition or as a club competition,
        /// since the same parameter feeds both checks. Runs lazily like GetOrganizationsByNumber.
        /// </summary>
        internal IEnumerable<Organization> GetOrganizationsByCompetition(Competition competition)
        {
            // The CompetitionId placeholder appears twice in this SQL text. The single value bound
            // below serves both EXISTS checks.
            string sql = "SELECT OrganizationId, OrganizationNumber, OrganizationCode, OrganizationName " +
                "FROM Organization o " +
                "WHERE exists(" +
                  "SELECT OrganizationId " +
                  "FROM CompetitionOrganization c " +
                  "WHERE c.OrganizationId=o.OrganizationId " +
                    $"AND c.CompetitionId = {db.BuildParameterName("CompetitionId")})" +
                " OR exists(" +
                    "SELECT OrganizationId " +
                    "FROM ClubCompetitionOrganization c " +
                    "WHERE c.OrganizationId=o.OrganizationId " +
                 $"AND c.ClubCompetitionId = {db.BuildParameterName("CompetitionId")})";

            var command = db.GetSqlStringCommand(sql);

            SqlParameters.AddGuidParameter(db, command, db.BuildParameterName("CompetitionId"), competition.Id);

            // The reader stays open across each yield until the caller finishes or disposes the
            // enumeration.
            using (var reader = db.ExecuteReader(command))
            {
                while (reader.Read())
                {
                    yield return CreateOrganization(reader);
                }
            }
        }
    }
}
