/*
 * Internal contract to snapshot state as an opaque object and restore it later.
 */
namespace Wellatix.Klex.Entities
{
    internal interface IBackupable
    {
        object Backup();

        void Restore(
            object backup);
    }
}
