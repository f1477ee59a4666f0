/*
 * Enum of eight sort modes; RandomInStandardOrder is the zero default.
 */
namespace Wellatix.Klex.Entities
{
    public enum AssignationSortMode
    {
        RandomInStandardOrder,
        Name,
        RegistrationNumber,
        Category,
        Random,
        Gender,
        GenderRandom,
        AgeGender
    }
}
