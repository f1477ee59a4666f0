/*
 * Window that hosts the Telerik report viewer in print-preview mode, with interface texts from the
 * shared captions, and shows whatever report document is assigned to Report.
 */
namespace Wellatix.Klex.UI.Wpf
{
    using System.Windows;

    using Telerik.Reporting;

    public partial class ReportWindow : Window
    {
        public ReportWindow()
        {
            this.InitializeComponent();

            this.reportViewer.ViewMode = Telerik.ReportViewer.Wpf.ViewMode.PrintPreview;
            this.reportViewer.TextResources = new ReportViewerTextResources(Common.Translator.Instance.Captions);
        }

        public IReportDocument Report
        {
            set
            {
                // Each assignment wraps the document in a new source and refreshes at once.
                this.reportViewer.ReportSource = new InstanceReportSource { ReportDocument = value };
                this.reportViewer.RefreshReport();
            }
        }

        public void RefreshReport()
        {
            // Refreshing is skipped until a report has been assigned.
            if (this.reportViewer.ReportSource != null)
            {
                this.reportViewer.RefreshReport();
            }
        }
    }
}
