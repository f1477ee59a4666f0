using Wellatix.Klex.Entities;

namespace Wellatix.Klex.UI.Wpf
{
    /// <summary>
    /// A row of the animal list: the animal and its champion titles in the competition selected in
    /// the list's combo box (false while none is selected).
    /// </summary>
    internal class AnimalViewModel
    {
        private readonly BetterComboBox competitionComboBox;

        public AnimalViewModel(Animal animal, BetterComboBox competitionComboBox)
        {
            this.Animal = animal;
            this.competitionComboBox = competitionComboBox;
        }

        public Animal Animal { get; }

        public bool IsBreedChampion => this.GetAnimalCompetition()?.IsBreedChampion == true;

        public bool IsColorChampion => this.GetAnimalCompetition()?.IsColorChampion == true;

        private AnimalCompetition GetAnimalCompetition()
        {
            var competition = this.competitionComboBox.SelectedItem as DefaultCompetition;
            return competition != null ? this.Animal.GetAnimalCompetitionByCompetition(competition) : null;
        }
    }
}
