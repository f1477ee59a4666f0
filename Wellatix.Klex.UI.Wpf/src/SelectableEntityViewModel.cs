/*
 * Pairs an entity with a settable selection flag, so lists can bind check boxes to items without
 * changing the entity itself.
 */
namespace Wellatix.Klex.UI.Wpf
{
    internal class SelectableEntityViewModel<T>
    {
        public SelectableEntityViewModel(T entity)
        {
            this.Entity = entity;
        }

        public bool IsSelected { get; set; }

        public T Entity { get; set; }
    }
}
