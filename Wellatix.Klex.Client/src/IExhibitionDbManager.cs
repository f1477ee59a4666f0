using System;
using System.Threading.Tasks;

namespace Wellatix.Klex.Client
{
    /**
     * Manages the exhibition database files (i.e: download, check availability).
     */
    public interface IExhibitionDbManager
    {
        /**
         * If no planning database is available, it is tried to be downloaded.
         * If the existing database is too old, it is downloaded again.
         * If the up-to-date version cannot be downloaded, an error is thrown.
         * You can be sure, the vital databases are ready after this method.
         */
        Task AcquirePlanningDatabase(Guid exhibitionId);

        /**
         * Invokes AcquirePlanningDatabase and creates the rating database.
         */
        Task EnsureDatabasesReady(Guid exhibitionId);
    }
}
