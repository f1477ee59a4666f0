/*
 * Places an exhibition's planning database file at one fixed targetPath after checking its version
 * against the running application. Each entry point runs CheckVersion on a candidate file. It then
 * moves or copies the file into place (Usable), rejects it with an update-required message
 * (NotUsable), or returns Cancelled when authentication was cancelled during download.
 * OpenExisting and RestoreFrom download a fresh copy when the file is too old, using the
 * exhibition id read from that file. Downloads land in a system temp file first, so the target is
 * only replaced by a file whose version matched.
 */
using Wellatix.Klex.Common;
using Wellatix.Klex.DataAccess.Infrastructure;
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace Wellatix.Klex.Client.ExhibitionDatabases
{
    /**
     * Manages the planning database file of an exhibition.
     * 
     * Implements:
     * - download from server
     * - checks version
     *   -> if version unknown or too old, download new version
     *   -> if version too new, show error and do not use database
     *   -> if version is up to data, use database
     */
    public class PlanningDbManager
    {
        private readonly IPlanningDbDownloader planningDbDownloader;
        private readonly IPlanningDbWpfAppInfoAccess planningDbWpfAppInfoAccess;
        private readonly IShell shell;
        private readonly IExhibitionInfoAccess exhibitionInfoAccess;
        /// <summary>
        /// Path of the single planning database file that all methods read or replace.
        /// </summary>
        private readonly string targetPath;

        public PlanningDbManager(IPlanningDbDownloader planningDbDownloader, IPlanningDbWpfAppInfoAccess planningDbWpfAppInfoAccess,
            IShell shell, IExhibitionInfoAccess exhibitionInfoAccess, string targetPath)
        {
            this.planningDbDownloader = planningDbDownloader;
            this.planningDbWpfAppInfoAccess = planningDbWpfAppInfoAccess;
            this.shell = shell;
            this.exhibitionInfoAccess = exhibitionInfoAccess;
            this.targetPath = targetPath;
        }

        /// <summary>
        /// For an exhibition with no local file yet. The downloaded temp file is moved, not copied,
        /// so a usable result leaves no temp file behind.
        /// </summary>
        public async Task<PlanningDbStatus> DownloadNew(Guid exhibitionId)
        {
            var tempPath = await DownloadToTempDirectory(exhibitionId);

            if (tempPath == null)
            {
                // Cancelled.
                return PlanningDbStatus.Cancelled;
            }

            // A freshly downloaded file that still reports DatabaseTooOld falls to the default
            // branch and throws.
            PlanningDatabaseVersionStatus versionStatus = await CheckVersion(tempPath);
            switch (versionStatus)
            { 
                case PlanningDatabaseVersionStatus.Matching:
                {
                    // Just move the temp database into the target directory.
                    await MoveToTargetDirectory(tempPath);                    

                    return PlanningDbStatus.Usable;
                }

                case PlanningDatabaseVersionStatus.DatabaseTooNew:
                {
                    await DeleteFile(tempPath);

                    // The database file was just downloaded, so an update must be triggered.
                    // Every time when the user tries to re-open the exhibition, the update needs to be 
                    // triggered by this manager, because the downloaded file will always be the problem.
                    ShowApplicationUpdateRequired();

                    return PlanningDbStatus.NotUsable;
                }

                default:
                    throw new Exception("Unexpected planning DB state");
            };
        }

        /// <summary>
        /// Replaces an existing file. The old target is deleted only after the new download has
        /// matched, so a cancelled, failed or too-new download leaves the old file in place.
        /// </summary>
        public async Task<PlanningDbStatus> RefreshExisting(Guid exhibitionId)
        {
            var tempPath = await DownloadToTempDirectory(exhibitionId);
            // The finally block removes the temp file on every path, which is why the matching
            // branch copies the file instead of moving it.
            try
            {
                if (tempPath == null)
                {
                    // Cancelled.
                    return PlanningDbStatus.Cancelled;
                }

                PlanningDatabaseVersionStatus versionStatus = await CheckVersion(tempPath);
                switch (versionStatus)
                { 
                    case PlanningDatabaseVersionStatus.Matching:
                    {
                        // The old file is removed only at this point, after the replacement has
                        // passed its version check.
                        await DeleteExisting();

                        // Just copy the temp database into the target directory.
                        await CopyToTargetDirectory(tempPath);

                        return PlanningDbStatus.Usable;
                    }

                    case PlanningDatabaseVersionStatus.DatabaseTooNew:
                    {
                        // The database file was just downloaded, so an update must be triggered.
                        // Every time when the user tries to re-open the exhibition, the update needs to be 
                        // triggered by this manager, because the downloaded file will always be the problem.
                        ShowApplicationUpdateRequired();
                        return PlanningDbStatus.NotUsable;
                    }

                    default:
                        throw new Exception("Unexpected planning DB state");
                };
            }
            finally
            {
                if (tempPath != null)
                {
                    await DeleteFile(tempPath);
                }
            }
        }

        /// <summary>
        /// Checks the file already at targetPath. A too-old file is refreshed using the exhibition
        /// id read from that same file, and the refresh outcome is returned as is. A file reporting
        /// DatabaseTooNew reaches the default branch and throws.
        /// </summary>
        public async Task<PlanningDbStatus> OpenExisting()
        {
            PlanningDatabaseVersionStatus versionStatus = await CheckVersion(targetPath);
            switch (versionStatus)
            {
                case PlanningDatabaseVersionStatus.Matching:
                    return PlanningDbStatus.Usable;
                    
                case PlanningDatabaseVersionStatus.DatabaseTooOld:
                {
                    ExhibitionInfo info = await exhibitionInfoAccess.GetExhibitionInfo(targetPath);
                    return await RefreshExisting(info.ExhibitionId);
                }

                default:
                    throw new Exception("Unexpected planning DB state");
            };
        }

        /// <summary>
        /// Installs a database extracted from a backup. A matching file is moved in directly. A
        /// too-old one is used only to read the exhibition id, after which a newly downloaded copy
        /// is checked and installed instead.
        /// </summary>
        public async Task<PlanningDbStatus> RestoreFrom(string extractedPlanningDbPath)
        {
            PlanningDatabaseVersionStatus versionStatus = await CheckVersion(extractedPlanningDbPath);
            switch (versionStatus)
            {
                case PlanningDatabaseVersionStatus.Matching:
                    await MoveToTargetDirectory(extractedPlanningDbPath);
                    return PlanningDbStatus.Usable;
                    
                case PlanningDatabaseVersionStatus.DatabaseTooNew:
                {
                    // Version too new.
                    ShowApplicationUpdateRequired();
                    return PlanningDbStatus.NotUsable;
                }
                    
                case PlanningDatabaseVersionStatus.DatabaseTooOld:
                {
                    ExhibitionInfo info = await exhibitionInfoAccess.GetExhibitionInfo(extractedPlanningDbPath);
                    var tempPath = await DownloadToTempDirectory(info.ExhibitionId);

                    if (tempPath == null)
                    {
                        // Cancelled.
                        return PlanningDbStatus.Cancelled;
                    }

                    // The downloaded copy gets its own check; only Matching and DatabaseTooNew are
                    // handled, and anything else throws.
                    versionStatus = await CheckVersion(tempPath);
                               
                    switch(versionStatus)
                    {
                        case PlanningDatabaseVersionStatus.Matching:
                            await MoveToTargetDirectory(tempPath);
                            return PlanningDbStatus.Usable;

                        case PlanningDatabaseVersionStatus.DatabaseTooNew:
                            {
                                await DeleteFile(tempPath);                              
                                ShowApplicationUpdateRequired();

                                return PlanningDbStatus.NotUsable;
                            }

                        default:
                            throw new Exception("Unexpected planning DB state");
                    };
                }

                default:
                    throw new Exception("Unexpected planning DB state");
            };
        }

        /// <summary>
        /// Returns the path of a temp file holding the downloaded database, or null when
        /// authentication was cancelled. On any exception the partly written temp file is deleted
        /// and the exception rethrown, so callers see either a complete file or an error.
        /// </summary>
        private async Task<string> DownloadToTempDirectory(Guid exhibitionId)
        {
            // Path.GetTempFileName creates an empty, uniquely named file right away, which
            // File.Create then truncates and overwrites.
            string tempFilePath = Path.GetTempFileName();

            try
            {
                ResultContainer<Stream> container = await planningDbDownloader.DownloadPlanningDatabase(exhibitionId);
                if (container.AuthenticationCancelled)
                {
                    return null; // Cancelled.
                }

                using (Stream databaseStream = container.Result)
                {
                    using (FileStream file = File.Create(tempFilePath))
                    {
                        // CopyToAsync writes the whole server stream before the using blocks close
                        // both streams.
                        await databaseStream.CopyToAsync(file);
                    }
                }

                return tempFilePath;
            }
            catch
            {
                if (File.Exists(tempFilePath))
                {
                    // WPF process exclusively blocks the file.                    
                    await Retry.DoWhenPossible(() => File.Delete(tempFilePath));
                }

                throw;
            }
        }

        private async Task<PlanningDatabaseVersionStatus> CheckVersion(string dbPath)
        {
            WpfAppInfo wpfAppInfo = await planningDbWpfAppInfoAccess.GetWpfAppInfo(dbPath);

            if (wpfAppInfo.MinRequiredWpfAppVersion > AppVersion)
            {
                return PlanningDatabaseVersionStatus.DatabaseTooNew;
            } 
            
            if (wpfAppInfo.VersionDate.CompareTo("2025-01-09T23:00:00.000Z") < 0)
            {
                return PlanningDatabaseVersionStatus.DatabaseTooOld;
            }
            
            return PlanningDatabaseVersionStatus.Matching;
        }

        private Task DeleteExisting()
        {
            return DeleteFile(targetPath);
        }

        /// <summary>
        /// File.Move does not overwrite, so this succeeds only when targetPath is free.
        /// </summary>
        private Task MoveToTargetDirectory(string sourcePath)
        {
            // WPF process can block the file temporarily.
            return Retry.DoWhenPossible(() => File.Move(sourcePath, targetPath));
        }

        /// <summary>
        /// File.Copy is called without overwrite, which is why RefreshExisting deletes the target
        /// beforehand.
        /// </summary>
        private Task CopyToTargetDirectory(string sourcePath)
        {
            return Retry.DoWhenPossible(() => File.Copy(sourcePath, targetPath));
        }
        
        private Task DeleteFile(string path)
        {
            // WPF process can block the file temporarily.
            return Retry.DoWhenPossible(() => File.Delete(path));
        }

        /// <summary>
        /// Read from the entry assembly on every access, so it reflects the running executable.
        /// </summary>
        private Version AppVersion => Assembly.GetEntryAssembly().GetName().Version;

        /// <summary>
        /// Only shows an information message; the callers still return NotUsable themselves.
        /// </summary>
        private void ShowApplicationUpdateRequired()
        {
            this.shell.ShowInformation(Translator.Instance.Captions["applicationTooOldForExhibition"]);
        }
    }   
}
