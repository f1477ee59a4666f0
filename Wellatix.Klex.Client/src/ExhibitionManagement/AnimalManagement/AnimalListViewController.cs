/*
 * Connects the animal list view to animal editing. ShowEditView asks the exhibition view factory
 * for an edit view, wires an AnimalEditViewController to it, fills it with the chosen animal and
 * opens it as a popup from the shell. The base list controller receives the same view and shell.
 */
using Wellatix.Klex.Common;
using Wellatix.Klex.DataAccess;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement.AnimalManagement
{
    class AnimalListViewController : ListViewController<Animal>
    {
        private readonly IExhibitionViewFactory viewFactory;
        private readonly IAnimalListView listView;
        private readonly IShell shell;
        private readonly IDataAccessFactory dataAccessFactory;

        public AnimalListViewController(
            IAnimalListView listView,
            IShell shell,
            IDataAccessFactory dataAccessFactory,
            IExhibitionViewFactory viewFactory
            ) : base(listView, shell)
        {
            this.listView = listView;
            this.shell = shell;
            this.dataAccessFactory = dataAccessFactory;
            this.viewFactory = viewFactory;
        }

        public override void ShowEditView(Animal entityToEdit)
        {
            IAnimalEditView editView = (IAnimalEditView)GetEditView();
            // The returned controller is not kept in a field. It subscribes to the view's
            // SaveClicked in its constructor, so the view's event keeps it alive while the popup
            // is in use.
            GetEditViewController(editView);
            editView.Entity = entityToEdit;
            if (listView.SelectedCompetition != null)
            {
                editView.HighlightCompetition(listView.SelectedCompetition);
            }
            shell.ShowInPopup(editView);
        }

        protected override IEditViewController GetEditViewController(IEditView<Animal> editView)
        {
            return new AnimalEditViewController((IAnimalEditView)editView, dataAccessFactory);
        }

        protected override IEditView<Animal> GetEditView()
        {
            return viewFactory.GetAnimalEditView();
        }
    }
}
