using System;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client
{
	/// <summary>
	/// The item next to the selected one that it changes places with.
	/// </summary>
	public class MoveEventArgs : EventArgs
	{
		public MoveEventArgs(IMovable neighbour, MoveDirection direction)
		{
			Neighbour = neighbour;
			Direction = direction;
		}

		public IMovable Neighbour { get; }

		public MoveDirection Direction { get; }
	}
}
