/*
 * Loads the rooms of an exhibition into a list supplied by the caller. FillRoomsByExhibition
 * queries the Room table by exhibition id, maps each row with CreateExhibitionRoom, sets the
 * room's Exhibition to the given object and appends the room. Rooms get no ReferenceRequest
 * handler, so nothing further is loaded for them.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using Wellatix.Klex.Entities;
using System.Collections.Generic;
using System.Data;
using Wellatix.Klex.DataAccess;

namespace Wellatix.Klex.BasicDataAccess
{
    internal class RoomAccess : EntityAccessBase, IRoomAccess
    {
        Database db;

        public RoomAccess(Database db)
        {
            this.db = db;
        }

        #region ExhibitionRoomAccess Members

        /// <summary>
        /// Appends to the list without clearing it, so an exhibition with no rooms leaves the list
        /// unchanged.
        /// </summary>
        public void FillRoomsByExhibition(IList<Room> list, Exhibition exhibition)
        {
            string sql =
                "SELECT RoomId, ExhibitionId, RoomName FROM Room" +
                " WHERE ExhibitionId = " +
                db.BuildParameterName("ExhibitionId");

            var command = this.db.GetSqlStringCommand(sql);

            SqlParameters.AddGuidParameter(db, command, db.BuildParameterName("ExhibitionId"), exhibition.Id);

            IDataReader reader = this.db.ExecuteReader(command);
            while (reader.Read())
            {
                Room room = this.CreateExhibitionRoom(reader);
                room.Exhibition = exhibition;
                list.Add(room);
            }
            reader.Close();
        }

        /// <summary>
        /// Only the id and the name are mapped here, and the caller sets the Exhibition
        /// back-reference.
        /// </summary>
        private Room CreateExhibitionRoom(IDataReader reader)
        {
            var r = new Room();
            r.Id = reader.GetGuid("RoomId");
            r.RoomName = reader.GetValue<string>("RoomName");
            return r;
        }

        #endregion
    }
}
