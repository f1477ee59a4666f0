/*
 * Shows the breeds of the selected competition as a tree of named groups, each breed holding its
 * animals and registrations, and lets the user move breeds between groups by command or by
 * drag-and-drop. LoadItems builds the tree from the Animals, RegistrationCompetitions and
 * SwissChampionBreeds properties. It runs on the first Loaded event and on every competition
 * change, so those properties must be set beforehand. The control stores nothing itself: group
 * changes and champion flags leave as events for outside handlers. Breeds that belong to no group
 * sit under a group named by the translated "noGroup" caption, and that caption maps back to a
 * null group name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Wellatix.Klex.Common;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeListView;
using System.Windows.Threading;
using Telerik.Windows.Controls.GridView;
using System.Collections;
using Wellatix.Klex.Client.ExhibitionManagement.RankingListManagement;
using Wellatix.Klex.Entities;
using Json = Newtonsoft.Json.JsonConvert;

namespace Wellatix.Klex.UI.Wpf.RankingListManagement.SwissChampion {
    /// <summary>
    /// Interaction logic for SwissChampionView.xaml
    /// </summary>
    public partial class SwissChampionView : UserControl, ISwissChampionView {
        /// <summary>
        /// Built with animalsGrid and used as DataContext; it owns the Items tree that LoadItems
        /// fills and raises the events this view forwards.
        /// </summary>
        private readonly SwissChampionViewModel viewModel;
        /// <summary>
        /// Caption of the group for breeds without a group; a group name equal to it, in any
        /// casing, is sent on as null.
        /// </summary>
        private readonly string dummyGroupName;
        /// <summary>
        /// Loaded can fire again when the control re-enters the visual tree, so this flag keeps the
        /// first load and the Rank sort descriptor from being repeated.
        /// </summary>
        private bool isLoaded = false;

        public SwissChampionView() {
            InitializeComponent();

            viewModel = new SwissChampionViewModel(animalsGrid);
            viewModel.AddSelectedBreedsToGroup += viewModel_AddSelectedBreedsToGroup;
            // Each forwarding handler re-raises with this view as sender and fresh args that wrap
            // the same data.
            viewModel.SetAnimalSwissChampions += (_, e) => this.SetAnimalSwissChampions?.Invoke(this, new GenericDataEventArgs<IEnumerable<Animal>>(e.Data));
            viewModel.RemoveAnimalSwissChampions += (_, e) => this.RemoveAnimalSwissChampions?.Invoke(this, new GenericDataEventArgs<IEnumerable<Animal>>(e.Data));
            viewModel.SetRegistrationSwissChampions += (_, e) => this.SetRegistrationSwissChampions?.Invoke(this, new GenericDataEventArgs<IEnumerable<DefaultRegistrationCompetition>>(e.Data));
            viewModel.RemoveRegistrationSwissChampions += (_, e) => this.RemoveRegistrationSwissChampions?.Invoke(this, new GenericDataEventArgs<IEnumerable<DefaultRegistrationCompetition>>(e.Data));
            this.DataContext = viewModel;
            dummyGroupName = Translator.Instance.Captions["noGroup"];
        }

        void viewModel_AddSelectedBreedsToGroup(object sender, GenericDataEventArgs<string> e) {
            var name = string.Equals(e.Data, dummyGroupName, StringComparison.InvariantCultureIgnoreCase) ? null : e.Data;
            // The sequence is lazy, so SelectedItems is read when a handler enumerates it. Only
            // breed rows are taken, and selected group rows are ignored. An empty selection still
            // produces a non-null, empty sequence.
            var selectedBreeds = treeListView.SelectedItems.OfType<BreedViewModel>().Select(i => new SwissChampionBreed { GroupName = name, BreedId = i.BreedId });
            OnAddBreedsToGroup(selectedBreeds);
        }

        public event EventHandler<GenericDataEventArgs<IEnumerable<SwissChampionBreed>>> AddBreedsToGroup;
        public event EventHandler<GenericDataEventArgs<IEnumerable<Animal>>> SetAnimalSwissChampions;
        public event EventHandler<GenericDataEventArgs<IEnumerable<Animal>>> RemoveAnimalSwissChampions;
        public event EventHandler<GenericDataEventArgs<IEnumerable<DefaultRegistrationCompetition>>> SetRegistrationSwissChampions;
        public event EventHandler<GenericDataEventArgs<IEnumerable<DefaultRegistrationCompetition>>> RemoveRegistrationSwissChampions;

        /// <summary>
        /// Only a null sequence suppresses the event; an empty one is still raised.
        /// </summary>
        protected virtual void OnAddBreedsToGroup(IEnumerable<SwissChampionBreed> items) {
            if(items == null)
                return;
            AddBreedsToGroup?.Invoke(this, new GenericDataEventArgs<IEnumerable<SwissChampionBreed>>(items));
        }

        public DefaultCompetition SelectedCompetition {
            get { return viewModel.SelectedCompetition; }
            set { viewModel.SelectedCompetition = value; }
        }

        public IEnumerable<DefaultCompetition> Competitions {
            get { return viewModel.Competitions; }
            set { viewModel.Competitions = value; }
        }

        /// <summary>
        /// This and the next two properties are set from outside and read by LoadItems and its
        /// helpers without null checks.
        /// </summary>
        public IEnumerable<DefaultRegistrationCompetition> RegistrationCompetitions { get; set; }

        public IEnumerable<Animal> Animals { get; set; }

        public IEnumerable<SwissChampionBreed> SwissChampionBreeds { get; set; }

        public event EventHandler SelectedCompetitionChanged;

        /// <summary>
        /// Handlers run synchronously before LoadItems, so data they assign to Animals,
        /// RegistrationCompetitions or SwissChampionBreeds is used for the rebuild.
        /// </summary>
        private void competitionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (SelectedCompetitionChanged != null)
                SelectedCompetitionChanged(this, EventArgs.Empty);
            LoadItems();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            if (isLoaded)
                return;
            LoadItems();
            animalsGrid.SortDescriptors.Add(new ColumnSortDescriptor { Column = animalsGrid.Columns["Rank"] });
            isLoaded = true;
        }

        private void LoadItems() {
            // Takes each distinct breed among the competition's registrations, sorted by name,
            // with one BreedViewModel per breed.
            var breedViewModels = SelectedCompetition.RegistrationCompetitions.Select(r => r.Registration.Breed).Distinct().OrderBy(b => b.Name).Select(GetBreedViewModel).ToArray();
            // Clears the tree before rebuilding. In the query below, group entries are joined to
            // breed view models by BreedId and merged by name. For example, (A,1), (A,2), (B,3),
            // with only breeds 1 and 3 entered, give A→[1] and B→[3]. A group whose breeds are all
            // absent still appears, empty.
            viewModel.Items.Clear();
            //Groups
            var items = SwissChampionBreeds
                .Where(sb => !String.IsNullOrEmpty(sb.GroupName))
                .GroupJoin(breedViewModels, b => b.BreedId, vm => vm.BreedId, (b, vms) => new { b.GroupName, Breeds = vms })
                .GroupBy(i => i.GroupName)
                .Select(g => new GroupViewModel(g.Key, g.SelectMany(i => i.Breeds)))
                .ToList();
            //Dummy group
            var dummyBreeds = breedViewModels.Except(items.SelectMany(g => g.Children)).ToArray();
            // Except removes every breed view model already placed in a named group. The remaining
            // ones form the caption group, which is added first and only when it is not empty.
            if (dummyBreeds.Any()) {
                viewModel.Items.Add(new GroupViewModel(dummyGroupName, dummyBreeds));
            }
            // Named groups follow, in the order their names first occur in SwissChampionBreeds.
            items.ForEach(viewModel.Items.Add);
        }

        /// <summary>
        /// Breed size and subgroup names are filled only when the competition's standard has that
        /// level and the breed node has such an ancestor.
        /// </summary>
        private BreedViewModel GetBreedViewModel(Node source) {
            var standard = SelectedCompetition.Standard;
            var animalViewModels = GetAnimalViewModels(source);
            var registrationViewModels = GetRegistrationViewModels(source);
            var viewModel = new BreedViewModel(source.Id, animalViewModels, registrationViewModels) { Name = source.Name };
            if(standard.HasBreedSizeLevel) {
                var breedSize = source.GetAncestorNodeByLevel(NodeLevel.BreedSize);
                if(breedSize != null)
                    viewModel.BreedSizeName = breedSize.Name;
            }
            if(standard.HasSubGroupLevel) {
                var subGroup = source.GetAncestorNodeByLevel(NodeLevel.SubGroup);
                if(subGroup != null)
                    viewModel.SubGroupName = subGroup.Name;
            }
            return viewModel;
        }

        /// <summary>
        /// Selects the animals whose registration breed equals the given node under ==.
        /// </summary>
        private AnimalViewModel[] GetAnimalViewModels(Node breed) {
            return Animals
                .Where(a => a.Box.Registration.Breed == breed)
                .Select(GetAnimalViewModel)
                .ToArray();
        }

        private AnimalViewModel GetAnimalViewModel(Animal source) {
            var viewModel = new AnimalViewModel(source);
            viewModel.Gender = source.Gender;
            viewModel.Status = source.Status;
            viewModel.Individual = source.Box.Registration.Exhibitor.Individual;
            // Uses the competition's rating type; a missing rating leaves CalculatedRating null.
            var rating = source.GetCalculatedRating(SelectedCompetition.RatingType);
            viewModel.CalculatedRating = rating?.Value;
            viewModel.Breed = source.Box.Registration.Breed;
            viewModel.BoxNumber = source.Box.Number;
            viewModel.AnimalColor = source.Color.Name;
            viewModel.FirstAnimalColor = source.Color;
            // True only when one of the animal's competition entries is for the selected
            // competition and is flagged.
            viewModel.IsSwissChampion = source.AnimalCompetitions.Any(ac => ac.Competition.Equals(SelectedCompetition) && ac.IsSwissChampion);
            // These levels are read from the breed's own standard and looked up from the
            // registration's node, not from the breed node.
            if(source.Box.Registration.Breed.Standard.HasSubGroupLevel) {
                var subGroup = source.Box.Registration.Node.GetAncestorNodeByLevel(NodeLevel.SubGroup);
                viewModel.SubGroupName = subGroup?.Name;
            }
            if(source.Box.Registration.Breed.Standard.HasBreedSizeLevel) {
                var breedSize = source.Box.Registration.Node.GetAncestorNodeByLevel(NodeLevel.BreedSize);
                viewModel.BreedSizeName = breedSize?.Name;
            }
            return viewModel;
        }

        private RegistrationViewModel[] GetRegistrationViewModels(Node breed) {
            return RegistrationCompetitions
                .Where(rc => rc.Registration.Breed == breed)
                .Select(GetRegistrationViewModel)
                .ToArray();
        }

        /// <summary>
        /// Mirrors GetAnimalViewModel, but reads from the registration, which may cover several
        /// boxes and animals.
        /// </summary>
        private RegistrationViewModel GetRegistrationViewModel(DefaultRegistrationCompetition source) {
            var viewModel = new RegistrationViewModel(source);
            viewModel.Gender = source.Registration.AnimalGenders;
            // Shows the first animal status other than Valid, or the enum default when every animal
            // is Valid or there are none.
            viewModel.Status = source.Registration.Boxes.SelectMany(b => b.Animals).Select(a => a.Status).FirstOrDefault(s => s != AnimalStatus.Valid);
            viewModel.Individual = source.Registration.Exhibitor.Individual;
            viewModel.CalculatedRating = source.Rating?.Value;
            viewModel.Breed = source.Registration.Breed;
            // BoxNumber is null when the registration has no first box.
            viewModel.BoxNumber = source.Registration.FirstBox?.Number;
            viewModel.AnimalColor = source.Registration.ColorName;
            viewModel.FirstAnimalColor = source.Registration.FirstAnimalColor;
            viewModel.IsSwissChampion = source.IsSwissChampion;
            if (source.Registration.Breed.Standard.HasSubGroupLevel) {
                var subGroup = source.Registration.Node.GetAncestorNodeByLevel(NodeLevel.SubGroup);
                viewModel.SubGroupName = subGroup?.Name;
            }
            if (source.Registration.Breed.Standard.HasBreedSizeLevel) {
                var breedSize = source.Registration.Node.GetAncestorNodeByLevel(NodeLevel.BreedSize);
                viewModel.BreedSizeName = breedSize?.Name;
            }
            return viewModel;
        }

        /// <summary>
        /// Passes the current selection to the view model on every change.
        /// </summary>
        private void treeListView_SelectionChanged(object sender, SelectionChangeEventArgs e) {
            viewModel.AnnounceSelectionChanged(treeListView.SelectedItems);
        }

        /// <summary>
        /// Picking an entry from the group list switches the view model to the existing-group
        /// option. TextBox_GotFocus switches it back.
        /// </summary>
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            viewModel.IsExistingGroupChecked = true;
        }

        private void ExpandAllButton_Click(object sender, RoutedEventArgs e) {
            treeListView.ExpandAllHierarchyItems();
        }

        private void CollapseAllButton_Click(object sender, RoutedEventArgs e) {
            treeListView.CollapseAllHierarchyItems();
        }

        #region Hacks: (Manually toggle IsExpanded because of grid weirdness), (Rudimentary drag-and-drop implementation)

        /// <summary>
        /// Toggles expansion only for rows that can expand; other rows ignore the double-click.
        /// </summary>
        private void treeListViewRow_MouseDoubleClick(object sender, RoutedEventArgs e) {
            var row = sender as TreeListViewRow;
            if (row == null || !row.IsExpandable)
                return;
            row.IsExpanded = !row.IsExpanded;
        }

        private void MoveItems(IEnumerable<BreedViewModel> droppedItems, GroupViewModel targetItem) {
            // Breeds already in the target group are dropped from the move. The target's name is
            // passed as shown, so the caption group passes its caption.
            var itemsToMove = droppedItems.Where(i => i.Parent != targetItem).ToArray();
            viewModel.MoveBreedsToGroup(itemsToMove, targetItem.Name);
        }

        private void treeListViewRow_MouseMove(object sender, MouseEventArgs e) {
            var row = sender as GridViewRow;
            // A drag starts only with the left button pressed on a selected row. The payload is a
            // BreedViewModel[], the same type ExtractDraggedBreeds reads. DoDragDrop returns after
            // the drop ends.
            if (row != null && e.LeftButton == MouseButtonState.Pressed && row.IsSelected)
                DragDrop.DoDragDrop(row, treeListView.SelectedItems.OfType<BreedViewModel>().ToArray(), DragDropEffects.Move);
        }

        private void treeListViewRow_DragEnter(object sender, DragEventArgs e) {
            // Only group rows are highlighted, and only for a breed-array payload.
            if(!CheckIfValidDragData(e))
                return;
            var candidate = sender as GridViewRow;
            if(!(candidate.DataContext is GroupViewModel))
                return;
            HighlightDropCandidate(candidate);
        }

        private void treeListViewRow_DragLeave(object sender, DragEventArgs e) {
            // Any group row is unhighlighted on leave, whatever the payload.
            var candidate = sender as GridViewRow;
            if (!(candidate.DataContext is GroupViewModel))
                return;
            UnHighlightDropCandidate(candidate);
        }

        private void treeListViewRow_Drop(object sender, DragEventArgs e) {
            var row = sender as GridViewRow;
            var targetGroup = row.DataContext as GroupViewModel;
            // Unhighlighting comes before the checks, so a row is cleared even when the drop is
            // ignored.
            UnHighlightDropCandidate(row);
            if(targetGroup == null)
                return;
            var draggedItems = ExtractDraggedBreeds(e);
            if(draggedItems == null)
                return;
            MoveItems(draggedItems, targetGroup);
        }

        private bool CheckIfValidDragData(DragEventArgs e) {
            return ExtractDraggedBreeds(e) != null;
        }

        private BreedViewModel[] ExtractDraggedBreeds(DragEventArgs e) {
            // GetData is keyed by the array type; any other payload gives null, which rejects the
            // drag.
            return e.Data.GetData(typeof(BreedViewModel[])) as BreedViewModel[];
        }

        private static void HighlightDropCandidate(GridViewRow candidate) {
            candidate.Background = new SolidColorBrush(Color.FromRgb(254, 233, 190));
        }

        private static void UnHighlightDropCandidate(GridViewRow candidate) {
            // Sets the row background to transparent rather than to any earlier value.
            candidate.Background = Brushes.Transparent;
        }

        #endregion

        private void TextBox_GotFocus(object sender, RoutedEventArgs e) {
            // Focusing the new-name box switches the view model away from the existing-group
            // option.
            viewModel.IsExistingGroupChecked = false;
        }
    }
}
