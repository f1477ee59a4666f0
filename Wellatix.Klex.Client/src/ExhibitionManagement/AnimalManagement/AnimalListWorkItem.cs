/*
 * Shows the animals of the current exhibition in a list view with a competition selector. Each
 * activation builds a new view and controller, loads the exhibition's registrations, flattens
 * their boxes into animals, and fills the competition list with the DefaultCompetition entries.
 * The competition that was selected when the work item was last deactivated is restored; otherwise
 * the first competition is chosen.
 */
namespace Wellatix.Klex.Client.ExhibitionManagement.AnimalManagement
{
	using Common;
	using DataAccess;
    using Entities;
    using System.Collections.Generic;
	using System.Linq;
    using System.Threading.Tasks;

	class AnimalListWorkItem : ExhibitionChildWorkItem
	{
        /// <summary>
        /// Survives between activations: it is written in OnDeactivated and read back in
        /// OnActivated.
        /// </summary>
        private DefaultCompetition selectedCompetition;
        private IAnimalListView animalListView;

        public override object ImageData => this.ExhibitionWorkItem.ExhibitionShell.AnimalImageData;

		public override string Caption => Translator.Instance.Captions["animals"];

        protected override string HelpTopicId => "780";

        protected override async Task OnActivated()
        {
            await base.OnActivated();
            this.animalListView = this.ViewFactory.GetAnimalListView();
			this.animalListView.ListViewBehaviour = new ListViewBehaviour<Animal>(new AnimalListViewController(this.animalListView, this.KlexClient.Shell, this.ExhibitionWorkItem.DataAccessFactory, this.KlexClient.ViewFactory.GetExhibitionViewFactory()));

            IRegistrationAccess registrationAccess = this.ExhibitionWorkItem.DataAccessFactory.GetRegistrationAccess();

            List<Registration> registrations = new List<Registration>();
            // Fills the local list in place; the animals then come from Registration.Boxes and, in
            // turn, Box.Animals.
            registrationAccess.FillRegistrationsByExhibition(registrations, ExhibitionWorkItem.Exhibition);

            IEnumerable<Box> boxes = registrations.SelectMany(r => r.Boxes);

			List<DefaultCompetition> competitions = this.ExhibitionWorkItem.Exhibition.Competitions.OfType<DefaultCompetition>().ToList();
			foreach (DefaultCompetition competition in competitions)
			{
                animalListView.Competitions.Add(competition);
			}

			IEnumerable<Animal> animals = boxes.SelectMany(b => b.Animals);
			foreach (Animal animal in animals)
			{
				this.animalListView.Entities.Add(animal);
			}

            if (selectedCompetition != null)
            {
                animalListView.SelectedCompetition = this.selectedCompetition;
            }
            else if (animalListView.Competitions.Any())
            {
                animalListView.SelectedCompetition = competitions.FirstOrDefault();
            }

			this.ExhibitionWorkItem.ExhibitionShell.ShowInContentArea(this.animalListView);
		}

        protected override void OnDeactivated()
        {
            base.OnDeactivated();
            this.selectedCompetition = this.animalListView.SelectedCompetition;
        }
	}
}
