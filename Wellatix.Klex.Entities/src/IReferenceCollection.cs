using System.Collections.Generic;

namespace Wellatix.Klex.Entities
{
    /// <summary>
    /// Represents a reference collection that can differentiate between newly added, removed entities
    /// and entities that will be updated.
    /// </summary>
    /// <typeparam name="T">The type of the entities in the collection.</typeparam>
    public interface IReferenceCollection<T> : IList<T>
    {
        /// <summary>
        /// Gets the added entities.
        /// </summary>
        /// <returns>The entities that have been added.</returns>
        IEnumerable<T> GetAddedEntities();

        /// <summary>
        /// Gets the removed entities.
        /// </summary>
        /// <returns>The entities that have been removed.</returns>
        IEnumerable<T> GetRemovedEntities();

        /// <summary>
        /// Accepts the changes.
        /// </summary>
        void AcceptChanges();

        /// <summary>
        /// Rejects the changes.
        /// </summary>
        void RejectChanges();

        /// <summary>
        /// Gets a value indicating whether the collection has changed.
        /// </summary>
        bool HasChanged { get; }
    }
}
