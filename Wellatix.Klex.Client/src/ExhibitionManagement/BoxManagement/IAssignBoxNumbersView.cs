/*
 * Declares a box-numbering dialog whose OK event is cancelable and which exposes a read-only sort
 * mode and a settable first number.
 */
using System.ComponentModel;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities;

namespace Wellatix.Klex.Client.ExhibitionManagement.BoxManagement
{
    public interface IAssignBoxNumbersView
    {
        event CancelEventHandler OkClicked;

        AssignationSortMode AssignationSortMode { get; }

        int FirstNumberToAssign { get; set; }
    }
}
