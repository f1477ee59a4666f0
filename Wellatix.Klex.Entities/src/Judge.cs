/*
 * Judge entity whose Boxes are not stored on the object but fetched on demand through the
 * ReferenceRequest event.
 */
using System;
using System.Collections.Generic;

namespace Wellatix.Klex.Entities
{
	public class Judge : EntityWithKey<Guid>
	{
		public event EventHandler<ReferenceRequestEventArgs> ReferenceRequest;

		protected void OnReferenceRequest(ReferenceRequestEventArgs e)
		{
			// Copying the delegate to a local first means the null check and the invocation act on
			// the same subscriber list.
			var handler = ReferenceRequest;
			if (handler != null) handler(this, e);
		}

		public string FullName { get; set; }

		public string CarrierName { get; set; }

		public Exhibition Exhibition { get; set; }


		public IEnumerable<Box> Boxes
		{
			get
			{
				// Each read creates a fresh list and returns whatever handlers added to it during
				// the event; with no subscriber the result is empty.
				var boxes = new List<Box>();
                var args = new CollectionReferenceRequestEventArgs<Box>("Boxes", boxes);
                this.OnReferenceRequest(args);
				return boxes;
			}
		}
	}
}
