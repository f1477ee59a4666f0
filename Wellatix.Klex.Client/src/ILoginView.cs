/*
 * Login view that holds its controller and accepts a username.
 */
namespace Wellatix.Klex.Client
{
	using KlexWeb;

    public interface ILoginView
	{
		ILoginViewController LoginViewController { get; set; }
		void SetUsername(string username);
	}
}
