using Wellatix.Klex.Entities;

namespace Wellatix.Klex.DataAccess
{
    /// <summary>
    /// Persists a single animal.
    /// </summary>
    public interface IAnimalAccess
    {
        void Save(Animal animal);
    }
}
