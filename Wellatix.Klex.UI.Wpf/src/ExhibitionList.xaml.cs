/*
 * Shows exhibitions in a list grouped by start year, newest first, with a text filter, and passes
 * the double-click and refresh handlers on to listeners as ExhibitionOpen and RefreshClicked
 * events. The constructor installs an ObservableCollection as the list's items source and adds a
 * StartYear grouping to its default collection view. SetExhibitions later refills that same
 * collection, and SearchExhibition sets that same view's filter, so grouping and filter stay in
 * force across refills. SelectedExhibition reads the list's current selection, so an
 * ExhibitionOpen handler can ask which exhibition to open.
 */
using Wellatix.Klex.Client.ExhibitionManagement;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls;

namespace Wellatix.Klex.UI.Wpf
{
    /// <summary>
    /// Interaction logic for ExhibitionList.xaml
    /// </summary>
    public partial class ExhibitionList : UserControl, IExhibitionListView
    {
        public ExhibitionList()
        {
            this.InitializeComponent();

            // The collection must be assigned before the default view is fetched, since
            // GetDefaultView returns the view for that exact instance; SetExhibitions casts
            // ItemsSource back to this type.
            this.exhibitionList.ItemsSource = new ObservableCollection<IListExhibition>();
            CollectionViewSource.GetDefaultView(this.exhibitionList.ItemsSource).GroupDescriptions.Add(new PropertyGroupDescription("StartYear"));
        }
        
        #region events
        
        public event EventHandler ExhibitionOpen;

        public event EventHandler RefreshClicked;
        #endregion

        #region properties

        public IListExhibition SelectedExhibition
        {
            get
            {
                return (IListExhibition)this.exhibitionList.SelectedItem;
            }
        }

        #endregion

        #region methods

        private void ExhibitionListItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.OnExhibitionOpen();
        }

        private void SearchExhibition(object sender, RoutedEventArgs e)
        {
            // Assigning the filter makes the view run FilterExhibitionList over every item again;
            // the predicate reads the search box text at that moment, so each new search needs
            // this handler to run again.
            CollectionViewSource.GetDefaultView(this.exhibitionList.ItemsSource).Filter = new Predicate<object>(FilterExhibitionList);
        }

        private void RefreshList(object sender, RoutedEventArgs e)
        {
            this.OnRefreshClicked();
        }

        private bool FilterExhibitionList(object obj)
        {
            IListExhibition exhibition = obj as IListExhibition;
            if (exhibition == null) return false;

            // A case-insensitive substring match on the name: searching "art" keeps "Modern ART".
            // An empty search box matches every exhibition.
            return exhibition.ExhibitionName.ToUpper().Contains(this.searchTextBox.Text.ToUpper());
        }

        public void RemoveFromList(Entities.Exhibition entity)
        {
        }

        private void OnExhibitionOpen()
        {
            if (this.ExhibitionOpen != null)
            {
                this.ExhibitionOpen(this, EventArgs.Empty);
            }
        }

        public void SetExhibitions(System.Collections.Generic.IEnumerable<IListExhibition> exhibitions)
        {
            ObservableCollection<IListExhibition> exhibitionList = (ObservableCollection<IListExhibition>)this.exhibitionList.ItemsSource;
            exhibitionList.Clear();

            // Items are added in descending StartDate order, so within each StartYear group the
            // latest exhibition comes first.
            foreach (IListExhibition exhibition in exhibitions.OrderByDescending(e => e.StartDate))
            {
                exhibitionList.Add(exhibition);
            }
        }

        private void OnRefreshClicked()
        {
            if (this.RefreshClicked != null)
            {
                this.RefreshClicked(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
