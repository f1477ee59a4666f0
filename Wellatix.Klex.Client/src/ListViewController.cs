/*
 * Base for list controllers: subclasses supply the edit view, its controller and, if they wish, a
 * new entity. ShowAddView and ShowEditView share one popup path. Deleting only removes entities
 * from the list view.
 */
using System.Collections.Generic;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.Client
{
    /// <summary>
    /// Shows the edit view for a new or a selected entity of a list; an entity added through the
    /// edit view is added to the list.
    /// </summary>
    internal abstract class ListViewController<T> : IListViewController<T>
    {
        private readonly IShell shell;

        protected ListViewController(IListView<T> listView, IShell shell)
        {
            ListView = listView;
            this.shell = shell;
        }

        public IListView<T> ListView { get; }

        public virtual void ShowAddView()
        {
            ShowEditView(CreateEntity());
        }

        public virtual void ShowEditView(T entityToEdit)
        {
            var editView = GetEditView();
            // The handler is attached before the entity is set and the popup is shown; e.Data must
            // be a T, or the cast throws.
            GetEditViewController(editView).EntityAdded += (sender, e) => ListView.AddToList((T)e.Data);
            editView.Entity = entityToEdit;
            shell.ShowInPopup(editView);
        }

        public virtual void DeleteEntity(T entityToDelete)
        {
            ListView.RemoveFromList(entityToDelete);
        }

        public virtual void DeleteEntities(IEnumerable<T> entitiesToDelete)
        {
            // Copies the entities first, so the loop still works when entitiesToDelete is the very
            // list that DeleteEntity changes.
            foreach (var entity in new List<T>(entitiesToDelete))
            {
                DeleteEntity(entity);
            }
        }

        public void RefreshList()
        {
        }

        protected virtual T CreateEntity()
        {
            // By default the add view opens with default(T), which is null for reference types.
            return default(T);
        }

        protected abstract IEditView<T> GetEditView();

        protected abstract IEditViewController GetEditViewController(IEditView<T> editView);
    }
}
