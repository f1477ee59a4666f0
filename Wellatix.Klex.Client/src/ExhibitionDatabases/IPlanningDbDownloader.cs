using System;
using System.IO;
using System.Threading.Tasks;

namespace Wellatix.Klex.Client.ExhibitionDatabases
{
    /**
     * Responsibility: Reaching server and downloading stream of exhibition's planning database file.
     */    
    public interface IPlanningDbDownloader
    {
        /// <summary>
        /// The container may carry an error or cancelled authentication instead of a stream.
        /// </summary>
        Task<ResultContainer<Stream>> DownloadPlanningDatabase(Guid exhibitionId);
    }
}
