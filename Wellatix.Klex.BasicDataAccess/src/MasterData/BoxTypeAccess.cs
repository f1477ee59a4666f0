/*
 * Loads box types with their dimensions and their per-language name and advice captions, building
 * the query through SqlQuery over BoxType outer-joined to BoxTypeCaption. Both readers sort by
 * BoxTypeId and language, start a new BoxType when the id in the row changes, and let PutCaptions
 * add that row's captions. GetSqlQuery returns a fresh query on each call, so a condition added
 * for one lookup never reaches another.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Collections.Generic;
using System.Data;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.BasicDataAccess.MasterData
{
    internal class BoxTypeAccess : IBoxTypeAccess
    {
        private readonly Database db;

        /// <summary>
        ///     Initializes a new instance of the <see cref="BoxTypeAccess" /> class.
        /// </summary>
        public BoxTypeAccess(Database db)
        {
            this.db = db;
        }

        public void FillBoxTypesByExhibition(IList<BoxType> list, Exhibition exhibition)
        {
            // With no conditions the query has no WHERE, so every box type is loaded; the ORDER BY
            // is appended after ToString because SqlQuery only knows fields, conditions and the
            // FROM clause.
            string statement = GetSqlQuery().ToString() + " ORDER BY bt.BoxTypeId, Language";

            var cmd = db.GetSqlStringCommand(statement);

            using (var reader = db.ExecuteReader(cmd))
            {
                BoxType boxType = null;

                while (reader.Read())
                {
                    if (boxType == null || boxType.Id != DataUtil.GetGuid(reader, "BoxTypeId"))
                    {
                        boxType = new BoxType();
                        InitBoxType(boxType, reader);
                        list.Add(boxType);
                    }

                    PutCaptions(reader, boxType);
                }
            }
        }

        public BoxType GetBoxTypeById(Guid id)
        {
            var boxTypeId = db.BuildParameterName("BoxTypeId");
            // Returns null when no row matches the id.
            BoxType boxType = null;

            var sqlQuery = GetSqlQuery();
            // With SQLite parameter naming this yields "... WHERE bt.BoxTypeId = $BoxTypeId ORDER
            // BY ...", and the same name is used when binding the Guid below.
            sqlQuery.Conditions.Add("bt.BoxTypeId = " + boxTypeId);

            string statement = sqlQuery.ToString() + " ORDER BY bt.BoxTypeId, Language";

            using (var cmd = db.GetSqlStringCommand(statement))
            {
                SqlParameters.AddGuidParameter(db, cmd, boxTypeId, id);

                using (var reader = db.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        // The filter leaves only one id, so this branch runs on the first row and
                        // later rows only add captions.
                        if (boxType == null || boxType.Id != DataUtil.GetGuid(reader, "BoxTypeId"))
                        {
                            boxType = new BoxType();
                            InitBoxType(boxType, reader);
                        }

                        PutCaptions(reader, boxType);
                    }
                }
            }

            return boxType;
        }

        private void PutCaptions(IDataReader reader, BoxType boxType)
        {
            var name = DataUtil.GetValue<string>(reader, "BoxTypeName");
            var advice = DataUtil.GetValue<string>(reader, "Advice");
            var language = DataUtil.GetValue<string>(reader, "Language");

            // A row adds a caption only when its language and that text are both non-blank; name
            // and advice are checked separately, so one row can add one caption without the other.
            if (string.IsNullOrWhiteSpace(language) == false && string.IsNullOrWhiteSpace(name) == false)
            {
                boxType.NameCaptions.Add(new Caption() { LanguageId = language, Text = name });
            }

            if (string.IsNullOrWhiteSpace(language) == false && string.IsNullOrWhiteSpace(advice) == false)
            {
                boxType.AdviceCaptions.Add(new Caption() { LanguageId = language, Text = advice });
            }
        }

        private void InitBoxType(BoxType boxType, IDataReader reader)
        {
            boxType.Id = DataUtil.GetGuid(reader, "BoxTypeId");
            // Dimensions are read as nullable longs and narrowed to int?, so a null column stays
            // null.
            boxType.Length = (int?)DataUtil.GetValue<long?>(reader, "Length");
            boxType.Width = (int?)DataUtil.GetValue<long?>(reader, "Width");
            boxType.Height = (int?)DataUtil.GetValue<long?>(reader, "Height");
            boxType.AdditionalDimension = DataUtil.GetValue<string>(reader, "AdditionalDimension");
        }

        private SqlQuery GetSqlQuery()
        {
            return new SqlQuery
            {
                From = "BoxType bt LEFT OUTER JOIN BoxTypeCaption c ON bt.BoxTypeId = c.BoxTypeId",
                OutputFields =
                {
                    "bt.BoxTypeId",
                    "Length",
                    "Width",
                    "Height",
                    "AdditionalDimension",
                    "c.Language",
                    "c.BoxTypeName",
                    "c.Advice",
                },
            };
        }
    }
}
