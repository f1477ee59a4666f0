namespace Wellatix.Klex.Entities
{
    /// <summary>
    /// Represents the interface of a provider which supplies references on entities.
    /// </summary>
    /// <typeparam name="T">The entity type.</typeparam>
    public interface IReferenceProvider<T>
    {
        /// <summary>
        /// Provides the reference in the supplied entity.
        /// </summary>
        /// <param name="entity">The entity on which to provide the reference.</param>
        /// <param name="referenceContainer">Container for storing the result of fetching the reference.</param>
        /// <param name="propertyName">Name of the property.</param>
        void ProvideReference(T entity, ReferenceContainer referenceContainer, string propertyName);
    }
}
