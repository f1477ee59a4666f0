// Plain stand-in for Telerik UI for WPF, written for Klex from its callers.
// Rows, cells, event arguments and the column sort descriptor of the grids.
namespace Telerik.Windows.Controls.GridView
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    using Telerik.Windows.Data;

    using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

    public enum GroupRenderMode
    {
        Nested,
        Flat,
    }

    /// <summary>
    /// The row container of a grid. Its template (GridViewRow.xaml) is the DataGridRow's own with a
    /// <see cref="GridViewCellsPresenter"/>, so that its cells are <see cref="GridViewCell"/>s.
    /// </summary>
    public class GridViewRow : DataGridRow
    {
        private static readonly ControlTemplate RowTemplate = (ControlTemplate)((ResourceDictionary)Application.LoadComponent(
            new Uri("/Telerik.Windows.Controls;component/GridViewRow.xaml", UriKind.Relative)))["GridViewRowTemplate"];

        public GridViewRow()
        {
            this.Template = RowTemplate;
        }
    }

    /// <summary>Shows a row's cells as <see cref="GridViewCell"/>s.</summary>
    public class GridViewCellsPresenter : DataGridCellsPresenter
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new GridViewCell();
        }
    }

    /// <summary>A cell of a grid: the target type of a column's CellStyle.</summary>
    public class GridViewCell : DataGridCell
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
