/*
 * Builds CompetitionOrganization entities for a competition by reading one of two link tables,
 * chosen by the competition's runtime type, and pairing each row with an Organization loaded up
 * front through OrganizationAccess. Each entity gets a ReferenceRequest handler, so its Breeds
 * collection can be filled later, on demand, from a separate breed table, with the ids matched
 * against nodes in the competition's standards. The shared Database is the only state held; every
 * query builds its own command and reader. Entries of a default competition carry the handler too
 * but never get breeds resolved.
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
    internal class CompetitionOrganizationAccess
    {
        /// <summary>
        /// Used by every query here and passed to each OrganizationAccess created; the constructor
        /// does not check it for null, so a null only fails once a method first uses it.
        /// </summary>
        private Database db;

        public CompetitionOrganizationAccess(Database db)
        {
            this.db = db;
        }

        /// <summary>
        /// Chooses the table set by competition type; any other subtype leaves the list unchanged.
        /// </summary>
        public void FillCompetitionOrganizationsByCompetition(IList list, Competition competition)
        {
            // An as cast yields null for any other type, so a null competition also falls through
            // both branches and leaves the list unchanged.
            DefaultCompetition defaultCompetition = competition as DefaultCompetition;
            if (defaultCompetition != null)
            {
                FillCompetitionOrganizationsByDefaultCompetition(list, defaultCompetition);
            }
            else
            {
                OrganizationCompetition organizationCompetition = competition as OrganizationCompetition;
                if (organizationCompetition != null)
                {
                    FillCompetitionOrganizationsByOrganizationCompetition(list, organizationCompetition);
                }
            }
        }

        private void FillCompetitionOrganizationsByDefaultCompetition(IList list, DefaultCompetition competition)
        {
            OrganizationAccess organizationAccess = new OrganizationAccess(db);
            // Each linked organization must appear in this set, or the lookup in the loop throws
            // KeyNotFoundException; duplicate ids throw here.
            Dictionary<Guid, Organization> orgDictionary = organizationAccess.GetOrganizationsByCompetition(competition).ToDictionary(o => o.Id);

            // Rows come back ordered by link id, not by organization, so the list order is stable
            // across calls but unrelated to organization names.
            string commandText = "SELECT co.CompetitionOrganizationId, co.CompetitionId, co.OrganizationId " + Environment.NewLine +
                "FROM CompetitionOrganization co " + Environment.NewLine +
                "WHERE co.CompetitionId = " + db.BuildParameterName("CompetitionId") + " " + Environment.NewLine +
                "ORDER BY co.CompetitionOrganizationId";

            DbCommand command = db.GetSqlStringCommand(commandText);
            // The parameter name comes from the same BuildParameterName call and argument as in
            // the SQL text, so the two always match.
            SqlParameters.AddGuidParameter(db, command, db.BuildParameterName("CompetitionId"), competition.Id);

            // The using block closes the reader even when the dictionary lookup in the loop
            // throws.
            using (IDataReader reader = db.ExecuteReader(command))
            {
                // Assigned a fresh object on every row, so each list entry is a distinct instance.
                CompetitionOrganization competitionOrganization = null;

                while (reader.Read())
                {
                    competitionOrganization = new CompetitionOrganization();
                    competitionOrganization.Id = DataUtil.GetGuid(reader, "CompetitionOrganizationId");
                    // The competition object passed in is stored so the handler can later cast it
                    // back to OrganizationCompetition.
                    competitionOrganization.Competition = competition;

                    Guid orgId = DataUtil.GetGuid(reader, "OrganizationId");
                    competitionOrganization.Organization = orgDictionary[orgId];


                    // Attached here too; the handler resolves nothing for a default competition's
                    // entry, since only an OrganizationCompetition has standards to search.
                    competitionOrganization.ReferenceRequest += CompetitionOrganization_ReferenceRequest;

                    list.Add(competitionOrganization);
                }
            }
        }

        /// <summary>
        /// Mirrors the default path against the ClubCompetitionOrganization tables; the entity's Id
        /// here is the club link id, which the breed query later uses as its key.
        /// </summary>
        private void FillCompetitionOrganizationsByOrganizationCompetition(IList list, OrganizationCompetition competition)
        {
            OrganizationAccess organizationAccess = new OrganizationAccess(db);
            // Duplicate organization ids throw here, and a linked organization missing from this
            // set makes the lookup in the loop throw KeyNotFoundException.
            Dictionary<Guid, Organization> orgDictionary = organizationAccess.GetOrganizationsByCompetition(competition).ToDictionary(o => o.Id);

            string commandText = "SELECT co.ClubCompetitionOrganizationId, co.ClubCompetitionId, co.OrganizationId " + Environment.NewLine +
                "FROM ClubCompetitionOrganization co " + Environment.NewLine +
                "WHERE co.ClubCompetitionId = " + db.BuildParameterName("ClubCompetitionId") + " " + Environment.NewLine +
                "ORDER BY co.ClubCompetitionOrganizationId";

            DbCommand command = db.GetSqlStringCommand(commandText);
            SqlParameters.AddGuidParameter(db, command, db.BuildParameterName("ClubCompetitionId"), competition.Id);

            using (IDataReader reader = db.ExecuteReader(command))
            {
                CompetitionOrganization competitionOrganization = null;

                while (reader.Read())
                {
                    competitionOrganization = new CompetitionOrganization();
                    competitionOrganization.Id = DataUtil.GetGuid(reader, "ClubCompetitionOrganizationId");
                    competitionOrganization.Competition = competition;

                    Guid orgId = DataUtil.GetGuid(reader, "OrganizationId");
                    competitionOrganization.Organization = orgDictionary[orgId];

                    competitionOrganization.ReferenceRequest += CompetitionOrganization_ReferenceRequest;

                    list.Add(competitionOrganization);
                }
            }
        }

        /// <summary>
        /// Resolves breeds lazily by matching the stored breed ids against the competition's
        /// standards' node trees. Ids found in neither standard are silently dropped.
        /// </summary>
        private void CompetitionOrganization_ReferenceRequest(object sender, ReferenceRequestEventArgs e)
        {
            // The direct cast relies on the handler being attached only to CompetitionOrganization
            // instances, as both fill methods do; any other sender throws InvalidCastException.
            CompetitionOrganization competitionOrganization = (CompetitionOrganization)sender;
            // A default competition's entry has no standards to search, so its request resolves nothing.
            OrganizationCompetition organizationCompetition = competitionOrganization.Competition as OrganizationCompetition;
            if (organizationCompetition == null)
            {
                return;
            }

            // Any other property name is ignored and leaves the args untouched.
            if (e.PropertyName == "Breeds")
            {
                // A direct cast, so args of another type throw InvalidCastException; nodes are
                // appended to the existing collection, with no check for items already there.
                IList<Node> breeds = ((CollectionReferenceRequestEventArgs<Node>)e).ReferenceCollection;

                // Enumerated lazily, so the breed reader stays open while each FindNode call runs
                // inside the loop.
                IEnumerable<Guid> breedIds = GetBreedNodeIdsByCompetitionOrganization(competitionOrganization);
                foreach (Guid nodeId in breedIds)
                {
                    // Find node in breedHierarchy
                    Node node = GetNodeFromOrganizationCompetition(organizationCompetition, nodeId);
                    if (node != null)
                    {
                        breeds.Add(node);
                    }
                }
            }
        }

        /// <summary>
        /// Searches Standard1 first, then Standard2. With no Standard1, Standard2 is never searched
        /// and the result is null.
        /// </summary>
        private Node GetNodeFromOrganizationCompetition(OrganizationCompetition oc, Guid nodeId)
        {
            // For example, an id absent from Standard1 but present in Standard2 is still found;
            // the same id with Standard1 null returns null.
            if (oc.Standard1 != null)
            {
                Node node = oc.Standard1.FindNode(nodeId);
                if (node == null && oc.Standard2 != null)
                {
                    node = oc.Standard2.FindNode(nodeId);
                }
                return node;
            }
            return null;
        }

        /// <summary>
        /// Runs lazily: the query starts on first enumeration, and the reader stays open until the
        /// enumeration ends or is disposed.
        /// </summary>
        private IEnumerable<Guid> GetBreedNodeIdsByCompetitionOrganization(CompetitionOrganization co)
        {
            // The key is the entity's Id, and since the handler returns early for default
            // competitions, only club link ids reach this query.
            string commandText = "SELECT BreedId " + Environment.NewLine +
                "FROM ClubCompetitionOrganizationBreed " + Environment.NewLine +
                "WHERE ClubCompetitionOrganizationId = " + db.BuildParameterName("ClubCompetitionOrganizationId");

            // Both the command and the reader are disposed when the enumeration finishes, or when
            // its enumerator is disposed, which foreach does on leaving the loop.
            using (DbCommand cmd = db.GetSqlStringCommand(commandText))
            {
                SqlParameters.AddGuidParameter(db, cmd, db.BuildParameterName("ClubCompetitionOrganizationId"), co.Id);
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        yield return DataUtil.GetGuid(reader, "BreedId");
                    }
                }
            }
        }
    }
}
