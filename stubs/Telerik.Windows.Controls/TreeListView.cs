// Plain stand-in for Telerik UI for WPF, written for Klex from its callers.
// The row container of RadTreeListView.
namespace Telerik.Windows.Controls.TreeListView
{
    using System.Windows;

    using Telerik.Windows.Controls.GridView;

    public class TreeListViewRow : GridViewRow
    {
        /// <summary>
        /// Setting IsExpanded here only stores the value, while in Telerik it shows or hides the
        /// row's child rows.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register(nameof(IsExpanded), typeof(bool), typeof(TreeListViewRow), new PropertyMetadata(false));

        public static readonly DependencyProperty IsExpandableProperty =
            DependencyProperty.Register(nameof(IsExpandable), typeof(bool), typeof(TreeListViewRow), new PropertyMetadata(false));

        public bool IsExpanded
        {
            get { return (bool)this.GetValue(IsExpandedProperty); }
            set { this.SetValue(IsExpandedProperty, value); }
        }

        public bool IsExpandable
        {
            get { return (bool)this.GetValue(IsExpandableProperty); }
            set { this.SetValue(IsExpandableProperty, value); }
        }
    }
}
