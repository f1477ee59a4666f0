/*
 * Enum of three voucher order types; VoucherOrderTypeNone is the zero default.
 */
namespace Wellatix.Klex.Entities.Exhibitions
{
    public enum VoucherOrderType
    {
        VoucherOrderTypeNone,
        VoucherOrderTypeCatalog,
        VoucherOrderTypeSouvenirMedal
    }
}
