/*
 * Save-file dialog; ShowDialog returns a nullable result and FileName gives the chosen path.
 */
namespace Wellatix.Klex.Client
{
	public interface ISaveFileDialog
	{
		string Filter { get; set; }
		string InitialDirectory { get; set; }
		bool? ShowDialog();
		string FileName { get; }
	}
}
