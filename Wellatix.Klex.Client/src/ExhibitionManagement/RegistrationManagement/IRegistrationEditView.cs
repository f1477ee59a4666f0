/*
 * Declares a registration editor that can set its selected box and tab index.
 */
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement
{
    public interface IRegistrationEditView : IEditView<Registration>
    {
        void SetSelectedBox(Box box);
        int SelectedTabIndex { get; set; }
    }
}
