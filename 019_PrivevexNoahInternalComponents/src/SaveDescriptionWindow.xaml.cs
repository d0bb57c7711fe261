/*
 * Backs a modal dialog that exposes a description, an evaluation date, a language ID and button
 * texts as dependency properties for the caller to set and read. Three lazily built RelayCommands
 * carry the OK, Cancel and Discard actions. OK and Discard both end the dialog with DialogResult
 * true, so the caller checks DiscardButtonPressed to tell them apart. Cancel closes through
 * saveDialog without touching either value.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Privevex.Noah.CommonControls;

namespace Privevex.Noah.InternalComponents
{
	/// <summary>
	/// Interaction logic for SaveDescriptionWindow.xaml
	/// </summary>
	public partial class SaveDescriptionWindow : Window
	{
		#region Fields.

		/// <summary>
		/// Each command field stays null until its property getter first runs. After that, every
		/// later get returns the same instance.
		/// </summary>
		private ICommand _okCommand;
		private ICommand _cancelButtonCommand;
		private ICommand _discardButtonCommand;

		public static readonly DependencyProperty LanguageIDProperty =
			DependencyProperty.Register("LanguageID", typeof(int), typeof(SaveDescriptionWindow), new PropertyMetadata(0));

		/// <summary>
		/// Defaults to null, not string.Empty, so readers must handle null until something assigns
		/// a description.
		/// </summary>
		public static readonly DependencyProperty DescriptionProperty =
			DependencyProperty.Register("Description", typeof(string), typeof(SaveDescriptionWindow), new PropertyMetadata(null));

		/// <summary>
		/// Defaults to default(DateTime), which is DateTime.MinValue, until a caller assigns a
		/// date.
		/// </summary>
		public static readonly DependencyProperty EvaluationDateProperty =
			DependencyProperty.Register("EvaluationDate", typeof(DateTime), typeof(SaveDescriptionWindow), new PropertyMetadata(default(DateTime)));

		public static readonly DependencyProperty CancelButtonTextProperty =
			DependencyProperty.Register("CancelButtonText", typeof(string), typeof(SaveDescriptionWindow), new PropertyMetadata(null));

		public static readonly DependencyProperty DiscardButtonTextProperty =
			DependencyProperty.Register("DiscardButtonText", typeof(string), typeof(SaveDescriptionWindow), new PropertyMetadata(null));

		/// <summary>
		/// Starts false and is set true only by OnDiscardCommand. Nothing in this class clears it
		/// again.
		/// </summary>
		public static readonly DependencyProperty DiscardButtonPressedProperty =
			DependencyProperty.Register("DiscardButtonPressed", typeof(bool), typeof(SaveDescriptionWindow), new PropertyMetadata(false));

		#endregion Fields.

		#region Properties.
		public ICommand OkCommand
		{
			get
			{
				// Created on first access and cached, so repeated reads hand out one command
				// object. The same pattern applies to CancelCommand and DiscardCommand.
				if (_okCommand == null)
					_okCommand = new RelayCommand(OnOkCommand);

				return _okCommand;
			}
		}

		public ICommand CancelCommand
		{
			get
			{
				if (_cancelButtonCommand == null)
					_cancelButtonCommand = new RelayCommand(OnCancelCommand);

				return _cancelButtonCommand;
			}
		}

		public ICommand DiscardCommand
		{
			get
			{
				if (_discardButtonCommand == null)
					_discardButtonCommand = new RelayCommand(OnDiscardCommand);
				return _discardButtonCommand;
			}
		}

		public int LanguageID
		{
			get { return (int)GetValue(LanguageIDProperty); }
			set { SetValue(LanguageIDProperty, value); }
		}

		public string Description
		{
			get { return (string)GetValue(DescriptionProperty); }
			set { SetValue(DescriptionProperty, value); }
		}

		public DateTime EvaluationDate
		{
			get { return (DateTime)GetValue(EvaluationDateProperty); }
			set { SetValue(EvaluationDateProperty, value); }
		}

		public string CancelButtonText
		{
			get { return (string)GetValue(CancelButtonTextProperty); }
			set { SetValue(CancelButtonTextProperty, value); }
		}

		public string DiscardButtonText
		{
			get { return (string)GetValue(DiscardButtonTextProperty); }
			set { SetValue(DiscardButtonTextProperty, value); }
		}

		public bool DiscardButtonPressed
		{
			get { return (bool)GetValue(DiscardButtonPressedProperty); }
			set { SetValue(DiscardButtonPressedProperty, value); }
		}

		#endregion Properties.

		#region Methods.

		/// <summary>Initializes a new instance of the <see cref="SaveDescriptionWindow" /> class.</summary>
		public SaveDescriptionWindow()
		{
			InitializeComponent();
		}

		#region Private.

		/// <summary>Called when [ok command].</summary>
		/// <param name="obj">The object.</param>
		private void OnOkCommand(object obj)
		{
			// On a window opened with ShowDialog, this closes it and makes ShowDialog return true.
			// DiscardButtonPressed stays false, which marks the outcome as a plain OK.
			DialogResult = true;
		}
		
		/// <summary>Called when [cancel command].</summary>
		/// <param name="obj">The object.</param>
		private void OnCancelCommand(object obj)
		{
			// Closes through saveDialog and leaves both DialogResult and DiscardButtonPressed
			// unchanged.
			saveDialog.Close();
		}

		/// <summary>Called when [discard command].</summary>
		/// <param name="obj">The object.</param>
		private void OnDiscardCommand(object obj)
		{
			// Set before DialogResult so the flag is already true by the time ShowDialog hands
			// true back to the caller.
			DiscardButtonPressed = true;
			DialogResult = true;
		}

		#endregion Private.

		#endregion Methods.
	}
}
