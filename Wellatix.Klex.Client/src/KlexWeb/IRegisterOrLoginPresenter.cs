/*
 * Shows a register-or-login choice; register defaults to true.
 */
namespace Wellatix.Klex.Client.KlexWeb
{
    public interface IRegisterOrLoginPresenter
    {
        void ShowRegisterOrLogin(bool register = true);
    }
}
