namespace Wellatix.Klex.Entities
{
    /// <summary>
    /// Defines the interface for classes that can be reordered.
    /// </summary>
    public interface IMovable
    {
        /// <summary>
        /// Gets the sort order.
        /// </summary>
        int Sort { get; }
    }
}
