// Plain stand-in for Telerik UI for WPF, written for Klex from its callers.
// Sort, filter and group descriptors as 006 creates them and adds them to the grids.
namespace Telerik.Windows.Data
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Windows.Controls;

    /// <summary>A sort on the grid. The direction can be changed after the descriptor was added.</summary>
    public interface ISortDescriptor
    {
        ListSortDirection SortDirection { get; set; }
    }

    /// <summary>Sorts by a property path of the items.</summary>
    public class SortDescriptor : ISortDescriptor, INotifyPropertyChanged
    {
        private string member;
        private ListSortDirection sortDirection;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Member
        {
            get { return this.member; }
            set { this.member = value; this.OnPropertyChanged(nameof(this.Member)); }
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

    /// <summary>A filter on the grid: an item is shown when every descriptor keeps it.</summary>
    public interface IFilterDescriptor
    {
        bool SatisfiesFilter(object dataItem);
    }

    /// <summary>Keeps the items of type T for which <see cref="FilteringExpression"/> is true.</summary>
    public class FilterDescriptor<T> : IFilterDescriptor
    {
        private Expression<Func<T, bool>> filteringExpression;
        private Func<T, bool> compiled;

        public Expression<Func<T, bool>> FilteringExpression
        {
            get { return this.filteringExpression; }
            set { this.filteringExpression = value; this.compiled = null; }
        }

        bool IFilterDescriptor.SatisfiesFilter(object dataItem)
        {
            if (this.filteringExpression == null)
            {
                return true;
            }

            if (!(dataItem is T))
            {
                return false;
            }

            if (this.compiled == null)
            {
                this.compiled = this.filteringExpression.Compile();
            }

            return this.compiled((T)dataItem);
        }
    }

    /// <summary>Groups by a property path of the items (kept only; the stand-in grid shows no groups).</summary>
    public class GroupDescriptor
    {
        /// <summary>
        /// Only the member path is kept here, while Telerik's GroupDescriptor also has a
        /// SortDirection that orders the groups.
        /// </summary>
        public string Member { get; set; }
    }

    public class SortDescriptorCollection : ObservableCollection<ISortDescriptor>
    {
        /// <summary>Raised when a descriptor in the collection changes, e.g. its SortDirection.</summary>
        internal event EventHandler DescriptorChanged;

        public void AddRange(IEnumerable<ISortDescriptor> descriptors)
        {
            foreach (var descriptor in descriptors)
            {
                this.Add(descriptor);
            }
        }

        protected override void InsertItem(int index, ISortDescriptor item)
        {
            this.Hook(item, true);
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, ISortDescriptor item)
        {
            this.Hook(this[index], false);
            this.Hook(item, true);
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this.Hook(this[index], false);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in this)
            {
                this.Hook(item, false);
            }

            base.ClearItems();
        }

        private void Hook(ISortDescriptor item, bool add)
        {
            var notifying = item as INotifyPropertyChanged;
            if (notifying == null)
            {
                return;
            }

            notifying.PropertyChanged -= this.Item_PropertyChanged;
            if (add)
            {
                notifying.PropertyChanged += this.Item_PropertyChanged;
            }
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.DescriptorChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class FilterDescriptorCollection : ObservableCollection<IFilterDescriptor>
    {
    }

    public class GroupDescriptorCollection : ObservableCollection<GroupDescriptor>
    {
    }

    /// <summary>
    /// The items a grid shows, after its filters and sorting: a view of the base control's ItemCollection.
    /// </summary>
    public class DataItemCollection : IList
    {
        private readonly ItemCollection items;

        internal DataItemCollection(ItemCollection items)
        {
            this.items = items;
        }

        public int Count => this.items.Count;

        public int ItemCount => this.items.Count;

        public object this[int index]
        {
            get { return this.items[index]; }
            set { this.items[index] = value; }
        }

        public bool IsReadOnly => ((IList)this.items).IsReadOnly;

        public bool IsFixedSize => ((IList)this.items).IsFixedSize;

        public object SyncRoot => ((ICollection)this.items).SyncRoot;

        public bool IsSynchronized => ((ICollection)this.items).IsSynchronized;

        public int IndexOf(object value) => this.items.IndexOf(value);

        public bool Contains(object value) => this.items.Contains(value);

        public int Add(object value) => this.items.Add(value);

        public void Insert(int index, object value) => this.items.Insert(index, value);

        public void Remove(object value) => this.items.Remove(value);

        public void RemoveAt(int index) => this.items.RemoveAt(index);

        public void Clear() => this.items.Clear();

        public void CopyTo(Array array, int index) => ((ICollection)this.items).CopyTo(array, index);

        public IEnumerator GetEnumerator() => ((IEnumerable)this.items).GetEnumerator();
    }

    /// <summary>
    /// The selected items of a grid: a live view of the base control's SelectedItems list that is
    /// also an IEnumerable&lt;object&gt;.
    /// </summary>
    public class SelectedItemCollection : IList, IEnumerable<object>
    {
        private readonly IList items;

        internal SelectedItemCollection(IList items)
        {
            this.items = items;
        }

        public int Count => this.items.Count;

        public object this[int index]
        {
            get { return this.items[index]; }
            set { this.items[index] = value; }
        }

        public bool IsReadOnly => this.items.IsReadOnly;

        public bool IsFixedSize => this.items.IsFixedSize;

        public object SyncRoot => this.items.SyncRoot;

        public bool IsSynchronized => this.items.IsSynchronized;

        public int IndexOf(object value) => this.items.IndexOf(value);

        public bool Contains(object value) => this.items.Contains(value);

        public int Add(object value) => this.items.Add(value);

        public void Insert(int index, object value) => this.items.Insert(index, value);

        public void Remove(object value) => this.items.Remove(value);

        public void RemoveAt(int index) => this.items.RemoveAt(index);

        public void Clear() => this.items.Clear();

        public void CopyTo(Array array, int index) => this.items.CopyTo(array, index);

        public IEnumerator<object> GetEnumerator()
        {
            foreach (var item in this.items)
            {
                yield return item;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }
}
