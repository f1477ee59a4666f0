/*
 * Loads the judges of an exhibition into a list supplied by the caller and fills each judge's
 * boxes on request. FillJudgesByExhibition queries by exhibition id, maps each row with
 * CreateJudge, sets the judge's Exhibition to the given object and appends the judge. CreateJudge
 * subscribes to the judge's ReferenceRequest, so a later Boxes request is handled by
 * Judge_ReferenceRequest through a new BoxAccess on the same Database.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using Wellatix.Klex.Entities;
using System.Collections.Generic;
using System.Data;
using Wellatix.Klex.DataAccess;
using System;

namespace Wellatix.Klex.BasicDataAccess
{
    internal class JudgeAccess : EntityAccessBase, IJudgeAccess
    {
        readonly Database db;

        public JudgeAccess(Database db)
        {
            this.db = db;
        }

        #region IJudgeAccess Members

        /// <summary>
        /// Appends to the list without clearing it. The using block disposes the reader even if
        /// mapping a row throws.
        /// </summary>
        public void FillJudgesByExhibition(IList<Judge> list, Exhibition exhibition)
        {
            string sql = "SELECT JudgeId, ExhibitionId, FullName, CarrierName FROM Judge WHERE ExhibitionId = " +
                db.BuildParameterName("ExhibitionId");

            var command = db.GetSqlStringCommand(sql);

            // The exhibition id is bound as a parameter rather than concatenated into the SQL
            // text.
            SqlParameters.AddGuidParameter(db, command, db.BuildParameterName("ExhibitionId"), exhibition.Id);

            using (IDataReader reader = db.ExecuteReader(command))
            {
                while (reader.Read())
                {
                    Judge judge = CreateJudge(reader);
                    judge.Exhibition = exhibition;
                    list.Add(judge);
                }
            }
        }

        private Judge CreateJudge(IDataReader reader)
        {
            var judge = new Judge();

            judge.Id = reader.GetGuid("JudgeId");
            judge.CarrierName = reader.GetValue<string>("CarrierName");
            judge.FullName = reader.GetValue<string>("FullName");

            judge.ReferenceRequest += Judge_ReferenceRequest;

            return judge;
        }

        public void Judge_ReferenceRequest(object sender, ReferenceRequestEventArgs e)
        {
            // Property names other than Boxes are ignored, and Boxes with args of another type
            // throws.
            if (e.PropertyName == "Boxes")
            {
                var boxAccess = new BoxAccess(db);

                if (e is CollectionReferenceRequestEventArgs<Box> collectionEventArgs)
                    boxAccess.FillBoxesByJudge(collectionEventArgs.ReferenceCollection, (Judge) sender);
                else
                    throw new Exception(
                        "When requesting the referenced box for the Judge.Boxes property" +
                                        "the event args must be of type CollectionReferenceRequestEventArgs.");
            }
        }

        #endregion
    }
}
