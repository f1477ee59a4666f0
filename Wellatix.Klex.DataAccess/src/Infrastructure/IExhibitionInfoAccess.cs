/*
 * Declares an asynchronous read of exhibition summary data from the database at a given path.
 */
using System.Threading.Tasks;

namespace Wellatix.Klex.DataAccess.Infrastructure
{
    public interface IExhibitionInfoAccess
    {
        Task<ExhibitionInfo> GetExhibitionInfo(string dbPath);
    }
}
