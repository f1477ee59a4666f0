/*
 * Login reports its outcome through a collector with four result methods: success, wrong
 * credentials, unexpected error or cancellation, and it takes a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Wellatix.Klex.Client.KlexWeb
{
    public interface ILoginResultCollector
    {
        void Success();

        void WrongUsernameOrPassword();

        void UnexpectedError();

        void Canceled();
    }

    public interface ILoginViewController
    {
        Task Login(ICredentials credentials, ILoginResultCollector collector, CancellationToken cancellationToken);
    }
}
