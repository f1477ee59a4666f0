/*
 * Declares voucher persistence for a form letter: filling a caller-supplied list, saving one
 * voucher, and deleting one.
 */
using System.Collections.Generic;
using Wellatix.Klex.Entities.Exhibitions;

namespace Wellatix.Klex.DataAccess
{
    public interface IVoucherAccess
    {
        void FillVouchersByFormLetter(IList<Voucher> list, FormLetter formLetter);
        void Save(Voucher voucher);
        void Delete(Voucher voucher);
    }
}
