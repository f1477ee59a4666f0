using System.Collections.Generic;

namespace Wellatix.Klex.Entities
{
    /// <summary>
    /// Entity identified by its key: two instances of one type with the same key are equal. An
    /// entity without a key yet is new and equal only to itself.
    /// </summary>
    public abstract class EntityWithKey<TKey> : Entity
    {
        public TKey Id { get; set; }

        public override bool IsNew
        {
            get { return EqualityComparer<TKey>.Default.Equals(Id, default(TKey)); }
        }

        public override bool Equals(object obj)
        {
            if (IsNew || obj == null || obj.GetType() != GetType())
            {
                return ReferenceEquals(this, obj);
            }
            return EqualityComparer<TKey>.Default.Equals(Id, ((EntityWithKey<TKey>)obj).Id);
        }

        public override int GetHashCode()
        {
            return IsNew ? base.GetHashCode() : Id.GetHashCode();
        }
    }
}
