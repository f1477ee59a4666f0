/*
 * Holder for one object reference of any type, readable and settable.
 */
namespace Wellatix.Klex.Entities
{
	public class ReferenceContainer
	{
		public object ReferenceObject { get; set; }
	}

}
