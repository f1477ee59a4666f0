/*
 * Enum of nine label fields, from BoxNumber at zero to ExhibitionName.
 */
namespace Wellatix.Klex.Entities
{
    public enum LabelField
    {
        BoxNumber,
        Breed,
        BreedColor,
        Unit,
        Category,
        Name,
        StreetAndNumberShort,
        PostalCodeShortAndCity,
        ExhibitionName
    }
}
