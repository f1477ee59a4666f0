/*
 * Stores which breeds belong to which named group for a competition, keyed by text Guids.
 * AddToGroup first deletes the given breeds for the competition, then inserts one row per breed
 * with the group name, all inside one transaction. Reading streams the group name and breed id of
 * every row for a competition through a reusable select command.
 */
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace Wellatix.Klex.BasicDataAccess
{
    class SwissChampionBreedAccess : ISwissChampionBreedAccess
    {
        private Database db;

        /// <summary>
        /// Same text as BuildParameterName("CompetitionId"), so it can stand in for that name in
        /// every command below.
        /// </summary>
        private readonly string competitionIdParameter;


        public SwissChampionBreedAccess(Database db)
        {
            this.db = db;
            this.competitionIdParameter = db.BuildParameterName("CompetitionId");
        }

        private DbCommand CreateSelectCommand()
        {
            var cmd = db.GetSqlStringCommand(String.Format("SELECT GroupName, BreedId FROM SwissChampionBreed WHERE CompetitionId = {0}", db.BuildParameterName("CompetitionId")));
            // Declared without a value; callers set it per query with SetGuidParameterValue.
            db.AddInParameter(cmd, competitionIdParameter, DbType.String);
            return cmd;
        }

        public void AddToGroup(Guid competitionId, IEnumerable<Guid> breedIds, string groupName)
        {
            // A null or empty breed list returns before any command is built or any connection
            // opened.
            if (breedIds == null || !breedIds.Any())
            {
                return;
            }
            Guid[] removeBreedIds = breedIds.ToArray();
            // One parameter per breed: for three ids the IN list holds the provider-formatted
            // names for RemoveBreedId0, RemoveBreedId1 and RemoveBreedId2, each bound in the loop
            // below with the same index.
            string ids = string.Join(",", removeBreedIds.Select((id, index) => db.BuildParameterName("RemoveBreedId" + index)).ToArray());
            var removeCmd = db.GetSqlStringCommand(string.Format("DELETE FROM SwissChampionBreed WHERE CompetitionId = {0} AND BreedId in({1})", competitionIdParameter, ids));
            db.AddGuidParameter(removeCmd, competitionIdParameter, competitionId);
            for (int index = 0; index < removeBreedIds.Length; index++)
            {
                db.AddGuidParameter(removeCmd, db.BuildParameterName("RemoveBreedId" + index), removeBreedIds[index]);
            }

            var cmd = db.GetSqlStringCommand(String.Format("INSERT INTO SwissChampionBreed (CompetitionId, GroupName, BreedId) VALUES  ({0}, {1}, {2})", db.BuildParameterName("CompetitionId"), db.BuildParameterName("GroupName"), db.BuildParameterName("BreedId")));
            db.AddGuidParameter(cmd, competitionIdParameter, competitionId);
            db.AddInParameter(cmd, db.BuildParameterName("GroupName"), DbType.String, groupName);

            var spBreedId = db.BuildParameterName("BreedId");
            // Declared empty so the one insert command can be reused, with only the breed id
            // changed for each row.
            db.AddGuidParameter(cmd, spBreedId);

            using (var connection = db.CreateConnection())
            {
                connection.Open();
                // The delete and every insert share this transaction, so a failing insert also
                // undoes the delete.
                var transaction = connection.BeginTransaction();
                try
                {
                    db.ExecuteNonQuery(removeCmd, transaction);
                    // A null or empty group name only deletes, which takes the breeds out of
                    // whatever group they were in for this competition.
                    if (!string.IsNullOrEmpty(groupName))
                    {
                        foreach (var id in breedIds)
                        {
                            db.SetGuidParameterValue(cmd, spBreedId, id);
                            db.ExecuteNonQuery(cmd, transaction);
                        }
                    }
                    transaction.Commit();
                }
                catch
                {
                    // The exception is rethrown after rollback, so the caller learns that
                    // nothing changed.
                    transaction.Rollback();
                    throw;
                }
                finally
                {
                    if (connection.State == System.Data.ConnectionState.Open)
                    {
                        connection.Close();
                    }
                }
            }

        }

        /// <summary>
        /// An iterator, so the select runs on first enumeration; the reader stays open until
        /// enumeration ends or the caller stops early.
        /// </summary>
        public IEnumerable<SwissChampionBreed> GetSwissChampionBreedsByCompetition(Guid competitionId)
        {
            var cmd = CreateSelectCommand();
            db.SetGuidParameterValue(cmd, competitionIdParameter, competitionId);
            using (var reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    var result = new SwissChampionBreed();
                    result.BreedId = DataUtil.GetGuid(reader, "BreedId");
                    result.GroupName = DataUtil.GetValue<string>(reader, "GroupName");
                    yield return result;
                }
            }
        }
    }
}
