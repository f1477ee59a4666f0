// Plain stand-in for Telerik ReportViewer for WPF, written for Klex from its callers.
// 006's ReportWindow and Statistics host the viewer; ReportViewerTextResources implements ITextResources.
namespace Telerik.ReportViewer.Wpf
{
    using System.Windows.Controls;

    using Telerik.Reporting;

    public enum ViewMode
    {
        PrintPreview,
    }

    /// <summary>The viewer's texts (tool tips, messages, button texts).</summary>
    public interface ITextResources
    {
        string AllFiles { get; }
        string BackToolTip { get; }
        string CancelButtonText { get; }
        string CurrentPageToolTip { get; }
        string DocumentMapToolTip { get; }
        string ExportError { get; }
        string ExportingMessage { get; }
        string ExportToolTip { get; }
        string FirstPageToolTip { get; }
        string ForwardToolTip { get; }
        string InvalidValueForParameter { get; }
        string LabelOf { get; }
        string LastPageToolTip { get; }
        string LoadingPageMessage { get; }
        string NextPageToolTip { get; }
        string NoPageToDisplay { get; }
        string NoReportError { get; }
        string PageNumberGreaterThanRangeError { get; }
        string PageNumberLessThanRangeError { get; }
        string PageSetupToolTip { get; }
        string ParametersToolTip { get; }
        string PreviewButtonText { get; }
        string PreviousPageToolTip { get; }
        string PrintPreviewToolTip { get; }
        string PrintToolTip { get; }
        string ProcessingReportMessage { get; }
        string RefreshToolTip { get; }
        string ReportParametersAreaValidationError { get; }
        string ReportParametersNullText { get; }
        string ReportParametersSelectAllText { get; }
        string ReportParametersValidationError { get; }
        string SessionExpired { get; }
        string StopToolTip { get; }
        string TotalPagesToolTip { get; }
        string UpdatingParametersMessage { get; }
        string ZoomToolTip { get; }
        string ZoomToPageWidth { get; }
        string ZoomToWholePage { get; }
    }

    /// <summary>Holds the report source and view mode; the stand-in renders nothing.</summary>
    public class ReportViewer : Control
    {
        public ViewMode ViewMode { get; set; }

        public ITextResources TextResources { get; set; }

        public ReportSource ReportSource { get; set; }

        /// <summary>
        /// The body is empty, whereas Telerik's viewer processes the current ReportSource and shows
        /// its pages again when this is called.
        /// </summary>
        public void RefreshReport()
        {
        }
    }
}
