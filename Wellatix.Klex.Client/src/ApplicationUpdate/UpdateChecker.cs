/*
 * Reads an XML update manifest from UpdateManifestUrl, takes the version, info link, date and
 * download link from the child elements of its root, and compares the version with the running
 * entry assembly. Any failure while loading or parsing sets UpdateFailed, and Finished is raised
 * once per call on whichever thread ran CheckForUpdate.
 */
namespace Wellatix.Klex.Client.ApplicationUpdate
{
    using System;
    using System.Reflection;
	using System.Threading;
    using System.Xml.Linq;
   
    class UpdateChecker
	{
		public string UpdateManifestUrl { get; set; }
		public UpdateStatus UpdateStatus { get; private set; }
		public Version UpdateVersion { get; private set; }
		public DateTime Date { get; private set; }
		public Uri InfoUrl { get; private set; }
		public Uri DownloadFileUrl { get; private set; }

		public event EventHandler Finished;

		public void CheckForUpdate()
		{
			try
			{
				Thread.Sleep(1000);

				const string versionOption = "version";
				const string infoUrlOption = "infoUrl";
				const string dateOption = "date";
				const string downloadUrlOption = "downloadUrl";

				Version currentVersion = Assembly.GetEntryAssembly().GetName().Version;

				XDocument xDoc = XDocument.Load(this.UpdateManifestUrl);

				this.UpdateVersion = new Version(xDoc.Root.Element(versionOption).Value);
				this.InfoUrl = new Uri(xDoc.Root.Element(infoUrlOption).Value);
				this.Date = (DateTime)xDoc.Root.Element(dateOption);
				this.DownloadFileUrl = new Uri(xDoc.Root.Element(downloadUrlOption).Value);

				if (this.UpdateVersion > currentVersion)
				{
                    this.UpdateStatus = UpdateStatus.NewVersionAvailable;
				}
				else
				{
                    this.UpdateStatus = UpdateStatus.NoUpdate;
				}
			}
			catch
			{
                this.UpdateStatus = UpdateStatus.UpdateFailed;
			}
			finally
			{
				this.OnFinished();
			}
		}

		private void OnFinished()
		{
			if (this.Finished != null)
			{
				this.Finished.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
