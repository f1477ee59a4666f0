/*
 * Declares an asynchronous read of WpfAppInfo from the database at a given path.
 */
using System.Threading.Tasks;

namespace Wellatix.Klex.DataAccess.Infrastructure
{
    public interface IPlanningDbWpfAppInfoAccess
    {
        Task<WpfAppInfo> GetWpfAppInfo(string dbPath);
    }
}
