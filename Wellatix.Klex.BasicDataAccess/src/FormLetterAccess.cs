/*
 * Loads form letters together with their vouchers, and writes them back by insert, update or
 * delete. Reading maps each row with CreateFormLetter, attaches the given exhibition, fills the
 * letter's vouchers through VoucherAccess and resets their change tracking with AcceptChanges.
 * Save picks Insert or Update from IsNew. Update rewrites all columns and then replays only
 * tracked voucher removals and additions; Insert numbers the letter MAX+1, inserts it, sets Id and
 * saves every voucher. Delete removes the voucher rows and then the letter row in one transaction
 * on its own connection.
 */
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Wellatix.Klex.BasicDataAccess
{
    /// <summary>
    /// Persists form letters together with their vouchers.
    /// </summary>
    class FormLetterAccess : IFormLetterAccess
    {
        /// <summary>
        /// Builds every command, parameter name and connection here; it is set once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly Database db;

        /// <summary>
        /// No null check is made here, so a null db only shows up when a method first uses it.
        /// </summary>
        public FormLetterAccess(Database db)
        {
            this.db = db;
        }

        /// <summary>
        /// Reads every FormLetter row; the exhibition is only attached to each letter, not used as
        /// a filter.
        /// </summary>
        public void FillFormLettersByExhibition(IList<FormLetter> list, Exhibition exhibition)
        {
            // Column names here must match the names CreateFormLetter reads, since every value is
            // looked up by name rather than by position.
            var sql = "SELECT FormLetterId, FormLetterName, Language, HeaderTitle, SenderAddress, CityDate, Subject, Text, VoucherTemplate, Salutation1, Salutation2, Salutation3, ContainsBreedSize, ContainsGender, ContainsAgeClass, ContainsCategory FROM FormLetter";
            // One VoucherAccess over the same Database serves every letter in the loop.
            VoucherAccess voucherAccess = new VoucherAccess(this.db);
            // Both the command and the reader are disposed when the loop ends or an exception
            // leaves it.
            using (DbCommand cmd = this.db.GetSqlStringCommand(sql))
            using (IDataReader reader = this.db.ExecuteReader(cmd))
            {
                // An empty table adds nothing, and rows are appended, so entries already in the
                // caller's list stay.
                while (reader.Read())
                {
                    FormLetter formLetter = CreateFormLetter(reader);
                    // Every letter from this call shares the same exhibition instance.
                    formLetter.Exhibition = exhibition;
                    // A separate voucher query per letter while the letter reader is still open.
                    voucherAccess.FillVouchersByFormLetter(formLetter.Vouchers, formLetter);
                    // Marks the loaded vouchers as unchanged so a later Update does not treat them
                    // as added.
                    formLetter.Vouchers.AcceptChanges();
                    // A letter is added only after its vouchers are loaded; if voucher loading
                    // throws, that letter is not added.
                    list.Add(formLetter);
                }
            }
        }

        /// <summary>
        /// Reads one row into a new entity; all lookups are by column name, so the SELECT order
        /// does not matter.
        /// </summary>
        private FormLetter CreateFormLetter(IDataReader reader)
        {
            FormLetter formLetter = new FormLetter();
            formLetter.Id = DataUtil.LongAsInt(reader, "FormLetterId");
            // The Language column maps to LanguageId, not to a language object.
            formLetter.LanguageId = DataUtil.GetValue<string>(reader, "Language");
            formLetter.Name = DataUtil.GetValue<string>(reader, "FormLetterName");
            formLetter.HeaderTitle = DataUtil.GetValue<string>(reader, "HeaderTitle");
            formLetter.SenderAddress = DataUtil.GetValue<string>(reader, "SenderAddress");
            formLetter.CityDate = DataUtil.GetValue<string>(reader, "CityDate");
            formLetter.Subject = DataUtil.GetValue<string>(reader, "Subject");
            formLetter.Text = DataUtil.GetValue<string>(reader, "Text");
            formLetter.VoucherTemplate = DataUtil.GetValue<string>(reader, "VoucherTemplate");

            // Null salutation columns leave the entity's default salutation value unchanged.
            if (reader["Salutation1"] != System.DBNull.Value)
            {
                // The cast does no range check, so a stored value with no matching enum member
                // still becomes that number as an enum value.
                formLetter.FormLetterSalutation1 = (FormLetterSalutation1)DataUtil.LongAsInt(reader, "Salutation1");
            }
            if (reader["Salutation2"] != System.DBNull.Value)
            {
                formLetter.FormLetterSalutation2 = (FormLetterSalutation2)DataUtil.LongAsInt(reader, "Salutation2");
            }
            if (reader["Salutation3"] != System.DBNull.Value)
            {
                formLetter.FormLetterSalutation3 = (FormLetterSalutation3)DataUtil.LongAsInt(reader, "Salutation3");
            }

            // These four flags are stored as numbers and read back as booleans. Update and Insert
            // write them with DbType.Boolean.
            formLetter.ContainsBreedSize = DataUtil.LongAsBool(reader, "ContainsBreedSize");
            formLetter.ContainsGender = DataUtil.LongAsBool(reader, "ContainsGender");
            formLetter.ContainsAgeClass = DataUtil.LongAsBool(reader, "ContainsAgeClass");
            formLetter.ContainsCategory = DataUtil.LongAsBool(reader, "ContainsCategory");

            // The returned letter has no Exhibition and no vouchers yet;
            // FillFormLettersByExhibition adds both.
            return formLetter;
        }

        /// <summary>
        /// IsNew decides between INSERT with a newly assigned id and UPDATE by the existing id.
        /// </summary>
        public void Save(FormLetter formLetter)
        {
            // IsNew comes from the entity. Insert sets Id, and Update needs that Id to find the
            // row.
            if (formLetter.IsNew)
            {
                Insert(formLetter);
            }
            else
            {
                Update(formLetter);
            }
        }

        /// <summary>
        /// Updates the letter's columns, then applies only voucher removals and additions tracked
        /// since the last AcceptChanges.
        /// </summary>
        private void Update(FormLetter formLetter)
        {
            // Only provider-built placeholder names enter the SQL text; every value travels as a
            // parameter.
            var sql = "UPDATE FormLetter SET Language = " + this.db.BuildParameterName("Language")
                                         + ", FormLetterName = " + db.BuildParameterName("FormLetterName")
                                         + ", HeaderTitle = " + db.BuildParameterName("HeaderTitle")
                                         + ", SenderAddress = " + db.BuildParameterName("SenderAddress")
                                         + ", CityDate = " + db.BuildParameterName("CityDate")
                                         + ", Subject = " + db.BuildParameterName("Subject")
                                         + ", Text = " + db.BuildParameterName("Text")
                                         + ", VoucherTemplate = " + db.BuildParameterName("VoucherTemplate")
                                         + ", Salutation1 = " + db.BuildParameterName("Salutation1")
                                         + ", Salutation2 = " + db.BuildParameterName("Salutation2")
                                         + ", Salutation3 = " + db.BuildParameterName("Salutation3")
                                         + ", ContainsBreedSize = " + db.BuildParameterName("ContainsBreedSize")
                                         + ", ContainsGender = " + db.BuildParameterName("ContainsGender")
                                         + ", ContainsAgeClass = " + db.BuildParameterName("ContainsAgeClass")
                                         + ", ContainsCategory = " + db.BuildParameterName("ContainsCategory")
                                         + " WHERE FormLetterId = " + this.db.BuildParameterName("FormLetterId");

            DbCommand cmd = db.GetSqlStringCommand(sql);
            // Parameters are added by name, so their order need not match the SQL text.
            db.AddInParameter(cmd, db.BuildParameterName("FormLetterId"), System.Data.DbType.Int32, formLetter.Id);
            db.AddInParameter(cmd, db.BuildParameterName("Language"), System.Data.DbType.String, formLetter.LanguageId);
            db.AddInParameter(cmd, db.BuildParameterName("FormLetterName"), System.Data.DbType.String, formLetter.Name);
            db.AddInParameter(cmd, db.BuildParameterName("HeaderTitle"), System.Data.DbType.String, formLetter.HeaderTitle);
            db.AddInParameter(cmd, db.BuildParameterName("SenderAddress"), System.Data.DbType.String, formLetter.SenderAddress);
            db.AddInParameter(cmd, db.BuildParameterName("CityDate"), System.Data.DbType.String, formLetter.CityDate);
            db.AddInParameter(cmd, db.BuildParameterName("Subject"), System.Data.DbType.String, formLetter.Subject);
            db.AddInParameter(cmd, db.BuildParameterName("Text"), System.Data.DbType.String, formLetter.Text);
            db.AddInParameter(cmd, db.BuildParameterName("VoucherTemplate"), System.Data.DbType.String, formLetter.VoucherTemplate);
            // The salutation enums are sent as Int32, the same integers CreateFormLetter casts
            // back on reading.
            db.AddInParameter(cmd, db.BuildParameterName("Salutation1"), System.Data.DbType.Int32, formLetter.FormLetterSalutation1);
            db.AddInParameter(cmd, db.BuildParameterName("Salutation2"), System.Data.DbType.Int32, formLetter.FormLetterSalutation2);
            db.AddInParameter(cmd, db.BuildParameterName("Salutation3"), System.Data.DbType.Int32, formLetter.FormLetterSalutation3);
            db.AddInParameter(cmd, db.BuildParameterName("ContainsBreedSize"), System.Data.DbType.Boolean, formLetter.ContainsBreedSize);
            db.AddInParameter(cmd, db.BuildParameterName("ContainsGender"), System.Data.DbType.Boolean, formLetter.ContainsGender);
            db.AddInParameter(cmd, db.BuildParameterName("ContainsAgeClass"), System.Data.DbType.Boolean, formLetter.ContainsAgeClass);
            db.AddInParameter(cmd, db.BuildParameterName("ContainsCategory"), System.Data.DbType.Boolean, formLetter.ContainsCategory);
            // The affected row count is ignored. If no row has this FormLetterId, nothing is
            // updated, no error is raised, and the voucher steps below still run.
            db.ExecuteNonQuery(cmd);
            // Created after the letter update, so the voucher changes below follow the letter
            // row's new values.
            VoucherAccess voucherAccess = new VoucherAccess(this.db);
            // Removals run before additions; none of this shares a transaction with the letter
            // update.
            foreach (Voucher voucher in formLetter.Vouchers.GetRemovedEntities())
            {
                // Each removed voucher is deleted on its own call.
                voucherAccess.Delete(voucher);
            }

            foreach (Voucher voucher in formLetter.Vouchers.GetAddedEntities())
            {
                // Only added vouchers are saved. A voucher that was edited in place but neither
                // added nor removed is not written by this loop.
                voucherAccess.Save(voucher);
            }
            // Clears the tracked additions and removals so the next save does not repeat them.
            formLetter.Vouchers.AcceptChanges();
        }

        /// <summary>
        /// Assigns the next FormLetterId by MAX+1, inserts the letter, then saves all its vouchers.
        /// </summary>
        private void Insert(FormLetter formLetter)
        {
            // The id is computed here instead of by the database, so it is known before the INSERT
            // and can be written back to the entity.
            string getIdSql = "SELECT max(FormLetterId) FROM FormLetter";
            object maxIdObject = this.db.ExecuteScalar(CommandType.Text, getIdSql);
            int id;
            // An empty table yields DBNull, so the first letter gets id 1; otherwise e.g. a
            // maximum of 7 gives 8.
            if (maxIdObject == System.DBNull.Value)
            {
                id = 1;
            }
            else
            {
                // Convert.ToInt32 accepts whichever numeric type the provider returns for MAX.
                id = System.Convert.ToInt32(maxIdObject) + 1;
            }

            // INSERT values are matched by position, so the column list and the VALUES list must
            // stay in the same order.
            var sql = "INSERT INTO FormLetter " +
                    "(FormLetterId, Language, FormLetterName, HeaderTitle, SenderAddress, CityDate, Subject, Text, VoucherTemplate, Salutation1, Salutation2, Salutation3, ContainsBreedSize, ContainsGender, ContainsAgeClass, ContainsCategory) " +
                    "VALUES (" + this.db.BuildParameterName("FormLetterId") +
                    ", " + this.db.BuildParameterName("Language") +
                    ", " + db.BuildParameterName("FormLetterName") +
                    ", " + db.BuildParameterName("HeaderTitle") +
                    ", " + db.BuildParameterName("SenderAddress") +
                    ", " + db.BuildParameterName("CityDate") +
                    ", " + db.BuildParameterName("Subject") +
                    ", " + db.BuildParameterName("Text") +
                    ", " + db.BuildParameterName("VoucherTemplate") +
                    ", " + db.BuildParameterName("Salutation1") +
                    ", " + db.BuildParameterName("Salutation2") +
                    ", " + db.BuildParameterName("Salutation3") +
                    ", " + db.BuildParameterName("ContainsBreedSize") +
                    ", " + db.BuildParameterName("ContainsGender") +
                    ", " + db.BuildParameterName("ContainsAgeClass") +
                    ", " + db.BuildParameterName("ContainsCategory") +
                    " )";

            DbCommand cmd = db.GetSqlStringCommand(sql);
            // Uses the local id, because formLetter.Id is assigned only after the insert succeeds.
            db.AddInParameter(cmd, db.BuildParameterName("FormLetterId"), System.Data.DbType.Int32, id);
            db.AddInParameter(cmd, db.BuildParameterName("Language"), System.Data.DbType.String, formLetter.LanguageId);
            db.AddInParameter(cmd, db.BuildParameterName("FormLetterName"), System.Data.DbType.String, formLetter.Name);
            db.AddInParameter(cmd, db.BuildParameterName("HeaderTitle"), System.Data.DbType.String, formLetter.HeaderTitle);
            db.AddInParameter(cmd, db.BuildParameterName("SenderAddress"), System.Data.DbType.String, formLetter.SenderAddress);
            db.AddInParameter(cmd, db.BuildParameterName("CityDate"), System.Data.DbType.String, formLetter.CityDate);
            db.AddInParameter(cmd, db.BuildParameterName("Subject"), System.Data.DbType.String, formLetter.Subject);
            db.AddInParameter(cmd, db.BuildParameterName("Text"), System.Data.DbType.String, formLetter.Text);
            db.AddInParameter(cmd, db.BuildParameterName("VoucherTemplate"), System.Data.DbType.String, formLetter.VoucherTemplate);
            db.AddInParameter(cmd, db.BuildParameterName("Salutation1"), System.Data.DbType.Int32, formLetter.FormLetterSalutation1);
            db.AddInParameter(cmd, db.BuildParameterName("Salutation2"), System.Data.DbType.Int32, formLetter.FormLetterSalutation2);
            db.AddInParameter(cmd, db.BuildParameterName("Salutation3"), System.Data.DbType.Int32, formLetter.FormLetterSalutation3);
            db.AddInParameter(cmd, db.BuildParameterName("ContainsBreedSize"), System.Data.DbType.Boolean, formLetter.ContainsBreedSize);
            db.AddInParameter(cmd, db.BuildParameterName("ContainsGender"), System.Data.DbType.Boolean, formLetter.ContainsGender);
            db.AddInParameter(cmd, db.BuildParameterName("ContainsAgeClass"), System.Data.DbType.Boolean, formLetter.ContainsAgeClass);
            db.AddInParameter(cmd, db.BuildParameterName("ContainsCategory"), System.Data.DbType.Boolean, formLetter.ContainsCategory);

            // If this insert throws, Id stays unchanged and no vouchers are saved.
            db.ExecuteNonQuery(cmd);

            // Set before the vouchers are saved, which may read the letter's new id.
            formLetter.Id = id;

            VoucherAccess voucherAccess = new VoucherAccess(this.db);
            // Every voucher is saved, not just tracked additions, because none of them exists in
            // the database for this new letter yet.
            foreach (Voucher voucher in formLetter.Vouchers)
            {
                voucherAccess.Save(voucher);
            }
            // After this, a later Update of the same letter finds no pending voucher additions to
            // repeat.
            formLetter.Vouchers.AcceptChanges();
        }

        /// <summary>
        /// Deletes the letter's vouchers, then the letter itself, in one transaction.
        /// </summary>
        public void Delete(FormLetter formLetter)
        {
            // The first statement removes all of the letter's vouchers, whether or not they are
            // loaded in the entity.
            var sql = "DELETE FROM Voucher WHERE FormLetterId = " + this.db.BuildParameterName("FormLetterId");
            DbCommand cmd = db.GetSqlStringCommand(sql);
            // Added once; both DELETE statements use this parameter.
            db.AddInParameter(cmd, db.BuildParameterName("FormLetterId"), System.Data.DbType.Int32, formLetter.Id);

            // The using block disposes the connection, and with it any uncommitted transaction,
            // even when an exception is rethrown.
            using (DbConnection connection = db.CreateConnection())
            {
                connection.Open();
                // The transaction is passed to each ExecuteNonQuery, so both statements run on
                // this opened connection.
                DbTransaction transaction = connection.BeginTransaction();
                try
                {
                    // Vouchers go first so no voucher row is left pointing at a deleted letter.
                    db.ExecuteNonQuery(cmd, transaction);

                    sql = "DELETE FROM FormLetter WHERE FormLetterId = " + this.db.BuildParameterName("FormLetterId");
                    // Reuses the command and its FormLetterId parameter with new SQL text.
                    cmd.CommandText = sql;

                    db.ExecuteNonQuery(cmd, transaction);
                    // Commits only after both deletes succeed. Afterwards the in-memory letter and
                    // its voucher collection are left as they were.
                    transaction.Commit();
                }
                catch
                {
                    // Undoes the voucher delete when the letter delete fails, so vouchers are not
                    // removed on their own.
                    transaction.Rollback();
                    // As in AddToGroup, the failure is passed on to the caller after rollback.
                    throw;
                }
            }
        }
    }
}
