/*
 * Declares a form-letter editor that raises add and remove voucher-object events and exposes a
 * read-only voucher count, name, order type and selected voucher.
 */
using System;
using Wellatix.Klex.Common;
using Wellatix.Klex.Entities.Exhibitions;

namespace Wellatix.Klex.Client.ExhibitionManagement
{
    public interface IFormLetterEditView : IEditView<FormLetter>
    {
        event EventHandler AddVoucherObjectClicked;
        event EventHandler RemoveVoucherObjectClicked;
        int VoucherObjectCount { get; }
        string VoucherObjectName { get; }
        VoucherOrderType VoucherObjectOrderType { get; }
        Voucher SelectedVoucher { get; }
        
    }
}
