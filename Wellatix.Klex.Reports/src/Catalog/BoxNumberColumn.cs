/*
 * Shows the box numbers a registration occupies as right-aligned text under a centred header. The
 * report expression calls the static GetBoxNumberText with each row's Registration.
 */
using Wellatix.Klex.Entities;
using Wellatix.Klex.Entities.Exhibitions;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Wellatix.Klex.Reports.Catalog
{
    internal class BoxNumberColumn : RankingListColumn
    {
        internal BoxNumberColumn()
        {
            DefaultColumnWidth = 16;
            Code = "boxNumberColumn";
        }

        internal override ReportItem GetDetailItem(RankingList report, RankingListColumnDefinition columnDefinition)
        {
            return new TextBox
            {
                Width = GetWidth(columnDefinition),
                Value = "=Wellatix.Klex.Reports.Catalog.BoxNumberColumn.GetBoxNumberText(Fields.Registration)",
                Style = {TextAlign = HorizontalAlign.Right}
            };
        }

        /// <summary>
        /// Gives null unless both FirstBox and LastBox are set. If they are the same box, it gives
        /// that box's number, or null if it has none. Otherwise it gives a range such as "12-15",
        /// where a missing number prints as empty text.
        /// </summary>
        public static string GetBoxNumberText(Registration registration)
        {
            if (registration.FirstBox != null && registration.LastBox != null)
            {
                if (registration.FirstBox == registration.LastBox)
                {
                    if (registration.FirstBox != null)
                    {
                        if (registration.FirstBox.Number != null)
                        {
                            return registration.FirstBox.Number.Value.ToString();
                        }
                    }
                }
                else
                {
                    return $"{registration.FirstBox.Number}-{registration.LastBox.Number}";
                }
            }
            return null;
        }

        /// <summary>
        /// Only the header is centred; the detail text box stays right-aligned.
        /// </summary>
        protected override HorizontalAlign HeaderAlignment
        {
            get
            {
                return HorizontalAlign.Center;
            }
        }
    }
}
