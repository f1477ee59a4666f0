using System;
using System.Windows.Input;
using Wellatix.Klex.Client;

namespace Wellatix.Klex.UI.Wpf
{
	/// <summary>
	/// Command that executes an IAction.
	/// </summary>
	/// <remarks>
	/// This command wraps an IAction instance, that required the command parameter to
	/// be passed to CanExecute and to be passed along on execution, and exposes a 
	/// parameterless ICommand interface.
	/// </remarks>
	internal class ActionCommand : ICommand
	{
		private IAction action;

		public ActionCommand( IAction action )
		{
			Action = action;
		}

		public IAction Action
		{
			get
			{
				return action;
			}
			set
			{
				// Unhooks the old action before hooking the new one, so a replaced action no
				// longer raises this command's CanExecuteChanged.
				if ( action != value )
				{
					if ( action != null ) action.CanExecuteChanged -= Action_CanExecuteChanged;
					action = value;
					if ( action != null ) action.CanExecuteChanged += Action_CanExecuteChanged;
				}
			}
		}

		/// <summary>
		/// Relays the action's notification with this command as the sender, so WPF sources bound
		/// to the command re-query CanExecute.
		/// </summary>
		private void Action_CanExecuteChanged( object sender, EventArgs e )
		{
			OnCanExecuteChanged();
		}
		protected void OnCanExecuteChanged()
		{
			if ( CanExecuteChanged != null ) CanExecuteChanged.Invoke( this, EventArgs.Empty );
		}

		#region ICommand implementation

		public virtual bool CanExecute( object parameter )
		{
			if ( action != null ) return action.CanExecute( parameter );
			// CanExecute and Execute both throw while no action is set.
			throw new InvalidOperationException( "CanExecute of ActionCommand cannot execute if Action is not set" );
		}

		public event EventHandler CanExecuteChanged;

		public virtual void Execute( object parameter )
		{
			if ( action != null ) action.Execute( parameter );
			else
				throw new InvalidOperationException( "ActionCommand.Execute was called without the Action property set." );
		}

		#endregion

	}
}
