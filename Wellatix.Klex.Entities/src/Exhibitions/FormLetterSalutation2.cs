/*
 * Byte-backed enum of four choices held in FormLetter.FormLetterSalutation2.
 */
namespace Wellatix.Klex.Entities.Exhibitions
{
    public enum FormLetterSalutation2 : byte
    {
        BreederColleagueSalutation,
        ColleagueSalutation,
        YoungBreederSalutation,
        MsMrSalutation
    }
}
