using System.Collections.Generic;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.DataAccess
{
    /// <summary>
    /// Persists a single animal, or several in one transaction.
    /// </summary>
    public interface IAnimalAccess
    {
        void Save(Animal animal);

        void Update(IEnumerable<Animal> animals);
    }
}
