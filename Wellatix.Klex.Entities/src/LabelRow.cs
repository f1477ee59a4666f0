/*
 * One label line: which field it shows and its font size.
 */
namespace Wellatix.Klex.Entities
{
	public class LabelRow
	{
		public LabelField Field { get; set; }
		public int FontSize { get; set; }
	}
}
