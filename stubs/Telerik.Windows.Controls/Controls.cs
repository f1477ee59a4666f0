// Plain stand-in for Telerik UI for WPF, written for Klex from its callers.
// The grids are WPF DataGrids; only what 006's XAML sets and its code calls or reads back is here.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.GridView")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.TreeListView")]

namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Controls.TreeListView;
    using Telerik.Windows.Data;

    public enum SortingState
    {
        None,
        Ascending,
        Descending,
    }

    public class SelectionChangeEventArgs : EventArgs
    {
        public SelectionChangeEventArgs(IList addedItems)
        {
            this.AddedItems = addedItems ?? new object[0];
        }

        public IList AddedItems { get; }
    }

    /// <summary>Supplies the controls' texts; 006 replaces it with one reading its captions.</summary>
    public class LocalizationManager
    {
        public static LocalizationManager Manager { get; set; } = new LocalizationManager();

        /// <summary>Returns the text for a key, or null for the control's own text.</summary>
        public virtual string GetStringOverride(string key)
        {
            return null;
        }
    }

    /// <summary>
    /// Base of the data controls. SelectionChanged carries <see cref="SelectionChangeEventArgs"/>
    /// and is raised from the DataGrid's own selection change; Items and SelectedItems are views of the
    /// DataGrid's own.
    /// </summary>
    public class DataControl : DataGrid
    {
        public DataControl()
        {
            this.Items = new DataItemCollection(base.Items);
            this.SelectedItems = new SelectedItemCollection(base.SelectedItems);
        }

        public new event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        public new DataItemCollection Items { get; }

        public new SelectedItemCollection SelectedItems { get; }

        /// <summary>The DataGrid's own ItemCollection.</summary>
        internal ItemCollection BaseItems => base.Items;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            this.SelectionChanged?.Invoke(this, new SelectionChangeEventArgs(e.AddedItems));
        }
    }

    /// <summary>
    /// A grid with Telerik-style columns and descriptors. Sort and filter descriptors are applied to
    /// the DataGrid's ItemCollection, so Items holds what the grid shows. Group descriptors are kept only.
    /// </summary>
    public class GridViewDataControl : DataControl
    {
        public static readonly DependencyProperty ShowGroupPanelProperty =
            DependencyProperty.Register(nameof(ShowGroupPanel), typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true));

        public static readonly DependencyProperty CanUserInsertRowsProperty =
            DependencyProperty.Register(nameof(CanUserInsertRows), typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false));

        public GridViewDataControl()
        {
            this.Columns = new GridViewColumnCollection();
            this.Columns.CollectionChanged += (s, e) =>
            {
                base.Columns.Clear();
                foreach (var column in this.Columns)
                {
                    base.Columns.Add(column);
                }
            };

            this.SortDescriptors = new SortDescriptorCollection();
            this.SortDescriptors.CollectionChanged += (s, e) => this.ApplySortDescriptors();
            this.SortDescriptors.DescriptorChanged += (s, e) => this.ApplySortDescriptors();

            this.FilterDescriptors = new FilterDescriptorCollection();
            this.FilterDescriptors.CollectionChanged += (s, e) => this.ApplyFilterDescriptors();

            this.GroupDescriptors = new GroupDescriptorCollection();
        }

        public new event EventHandler<GridViewSortingEventArgs> Sorting;

        public event EventHandler<GridViewFilteredEventArgs> Filtered;

        /// <summary>Raised after a new ItemsSource was set.</summary>
        public event EventHandler<EventArgs> DataLoaded;

        public new GridViewColumnCollection Columns { get; }

        public SortDescriptorCollection SortDescriptors { get; }

        public FilterDescriptorCollection FilterDescriptors { get; }

        public GroupDescriptorCollection GroupDescriptors { get; }

        public bool ShowGroupPanel
        {
            get { return (bool)this.GetValue(ShowGroupPanelProperty); }
            set { this.SetValue(ShowGroupPanelProperty, value); }
        }

        public bool CanUserInsertRows
        {
            get { return (bool)this.GetValue(CanUserInsertRowsProperty); }
            set { this.SetValue(CanUserInsertRowsProperty, value); }
        }

        /// <summary>Kept only, as the stand-in shows no groups.</summary>
        public GroupRenderMode GroupRenderMode { get; set; }

        /// <summary>Kept only, as the stand-in shows no column groups.</summary>
        public double ColumnGroupsHeight { get; set; }

        /// <summary>The stand-in shows no groups, so there is nothing to expand.</summary>
        public void ExpandAllGroups()
        {
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new GridViewRow();
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            this.DataLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Raises <see cref="Sorting"/> for a header click; a cancelled sort is not done.</summary>
        protected override void OnSorting(DataGridSortingEventArgs eventArgs)
        {
            var column = eventArgs.Column as GridViewColumn;
            if (column != null && this.Sorting != null)
            {
                var newState = column.SortingState == SortingState.Ascending ? SortingState.Descending : SortingState.Ascending;
                var args = new GridViewSortingEventArgs(column, newState);
                this.Sorting(this, args);
                if (args.Cancel)
                {
                    eventArgs.Handled = true;
                    return;
                }
            }

            base.OnSorting(eventArgs);
        }

        private void ApplySortDescriptors()
        {
            var items = this.BaseItems;
            if (!items.CanSort)
            {
                return;
            }

            using (items.DeferRefresh())
            {
                items.SortDescriptions.Clear();
                foreach (var descriptor in this.SortDescriptors)
                {
                    var member = descriptor is SortDescriptor
                        ? ((SortDescriptor)descriptor).Member
                        : (descriptor as ColumnSortDescriptor)?.Column?.SortMemberPath;
                    if (!string.IsNullOrEmpty(member))
                    {
                        items.SortDescriptions.Add(new SortDescription(member, descriptor.SortDirection));
                    }
                }
            }
        }

        private void ApplyFilterDescriptors()
        {
            var items = this.BaseItems;
            if (items.CanFilter)
            {
                var filters = this.FilterDescriptors.ToArray();
                items.Filter = filters.Length == 0 ? null : new Predicate<object>(item => filters.All(f => f.SatisfiesFilter(item)));
            }

            this.Filtered?.Invoke(this, new GridViewFilteredEventArgs());
        }
    }

    public class RadGridView : GridViewDataControl
    {
    }

    /// <summary>
    /// A grid whose rows are <see cref="TreeListViewRow"/>s. The child definitions are kept only:
    /// the stand-in shows the top-level items as a flat list.
    /// </summary>
    public class RadTreeListView : GridViewDataControl
    {
        public ObservableCollection<TreeListViewTableDefinition> ChildTableDefinitions { get; } = new ObservableCollection<TreeListViewTableDefinition>();

        public void ExpandAllHierarchyItems()
        {
        }

        public void CollapseAllHierarchyItems()
        {
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeListViewRow();
        }
    }

    /// <summary>Names the binding (e.g. {Binding Children}) that gives an item's child items.</summary>
    public class TreeListViewTableDefinition : DependencyObject
    {
        public BindingBase ItemsSource { get; set; }
    }

    public class RadComboBox : ComboBox
    {
    }

    /// <summary>
    /// A grid column: a DataGridTemplateColumn (CellTemplate, Header, Width, CellStyle, IsReadOnly)
    /// plus the Telerik names 006 uses.
    /// </summary>
    public class GridViewColumn : DataGridTemplateColumn
    {
        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register(nameof(IsVisible), typeof(bool), typeof(GridViewColumn),
                new PropertyMetadata(true, (d, e) => ((GridViewColumn)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));

        private string uniqueName;

        /// <summary>The name set, or else the path of the column's binding.</summary>
        public string UniqueName
        {
            get { return this.uniqueName ?? this.DefaultUniqueName; }
            set { this.uniqueName = value; }
        }

        public bool IsVisible
        {
            get { return (bool)this.GetValue(IsVisibleProperty); }
            set { this.SetValue(IsVisibleProperty, value); }
        }

        public bool IsFilterable { get; set; } = true;

        public TextAlignment TextAlignment { get; set; } = TextAlignment.Left;

        /// <summary>The sort arrow of the column header: the DataGridColumn's SortDirection.</summary>
        public SortingState SortingState
        {
            get
            {
                return this.SortDirection == null ? SortingState.None
                    : this.SortDirection == ListSortDirection.Ascending ? SortingState.Ascending : SortingState.Descending;
            }

            set
            {
                this.SortDirection = value == SortingState.None ? (ListSortDirection?)null
                    : value == SortingState.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending;
            }
        }

        protected virtual string DefaultUniqueName => null;
    }

    /// <summary>A column showing <see cref="DataMemberBinding"/> when it has no CellTemplate.</summary>
    public class GridViewBoundColumnBase : GridViewColumn
    {
        private BindingBase dataMemberBinding;

        public BindingBase DataMemberBinding
        {
            get
            {
                return this.dataMemberBinding;
            }

            set
            {
                this.dataMemberBinding = value;
                var path = (value as Binding)?.Path?.Path;
                if (string.IsNullOrEmpty(this.SortMemberPath) && !string.IsNullOrEmpty(path) && path != ".")
                {
                    this.SortMemberPath = path;
                }
            }
        }

        public Type DataType { get; set; }

        protected override string DefaultUniqueName => (this.dataMemberBinding as Binding)?.Path?.Path;

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            if (this.CellTemplate != null || this.CellTemplateSelector != null || this.dataMemberBinding == null)
            {
                return base.GenerateElement(cell, dataItem);
            }

            var element = new TextBlock { TextAlignment = this.TextAlignment };
            element.SetBinding(TextBlock.TextProperty, this.dataMemberBinding);
            return element;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            if (this.CellEditingTemplate != null || this.CellEditingTemplateSelector != null || this.dataMemberBinding == null)
            {
                return base.GenerateEditingElement(cell, dataItem);
            }

            var element = new TextBox { TextAlignment = this.TextAlignment };
            element.SetBinding(TextBox.TextProperty, this.dataMemberBinding);
            return element;
        }
    }

    public class GridViewDataColumn : GridViewBoundColumnBase
    {
    }

    /// <summary>A column showing <see cref="GridViewBoundColumnBase.DataMemberBinding"/> as a CheckBox.</summary>
    public class GridViewCheckBoxColumn : GridViewBoundColumnBase
    {
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            return this.CreateCheckBox(false);
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return this.CreateCheckBox(true);
        }

        private FrameworkElement CreateCheckBox(bool isEditing)
        {
            var element = new CheckBox { IsHitTestVisible = isEditing, HorizontalAlignment = HorizontalAlignment.Center };
            if (this.DataMemberBinding != null)
            {
                element.SetBinding(CheckBox.IsCheckedProperty, this.DataMemberBinding);
            }

            return element;
        }
    }

    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
        /// <summary>The column with this <see cref="GridViewColumn.UniqueName"/>, or null.</summary>
        public GridViewColumn this[string uniqueName] => this.FirstOrDefault(c => c.UniqueName == uniqueName);
    }
}
