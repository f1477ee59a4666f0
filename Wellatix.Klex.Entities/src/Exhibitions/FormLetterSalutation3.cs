/*
 * Byte-backed enum of three name forms held in FormLetter.FormLetterSalutation3.
 */
namespace Wellatix.Klex.Entities.Exhibitions
{
    public enum FormLetterSalutation3 : byte
    {
        FirstNameSalutation,
        FirstNameLastNameSalutation,
        LastNameSalutation
    }
}
