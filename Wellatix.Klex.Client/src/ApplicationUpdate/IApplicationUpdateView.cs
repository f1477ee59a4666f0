/*
 * Dialog that shows an available update's details and download progress, and reports download and
 * cancel clicks to ApplicationUpdater.
 */
namespace Wellatix.Klex.Client.ApplicationUpdate
{
    using System;
    
    public interface IApplicationUpdateView
	{
		int ProgressBarValue { get; set; }
		DateTime Date { set; }
		Uri InfoUrl { set; }
		Version Version { set; }
		event System.EventHandler CancelClicked;
		event System.EventHandler DownloadUpdateClicked;
		void Close();
	}
}
