/*
 * Popup hosting a list view, with size, title and icon, and an action run when the selection is
 * confirmed.
 */
namespace Wellatix.Klex.Client
{
    public interface ISelectionPopup
	{        
		double Width { get; set; }
        double Height { get; set; }
        string Title { get; set; }    
		object ListView { set; }
        string Icon { set; }
        IAction SelectionConfirmedAction { set; }
    }
}
