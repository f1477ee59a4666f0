/*
 * Declares a form-letter list view that adds a print-item event carrying DataEventArgs.
 */
using System;
using Wellatix.Klex.Entities.Exhibitions;

namespace Wellatix.Klex.Client.ExhibitionManagement
{
    public interface IFormLetterListView : IListView<FormLetter>
    {
        event EventHandler<Wellatix.Klex.Common.DataEventArgs> PrintItemButtonClicked;
    }
}
