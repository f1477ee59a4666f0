#region Using directives

using Wellatix.Klex.Entities.Exhibitions;
using Wellatix.Klex.Entities;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

#endregion

namespace Wellatix.Klex.Reports.Catalog
{
	/// <summary>
	/// Column with the color of a registration.
	/// </summary>
	internal class ColorColumn : RankingListColumn
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ColorColumn"/> class.
		/// </summary>
		internal ColorColumn()
		{
			this.DefaultColumnWidth = 30;
			this.Code = "colorColumn";
		}

		/// <summary>
		/// Gets the detail item for a column.
		/// </summary>
		/// <param name="report">The report for which to get the items.</param>
		/// <param name="columnDefinition">The definition of this columns for the report.</param>
		/// <returns>
		/// A <see cref="ReportItem" /> to put in the details section.
		/// </returns>
		internal override ReportItem GetDetailItem(RankingList report, RankingListColumnDefinition columnDefinition)
		{
			TextBox textBox = new TextBox();
			textBox.Width = this.GetWidth(columnDefinition);

			// The expression calls the public static GetColor by its full name, so renaming or
			// moving the class or method breaks the report formula.
			textBox.Value = @"=Wellatix.Klex.Reports.Catalog.ColorColumn.GetColor(" +
				@"Fields.Registration, Parameters.LanguageList, Parameters.MixedLabelList)";

			return textBox;
		}

		/// <summary>
		/// Gets a registration's color based on its boxes and mixed colors.
		/// </summary>
		/// <param name="registration">The registration to check.</param>
		/// <param name="languageIdList">The user's language settings.</param>
		/// <param name="mixedLabelList">The word for 'mixed' in the user's language.</param>
		/// <returns>The registration's color.</returns>
		/// <remarks>This is a public method because it is used in a Telerik report formula.</remarks>
		public static string GetColor(
			Registration registration,
			string languageIdList,
			string mixedLabelList)
		{
			// Only standards with a color level show a color; any other registration yields null
			// and an empty cell.
			if (registration.Unit.Standard.HasColorLevel)
			{
				// A mixed registration shows the mixed label instead of a node name, even when its
				// node has a name.
				if (registration.IsMixed)
				{
					return mixedLabelList;
				}
				else if (!registration.Node.IsDummyColor)
				{
					// Dummy-color nodes fall through to null, so their placeholder name is never
					// printed.
					return RankingList.GetLabel(languageIdList, registration.Node.NameCaptions);
				}
			}

			return null;
		}
	}
}
