/*
 * Reads, inserts, updates and deletes rows of the Voucher table, building SQL from constant text
 * whose placeholders take the database's parameter names. FillVouchersByFormLetter loads the
 * vouchers of one form letter. Save routes to Insert or Update by the voucher's IsNew flag, and
 * Delete removes a row by id. Ids are integers that Insert assigns itself from the current
 * maximum.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections.Generic;
using System.Data;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities.Exhibitions;

namespace Wellatix.Klex.BasicDataAccess
{
    internal class VoucherAccess : IVoucherAccess
    {
        private readonly Database db;

        public VoucherAccess(Database db)
        {
            this.db = db;
        }

        public void FillVouchersByFormLetter(IList<Voucher> list, FormLetter formLetter)
        {
            const string statementWithoutCondition =
                  "SELECT VoucherId, FormLetterId, Count, ObjectName, VoucherOrderType "
                + "FROM Voucher "
                + "WHERE FormLetterId = {0}";

            // The same built name is used for the placeholder and for the parameter below, so the
            // two match by construction.
            string statement = string.Format(statementWithoutCondition, db.BuildParameterName("FormLetterId"));

            var cmd = db.GetSqlStringCommand(statement);

            db.AddInParameter(cmd, db.BuildParameterName("FormLetterId"), DbType.Int64, formLetter.Id);

            using (var reader = db.ExecuteReader(cmd))
            {
                while (reader.Read())
                {
                    var voucher = new Voucher();

                    // Every voucher read here references the passed form letter object instead of
                    // one built from the FormLetterId column.
                    voucher.FormLetter = formLetter;
                    voucher.Id = DataUtil.LongAsInt(reader, "VoucherId");
                    voucher.Count = DataUtil.LongAsInt(reader, "Count");
                    voucher.ObjectName = DataUtil.GetValue<string>(reader, "ObjectName");
                    // The stored integer is cast straight to the enum, so an unknown number
                    // becomes an unnamed enum value rather than an error.
                    voucher.VoucherOrderType = (VoucherOrderType) DataUtil.GetValue<long>(reader, "VoucherOrderType");

                    list.Add(voucher);
                }
            }
        }

        public void Save(Voucher voucher)
        {
            if (voucher.IsNew)
            {
                Insert(voucher);
            }
            else
            {
                Update(voucher);
            }
        }

        /// <summary>
        /// Deletes by VoucherId only; when no row has that id the statement affects nothing.
        /// </summary>
        public void Delete(Voucher voucher)
        {
            const string statement = "DELETE FROM Voucher "
                + "WHERE VoucherId = {0}";

            string finalStatement = string.Format(statement, db.BuildParameterName("VoucherId"));
            var cmd = db.GetSqlStringCommand(finalStatement);

            db.AddInParameter(cmd, db.BuildParameterName("VoucherId"), DbType.Int64, voucher.Id);

            db.ExecuteNonQuery(cmd);
        }

        private void Insert(Voucher voucher)
        {
            // The new id is one more than the largest stored id: an empty table returns DBNull and
            // gives 1, and a maximum of 7 gives 8.
            const string statementForMaxId = "SELECT max(VoucherId) FROM Voucher";
            
            var maxIdObject = db.ExecuteScalar(CommandType.Text, statementForMaxId);

            int newId;

            if (maxIdObject == System.DBNull.Value)
            {
                newId = 1;
            }
            else
            {
                // Convert.ToInt32 throws OverflowException if the maximum exceeds the int range.
                newId = System.Convert.ToInt32(maxIdObject) + 1;
            }

            const string statement = "INSERT INTO Voucher (VoucherId, FormLetterId, Count, ObjectName, VoucherOrderType) "
                + "VALUES ({0}, {1}, {2}, {3}, {4})";

            string finalStatement = string.Format(statement,
                db.BuildParameterName("VoucherId"),
                db.BuildParameterName("FormLetterId"),
                db.BuildParameterName("Count"),
                db.BuildParameterName("ObjectName"),
                db.BuildParameterName("VoucherOrderType"));

            var cmd = db.GetSqlStringCommand(finalStatement);

            db.AddInParameter(cmd, db.BuildParameterName("VoucherId"), DbType.Int64, newId);
            db.AddInParameter(cmd, db.BuildParameterName("FormLetterId"), DbType.Int64, voucher.FormLetter.Id);
            db.AddInParameter(cmd, db.BuildParameterName("Count"), DbType.Int64, voucher.Count);
            db.AddInParameter(cmd, db.BuildParameterName("ObjectName"), DbType.String, voucher.ObjectName);
            // The enum is passed as an Int64 parameter value, matching how
            // FillVouchersByFormLetter reads it back as a long.
            db.AddInParameter(cmd, db.BuildParameterName("VoucherOrderType"), DbType.Int64, voucher.VoucherOrderType);

            db.ExecuteNonQuery(cmd);

            // The id is written back only after the insert succeeded, so a failed insert leaves
            // the voucher's id unchanged.
            voucher.Id = newId;
        }

        private void Update(Voucher voucher)
        {
            // FormLetterId is not in the SET list, so a voucher keeps the form letter it was
            // inserted with.
            const string statement = "UPDATE Voucher "
                + "SET Count = {0}, "
                + "ObjectName = {1}, "
                + "VoucherOrderType = {2} "
                + "WHERE VoucherId = {3}";

            string finalStatement = string.Format(statement,
                db.BuildParameterName("Count"),
                db.BuildParameterName("ObjectName"),
                db.BuildParameterName("VoucherOrderType"),
                db.BuildParameterName("VoucherId"));

            var cmd = db.GetSqlStringCommand(finalStatement);

            db.AddInParameter(cmd, db.BuildParameterName("VoucherId"), DbType.Int64, voucher.Id);
            db.AddInParameter(cmd, db.BuildParameterName("Count"), DbType.Int64, voucher.Count);
            db.AddInParameter(cmd, db.BuildParameterName("ObjectName"), DbType.String, voucher.ObjectName);
            db.AddInParameter(cmd, db.BuildParameterName("VoucherOrderType"), DbType.Int64, voucher.VoucherOrderType);

            db.ExecuteNonQuery(cmd);
        }
    }
}
