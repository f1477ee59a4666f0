/*
 * Contracts for an entity list view and for the controller that adds, edits, deletes and refreshes
 * its entries.
 */
namespace Wellatix.Klex.Client
{
    using System.Collections.Generic;

    interface IListViewController<T>
	{
		IListView<T> ListView { get; }
		void ShowAddView();
		void ShowEditView(T entityToEdit);
		void DeleteEntity(T entityToDelete);
		void DeleteEntities(IEnumerable<T> entitiesToDelete);
		void RefreshList();
	}

    public interface IListView<T>
	{
		/// <summary>
		/// Set-only, so the view receives its behaviour object but never hands it back.
		/// </summary>
		ListViewBehaviour<T> ListViewBehaviour { set; }
        IList<T> Entities { get; }
        T SelectedEntity { get; set; }
        IEnumerable<T> SelectedEntities { get; }

        void AddToList(T entity);
		void RemoveFromList(T entity);
	}
}
