namespace Wellatix.Klex.Entities
{
	using System;

	/// <summary>
	/// A room of an exhibition.
	///</summary>
	/// <remarks>
	/// Wellatix.Klex.Entities.Room
	///</remarks>
	public class Room : EntityWithKey<Guid>
	{
		/// <summary>
		/// Gets or sets the name of the room.
		/// </summary>
		/// <value>
		/// The name of the room.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.Room.RoomName
		/// </remarks>
		public string RoomName
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the exhibition.
		/// </summary>
		/// <value>
		/// The exhibition.
		/// </value>
		/// <remarks>
		/// Wellatix.Klex.Entities.Room.Exhibition
		/// </remarks>
		public Exhibition Exhibition
		{
			get;
			set;
		}
	}
}
