/*
 * Byte-backed enum of four choices held in FormLetter.FormLetterSalutation1.
 */
namespace Wellatix.Klex.Entities.Exhibitions
{
    public enum FormLetterSalutation1 : byte
    {
        DearCasualSalutation,
        DearFormalSalutation,
        DistinguishedSalutation,
        GoodDaySalutation
    }
}
