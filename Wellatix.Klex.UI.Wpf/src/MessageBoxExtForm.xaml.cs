namespace Wellatix.Klex.UI.Wpf
{
	using System;
	using System.Windows;
	using System.Windows.Controls;

	using Wellatix.Klex.Common;

	/// <summary>
	///     Simple yes/no dialog box for multiple yes/no-questions (with possible
	///     mass-answer of 'yes')
	///     Solution based on WPF
	/// </summary>		
	public partial class MessageBoxExtForm : Window
	{
		#region Fields

		private MessageBoxResultExt answer;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		///     creates message box dialog with button 'Yes'
		/// </summary>		
		public MessageBoxExtForm(string msg, string title)
		{
			this.InitializeComponent();
			this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			this.tbMessage.Text = msg;
			this.Title = title;
			// Answer stays Cancel unless a button is clicked, so closing the window another way
			// returns Cancel even when no Cancel button is shown.
			this.answer = MessageBoxResultExt.Cancel; //Initially, we'll set up to cancel for future steps
		}

		/// <summary>
		///     Create interaction window with possible user choice, depending on Message-parameter
		/// </summary>
		/// <param name="msg">Message</param>
		/// <param name="title">Caption of window</param>
		/// <param name="messageBoxButtons">possible user choice</param>
		public MessageBoxExtForm(string msg, string title, MessageBoxButtonsExt messageBoxButtons)
			: this(msg, title)
		{
			// Yes is always visible. The other buttons start collapsed in XAML, and each case
			// shows its own set; a value with no case leaves only Yes.
			switch (messageBoxButtons)
			{
				case MessageBoxButtonsExt.YesNo:
					btnNo.Visibility = Visibility.Visible;
					break;
				case MessageBoxButtonsExt.YesYesForAllNo:
					btnNo.Visibility = Visibility.Visible;
					btnYesForAll.Visibility = Visibility.Visible;
					break;
				case MessageBoxButtonsExt.YesNoNoForAll:
					btnNo.Visibility = Visibility.Visible;
					btnNoForAll.Visibility = Visibility.Visible;
					break;
				case MessageBoxButtonsExt.YesYesForAllNoNoForAll:
					btnNo.Visibility = Visibility.Visible;
					btnYesForAll.Visibility = Visibility.Visible;
					btnNoForAll.Visibility = Visibility.Visible;
					break;
				case MessageBoxButtonsExt.YesNoCancel:
					btnNo.Visibility = Visibility.Visible;
					btnCancel.Visibility = Visibility.Visible;
					break;
				case MessageBoxButtonsExt.YesYesForAllNoCancel:
					btnNo.Visibility = Visibility.Visible;
					btnYesForAll.Visibility = Visibility.Visible;
					btnCancel.Visibility = Visibility.Visible;
					break;
				case MessageBoxButtonsExt.YesNoNoForAllCancel:
					btnNo.Visibility = Visibility.Visible;
					btnNoForAll.Visibility = Visibility.Visible;
					btnCancel.Visibility = Visibility.Visible;
					break;
				// Shows every optional button.
				case MessageBoxButtonsExt.YesYesForAllNoNoForAllCancel:
					btnNo.Visibility = Visibility.Visible;
					btnYesForAll.Visibility = Visibility.Visible;
					btnNoForAll.Visibility = Visibility.Visible;
					btnCancel.Visibility = Visibility.Visible;
					break;
			}
		}

		#endregion

		#region Public Properties

		public MessageBoxResultExt Answer
		{
			get { return this.answer; }
			private set { this.answer = value; }
		}

		private void btn_Click(object sender, RoutedEventArgs e)
		{
			// Each button's Tag holds its MessageBoxResultExt value (set with x:Static in XAML), so
			// the Tag is unboxed directly into the answer.
			this.Answer = (MessageBoxResultExt) ((Button) sender).Tag;
			Close();
		}

		#endregion
	}

	/// <summary>
	/// Static entry points that show the form modally and return the chosen answer.
	/// </summary>
	public static class MessageBoxExt
	{
		#region Public Methods and Operators

		/// <summary>
		///     Create interaction window with user choice 'Yes'
		/// </summary>
		/// <param name="msgText">message</param>
		/// <param name="strCaption">caption of window</param>
		/// <returns>possible user answers</returns>
		public static MessageBoxResultExt Show(string msgText, string strCaption)
		{
			var mbf = new MessageBoxExtForm(msgText, strCaption);
			// ShowDialog blocks until the form closes, so Answer is final when read.
			mbf.ShowDialog();
			return mbf.Answer;
		}

		/// <summary>
		///     Create interaction window with possible user choices
		/// </summary>
		/// <param name="msgText">message</param>
		/// <param name="strCaption">caption of window</param>
		/// <param name="messageBoxButtons">User choice - possible answers </param>
		/// <returns>chosen answer</returns>
		public static MessageBoxResultExt Show(string msgText, string strCaption, MessageBoxButtonsExt messageBoxButtons)
		{
			var mbf = new MessageBoxExtForm(msgText, strCaption, messageBoxButtons);
			mbf.ShowDialog();
			return mbf.Answer;
		}

		#endregion
	}
}
