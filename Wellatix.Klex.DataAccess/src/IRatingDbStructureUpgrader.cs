/*
 * Declares an asynchronous upgrade of the database at a path, and a Cancel call.
 */
using System.Threading.Tasks;

namespace Wellatix.Klex.DataAccess
{
    public interface IRatingDbStructureUpgrader
    {
        Task UpgradeDatabase(string dbPath);
        void Cancel();
    }
}
