/*
 * Stores, clears and reads auth tokens; Get's nullable result allows for having none.
 */
namespace Wellatix.Klex.Client.KlexWeb
{
    public interface IAuthTokenStore
    {
        void Store(Tokens tokens);

        void Clear();

        Tokens? Get();
    }
}
