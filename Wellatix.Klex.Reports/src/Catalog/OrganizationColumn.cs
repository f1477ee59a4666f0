namespace Wellatix.Klex.Reports.Catalog
{
    using System.Text;
    using Wellatix.Klex.Entities;
    using Wellatix.Klex.Entities.Exhibitions;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// The organization column.
    /// </summary>
    internal class OrganizationColumn : RankingListColumn
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OrganizationColumn"/> class.
        /// </summary>
        internal OrganizationColumn()
        {
            this.DefaultColumnWidth = 11;
            this.Code = "organizationColumn";
        }

        /// <summary>
        /// Gets the detail item.
        /// </summary>
        /// <param name="report">
        /// The report.
        /// </param>
        /// <param name="columnDefinition">
        /// The column definition.
        /// </param>
        /// <returns>
        /// The <see cref="Telerik.Reporting.ReportItem"/>.
        /// </returns>
        internal override ReportItem GetDetailItem(RankingList report, RankingListColumnDefinition columnDefinition)
        {
            var textBox = new TextBox();
            textBox.Width = this.GetWidth(columnDefinition);
            // The expression calls this class's public static GetOrganizationText by its full
            // name, so renaming the namespace, class or method breaks the column at render time
            // without a compile error.
            textBox.Value = "=Wellatix.Klex.Reports.Catalog.OrganizationColumn.GetOrganizationText(Fields.Registration.Individual)";
            textBox.Style.TextAlign = HorizontalAlign.Center;

            return textBox;
        }

        /// <summary>
        /// Gets the header alignment.
        /// </summary>
        protected override HorizontalAlign HeaderAlignment => HorizontalAlign.Center;

        /// <summary>
        /// The get organization text.
        /// </summary>
        /// <param name="individual">
        /// The individual.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string GetOrganizationText(Individual individual)
        {
            StringBuilder sb = new StringBuilder();
            // Organizations with a null or empty code are skipped, so the result may be empty; an
            // individual with no coded organizations yields an empty string.
            foreach (Organization organization in individual.Organizations)
            {
                if (!string.IsNullOrEmpty(organization.Code))
                {
                    // The separator is added only once something has been appended, so skipped
                    // codes never leave a leading or doubled ", ".
                    if (sb.Length != 0)
                    {
                        sb.Append(", ");
                    }

                    // Codes appear in the order of the Organizations collection, and duplicates
                    // are kept, for example "A, B, A".
                    sb.Append(organization.Code);
                }
            }

            return sb.ToString();
        }
    }
}
