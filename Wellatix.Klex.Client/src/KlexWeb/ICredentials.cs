/*
 * Read-only username and password pair that Login takes as input.
 */
namespace Wellatix.Klex.Client.KlexWeb
{
    public interface ICredentials
    {
        string Username { get; }
        string Password { get; }
    }
}
