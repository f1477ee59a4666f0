/*
 * Writes animals and their competition entries to the Animal and AnimalCompetition tables through
 * an Enterprise Library Database, and offers static helpers that read an animal's judgement and
 * status back from a data reader. Parameter names are built once in the constructor and reused in
 * the SQL text and when parameters are bound. Save and the list form of Update each open a
 * connection and a transaction and pass it to Insert or Update. Those write the Animal row first,
 * then sync the entry rows through InsertAnimalCompetitions, UpdateAnimalCompetitions and
 * DeleteAnimalCompetitions. Last, they call AcceptChanges on the entry collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Wellatix.Klex.BasicDataAccess
{
    internal class AnimalAccess : IAnimalAccess
    {
        /// <summary>
        /// Every command runs on this Database; writes go through the transaction passed in, not
        /// through a connection held here.
        /// </summary>
        private readonly Database db;
        /// <summary>
        /// Provider-specific names from BuildParameterName, used both inside the SQL text and as
        /// the keys when parameters are added and set, so the two match.
        /// </summary>
        private readonly string animalIdParameter;
        private readonly string genderParameter;
        private readonly string colorIdParameter;
        private readonly string ratingParameter;
        private readonly string verbalIdParameter;
        private readonly string salesPriceParameter;
        private readonly string boxIdParameter;
        private readonly string statusParameter;

        public AnimalAccess(Database db)
        {
            this.db = db;
            this.animalIdParameter = db.BuildParameterName("AnimalId");
            this.genderParameter = db.BuildParameterName("Gender");
            this.colorIdParameter = db.BuildParameterName("ColorId");
            this.ratingParameter = db.BuildParameterName("Rating");
            this.verbalIdParameter = db.BuildParameterName("VerbalId");
            this.salesPriceParameter = db.BuildParameterName("SalesPrice");
            this.boxIdParameter = db.BuildParameterName("BoxId");
            this.statusParameter = db.BuildParameterName("Status");
        }

        /// <summary>
        /// Reads the judgement the way Insert and Update write it: the points of a numeric
        /// standard, else the standard's verbal with the stored id.
        /// </summary>
        internal static void SetJudgement(Animal animal, IDataReader reader)
        {
            // The animal must have Box.Registration.Unit.Standard loaded; the standard's
            // RatingMode decides which column is read.
            var standard = animal.Box.Registration.Unit.Standard;
            if (standard.RatingMode == RatingMode.Numeric)
            {
                // A null Rating column gives no judgement; a stored 87.5 becomes a NumericRating
                // of 87.5.
                var rating = DataUtil.GetValue<double?>(reader, "Rating");
                animal.Judgement = rating.HasValue ? new NumericRating(rating.Value) : (IRating)null;
            }
            else
            {
                var verbalId = DataUtil.GetValue<string>(reader, "VerbalId");
                // VerbalId is read as text: Guid.Parse throws on a malformed value, and
                // SingleOrDefault gives null when no verbal of the standard has that id and throws
                // if more than one has it.
                animal.Judgement = verbalId == null ? null : standard.Verbals.SingleOrDefault(v => v.Id == Guid.Parse(verbalId));
            }
        }

        /// <summary>
        /// A null Status column reads as Valid, so rows without a stored status count as present
        /// animals.
        /// </summary>
        internal static void SetStatus(Animal animal, IDataReader reader)
        {
            var status = DataUtil.GetValue<long?>(reader, "Status");
            if (status != null)
            {
                // The stored integer is narrowed to byte before the enum cast, so a stored 2
                // becomes (AnimalStatus)2.
                animal.Status = (AnimalStatus)(byte)status;
            }
            else
            {
                animal.Status = AnimalStatus.Valid;
            }
        }

        /// <summary>
        /// Needs an open transaction; the id lookup, the Animal row and the entry rows all go
        /// through it, so a rollback by the caller undoes all of them.
        /// </summary>
        public void Insert(Animal animal, DbTransaction transaction)
        {
            using (var maxCommand = CreateMaxIdCommand())
            using (var command = this.CreateInsertCommand())
            {
                maxCommand.Transaction = transaction;
                command.Transaction = transaction;

                // The new id is the current maximum plus one, read in the same transaction just
                // before the insert.
                object maxIdObject = this.db.ExecuteScalar(maxCommand, transaction);
                var maxId = 0;
                // On an empty table max() yields NULL, so maxId stays 0 and the first animal gets
                // id 1; with a stored maximum of 41 the new id is 42.
                if (maxIdObject != DBNull.Value && maxIdObject != null)
                {
                    maxId = Convert.ToInt32(maxIdObject);
                }

                maxId++;
                this.db.SetParameterValue(command, this.animalIdParameter, maxId);
                this.db.SetParameterValue(command, this.genderParameter, animal.Gender);
                SqlParameters.SetGuidParameterValue(this.db, command, this.colorIdParameter, animal.Color?.Id);

                // Only the column matching the standard's rating mode is assigned here; a missing
                // judgement, or one of the other type, is written as NULL.
                if (animal.Box.Registration.Unit.Standard.RatingMode == RatingMode.Numeric)
                {
                    if (animal.Judgement == null || !(animal.Judgement is NumericRating))
                    {
                        this.db.SetParameterValue(command, this.ratingParameter, null);
                    }
                    else
                    {
                        this.db.SetParameterValue(command, this.ratingParameter, animal.Judgement.Value);
                    }
                }
                else
                {
                    if (animal.Judgement == null || !(animal.Judgement is Verbal))
                    {
                        this.db.SetParameterValue(command, this.verbalIdParameter, null);
                    }
                    else
                    {
                        this.db.SetParameterValue(command, this.verbalIdParameter, ((Verbal)animal.Judgement).Id);
                    }
                }

                this.db.SetParameterValue(command, this.salesPriceParameter, animal.SalesPrice);
                this.db.SetParameterValue(command, this.boxIdParameter, animal.Box.Id);
                // The enum value is bound to an Int64 parameter.
                this.db.SetParameterValue(command, this.statusParameter, animal.Status);

                this.db.ExecuteNonQuery(command, transaction);

                // The id is assigned only after the row is written, and before
                // InsertAnimalCompetitions, which reads animal.Id into its AnimalId parameter when
                // it builds its command.
                animal.Id = maxId;

                this.InsertAnimalCompetitions(animal, transaction);

                // Reached only after the row and all entries were written; an exception earlier
                // skips it and leaves the collection's tracked changes as they were.
                animal.AnimalCompetitions.AcceptChanges();
            }
        }

        private DbCommand CreateMaxIdCommand()
        {
            string sqlCommand = "SELECT max(AnimalId) FROM Animal";
            return this.db.GetSqlStringCommand(sqlCommand);
        }

        private DbCommand CreateInsertCommand()
        {
            // The placeholders {0} to {7} are filled with the built parameter names, so the SQL
            // holds names only and the values are bound separately.
            string sqlCommand = @"INSERT INTO Animal (AnimalId, Gender, ColorId, Rating, VerbalId, SalesPrice, BoxId, Status) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7})";
            sqlCommand = string.Format(sqlCommand, this.animalIdParameter, this.genderParameter, this.colorIdParameter, this.ratingParameter, this.verbalIdParameter, this.salesPriceParameter, this.boxIdParameter, this.statusParameter);

            var command = this.db.GetSqlStringCommand(sqlCommand);
            // Parameters get types but no values here; Insert sets each value before executing.
            this.db.AddInParameter(command, this.animalIdParameter, DbType.Int64);
            this.db.AddInParameter(command, this.genderParameter, DbType.String);
            // ColorId and VerbalId go through the SqlParameters GUID helpers instead of a DbType.
            SqlParameters.AddGuidParameter(this.db, command, this.colorIdParameter);
            this.db.AddInParameter(command, this.ratingParameter, DbType.Double);
            SqlParameters.AddGuidParameter(this.db, command, this.verbalIdParameter);
            this.db.AddInParameter(command, this.salesPriceParameter, DbType.Double);
            this.db.AddInParameter(command, this.boxIdParameter, DbType.Int64);
            this.db.AddInParameter(command, this.statusParameter, DbType.Int64);

            return command;
        }
        
        /// <summary>
        /// Rewrites every column of the Animal row keyed by animal.Id, then syncs the entry rows in
        /// order: added entries are inserted, the rest updated, removed ones deleted.
        /// </summary>
        public void Update(Animal animal, DbTransaction transaction)
        {
            using (var command = this.CreateUpdateCommand())
            {
                command.Transaction = transaction;

                // animal.Id is the key in the WHERE clause; if no row has that id, the UPDATE
                // changes nothing and raises no error.
                this.db.SetParameterValue(command, this.animalIdParameter, animal.Id);
                this.db.SetParameterValue(command, this.genderParameter, animal.Gender);
                SqlParameters.SetGuidParameterValue(this.db, command, this.colorIdParameter, animal.Color?.Id);
                if (animal.Box.Registration.Unit.Standard.RatingMode == RatingMode.Numeric)
                {
                    if (animal.Judgement == null || !(animal.Judgement is NumericRating))
                    {
                        this.db.SetParameterValue(command, this.ratingParameter, null);
                    }
                    else
                    {
                        this.db.SetParameterValue(command, this.ratingParameter, animal.Judgement.Value);
                    }
                }
                else
                {
                    if (animal.Judgement == null || !(animal.Judgement is Verbal))
                    {
                        this.db.SetParameterValue(command, this.verbalIdParameter, null);
                    }
                    else
                    {
                        this.db.SetParameterValue(command, this.verbalIdParameter, ((Verbal)animal.Judgement).Id);
                    }
                }

                this.db.SetParameterValue(command, this.salesPriceParameter, animal.SalesPrice);
                this.db.SetParameterValue(command, this.boxIdParameter, animal.Box.Id);
                this.db.SetParameterValue(command, this.statusParameter, animal.Status);
                this.db.ExecuteNonQuery(command, transaction);

                // UpdateAnimalCompetitions skips the entries GetAddedEntities returns, so added
                // entries are written only by this insert.
                this.InsertAnimalCompetitions(animal, transaction);
                this.UpdateAnimalCompetitions(animal, transaction);
                this.DeleteAnimalCompetitions(animal, transaction);
            }

            animal.AnimalCompetitions.AcceptChanges();
        }
        
        private DbCommand CreateUpdateCommand()
        {
            // {0} sits in the WHERE clause, which lets the same argument order as the insert
            // command fill the placeholders.
            string sqlCommand = "UPDATE Animal SET Gender={1}, ColorId={2}, Rating={3}, VerbalId={4}, SalesPrice={5}, BoxId={6}, Status={7} WHERE AnimalId = {0}";
            sqlCommand = string.Format(sqlCommand, this.animalIdParameter, this.genderParameter, this.colorIdParameter, this.ratingParameter, this.verbalIdParameter, this.salesPriceParameter, this.boxIdParameter, this.statusParameter);

            var command = this.db.GetSqlStringCommand(sqlCommand);
            this.db.AddInParameter(command, this.animalIdParameter, DbType.Int64);
            this.db.AddInParameter(command, this.genderParameter, DbType.String);
            SqlParameters.AddGuidParameter(this.db, command, this.colorIdParameter);
            this.db.AddInParameter(command, this.ratingParameter, DbType.Double);
            SqlParameters.AddGuidParameter(this.db, command, this.verbalIdParameter);
            this.db.AddInParameter(command, this.salesPriceParameter, DbType.Double);
            this.db.AddInParameter(command, this.boxIdParameter, DbType.Int64);
            this.db.AddInParameter(command, this.statusParameter, DbType.Int64);

            return command;
        }

        /// <summary>
        /// Deletes the animal's AnimalCompetition rows before the Animal row, both in the given
        /// transaction, so no entry row is left with this AnimalId.
        /// </summary>
        public void Delete(Animal animal, DbTransaction transaction)
        {
            using (var command = this.CreateDeleteCommand())
            {
                command.Transaction = transaction;

                // Every entry of this animal is deleted, those marked as removed among them.
                using (var entriesCommand = this.db.GetSqlStringCommand("DELETE FROM AnimalCompetition WHERE AnimalId = " + this.animalIdParameter))
                {
                    this.db.AddInParameter(entriesCommand, this.animalIdParameter, DbType.Int64, animal.Id);
                    this.db.ExecuteNonQuery(entriesCommand, transaction);
                }

                this.db.SetParameterValue(command, this.animalIdParameter, animal.Id);
                this.db.ExecuteNonQuery(command, transaction);
            }
        }

        private DbCommand CreateDeleteCommand()
        {
            // The name built here equals animalIdParameter, the key the parameter is added and set
            // under.
            string sqlCommand = "DELETE FROM Animal WHERE AnimalId = " + this.db.BuildParameterName("AnimalId");

            var command = this.db.GetSqlStringCommand(sqlCommand);
            this.db.AddInParameter(command, this.animalIdParameter, DbType.Int64);

            return command;
        }

        /// <summary>
        /// One command is built and executed once per added entry; AnimalId is fixed from animal.Id
        /// when the command is built, the other values are set again for each entry.
        /// </summary>
        private void InsertAnimalCompetitions(Animal animal, DbTransaction transaction)
        {
            string sqlCommand = "INSERT INTO AnimalCompetition (AnimalId, CompetitionId, IsBreedChampion, IsColorChampion, IsSwissChampion) VALUES (" + this.db.BuildParameterName("AnimalId") + ", " + this.db.BuildParameterName("CompetitionId") + ", " + this.db.BuildParameterName("IsBreedChampion") + ", " + this.db.BuildParameterName("IsColorChampion") + ", " + this.db.BuildParameterName("IsSwissChampion") + ")";

            DbCommand command = this.db.GetSqlStringCommand(sqlCommand);
            this.db.AddInParameter(command, this.db.BuildParameterName("AnimalId"), DbType.Int64, animal.Id);
            SqlParameters.AddGuidParameter(this.db, command, this.db.BuildParameterName("CompetitionId"));
            this.db.AddInParameter(command, this.db.BuildParameterName("IsBreedChampion"), DbType.Int64);
            this.db.AddInParameter(command, this.db.BuildParameterName("IsColorChampion"), DbType.Int64);
            this.db.AddInParameter(command, this.db.BuildParameterName("IsSwissChampion"), DbType.Int64);

            foreach (AnimalCompetition entity in animal.AnimalCompetitions.GetAddedEntities())
            {
                SqlParameters.SetGuidParameterValue(this.db, command, this.db.BuildParameterName("CompetitionId"), entity.Competition.Id);
                // Flags are stored as 1 or 0 in Int64 parameters; a breed champion gets
                // IsBreedChampion = 1.
                this.db.SetParameterValue(command, this.db.BuildParameterName("IsBreedChampion"), entity.IsBreedChampion ? 1 : 0);
                this.db.SetParameterValue(command, this.db.BuildParameterName("IsColorChampion"), entity.IsColorChampion ? 1 : 0);
                this.db.SetParameterValue(command, this.db.BuildParameterName("IsSwissChampion"), entity.IsSwissChampion ? 1 : 0);

                this.db.ExecuteNonQuery(command, transaction);

                // Marked as not new only after its row was written, so an entry whose insert
                // throws keeps its new flag.
                entity.SetIsNew(false);
            }
        }

        /// <summary>
        /// Rewrites the three champion flags of each entry that is not an added one, matching rows
        /// on AnimalId and CompetitionId.
        /// </summary>
        private void UpdateAnimalCompetitions(Animal animal, DbTransaction transaction)
        {
            string sqlCommand = "UPDATE AnimalCompetition SET IsBreedChampion = " + this.db.BuildParameterName("IsBreedChampion") + ", IsColorChampion = " + this.db.BuildParameterName("IsColorChampion") + ", IsSwissChampion = " + this.db.BuildParameterName("IsSwissChampion") + " WHERE AnimalId = " + this.db.BuildParameterName("AnimalId") + " and CompetitionId = " + this.db.BuildParameterName("CompetitionId");

            DbCommand command = this.db.GetSqlStringCommand(sqlCommand);
            this.db.AddInParameter(command, this.db.BuildParameterName("AnimalId"), DbType.Int64, animal.Id);
            SqlParameters.AddGuidParameter(this.db, command, this.db.BuildParameterName("CompetitionId"));
            this.db.AddInParameter(command, this.db.BuildParameterName("IsBreedChampion"), DbType.Int64);
            this.db.AddInParameter(command, this.db.BuildParameterName("IsColorChampion"), DbType.Int64);
            this.db.AddInParameter(command, this.db.BuildParameterName("IsSwissChampion"), DbType.Int64);

            // Materialised once, so the Contains check for each entry does not call
            // GetAddedEntities again.
            var addedEntities = animal.AnimalCompetitions.GetAddedEntities().ToList();
            foreach (AnimalCompetition entity in animal.AnimalCompetitions)
            {
                // Every non-added entry is written, whether or not its flags changed.
                if (!addedEntities.Contains(entity))
                {
                    SqlParameters.SetGuidParameterValue(this.db, command, this.db.BuildParameterName("CompetitionId"), entity.Competition.Id);
                    this.db.SetParameterValue(command, this.db.BuildParameterName("IsBreedChampion"), entity.IsBreedChampion ? 1 : 0);
                    this.db.SetParameterValue(command, this.db.BuildParameterName("IsColorChampion"), entity.IsColorChampion ? 1 : 0);
                    this.db.SetParameterValue(command, this.db.BuildParameterName("IsSwissChampion"), entity.IsSwissChampion ? 1 : 0);
                    this.db.ExecuteNonQuery(command, transaction);
                }
            }
        }

        /// <summary>
        /// Deletes one row per entry GetRemovedEntities returns, matched on AnimalId and
        /// CompetitionId; an entry with no matching row deletes nothing.
        /// </summary>
        private void DeleteAnimalCompetitions(Animal animal, DbTransaction transaction)
        {
            string sqlCommand = "DELETE FROM AnimalCompetition WHERE AnimalId = " + this.db.BuildParameterName("AnimalId") + " and CompetitionId = " + this.db.BuildParameterName("CompetitionId");

            DbCommand command = this.db.GetSqlStringCommand(sqlCommand);
            this.db.AddInParameter(command, this.db.BuildParameterName("AnimalId"), DbType.Int32, animal.Id);
            SqlParameters.AddGuidParameter(this.db, command, this.db.BuildParameterName("CompetitionId"));

            foreach (AnimalCompetition entity in animal.AnimalCompetitions.GetRemovedEntities())
            {
                SqlParameters.SetGuidParameterValue(this.db, command, this.db.BuildParameterName("CompetitionId"), entity.Competition.Id);
                this.db.ExecuteNonQuery(command, transaction);
            }
        }

        /// <summary>
        /// Chooses Insert for a new animal and Update otherwise, on a connection and transaction of
        /// its own.
        /// </summary>
        public void Save(Animal animal)
        {
            using (DbConnection connection = this.db.CreateConnection())
            {
                connection.Open();

                {
                    DbTransaction transaction = connection.BeginTransaction();
                    try
                    {
                        if (animal.IsNew)
                        {
                            this.Insert(animal, transaction);
                        }
                        else
                        {
                            this.Update(animal, transaction);
                        }

                        // Commits only after every write succeeded; any exception rolls back and
                        // is rethrown unchanged.
                        transaction.Commit();
                    }
                    catch
                    {
                        transaction.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the animals in one transaction; a failure leaves all of them unchanged.
        /// </summary>
        public void Update(IEnumerable<Animal> animals)
        {
            // One connection and transaction cover the whole list; an empty list commits a
            // transaction with no writes.
            using (DbConnection connection = this.db.CreateConnection())
            {
                connection.Open();
                DbTransaction transaction = connection.BeginTransaction();
                try
                {
                    foreach (var animal in animals)
                    {
                        this.Update(animal, transaction);
                    }

                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }
    }
}
