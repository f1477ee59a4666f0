/*
 * Edits one ranking-list catalog item, a DefaultCompetitionRankingListCatalogItem held as the
 * DataContext. Setting Entity does several things: it gives each column an editable TmpName,
 * orders the columns by Sort, builds a standard → competition → node tree, and sets the rank,
 * rating and detail-sorting controls from the stored values. Choosing a tree item writes
 * Competition and Node back to the entity, turns the grouping check boxes on or off, and reloads
 * the column menu and combo box sources that depend on the competition. Column commands delete
 * rows or reorder them by swapping Sort values, and OnSave turns TmpName back into Name. Entity
 * must be set before any handler runs, because the handlers read it without checking for null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Wellatix.Klex.Common;
using Wellatix.Klex.Client.ExhibitionManagement.CatalogProductionManagement;
using Telerik.Windows.Controls.GridView;
using Wellatix.Klex.Entities.Exhibitions;
using System.Windows.Input;
using Wellatix.Klex.Reports.Catalog;
using System.Windows.Media.Animation;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.UI.Wpf.Catalog
{
    /// <summary>
    /// Interaction logic for RankingListSelection.xaml
    /// </summary>
    public partial class RankingListSelection : UserControl, IRankingListEditView
    {
        public RankingListSelection()
        {
            InitializeComponent();
            // Each command acts on whatever row is selected in columnGrid when it runs, not when
            // the command is created.
            this.deleteColumnButton.Command = new ItemCommand(() => { this.DeleteSelectedColumn(); }, this.columnGrid);
            this.upButton.Command = new ItemCommand(() => { this.MoveColumnUp(); }, this.columnGrid);
            this.downButton.Command = new ItemCommand(() => { this.MoveColumnDown(); }, this.columnGrid);
            this.genderCollectionContainer.Collection = new string[] { "m", "f" };
            this.championTypeComboBox.ItemsSource = Enum.GetValues(typeof(ChampionType));
            this.detailSortComboBox.ItemsSource = Enum.GetValues(typeof(RankingListDetailSorting));
            // These three condition objects are the only ones the rating combo box ever offers.
            // Selecting one assigns that same object to Entity.RatingCondition, so the entity and
            // the combo box share it.
            this.certainRatingComboBox.ItemsSource = new RegistrationCompetitionCondition[] { new EqualRatingCondition(), new GreaterOrEqualRatingCondition(), new LessOrEqualRatingCondition() };
        }

        /// <summary>
        /// Rebuilds the add-column menu from the columns that RankingList reports for the current
        /// competition. With no competition the menu stays empty.
        /// </summary>
        private void PopulateColumnDropDown()
        {
            this.columnDropDownContextMenu.Items.Clear();
            if (this.Competition != null)
            {
                foreach (RankingListColumn column in RankingList.GetAvailableColumns(this.Competition))
                {
                    this.columnDropDownContextMenu.Items.Add(new RankingListColumnViewModel(column));
                }
                if (this.columnGrid.Items.Count != 0)
                {
                    // The first grid row is selected again after each refill, so the delete and
                    // move commands have a row to act on.
                    this.columnGrid.SelectedItem = this.columnGrid.Items[0];
                }
            }
        }

        /// <summary>
        /// The index is read before removal so that the row that moves into the gap becomes
        /// selected. For example, deleting row 2 of 5 selects the former row 3. Deleting the last
        /// row leaves Count equal to index, so nothing is selected.
        /// </summary>
        private void DeleteSelectedColumn()
        {
            int index = this.columnGrid.Items.IndexOf(this.columnGrid.SelectedItem);
            this.Entity.Columns.Remove(this.columnGrid.SelectedItem as RankingListColumnDefinition);
            if (this.columnGrid.Items.Count > index)
            {
                this.columnGrid.SelectedItem = this.columnGrid.Items[index];
            }
        }

        /// <summary>
        /// Subscribers get the new column definition in DataEventArgs. This control never adds it
        /// to Entity.Columns itself.
        /// </summary>
        public event EventHandler<DataEventArgs> AddColumnClicked;

        /// <summary>
        /// Only default-competition ranking list items are handled, and other catalog items pass
        /// through unchanged.
        /// </summary>
        public void OnSave(CatalogItem catalogItem)
        {
            if (catalogItem is DefaultCompetitionRankingListCatalogItem)
            {
                foreach (RankingListColumnDefinition column in ((DefaultCompetitionRankingListCatalogItem)catalogItem).Columns)
                {
                    // A caption left at its translated default stores no Name, so the column keeps
                    // following the translation. For code "Rank", a TmpName equal to
                    // Captions["RankHeader"] gives Name = null, and any edited text is stored as
                    // Name.
                    if (string.Equals(column.TmpName, Translator.Instance.Captions[column.Code + "Header"]))
                    {
                        column.Name = null;
                    }
                    else
                    {
                        column.Name = column.TmpName;
                    }
                }
            }
        }

        /// <summary>
        /// The getter casts DataContext, so a DataContext of any other type makes it throw.
        /// </summary>
        public DefaultCompetitionRankingListCatalogItem Entity
        {
            get { return (DefaultCompetitionRankingListCatalogItem)this.DataContext; }
            set
            {
                this.DataContext = value;
                if (value != null)
                {
                    System.ComponentModel.ICollectionView view = CollectionViewSource.GetDefaultView(value.Columns);
                    foreach (RankingListColumnDefinition column in view)
                    {
                        // TmpName is what the grid edits. It starts as the stored Name and falls
                        // back to the translated "<Code>Header" caption, which is the same
                        // comparison OnSave uses to decide whether to store a name.
                        column.TmpName = column.Name;
                        if (column.TmpName == null)
                        {
                            column.TmpName = Translator.Instance.Captions[column.Code + "Header"];
                        }
                    }
                    // Sorting the default view by Sort makes the displayed row order follow each
                    // column's Sort value, and the move commands depend on that order.
                    view.SortDescriptions.Add(new System.ComponentModel.SortDescription("Sort", System.ComponentModel.ListSortDirection.Ascending));
                    // The tree must be filled before SetTreeViewSelection runs, because that
                    // method searches the tree's existing items.
                    this.FillTreeView(value.Catalog.Exhibition);
                    this.SetCategoryComboBoxSource(value.Catalog.Exhibition);
                    // A stored start or end rank, even just one of them, counts as a rank
                    // restriction.
                    if (value.StartRank.HasValue || value.EndRank.HasValue)
                    {
                        this.certainRanksRadioButton.IsChecked = true;
                    }
                    else
                    {
                        this.allRanksRadioButton.IsChecked = true;
                    }
                    if (value.RatingCondition == null)
                    {
                        this.allRatingsRadioButton.IsChecked = true;
                    }
                    else
                    {
                        this.certainRatingsRadioButton.IsChecked = true;
                        // A standard rating in verbals shows the stored rating as its verbal.
                        this.SetCertainRatingVerbalComboBoxSource();
                        // The result is null when no verbal has a Value equal to the stored
                        // rating.
                        this.certainRatingVerbalComboBox.SelectedItem = this.certainRatingVerbalComboBox.Items.OfType<Verbal>().FirstOrDefault(v => v.Value == value.RatingCondition.Rating);
                        // The condition is matched by its runtime type. The stored rating is
                        // copied into the shared combo box object before it is selected, so that
                        // object already carries the value when the selection makes it the
                        // entity's condition.
                        foreach (RegistrationCompetitionCondition condition in this.certainRatingComboBox.Items)
                        {
                            if (condition.GetType() == value.RatingCondition.GetType())
                            {
                                condition.Rating = value.RatingCondition.Rating;
                                this.certainRatingComboBox.SelectedItem = condition;
                                break;
                            }
                        }
                        this.certainRatingTextBox.Text = value.RatingCondition.Rating.ToString();
                    }
                    // These steps come after the rating controls are set because they depend on
                    // the tree being filled and on the entity's competition.
                    this.SetTreeViewSelection();
                    this.SetRatingInputControlsVisibilities();
                    this.SetDetailSortingComboBoxSelection();
                }
            }
        }

        public 
        RankingListColumnDefinition SelectedColumn
        {
            // columnGrid can be null before InitializeComponent has run, so both accessors check
            // for it.
            get {
                return this.columnGrid == null ? null : this.columnGrid.SelectedItem as RankingListColumnDefinition; 
            }
            set {
                if (this.columnGrid != null)
                {
                    this.columnGrid.SelectedItem = value;
                }
            }
        }

        private void OnAddColumnClicked(RankingListColumnDefinition column)
        {
            // With no subscriber nothing happens, and the new column is not even selected. It is
            // selected after the handler runs, so the selection works only if a handler put the
            // column into the grid.
            if (this.AddColumnClicked != null)
            {
                this.AddColumnClicked(this, new DataEventArgs(column));
                this.columnGrid.SelectedItem = column;
            }
        }

        /// <summary>
        /// Marks the stored target as selected in the tree. With no stored node, the competition
        /// item under the matching standard is selected. Otherwise that competition's node subtree
        /// is searched.
        /// </summary>
        private void SetTreeViewSelection()
        {
            if (this.Entity != null && this.Entity.Competition != null)
            {
                if (this.Entity.Node == null)
                {
                    foreach (TreeViewItem standardItem in this.treeView.Items)
                    {
                        if (((AnimalStandard)standardItem.Header).Equals(this.Competition.Standard))
                        {
                            foreach (TreeViewItem competitionItem in standardItem.Items)
                            {
                                if (this.Entity.Competition.Equals(competitionItem.Header))
                                {
                                    competitionItem.IsSelected = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    foreach (TreeViewItem standardItem in this.treeView.Items)
                    {
                        if (((AnimalStandard)standardItem.Header).Equals(this.Competition.Standard))
                        {
                            foreach (TreeViewItem competitionItem in standardItem.Items)
                            {
                                if (this.Entity.Competition.Equals(competitionItem.Header))
                                {
                                    foreach (TreeViewItem nodeTreeViewItem in competitionItem.Items)
                                    {
                                        // The break leaves only this loop over the competition's
                                        // top-level nodes, once a match is found somewhere below
                                        // one of them.
                                        if (this.SetSelectedNodeTreeViewItem(nodeTreeViewItem))
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A depth-first search for the item whose Node equals Entity.Node. On a match it selects
        /// the item and expands every TreeViewItem above it so it can be seen. It returns true so
        /// that callers stop searching.
        /// </summary>
        private bool SetSelectedNodeTreeViewItem(TreeViewItem nodeTreeViewItem) 
        {
            Node node = ((Node)nodeTreeViewItem.Header);
            if (this.Entity.Node != null && this.Entity.Node.Equals(node))
            {
                nodeTreeViewItem.IsSelected = true;
                TreeViewItem parent = nodeTreeViewItem.Parent as TreeViewItem;
                // The climb stops at the TreeView itself, because that parent is not a
                // TreeViewItem and the cast gives null.
                while (parent != null)
                {
                    parent.IsExpanded = true;
                    parent = parent.Parent as TreeViewItem;
                }
                return true;
            }
            else
            {
                foreach (TreeViewItem child in nodeTreeViewItem.Items)
                {
                    if (this.SetSelectedNodeTreeViewItem(child))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private void FillTreeView(Exhibition exhibition)
        {
            // Only DefaultCompetition instances are shown. They are grouped under their
            // AnimalStandard, and the groups are ordered by the standard's Sort.
            IOrderedEnumerable<IGrouping<AnimalStandard, DefaultCompetition>> groupedCompetitions = from c in exhibition.Competitions.OfType<DefaultCompetition>()
                                         group c by c.Standard into g
                                         orderby g.Key.Sort
                                         select g;
            
            foreach (IGrouping<AnimalStandard, DefaultCompetition> standardItems in groupedCompetitions)
            {
                TreeViewItem standardItem = new TreeViewItem();
                // Headers hold the domain objects themselves. The selection handlers read them
                // back by type: AnimalStandard, DefaultCompetition or Node.
                standardItem.Header = standardItems.Key;
                standardItem.IsExpanded = true;
                this.treeView.Items.Add(standardItem);
                foreach (DefaultCompetition competition in standardItems)
                {
                    TreeViewItem competitionItem = new TreeViewItem();
                    competitionItem.Header = competition;
                    competitionItem.IsExpanded = true;
                    standardItem.Items.Add(competitionItem);
                    // Standard and Category competitions get no node children, so only the
                    // competition itself can be selected for them.
                    if (competition.RankingLevel != RankingLevel.Standard &&
                        competition.RankingLevel != RankingLevel.Category)
                    {
                        // Every top-level node of the standard becomes a branch under each
                        // competition that ranks below category level.
                        foreach (Node node in standardItems.Key.Nodes)
                        {
                            competitionItem.Items.Add(this.RecursivelyCreateNodeTreeViewItem(node, competition));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recursion stops where the competition's ranking level is reached: for Breed at breed
        /// nodes, and for BreedSize at breed size nodes.
        /// </summary>
        private TreeViewItem RecursivelyCreateNodeTreeViewItem(Node node, DefaultCompetition competition)
        {
            TreeViewItem nodeItem = new TreeViewItem();
            nodeItem.Header = node;
            // A node with null Children, or a competition at Standard level, gets a leaf item.
            if (node.Children != null && competition.RankingLevel != RankingLevel.Standard)
            {
                if (!(competition.RankingLevel == RankingLevel.Breed && node.Level == NodeLevel.Breed))
                {
                    if (!(competition.RankingLevel == RankingLevel.BreedSize && node.Level == NodeLevel.BreedSize))
                    {
                        foreach (Node child in node.Children)
                        {
                            nodeItem.Items.Add(this.RecursivelyCreateNodeTreeViewItem(child, competition));
                        }
                    }
                }
            }
            return nodeItem;
        }

        /// <summary>
        /// Adds one item for each AgeClass enum value under parentItem. When the competition ranks
        /// by gender, each age class also gets a male and a female child. These headers are
        /// TreeViewItemViewModel objects, not Nodes.
        /// </summary>
        private void AddAgeClassAndGenderItems(TreeViewItem parentItem, Node parentNode, DefaultCompetition competition)
        {
            foreach (AgeClass ageClass in Enum.GetValues(typeof(AgeClass)))
            {
                TreeViewItem ageClassItem = new TreeViewItem
                {
                    Header = new TreeViewItemViewModel
                    {
                        AgeClass = ageClass,
                        AncestorNode = parentNode,
                    }
                };
                parentItem.Items.Add(ageClassItem);
                if (competition.RankingLevel == RankingLevel.Gender)
                {
                    TreeViewItem maleItem = new TreeViewItem
                    {
                        Header = new TreeViewItemViewModel
                        {
                            AgeClass = ageClass,
                            Gender = Gender.Male,
                            AncestorNode = parentNode,
                        }
                    };
                    ageClassItem.Items.Add(maleItem);
                    TreeViewItem femaleItem = new TreeViewItem
                    {
                        Header = new TreeViewItemViewModel
                        {
                            AgeClass = ageClass,
                            Gender = Gender.Female,
                            AncestorNode = parentNode,
                        }
                    };
                    ageClassItem.Items.Add(femaleItem);
                }
            }
        }

        /// <summary>
        /// This method and the source setters below run only when a competition is chosen. With no
        /// competition they leave the previous collection in place.
        /// </summary>
        private void SetOrganizationComboBoxSource()
        {
            if (this.Entity != null && this.Entity.Competition != null)
            {
                this.organizationCollectionContainer.Collection = this.Competition.RegistrationOrganizations;
            }
        }

        private void SetAgeClassComboBoxSource()
        {
            if (this.Entity != null && this.Entity.Competition != null)
            {
                this.ageClassCollectionContainer.Collection = this.Competition.Standard.AgeClasses;
            }
        }

        private void SetCertainRatingVerbalComboBoxSource()
        {
            if (this.Entity != null && this.Entity.Competition != null)
            {
                this.certainRatingVerbalComboBox.ItemsSource = this.Competition.Standard.Verbals;
            }
        }

        private void SetUnitComboBoxSource()
        {
            if (this.Entity != null && this.Entity.Competition != null)
            {
                // A unit that several competition units share is listed once.
                this.unitCollectionContainer.Collection = (from cu in this.Competition.CompetitionUnits
                                                          select cu.Unit).Distinct();
            }
        }

        /// <summary>
        /// Categories come from the exhibition, not the competition, so this is set once when
        /// Entity is set.
        /// </summary>
        private void SetCategoryComboBoxSource(Exhibition exhibition)
        {
            this.categoryCollectionContainer.Collection = exhibition.Categories;
        }

        private void SetDetailSortingComboBoxSelection()
        {
            if (this.Entity != null)
            {
                // The enum value is used as a list index. This matches the Enum.GetValues source
                // set in the constructor only while RankingListDetailSorting values run 0, 1, 2…
                // in order.
                this.detailSortComboBox.SelectedIndex = (int)this.Entity.DetailSorting;
            }
        }

        private void AddColumnItemButton_Click(object sender, RoutedEventArgs e)
        {
            // The menu item header is the RankingListColumnViewModel added in
            // PopulateColumnDropDown.
            RankingListColumnViewModel column = (RankingListColumnViewModel)((MenuItem)sender).Header;
            RankingListColumnDefinition newColumn = column.Column.CreateColumnDefinition();
            newColumn.TmpName = Translator.Instance.Captions[newColumn.Code + "Header"];
            // Any paper size other than exactly "A5", null included, gets the A4 width. The
            // column's default width in millimetres is passed through that paper size's
            // AdjustUnit, and the resulting value is truncated to an int.
            if (this.Entity.PaperSize == "A5")
            {
                newColumn.ReportColumnWidth = (int)new PaperSizeA5().AdjustUnit(Telerik.Reporting.Drawing.Unit.Mm(column.Column.DefaultColumnWidth)).Value;
            }
            else
            {
                newColumn.ReportColumnWidth = (int)new PaperSizeA4().AdjustUnit(Telerik.Reporting.Drawing.Unit.Mm(column.Column.DefaultColumnWidth)).Value;
            }
            this.OnAddColumnClicked(newColumn);
        }

        private DefaultCompetition Competition
        {
            // This throws when Entity is null. The cast assumes the entity's competition is a
            // DefaultCompetition, which tree selection ensures.
            get { return (DefaultCompetition)this.Entity.Competition; }
        }

        private void SetRatingInputControlsVisibilities()
        {
            // With no competition, the numeric text box is shown by default.
            if (this.Entity.Competition == null || this.Competition.Standard.RatingMode == RatingMode.Numeric)
            {
                this.certainRatingTextBox.Visibility = Visibility.Visible;
                this.certainRatingVerbalComboBox.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.certainRatingTextBox.Visibility = Visibility.Collapsed;
                this.certainRatingVerbalComboBox.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Moves the selected column up one row by swapping its Sort with the row above. For
        /// example, Sorts 20 and 10 become 10 and 20. The sort descriptor is then cleared and added
        /// again so the grid re-sorts and the row visibly moves. The first row does not move.
        /// </summary>
        private void MoveColumnUp()
        {
            if (this.columnGrid.SelectedItem == null)
            {
                return;
            }
            int position = this.columnGrid.Items.IndexOf(this.columnGrid.SelectedItem);
            if (position != 0)
            {
                RankingListColumnDefinition column = (RankingListColumnDefinition)this.columnGrid.SelectedItem;
                RankingListColumnDefinition previousColumn = (RankingListColumnDefinition)this.columnGrid.Items[position - 1];
                int tmpSort = column.Sort;
                column.Sort = previousColumn.Sort;
                previousColumn.Sort = tmpSort;
                
                this.columnGrid.SortDescriptors.Clear();
                this.columnGrid.SortDescriptors.Add(new Telerik.Windows.Data.SortDescriptor { Member = "Sort" });
            }
        }

        /// <summary>
        /// This is the mirror of MoveColumnUp. It swaps Sort with the row below and does nothing on
        /// the last row.
        /// </summary>
        private void MoveColumnDown()
        {
            if (this.columnGrid.SelectedItem == null)
            {
                return;
            }
            int position = this.columnGrid.Items.IndexOf(this.columnGrid.SelectedItem);
            if (position < this.columnGrid.Items.Count - 1)
            {
                RankingListColumnDefinition column = (RankingListColumnDefinition)this.columnGrid.SelectedItem;
                RankingListColumnDefinition nextColumn = (RankingListColumnDefinition)this.columnGrid.Items[position + 1];
                int tmpSort = column.Sort;
                column.Sort = nextColumn.Sort;
                nextColumn.Sort = tmpSort;

                this.columnGrid.SortDescriptors.Clear();
                this.columnGrid.SortDescriptors.Add(new Telerik.Windows.Data.SortDescriptor { Member = "Sort" });
            }
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeViewItem item = (TreeViewItem)this.treeView.SelectedItem;
            // The rating mode of the previously chosen competition is captured before the entity
            // changes. It lets the rating controls be re-laid out only when the newly chosen
            // standard uses a different mode.
            RatingMode ratingMode = RatingMode.Numeric;
            // The age class and gender filters start disabled and are turned on again only when a
            // competition is chosen and the entity allows them.
            this.ageClassAndGenderGroupBox.IsEnabled = false;
            if (this.Entity.Competition != null && this.Competition.Standard.RatingMode == RatingMode.Verbals)
            {
                ratingMode = RatingMode.Verbals;
            }
            // Choosing nothing, or a standard header, clears the entity's target. Grouping flags
            // are cleared too, so no breed size or subgroup grouping is left over from an earlier
            // choice.
            if (item == null || item.Header is AnimalStandard)
            {
                this.Entity.Competition = null;
                this.Entity.Node = null;
                this.breedSizeCheckBox.IsEnabled = false;
                this.Entity.HasBreedSizeGroup = false;
                this.subGroupCheckBox.IsEnabled = false;
                this.Entity.HasSubGroupGroup = false;
                this.columnDropDownButton.IsEnabled = false;
            }
            else
            {
                this.Entity.Competition = this.FindCompetitionAboveTreeViewItem(item);
                // For a competition item the header is not a Node, so Node becomes null and the
                // ranking covers the whole competition.
                this.Entity.Node = item.Header as Node;
                if (this.Competition.Standard.RatingMode != ratingMode)
                {
                    this.SetRatingInputControlsVisibilities();
                }
                this.breedSizeCheckBox.IsEnabled = this.Competition.Standard.HasBreedSizeLevel;
                // A grouping the new standard has no level for is switched off on the entity, not
                // just disabled in the UI.
                if (!this.Competition.Standard.HasBreedSizeLevel)
                {
                    this.Entity.HasBreedSizeGroup = false;
                }
                this.subGroupCheckBox.IsEnabled = this.Competition.Standard.HasSubGroupLevel;
                if (!this.Competition.Standard.HasSubGroupLevel)
                {
                    this.Entity.HasSubGroupGroup = false;
                }
                this.ageClassAndGenderGroupBox.IsEnabled = this.Entity.CanUseAgeClassAndGenderFilters;
                this.columnDropDownButton.IsEnabled = true;
            }
            // These are refreshed last because they read the competition that was just written to
            // the entity.
            this.PopulateColumnDropDown();
            this.SetUnitComboBoxSource();
            this.SetOrganizationComboBoxSource();
            this.SetAgeClassComboBoxSource();
            this.SetCertainRatingVerbalComboBoxSource();
        }

        /// <summary>
        /// Climbs parent items until a header is a DefaultCompetition. For a competition item it
        /// returns at once, and for a node item it returns the competition that owns the node's
        /// subtree.
        /// </summary>
        private DefaultCompetition FindCompetitionAboveTreeViewItem(TreeViewItem item) 
        {
            DefaultCompetition foundCompetition = item.Header as DefaultCompetition;
            while (foundCompetition == null)
            {
                item = (TreeViewItem)item.Parent;
                foundCompetition = item.Header as DefaultCompetition;
            }
            return foundCompetition;
        }

        /// <summary>
        /// Clearing both bounds is what makes the entity read as "all ranks" the next time it is
        /// loaded.
        /// </summary>
        private void AllRanksRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            this.Entity.StartRank = null;
            this.Entity.EndRank = null;
        }

        private void CertainRatingComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.Entity != null && this.certainRatingComboBox.SelectedItem != null)
            {
                // The entity takes the shared combo box object itself. The current text or verbal
                // is then applied to it, so the chosen comparison keeps the value already entered.
                this.Entity.RatingCondition = (RegistrationCompetitionCondition)this.certainRatingComboBox.SelectedItem;
                this.SetRatingValueToRankingListDefinition();
                if (this.Entity.Competition != null)
                {
                    if (this.Competition.Standard.RatingMode == RatingMode.Numeric)
                    {
                        // The existing text is selected so that typing replaces the old rating.
                        this.certainRatingTextBox.SelectAll();
                        this.certainRatingTextBox.Focus();
                    }
                    else
                    {
                        this.certainRatingVerbalComboBox.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Both rating inputs send their changes through the same method, which reads whichever
        /// input fits the standard's rating mode.
        /// </summary>
        private void CertainRatingTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.SetRatingValueToRankingListDefinition();
        }
        
        private void CertainRatingVerbalComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SetRatingValueToRankingListDefinition();
        }

        /// <summary>
        /// Copies the visible rating input into the entity's condition. It does nothing when there
        /// is no entity, no condition or no competition.
        /// </summary>
        private void SetRatingValueToRankingListDefinition()
        {
            if (this.Entity != null && this.Entity.RatingCondition != null && this.Entity.Competition != null)
            {
                if (this.Competition.Standard.RatingMode == RatingMode.Numeric)
                {
                    double certainRating;
                    // The text is parsed with the current culture. Text that does not parse, such
                    // as an empty box, leaves the stored rating unchanged. For example, "8.5"
                    // becomes 8.5.
                    if (double.TryParse(this.certainRatingTextBox.Text, out certainRating))
                    {
                        this.Entity.RatingCondition.Rating = certainRating;
                    }
                }
                else if (this.certainRatingVerbalComboBox.SelectedItem != null)
                {
                    // Verbal ratings are stored as the Verbal's numeric value. Without a verbal
                    // chosen (a condition picked first, or another standard's verbals shown) the
                    // rating stays as it is.
                    this.Entity.RatingCondition.Rating = (double)(Verbal)this.certainRatingVerbalComboBox.SelectedItem;
                }
            }
        }

        private void AllRatingsRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // The condition is cleared first. The inputs are reset afterwards, and any change
            // events those resets raise then find no condition to write into.
            this.Entity.RatingCondition = null;
            this.certainRatingComboBox.SelectedItem = null;
            this.certainRatingTextBox.Text = null;
            this.certainRatingVerbalComboBox.SelectedItem = null;
        }

        private void CertainRatingsRadioButton_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void DetailSortComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.Entity != null)
            {
                // A cleared selection gives index -1, which is cast to an enum value with no name.
                this.Entity.DetailSorting = (RankingListDetailSorting)this.detailSortComboBox.SelectedIndex;
            }
        }

        private void WidthDoubleClicked(object sender, MouseButtonEventArgs e) 
        {

        }

        /// <summary>
        /// The header object for age class and gender tree items. ToString supplies the text shown
        /// for the item: the gender when one is set, otherwise the age class.
        /// </summary>
        private class TreeViewItemViewModel
        {
            public AgeClass AgeClass { get; set; }

            public Gender? Gender { get; set; }

            public Node AncestorNode { get; set; }

            public override string ToString()
            {
                if (!this.Gender.HasValue)
                {
                    return this.AgeClass.ToString();
                }
                return this.Gender.ToString();
            }
        }
    }
}
