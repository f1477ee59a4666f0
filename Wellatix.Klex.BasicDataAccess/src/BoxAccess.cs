/*
 * Persists Box rows and cascades each write to the animals in the box through the AnimalAccess
 * held in a field. The public batch methods UpdateBoxNumbers and UpdateJudges, and Update(Box),
 * open a connection and a transaction of their own, then hand that transaction to Insert or
 * Update, which pass it on to AnimalAccess, so a box and its animals commit or roll back together.
 * New ids come from the max BoxId plus one, read inside that transaction. Parameter names are
 * built once in the constructor and shared by every command. FillBoxesByJudge only reads, going
 * through RegistrationAccess, and UpdateJudge runs without a transaction.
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
    /// <summary>
    /// Writes Box rows, and writes the animals in each box through its own AnimalAccess within the
    /// same transaction.
    /// </summary>
    internal class BoxAccess : IBoxAccess
    {
        private readonly Database db;
        /// <summary>
        /// These names appear both in the SQL text and in the AddInParameter and SetParameterValue
        /// calls, so each command looks up its parameters by the same string it was built with.
        /// </summary>
        private readonly string boxIdParameter;
        private readonly string judgeIdParameter;
        private readonly string registrationIdParameter;
        private readonly string boxNumberParameter;

        /// <summary>
        /// Built from the same Database as this class; Insert and Update call it with their own
        /// transaction so animal rows join the box's save.
        /// </summary>
        private AnimalAccess animalAccess;

        public BoxAccess(Database db)
        {
            this.db = db;
            this.animalAccess = new AnimalAccess(db);

            this.boxIdParameter = db.BuildParameterName("BoxId");
            this.judgeIdParameter = db.BuildParameterName("JudgeId");
            this.registrationIdParameter = db.BuildParameterName("RegistrationId");
            this.boxNumberParameter = db.BuildParameterName("BoxNumber");
        }

        /// <summary>
        /// Loads all registrations of the judge's exhibition and keeps the boxes assigned to this
        /// judge, ordered by box number. Boxes without a judge are skipped.
        /// </summary>
        public void FillBoxesByJudge(IList<Box> list, Judge judge)
        {
            // Boxes are not queried here; they come from the registrations this call fills for the
            // judge's exhibition.
            var registrationAccess = new RegistrationAccess(this.db);
            var registrations = new List<Registration>();
            registrationAccess.FillRegistrationsByExhibition(registrations, judge.Exhibition);
            // The list is appended to and not cleared. For example, boxes numbered 7, 3 and 5 for
            // this judge are added as 3, 5, 7 after any items already in the list.
            foreach (var b in registrations.SelectMany(r => r.Boxes).Where(b => b.Judge?.Id == judge.Id).OrderBy(b => b.Number))
            {
                list.Add(b);
            }
        }

        /// <summary>
        /// New boxes are inserted in full, while existing boxes get only their number updated. Any
        /// failure rolls back and is rethrown, so the caller is told that
        /// nothing was saved.
        /// </summary>
        public void UpdateBoxNumbers(IEnumerable<Box> boxes)
        {
            // One command serves both loops below; only its parameter values change between
            // executions.
            using (DbCommand command = this.CreateUpdateBoxNumberCommand())
            {
                using (DbConnection connection = this.db.CreateConnection())
                {
                    connection.Open();
                    DbTransaction transaction = connection.BeginTransaction();
                    try
                    {
                        // The command is bound to this connection and transaction before its first
                        // execution.
                        command.Transaction = transaction;
                        command.Connection = connection;

                        // Box numbers are unique: the boxes give theirs up first, so that they can
                        // change hands.
                        foreach (Box box in boxes.Where(b => !b.IsNew))
                        {
                            this.db.SetParameterValue(command, this.boxIdParameter, box.Id);
                            // Example of the swap this allows: box A holds 1 and box B holds 2;
                            // the first pass sets both to null, the second sets A to 2 and B to 1,
                            // so no two boxes ever hold 2 at once.
                            this.db.SetParameterValue(command, this.boxNumberParameter, null);
                            this.db.ExecuteNonQuery(command, transaction);
                        }

                        // The sequence is enumerated a second time here, in the caller's order.
                        foreach (Box box in boxes)
                        {
                            if (box.IsNew)
                            {
                                // Insert assigns the new id and also inserts every animal of the
                                // box in this transaction.
                                this.Insert(box, transaction);
                            }
                            else
                            {
                                this.db.SetParameterValue(command, this.boxIdParameter, box.Id);
                                this.db.SetParameterValue(command, this.boxNumberParameter, box.Number);
                                this.db.ExecuteNonQuery(command, transaction);
                            }
                        }

                        transaction.Commit();
                    }
                    catch
                    {
                        // The rollback also undoes the nulling pass, so existing boxes get their
                        // old numbers back.
                        transaction.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Works like UpdateBoxNumbers but writes JudgeId; a box without a judge gets a null
        /// JudgeId. Failures are also rolled back and rethrown.
        /// </summary>
        public void UpdateJudges(IEnumerable<Box> boxes)
        {
            using (DbCommand command = this.CreateUpdateJudgeCommand())
            {
                using (DbConnection connection = this.db.CreateConnection())
                {
                    connection.Open();
                    DbTransaction transaction = connection.BeginTransaction();
                    try
                    {
                        command.Transaction = transaction;
                        command.Connection = connection;

                        // Unlike UpdateBoxNumbers there is no clearing pass; each existing box
                        // gets its judge written once.
                        foreach (Box box in boxes)
                        {
                            if (box.IsNew)
                            {
                                this.Insert(box, transaction);
                            }
                            else
                            {
                                this.db.SetParameterValue(command, this.boxIdParameter, box.Id);
                                // A box with no judge passes null, which stores a null JudgeId.
                                SqlParameters.SetGuidParameterValue(this.db, command, this.judgeIdParameter, box.Judge?.Id);
                                this.db.ExecuteNonQuery(command, transaction);
                            }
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

        private DbCommand CreateUpdateBoxNumberCommand()
        {
            // The parameter names are concatenated into the text; the values travel only as
            // parameters.
            string sqlCommand = "UPDATE Box SET BoxNumber = " + this.boxNumberParameter + " WHERE BoxId = " + this.boxIdParameter;
            DbCommand command = this.db.GetSqlStringCommand(sqlCommand);
            this.db.AddInParameter(command, this.boxIdParameter, DbType.Int64);
            this.db.AddInParameter(command, this.boxNumberParameter, DbType.Int64);

            return command;
        }

        /// <summary>
        /// Runs outside any transaction, directly through the Database.
        /// </summary>
        public void UpdateJudge(Box box)
        {
            // A new command is built on each call.
            DbCommand command = this.CreateUpdateJudgeCommand();
            this.db.SetParameterValue(command, this.boxIdParameter, box.Id);
            SqlParameters.SetGuidParameterValue(this.db, command, this.judgeIdParameter, box.Judge?.Id);
            this.db.ExecuteNonQuery(command);
        }

        private DbCommand CreateUpdateJudgeCommand()
        {
            string sqlCommand = "UPDATE Box SET JudgeId = " + this.judgeIdParameter + " WHERE BoxId = " + this.boxIdParameter;
            DbCommand command = this.db.GetSqlStringCommand(sqlCommand);
            this.db.AddInParameter(command, this.boxIdParameter, DbType.Int64);
            SqlParameters.AddGuidParameter(this.db, command, this.judgeIdParameter);

            return command;
        }

        /// <summary>
        /// Opens its own connection and transaction around Update(Box, DbTransaction), so a failure
        /// rolls back the box row and every animal write together before rethrowing.
        /// </summary>
        public void Update(Box box)
        {
            using (DbConnection connection = this.db.CreateConnection())
            {
                connection.Open();

                DbTransaction transaction = connection.BeginTransaction();
                try
                {
                    this.Update(box, transaction);

                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Only new boxes are written; an existing box is left untouched.
        /// </summary>
        public void Save(Box box, DbTransaction transaction)
        {
            if (box.IsNew)
            {
                this.Insert(box, transaction);
            }
        }

        private DbCommand CreateMaxIdCommand()
        {
            // max() returns NULL on an empty table, which Insert turns into id 1.
            string sqlCommand = "SELECT max(BoxId) FROM Box";
            return this.db.GetSqlStringCommand(sqlCommand);
        }

        private DbCommand CreateInsertCommand()
        {
            // string.Format fills placeholders 0 to 3 with the parameter names in the column
            // order.
            string sqlCommand = "INSERT INTO Box (BoxId, JudgeId, RegistrationId, BoxNumber) VALUES ({0}, {1}, {2}, {3})";
            sqlCommand = string.Format(sqlCommand, this.boxIdParameter, this.judgeIdParameter, this.registrationIdParameter, this.boxNumberParameter);

            DbCommand command = this.db.GetSqlStringCommand(sqlCommand);
            this.db.AddInParameter(command, this.boxIdParameter, DbType.Int64);
            SqlParameters.AddGuidParameter(this.db, command, this.judgeIdParameter);
            SqlParameters.AddGuidParameter(this.db, command, this.registrationIdParameter);
            this.db.AddInParameter(command, this.boxNumberParameter, DbType.Int64);

            return command;
        }

        /// <summary>
        /// The next BoxId is max + 1, or 1 on an empty table. Animals are inserted only after
        /// box.Id is set, because AnimalAccess.Insert stores animal.Box.Id.
        /// </summary>
        public void Insert(Box box, DbTransaction transaction)
        {
            using (var maxCommand = this.CreateMaxIdCommand())
            using (var command = this.CreateInsertCommand())
            {
                maxCommand.Transaction = transaction;
                command.Transaction = transaction;

                // Because the max is read inside the transaction, boxes inserted earlier in it are
                // counted: with a largest id of 10, two new boxes in one UpdateBoxNumbers call get
                // 11 and then 12.
                object maxIdObject = this.db.ExecuteScalar(maxCommand, transaction);
                int maxId = 0;
                if (maxIdObject != DBNull.Value && maxIdObject != null)
                {
                    // The id is read as an int before the increment.
                    maxId = Convert.ToInt32(maxIdObject);
                }

                maxId++;
                this.db.SetParameterValue(command, this.boxIdParameter, maxId);
                this.db.SetParameterValue(command, this.boxNumberParameter, box.Number);
                SqlParameters.SetGuidParameterValue(this.db, command, this.judgeIdParameter, box.Judge?.Id);
                // box.Registration is dereferenced here, so a box must have a registration to be
                // inserted; a missing judge is stored as null.
                SqlParameters.SetGuidParameterValue(this.db, command, this.registrationIdParameter, box.Registration.Id);
                this.db.ExecuteNonQuery(command, transaction);
                // Set only after the row is written, since the animal inserts below read box.Id
                // through animal.Box.
                box.Id = maxId;
            }

            // Runs after the box commands are disposed but still in the caller's transaction.
            // Every animal is inserted regardless of its IsNew flag, and each insert takes its own
            // max AnimalId plus one.
            foreach (Animal animal in box.Animals)
            {
                this.animalAccess.Insert(animal, transaction);
            }
        }

        /// <summary>
        /// Every animal in the box is inserted or updated according to its IsNew flag, in the same
        /// transaction as the box.
        /// </summary>
        public void Update(Box box, DbTransaction transaction)
        {
            // Every column is rewritten, not just the changed ones, including RegistrationId and
            // BoxNumber.
            DbCommand command = this.CreateUpdateCommand();
            command.Transaction = transaction;

            this.db.SetParameterValue(command, this.boxIdParameter, box.Id);
            SqlParameters.SetGuidParameterValue(this.db, command, this.judgeIdParameter, box.Judge?.Id);
            SqlParameters.SetGuidParameterValue(this.db, command, this.registrationIdParameter, box.Registration.Id);
            this.db.SetParameterValue(command, this.boxNumberParameter, box.Number);
            // The box row is written before any animal, and all of it within the caller's
            // transaction.
            this.db.ExecuteNonQuery(command, transaction);

            foreach (var animal in box.Animals)
            {
                // AnimalAccess.Update also applies the added, changed and removed competition
                // entries of the animal.
                if (animal.IsNew)
                {
                    this.animalAccess.Insert(animal, transaction);
                }
                else
                {
                    this.animalAccess.Update(animal, transaction);
                }
            }
        }

        private DbCommand CreateUpdateCommand()
        {
            // BoxId takes placeholder 0 and sits in the WHERE clause, matching the argument order
            // used by CreateInsertCommand.
            string sqlCommand = "UPDATE Box SET JudgeId={1}, RegistrationId={2}, BoxNumber={3} WHERE BoxId={0}";
            sqlCommand = string.Format(sqlCommand, this.boxIdParameter, this.judgeIdParameter, this.registrationIdParameter, this.boxNumberParameter);

            DbCommand command = this.db.GetSqlStringCommand(sqlCommand);
            this.db.AddInParameter(command, this.boxIdParameter, DbType.Int64);
            SqlParameters.AddGuidParameter(this.db, command, this.judgeIdParameter);
            SqlParameters.AddGuidParameter(this.db, command, this.registrationIdParameter);
            this.db.AddInParameter(command, this.boxNumberParameter, DbType.Int64);

            return command;
        }
    }
}
