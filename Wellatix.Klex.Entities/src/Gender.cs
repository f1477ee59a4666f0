/*
 * Enum of three genders; the zero default is Male, not Undefined.
 */
namespace Wellatix.Klex.Entities
{
    public enum Gender
    {
        Male,
        Female,
        Undefined
    }
}
