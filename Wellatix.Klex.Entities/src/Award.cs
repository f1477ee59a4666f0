/*
 * Byte-backed enum of three award levels, numbered Bronze, Silver, Gold.
 */
namespace Wellatix.Klex.Entities
{
    public enum Award : byte
    {
        Bronze,
        Silver,
        Gold
    }
}
