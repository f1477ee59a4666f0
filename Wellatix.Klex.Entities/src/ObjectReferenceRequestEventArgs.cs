/*
 * Reference-request arguments naming a property, with a settable ReferenceObject slot that starts
 * as null.
 */
namespace Wellatix.Klex.Entities
{
	public class ObjectReferenceRequestEventArgs : ReferenceRequestEventArgs
	{
		public ObjectReferenceRequestEventArgs(string propertyName)
			: base(propertyName)
		{
		}

		private object referenceObject;

		public object ReferenceObject
		{
			get
			{
				return this.referenceObject;
			}

			set
			{
				this.referenceObject = value;
			}
		}
	}
}
