/*
 * Result of one update check, set by UpdateChecker before it raises Finished.
 */
namespace Wellatix.Klex.Client.ApplicationUpdate
{
    public enum UpdateStatus : byte
	{
		NoUpdate = 0,
		UpdateFailed = 1,
		NewVersionAvailable = 2
	}
}
