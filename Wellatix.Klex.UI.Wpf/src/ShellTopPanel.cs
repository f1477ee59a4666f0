namespace Wellatix.Klex.UI.Wpf
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// ShellTopPanel is a simple custom WrapPanel derivative used to position tabs and
    /// the ribbon that is supposed to appear in the upper right corner of the Shell,
    /// above the tabs.
    /// </summary>
    internal class ShellTopPanel : WrapPanel
    {
        protected override Size ArrangeOverride(Size finalSize)
        {
            // With no children there is nothing to arrange.
            if (this.Children == null || this.Children.Count == 0)
            {
                return finalSize;
            }

            // Expects the tabs first and the ribbon second. There must be at least two children.
            UIElement tabContainer = this.Children[0];
            UIElement ribbonContainer = this.Children[1];

            // When both do not fit side by side, the ribbon stays top right and the tabs drop
            // below it at full width. Example: width 800, tabs 500, ribbon 400 gives 900, which is
            // over 800, so the ribbon goes at x 400 and the tabs at the ribbon's height.
            if (tabContainer.DesiredSize.Width + ribbonContainer.DesiredSize.Width > finalSize.Width)
            {
                ribbonContainer.Arrange(new Rect(finalSize.Width - ribbonContainer.DesiredSize.Width, 0, ribbonContainer.DesiredSize.Width, ribbonContainer.DesiredSize.Height));
                tabContainer.Arrange(new Rect(0, ribbonContainer.DesiredSize.Height, finalSize.Width, tabContainer.DesiredSize.Height));
            }
            else
            {
                // Both share the top row, with the ribbon aligned to the right edge.
                tabContainer.Arrange(new Rect(0, 0, tabContainer.DesiredSize.Width, tabContainer.DesiredSize.Height));
                ribbonContainer.Arrange(new Rect(finalSize.Width - ribbonContainer.DesiredSize.Width, 0, ribbonContainer.DesiredSize.Width, ribbonContainer.DesiredSize.Height));
            }

            return finalSize;
        }
    }
}
