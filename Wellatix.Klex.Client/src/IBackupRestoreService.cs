using System.Threading.Tasks;

namespace Wellatix.Klex.Client
{
    /// <summary>
    /// Service for restoring database backups.
    /// </summary>
    public interface IBackupRestoreService : IBackupService
    {
        /// <summary>
        /// Extends IBackupService, so one implementation both creates and restores backups.
        /// </summary>
        Task<BackupRestoreService.RestoreExhibitionInfo> RestoreBackup(string zipPath);
    }
}
