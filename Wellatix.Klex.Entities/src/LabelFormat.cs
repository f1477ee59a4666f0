/*
 * Defines the page geometry of a sheet of labels: labels per row, page margins, and label width
 * and height. Five predefined formats are built once as static instances. Each static getter
 * returns that same shared instance, so a change made through one of its public setters is seen by
 * every later caller.
 */
namespace Wellatix.Klex.Entities
{
	public class LabelFormat
	{
		/// <summary>
		/// These field initializers run before any static getter returns, so none of the predefined
		/// formats is ever null. Each format's Name is the only value shown to identify it.
		/// </summary>
		private static readonly LabelFormat zweckform3421 = new LabelFormat { Name = "Zweckform 3421", LabelsPerRow = 3, PageMarginLeft = 0, PageMarginTop = 8.8f, LabelWidth = 70, LabelHeight = 25.4f };
		private static readonly LabelFormat zweckform3657 = new LabelFormat { Name = "Zweckform 3657", LabelsPerRow = 4, PageMarginLeft = 8f, PageMarginTop = 21.5f, LabelWidth = 48.5f, LabelHeight = 25.4f };
		private static readonly LabelFormat zweckform3666 = new LabelFormat { Name = "Zweckform 3666", LabelsPerRow = 5, PageMarginLeft = 9.7f, PageMarginTop = 10.7f, LabelWidth = 38.1f, LabelHeight = 21.2f};
		private static readonly LabelFormat zweckform3667 = new LabelFormat { Name = "Zweckform 3667", LabelsPerRow = 4, PageMarginLeft = 8f, PageMarginTop = 13.3f, LabelWidth = 48.5f, LabelHeight = 16.9f };
		private static readonly LabelFormat zweckform3423 = new LabelFormat { Name = "Zweckform 3423", LabelsPerRow = 2, PageMarginLeft = 0, PageMarginTop = 8.5f, LabelWidth = 105, LabelHeight = 35 };

		public string Name { get; set; }
		public int LabelsPerRow { get; set; }

		public float PageMarginLeft { get; set; }
		public float PageMarginTop { get; set; }
		
		public float LabelWidth { get; set; }
		public float LabelHeight { get; set; }

		/// <summary>
		/// Each call returns the same shared instance; it is not a new copy.
		/// </summary>
		public static LabelFormat Zweckform3421
		{
			get
			{
				return zweckform3421;
			}
		}

		public static LabelFormat Zweckform3423
		{
			get
			{
				return zweckform3423;
			}
		}

		public static LabelFormat Zweckform3657
		{
			get
			{
				return zweckform3657;
			}
		}

		public static LabelFormat Zweckform3666
		{
			get
			{
				return LabelFormat.zweckform3666;
			}
		}

		public static LabelFormat Zweckform3667
		{
			get
			{
				return zweckform3667;
			}
		}
	}
}
