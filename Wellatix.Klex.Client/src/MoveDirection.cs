/*
 * Direction of a move: Up or Down.
 */
namespace Wellatix.Klex.Client
{
	public enum MoveDirection
	{
		Up,
		Down
	}
}
