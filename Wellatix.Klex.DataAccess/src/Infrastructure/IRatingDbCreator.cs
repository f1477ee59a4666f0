/*
 * Declares asynchronous creation of a rating database at the given path.
 */
using System.Threading.Tasks;

namespace Wellatix.Klex.DataAccess.Infrastructure
{
    public interface IRatingDbCreator
    {
        Task CreateRatingDatabase(string dbPath);
    }
}
