/*
 * View for backup and restore that takes the exhibition name, whether backup is possible, and
 * supplies a path.
 */
namespace Wellatix.Klex.Client
{
	using System;

	public interface IBackupRestoreView
	{
		event System.EventHandler BackupClicked;
        event System.EventHandler RestoreClicked;
        void SetExhibitionName(string value);
        void SetIsBackupPossible(bool value);
        string Path { get; }
    }
}
