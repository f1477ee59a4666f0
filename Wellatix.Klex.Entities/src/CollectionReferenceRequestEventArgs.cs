/*
 * Carries a property name and a list handed to event handlers, which they can fill so an entity
 * loads a referenced collection on demand.
 */
using System.Collections.Generic;

namespace Wellatix.Klex.Entities
{
    public class CollectionReferenceRequestEventArgs<T> : ReferenceRequestEventArgs
    {

        public CollectionReferenceRequestEventArgs(string propertyName, IList<T> referenceCollection)
			:
			base(propertyName)
        {
            ReferenceCollection = referenceCollection;
        }

        public IList<T> ReferenceCollection { get; }
    }
}
