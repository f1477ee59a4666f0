namespace Wellatix.Klex.UI.Wpf.Catalog
{
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// A button that opens its own ContextMenu below itself when clicked.
    /// </summary>
    public class DropDownButton : Button
    {
        protected override void OnClick()
        {
            base.OnClick();

            if (this.ContextMenu != null)
            {
                this.ContextMenu.PlacementTarget = this;
                this.ContextMenu.Placement = PlacementMode.Bottom;
                this.ContextMenu.IsOpen = true;
            }
        }
    }
}
