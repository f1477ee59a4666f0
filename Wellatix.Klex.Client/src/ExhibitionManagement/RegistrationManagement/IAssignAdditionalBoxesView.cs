/*
 * Declares a dialog whose OK event comes with a read-only additional-boxes choice.
 */
using System;

namespace Wellatix.Klex.Client.ExhibitionManagement.RegistrationManagement
{
    public interface IAssignAdditionalBoxesView
    {
        event EventHandler OkClicked;
        bool MustAssignAdditionalBoxes { get; }
    }
}
