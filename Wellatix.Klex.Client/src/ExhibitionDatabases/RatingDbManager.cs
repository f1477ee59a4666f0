/*
 * Makes sure the rating database file at targetPath exists and is at the running application's
 * version. A missing file is created and then checked again through the same method. An existing
 * file whose stored version is lower than the entry assembly version is handed to the structure
 * upgrader.
 */
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.DataAccess.Infrastructure;
using System.IO;
using System.Threading.Tasks;
using System.Reflection;
using System;

namespace Wellatix.Klex.Client.ExhibitionDatabases
{
    /**
     * Manages the rating database file of an exhibition.
     */
    public class RatingDbManager
    {
        private readonly IRatingDbCreator ratingDbCreator;
        private readonly Wellatix.Klex.DataAccess.Infrastructure.IRatingDbVersionAccess versionAccess;
        private readonly IRatingDbStructureUpgrader dbStructureUpgrader;
        private readonly string targetPath;

        public RatingDbManager(IRatingDbCreator ratingDbCreator, Wellatix.Klex.DataAccess.Infrastructure.IRatingDbVersionAccess versionAccess,
            IRatingDbStructureUpgrader dbStructureUpgrader, string targetPath)
        {
            this.ratingDbCreator = ratingDbCreator;
            this.versionAccess = versionAccess;
            this.dbStructureUpgrader = dbStructureUpgrader;
            this.targetPath = targetPath;
        }

        public async Task EnsureDatabaseReady()
        {
            if (File.Exists(targetPath))
            {
                if (await RatingDatabaseNeedsUpgrade())
                {
                    await dbStructureUpgrader.UpgradeDatabase(targetPath);
                }
            }
            else
            {
                await CreateRatingDatabase();
                // The recursive call re-enters with the file now present, so a newly created
                // database still goes through the version check and upgrade.
                await EnsureDatabaseReady();
            }
        }

        /**
         * Transaction of creating empty database, deleting corrupted database file on failure.
         */
         public async Task CreateRatingDatabase()
        {
            // A failed creation deletes any partial file and rethrows, so a later
            // EnsureDatabaseReady starts again from a missing file instead of a broken one.
            try
            {
                await ratingDbCreator.CreateRatingDatabase(targetPath);
            }
            catch
            {
                if (File.Exists(targetPath))
                {
                    File.Delete(targetPath);
                }

                throw;
            }
        }

        private async Task<bool> RatingDatabaseNeedsUpgrade()
        {
            var version = await versionAccess.GetRatingDatabaseVersion(targetPath);

            return version < AppVersion;
        }

        private Version AppVersion => Assembly.GetEntryAssembly().GetName().Version;
    }
}
