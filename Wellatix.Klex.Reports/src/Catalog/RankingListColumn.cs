/*
 * Base for ranking list report columns. Subclasses supply the detail item. The base stacks the
 * Headers strings into a header panel and sizes items from a column definition's width in
 * millimetres. CreateColumnDefinition seeds that width from the default column width.
 */
using System.Collections.Generic;
using System.Linq;
using Wellatix.Klex.Entities.Exhibitions;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using HorizontalAlign = Telerik.Reporting.Drawing.HorizontalAlign;

namespace Wellatix.Klex.Reports.Catalog
{
    public abstract class RankingListColumn
    {
        #region Internal functions

        internal abstract ReportItem GetDetailItem(RankingList report, RankingListColumnDefinition columnDefinition);

        internal virtual ReportItem GetHeaderItem(RankingList report, RankingListColumnDefinition columnDefinition)
        {
            // als er geen headers zijn, wordt geen item getoond.
            if (headers == null || headers.Count == 0)
                return null;

            var panel = new Panel();
            panel.Style.TextAlign = HeaderAlignment;
            panel.Width = GetWidth(columnDefinition);

            int count = 0;
            Unit top = Unit.Zero;
            // Duplicates and null or empty strings are skipped, so they take no space and are not
            // counted. If every header is skipped, count stays 0 and null is returned.
            foreach (var header in headers.Distinct().Where(h => !string.IsNullOrEmpty(h)))
            {
                var height = Unit.Mm(3);
                // Each box is 3 mm tall, plus 0.5 mm of gap per earlier box, so the third header
                // (count 2) starts at 1 + 6 = 7 mm.
                var headerTop = Unit.Mm(count * headerTextBoxSpacing).Add(top);
                var headerTextBox = new TextBox {Value = header, Width = GetWidth(columnDefinition), Height = height, Top = headerTop};
                top = top.Add(height);
                panel.Items.Add(headerTextBox);
                
                // The panel ends at the bottom of the last box, so three headers give 10 mm.
                panel.Height = headerTop.Add(height);
                count++;
            }

            return count == 0 ? null : panel;
        }

        #endregion

        #region Properties

        private int defaultColumnWidth;
        private string captionCode;

        public virtual string Code { get { return captionCode; } protected set { captionCode = value; } }
        public virtual int DefaultColumnWidth { get { return defaultColumnWidth; } protected set { defaultColumnWidth = value; } }

        internal virtual Unit GetWidth(RankingListColumnDefinition columnDefinition)
        {
            // The stored width is read as millimetres.
            return new Unit(columnDefinition.ReportColumnWidth, UnitType.Mm);
        }

        #endregion

        #region Headers

        private const double headerTextBoxSpacing = 0.5;

        private List<string> headers;
        /// <summary>
        /// Created on first access so callers can add headers directly. GetHeaderItem checks the
        /// field, so a list never touched means no header.
        /// </summary>
        public IList<string> Headers { get { return headers ?? (headers = new List<string>()); } }

        public virtual string GetHeaderCaptionKey(RankingListColumnDefinition columnDefinition)
        {
            // Code "Rank" gives "RankHeader".
            return Code + "Header";
        }

        protected virtual HorizontalAlign HeaderAlignment { get { return HorizontalAlign.Left; } }


        #endregion

        #region Definitions

        public virtual RankingListColumnDefinition CreateColumnDefinition()
        {
            // Seeds the width that GetWidth later reads back.
            return new RankingListColumnDefinition
            {
                Code = Code,
                ReportColumnWidth =  defaultColumnWidth,
            };
        }


        #endregion
    }
}
