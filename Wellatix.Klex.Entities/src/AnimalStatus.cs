/*
 * Byte-backed enum listing six statuses; Valid is the zero default.
 */
namespace Wellatix.Klex.Entities
{
    public enum AnimalStatus : byte
    {
        Valid,
        NotRated,
        NotPresent,
        IncorrectClass,
        IncorrectDelivery,
        ZeroZero
    }
}
