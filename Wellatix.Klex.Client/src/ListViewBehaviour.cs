/*
 * Exposes list-view commands as actions that forward to a controller: add opens an add view, while
 * edit and delete act on the view's current selection.
 */
namespace Wellatix.Klex.Client
{
	public class ListViewBehaviour<T>
	{
		private IListViewController<T> controller;
		
		internal ListViewBehaviour(IListViewController<T> controller)
		{
			this.controller = controller;
		}
		
		/// <summary>
		/// Each property builds a new action that ignores its data argument, and the selection is
		/// read when the action runs, not when it is fetched.
		/// </summary>
		public IAction AddEntityAction
		{
			get { return new GenericAction(delegate(object data) { controller.ShowAddView(); }); }
		}
		
		public IAction EditEntityAction
		{
			get { return new GenericAction(delegate(object data) { controller.ShowEditView(controller.ListView.SelectedEntity); }); }
		}
		
		public IAction DeleteEntityAction
		{
			get { return new GenericAction(delegate(object data) { controller.DeleteEntity(controller.ListView.SelectedEntity); }); }
		}
		
		public IAction DeleteEntitiesAction
		{
			get { return new GenericAction(delegate(object data) { controller.DeleteEntities(controller.ListView.SelectedEntities); }); }
		}
		
	}
}
