namespace Wellatix.Klex.UI.Wpf
{
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Input;

    using Wellatix.Klex.Client;
    using Wellatix.Klex.Entities;

    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Contains helper methods for the usercontrols.
    /// </summary>
    internal static class GridViewHelper
    {
        /// <summary>
        /// Walks up the visual tree from the clicked element to its row. If it reaches the grid
        /// itself or runs out of parents, the click was outside any row (header, empty area) and
        /// nothing runs. The command gets no parameter and must work out the item itself.
        /// </summary>
        public static void HandleRowDoubleClick(DependencyObject doubleClickOriginalSource, ICommand command)
        {
            while (!(doubleClickOriginalSource is GridViewRow))
            {
                if (doubleClickOriginalSource != null)
                {
                    doubleClickOriginalSource = VisualTreeHelper.GetParent(doubleClickOriginalSource);

                    if (doubleClickOriginalSource is RadGridView)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            command.Execute(null);
        }

        /// <summary>
        /// Gets the entity one step away in a grid's bound collection. 
        /// </summary>
        /// <param name="gridView">
        /// The grid that <paramref name="direction"/> refers to.
        /// </param>
        /// <param name="direction">
        /// The <see cref="MoveDirection"/> to determine which neighbour to acquire.
        /// </param>
        /// <returns>
        /// Returns an <see cref="IMovable"/> that refers to the <paramref name="gridView"/>
        /// neighbour when moved in the <paramref name="direction"/>.
        /// <para/>
        /// If the selected item on <paramref name="gridView"/> is located at the end or
        /// begin of the gridview itemscollection, null will be returned.
        /// </returns>
        public static IMovable GetMovableNeighbour(RadGridView gridView, MoveDirection direction)
        {
            // Scans for the selected item with Equals. If nothing is selected, the result is null.
            // Any direction other than Down counts as up. Example with three items and the last
            // one selected: Down gives null, Up gives the second item. Items must implement
            // IMovable for the cast to succeed.
            var neighbour = null as object;

            for (int i = 0; i < gridView.Items.Count && neighbour == null; i++)
            {
                var current = gridView.Items[i];

                if (direction == MoveDirection.Down)
                {
                    if (current.Equals(gridView.SelectedItem) && i < (gridView.Items.Count - 1))
                    {
                        neighbour = gridView.Items[i + 1];
                    }
                }
                else if (current.Equals(gridView.SelectedItem) && i != 0)
                {
                    neighbour = gridView.Items[i - 1];
                }
            }

            if (neighbour != null)
            {
                return (IMovable)neighbour;
            }
            else
            {
                return null;
            }
        }
    }
}
