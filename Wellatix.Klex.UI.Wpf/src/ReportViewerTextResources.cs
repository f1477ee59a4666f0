/*
 * Gives the Telerik WPF report viewer its interface texts by looking each one up in a caption
 * provider passed in at construction. Most properties read a caption key made of the prefix RV and
 * the property name. A few use other keys, and several return an empty string instead of a
 * caption.
 */
namespace Wellatix.Klex.UI.Wpf
{
    using Wellatix.Klex.Common;

    using Telerik.ReportViewer.Wpf;

    /// <summary>
    /// Connects strings from caption provider to resources needed by telerik reporting.
    /// </summary>
    internal class ReportViewerTextResources : ITextResources
    {
        /// <summary>
        /// Nothing is cached here; every getter queries this provider again on each read.
        /// </summary>
        private readonly ICaptionProvider captions;

        public ReportViewerTextResources(ICaptionProvider captions)
        {
            this.captions = captions;
        }

        public string AllFiles
        {
            // The key is RV followed by the property name; the getters down to ZoomToWholePage
            // follow the same pattern.
            get { return this.captions["RVAllFiles"]; }
        }

        public string CurrentPageToolTip
        {
            get { return this.captions["RVCurrentPageToolTip"]; }
        }

        public string ExportError
        {
            get { return this.captions["RVExportError"]; }
        }

        public string ExportToolTip
        {
            get { return this.captions["RVExportToolTip"]; }
        }

        public string FirstPageToolTip
        {
            get { return this.captions["RVFirstPageToolTip"]; }
        }

        public string LabelOf
        {
            get { return this.captions["RVLabelOf"]; }
        }

        public string LastPageToolTip
        {
            get { return this.captions["RVLastPageToolTip"]; }
        }

        public string NextPageToolTip
        {
            get { return this.captions["RVNextPageToolTip"]; }
        }

        public string NoPageToDisplay
        {
            get { return this.captions["RVNoPageToDisplay"]; }
        }

        public string PageSetupToolTip
        {
            get { return this.captions["RVPageSetupToolTip"]; }
        }

        public string ParametersToolTip
        {
            get { return this.captions["RVParametersToolTip"]; }
        }

        public string PreviousPageToolTip
        {
            get { return this.captions["RVPreviousPageToolTip"]; }
        }

        public string PrintToolTip
        {
            get { return this.captions["RVPrintToolTip"]; }
        }

        public string ProcessingReportMessage
        {
            get { return this.captions["RVProcessingReportMessage"]; }
        }

        public string RefreshToolTip
        {
            get { return this.captions["RVRefreshToolTip"]; }
        }

        /// <summary>
        /// Parameter-area texts keep this pattern too, so their captions must exist under the full
        /// property name.
        /// </summary>
        public string ReportParametersNullText
        {
            get { return this.captions["RVReportParametersNullText"]; }
        }

        public string ReportParametersSelectAllText
        {
            get { return this.captions["RVReportParametersSelectAllText"]; }
        }

        public string StopToolTip
        {
            get { return this.captions["RVStopToolTip"]; }
        }

        public string TotalPagesToolTip
        {
            get { return this.captions["RVTotalPagesToolTip"]; }
        }

        public string ZoomToolTip
        {
            get { return this.captions["RVZoomToolTip"]; }
        }

        public string ZoomToPageWidth
        {
            get { return this.captions["RVZoomToPageWidth"]; }
        }

        public string ZoomToWholePage
        {
            get { return this.captions["RVZoomToWholePage"]; }
        }

        public string BackToolTip
        {
            // This key spells Tooltip with a lowercase t, unlike the ToolTip keys above, so the
            // caption must be stored under that exact spelling.
            get { return this.captions["RVBackTooltip"]; }
        }

        public string CancelButtonText
        {
            // The cancel button text comes from the RVStopProcessing caption, not from a key named
            // after the property.
            get { return this.captions["RVStopProcessing"]; }
        }

        public string DocumentMapToolTip
        {
            // No caption is used; the viewer receives an empty string for this text.
            get { return ""; }
        }

        public string ExportingMessage
        {
            get { return this.captions["RVExportingMessage"]; }
        }

        public string ForwardToolTip
        {
            // Uses the same lowercase-t spelling as RVBackTooltip.
            get { return this.captions["RVForwardTooltip"]; }
        }

        public string LoadingPageMessage
        {
            get { return this.captions["RVLoadingPageMessage"]; }
        }

        public string NoReportError
        {
            // The missing-report text reads the RVMissingReportSource caption.
            get { return this.captions["RVMissingReportSource"]; }
        }

        public string PageNumberGreaterThanRangeError
        {
            // Both page-range texts return an empty string rather than a caption.
            get { return ""; }
        }

        public string PageNumberLessThanRangeError
        {
            get { return ""; }
        }

        public string PreviewButtonText
        {
            // The key contains the word Report, which the property name lacks.
            get { return this.captions["RVReportPreviewButtonText"]; }
        }

        public string PrintPreviewToolTip
        {
            get { return this.captions["RVPrintPreviewToolTip"]; }
        }

        /// <summary>
        /// This and every text below it have no caption and return an empty string.
        /// </summary>
        public string ReportParametersAreaValidationError
        {
            get { return ""; }
        }

        public string ReportParametersValidationError
        {
            get { return ""; }
        }

        public string InvalidValueForParameter
        {
            get { return ""; }
        }

        public string UpdatingParametersMessage
        {
            get { return ""; }
        }

        public string SessionExpired
        {
            get { return ""; }
        }
    }
}
