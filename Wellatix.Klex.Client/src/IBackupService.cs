namespace Wellatix.Klex.Client
{
    /// <summary>
    /// Service for creating database backups.
    /// </summary>
    public interface IBackupService
    {
        /// <summary>
        /// Takes the destination path; restoring takes a zip path instead.
        /// </summary>
        void CreateBackup(string targetPath);
    }
}
