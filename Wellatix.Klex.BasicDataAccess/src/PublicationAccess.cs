/*
 * Reads and inserts Publication rows for the web catalog. Reading joins through WebCatalogFile to
 * filter by catalog and streams rows lazily. Inserting computes the next id from the current
 * maximum, builds the column list and parameters from one table of column descriptions, and writes
 * the assigned id back to the caller's object.
 */
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities.Exhibitions;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace Wellatix.Klex.BasicDataAccess
{
    class PublicationAccess : IPublicationAccess
    {
        private readonly Database db;

        public PublicationAccess(Database db)
        {
            this.db = db ?? throw new ArgumentNullException("db");
        }

        /// <summary>
        /// This is an iterator, so the query runs only when the caller starts enumerating, not when
        /// the method is called.
        /// </summary>
        public IEnumerable<Publication> GetPublicationsByCatalog(int catalogId)
        {
            // The provider-specific parameter name is built once and reused in both the SQL text
            // and the parameter, so the two always match.
            string paramCatalog = db.BuildParameterName("CatalogId");
            DbCommand cmd = db.GetSqlStringCommand(String.Format("SELECT p.PublicationId, p.WebCatalogFileId, p.WebPublicationId, p.PublicationUtc FROM Publication p INNER JOIN WebCatalogFile f ON p.WebCatalogFileId = f.WebCatalogFileId WHERE f.CatalogId = {0}", paramCatalog));
            db.AddInParameter(cmd, paramCatalog, System.Data.DbType.Int32, catalogId);
            using (DbConnection conn = db.CreateConnection())
            {
                conn.Open();
                // Rows are yielded while the reader is open; the reader is disposed when
                // enumeration ends or the caller stops early.
                using (var reader = db.ExecuteReader(cmd))
                while (reader.Read())
                {
                    yield return new Publication
                    {
                        Id = DataUtil.LongAsInt(reader, 0),
                        WebCatalogFileId = DataUtil.LongAsInt(reader, 1),
                        WebPublicationId = reader.GetGuid(2),
                        PublicationUtc = DataUtil.StringAsDateTime(reader, 3)
                    };
                }
            }
        }

        public void AddCatalogPublication(Publication publication)
        {
            using (DbConnection conn = db.CreateConnection())
            {
                conn.Open();
                // The next id is taken from the current maximum rather than from the database, so
                // the insert relies on no other writer adding a row in between.
                object maxObject = db.ExecuteScalar(System.Data.CommandType.Text, "SELECT MAX(PublicationId) FROM Publication");
                // An empty table yields DBNull and the first id is 1; with a maximum of 41 the new
                // row gets 42. The cast requires the provider to return the maximum as a boxed
                // long.
                long nextPublicationId = (maxObject == DBNull.Value ? 1 : ((long)maxObject + 1));

                // One list drives the column names, the parameter names and the values, so their
                // order in the INSERT cannot drift apart. WebPublicationId is stored as lowercase
                // text and PublicationUtc as text from Format.FromDate.
                var columns = new[]
                {
                    new { Name = "PublicationId", DbType = System.Data.DbType.Int64, Value = (object)nextPublicationId },
                    new { Name = "WebCatalogFileId", DbType = System.Data.DbType.UInt64, Value = (object)publication.WebCatalogFileId },
                    new { Name = "WebPublicationId", DbType = System.Data.DbType.String, Value = (object)publication.WebPublicationId.ToString().ToLowerInvariant() },
                    new { Name = "PublicationUtc", DbType = System.Data.DbType.String, Value = (object)Format.FromDate(publication.PublicationUtc) }
                };
                var cmd = db.GetSqlStringCommand("INSERT INTO Publication ("
                    + string.Join(", ", columns.Select(d => d.Name))
                    + ") VALUES ("
                    + string.Join(", ", columns.Select(d => db.BuildParameterName(d.Name)))
                    + ")");
                // Each parameter is added under the same BuildParameterName result used in the
                // VALUES list above.
                Array.ForEach(columns, d => db.AddInParameter(cmd, db.BuildParameterName(d.Name), d.DbType, d.Value));

                db.ExecuteNonQuery(cmd);

                // The id is set only after the insert succeeds; if ExecuteNonQuery throws, the
                // publication keeps its old Id.
                publication.Id = (int)nextPublicationId;
            }
        }
    }
}
