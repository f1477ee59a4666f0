/*
 * A window base class whose validation-error display passes the results on to
 * Shell.DisplayValidationErrorMessages.
 */
namespace Wellatix.Klex.UI.Wpf
{
	using System.Windows;

	using Microsoft.Practices.EnterpriseLibrary.Validation;

	internal class EditWindow : Window
	{
		#region Protected Methods

		protected internal void DisplayValidationErrorMessages(ValidationResults results)
		{
			Shell.DisplayValidationErrorMessages(results);
		}

		#endregion
	}
}
