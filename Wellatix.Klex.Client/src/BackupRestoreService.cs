/*
 * Backs up the directory held by the shared ExhibitionStorage as a zip, and restores a zip into a
 * new numbered exhibition directory. A restore extracts twice. The first extraction goes to a
 * scratch folder so the exhibition info can be read from its planning database. The second goes
 * into a fresh directory for that exhibition id, where the extracted planning file is deleted and
 * rebuilt by PlanningDbManager.RestoreFrom from the scratch copy. Failures return null, and the
 * scratch folder is deleted on every exit.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using Wellatix.Klex.Client.ExhibitionDatabases;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;
using Wellatix.Klex.DataAccess.Infrastructure;

namespace Wellatix.Klex.Client
{
    public class BackupRestoreService : IBackupRestoreService, IBackupService
    {
        private readonly IShell shell;
        private readonly IExhibitionInfoAccess exhibitionInfoAccess;
        private readonly ExhibitionStorage exhibitionStorage;
        private readonly Func<string, PlanningDbManager> createPlanningDbManager;

        public BackupRestoreService(
            IShell shell,
            IExhibitionInfoAccess exhibitionInfoAccess,
            ExhibitionStorage exhibitionStorage,
            Func<string, PlanningDbManager> createPlanningDbManager
            )
        {
            this.shell = shell;
            this.exhibitionInfoAccess = exhibitionInfoAccess;
            this.exhibitionStorage = exhibitionStorage;
            this.createPlanningDbManager = createPlanningDbManager;
        }

        /// <summary>
        /// Zips whatever directory is currently set on the shared ExhibitionStorage.
        /// ZipFile.CreateFromDirectory throws if a file already exists at targetPath.
        /// </summary>
        public void CreateBackup(string targetPath)
        {
            ZipFile.CreateFromDirectory(exhibitionStorage.ExhibitionDirectory, targetPath);
        }

        public async Task<RestoreExhibitionInfo> RestoreBackup(string zipPath)
        {
            // A random name under the user temp path, so each restore gets its own scratch folder.
            var tempDirectory = GetTemporaryDirectory();
            string targetDirectory = null;
            try
            {
                Directory.CreateDirectory(tempDirectory);
                ZipFile.ExtractToDirectory(zipPath, tempDirectory);

                var planningDatabasePath = ExhibitionStorage.FindPlanningDatabasePath(tempDirectory);

                if (string.IsNullOrWhiteSpace(planningDatabasePath))
                {
                    shell.ShowError(Translator.Instance.Captions["invalidBackupError"]);
                    return null;
                }

                var exhibitionInfo = await exhibitionInfoAccess.GetExhibitionInfo(planningDatabasePath);

                // The directory is created before the second extraction. An id that already has
                // folders gets the next number, so any earlier copy of the same exhibition is kept
                // beside it.
                targetDirectory = ExhibitionStorage.NewExhibitionDirectory(exhibitionInfo.ExhibitionId);

                ZipFile.ExtractToDirectory(zipPath, targetDirectory);

                planningDatabasePath = ExhibitionStorage.FindPlanningDatabasePath(targetDirectory);
                // The extracted planning file is removed so that RestoreFrom builds the database
                // at that path from the scratch copy rather than using the file taken directly
                // from the zip.
                await Retry.DoWhenPossible(() => File.Delete(planningDatabasePath));

                var status = await
                    createPlanningDbManager(planningDatabasePath)
                        .RestoreFrom(ExhibitionStorage.PlanningDbPath(tempDirectory));

                // Any status other than Usable discards the new directory and returns null without
                // showing an error.
                if (status != PlanningDbStatus.Usable)
                {
                    await Retry.DoWhenPossible(() => Directory.Delete(targetDirectory, true));
                    return null;
                }

                return new RestoreExhibitionInfo {
                    ExhibitionId = exhibitionInfo.ExhibitionId, 
                    ExhibitionName = exhibitionInfo.ExhibitionName,
                    ExhibitionDirectory = targetDirectory, 
                    StartDate = exhibitionInfo.StartDate,
                    EndDate = exhibitionInfo.EndDate,
                    City = exhibitionInfo.City
                };
            }
            catch
            {
                // targetDirectory is still null if the failure happened before it was created, and
                // then only the scratch folder is removed.
                if (targetDirectory != null && Directory.Exists(targetDirectory))
                {
                    await Retry.DoWhenPossible(() => Directory.Delete(targetDirectory, true));
                }

                shell.ShowError(Translator.Instance.Captions["invalidBackupError"]);
            }
            finally
            {
                // Also runs on the early returns, so the scratch extraction is removed on those
                // paths too.
                await Retry.DoWhenPossible(() => Directory.Delete(tempDirectory, true));
            }

            return null;
        }

        /// <summary>
        /// Carries the data read from the backup plus the new directory, in the IOfflineExhibition
        /// shape.
        /// </summary>
        public class RestoreExhibitionInfo : ExhibitionList.IOfflineExhibition
        {
            public string ExhibitionDirectory { get; set; }
            public Guid ExhibitionId { get; set; }
            public string ExhibitionName { get; set; }
            public DateTime StartDate { get; set; }
            public DateTime EndDate { get; set; }
            public string City { get; set; }
        }

        private static string GetTemporaryDirectory()
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }
    }
}
