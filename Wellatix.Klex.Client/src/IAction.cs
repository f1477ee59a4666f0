/*
 * Command contract with a cancellable pre-execution event, an executed event, and a CanExecute
 * check that takes the same data object.
 */
namespace Wellatix.Klex.Client
{
    using System.ComponentModel;

    public delegate void ExecuteMethod(object data);

    public interface IAction
	{
		event CancelEventHandler ActionExecuting;
		event System.EventHandler CanExecuteChanged;
		event System.EventHandler ActionExecuted;

		void Execute(object data);
		bool CanExecute(object data);
    }
}
