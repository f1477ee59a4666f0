// Plain stand-in for Telerik UI for WPF, written for Klex from its callers.
// Rows, cells, event arguments and the column sort descriptor of the grids.
namespace Telerik.Windows.Controls.GridView
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;

    using Telerik.Windows.Data;

    using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

    /// <summary>The row container of a grid.</summary>
    public class GridViewRow : DataGridRow
    {
    }

    public class GridViewSortingEventArgs : CancelEventArgs
    {
        public GridViewSortingEventArgs(GridViewColumn column, SortingState newSortingState)
        {
            this.Column = column;
            this.NewSortingState = newSortingState;
        }

        public GridViewColumn Column { get; }

        public SortingState NewSortingState { get; }
    }

    public class GridViewFilteredEventArgs : RoutedEventArgs
    {
    }

    /// <summary>Sorts by a column, i.e. by the column's SortMemberPath.</summary>
    public class ColumnSortDescriptor : ISortDescriptor, INotifyPropertyChanged
    {
        private GridViewColumn column;
        private ListSortDirection sortDirection;

        public event PropertyChangedEventHandler PropertyChanged;

        public GridViewColumn Column
        {
            get { return this.column; }
            set { this.column = value; this.OnPropertyChanged(nameof(this.Column)); }
        }

        public ListSortDirection SortDirection
        {
            get { return this.sortDirection; }
            set { this.sortDirection = value; this.OnPropertyChanged(nameof(this.SortDirection)); }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
