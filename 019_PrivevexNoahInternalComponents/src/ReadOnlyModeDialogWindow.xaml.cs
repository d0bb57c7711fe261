/*
 * Shows a modal dialog that offers Edit, Copy and New options and turns the user's choice into a
 * return code. Before the window opens, the label and tooltip texts are pushed into string
 * dependency properties. They come either from a ReadOnlyConfirmation fetched by language ID or
 * from strings the caller passes in. After Window.ShowDialog returns, each static ShowDialog reads
 * the Edit, Copy and New check flags in that order and maps the first true one to a
 * MessageBoxResult or a ModeFlags value. OnOkClicked keeps its own copy of the same mapping in
 * _result and then closes the window.
 */
using System;
using System.Windows;

namespace Privevex.Noah.InternalComponents
{
	/// <summary>
	/// Interaction logic for ReadOnlyModeDialogWindow.xaml
	/// </summary>
	public partial class ReadOnlyModeDialogWindow : Window
	{
		#region Fields.

		/// <summary>
		/// Each check flag defaults to false, so an option counts as chosen only once something
		/// sets its flag to true. An untouched dialog therefore falls through to the last branch of
		/// every mapping.
		/// </summary>
		public static readonly DependencyProperty IsEditCheckedProperty =
			DependencyProperty.Register(
				"IsEditChecked", typeof(bool), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(false));

		public static readonly DependencyProperty IsCopyCheckedProperty =
			DependencyProperty.Register(
				"IsCopyChecked", typeof(bool), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(false));

		public static readonly DependencyProperty IsNewCheckedProperty =
			DependencyProperty.Register(
				"IsNewChecked", typeof(bool), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(false));

		public static readonly DependencyProperty IsCancelCheckedProperty =
			DependencyProperty.Register(
				"IsCancelChecked", typeof(bool), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(false));

		/// <summary>
		/// The Title property below hides Window.Title. Assignments made through a
		/// ReadOnlyModeDialogWindow reference, as in both ShowDialog methods, therefore write this
		/// TitleProperty, which starts as string.Empty.
		/// </summary>
		public static readonly DependencyProperty TitleProperty =
			DependencyProperty.Register(
				"Title", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

		/// <summary>
		/// Defaults to 0. Only the ten-argument ShowDialog sets it; the language-ID overload passes
		/// its argument to NoahLib and leaves this at 0.
		/// </summary>
		public static readonly DependencyProperty LanguageIDProperty =
			DependencyProperty.Register(
				"LanguageID", typeof(int), typeof(ReadOnlyModeDialogWindow), new PropertyMetadata(0));

		/// <summary>
		/// The ReadOnlyConfirmation* texts all start as string.Empty. Any text a caller leaves
		/// unset stays blank rather than null, but a null argument to the ten-argument ShowDialog
		/// is stored as null.
		/// </summary>
		public static readonly DependencyProperty ReadOnlyConfirmationCancelProperty =
			DependencyProperty.Register(
				"ReadOnlyConfirmationCancel", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

		public static readonly DependencyProperty ReadOnlyConfirmationDescriptionProperty =
			DependencyProperty.Register(
				"ReadOnlyConfirmationDescription", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

		public static readonly DependencyProperty ReadOnlyConfirmationOptionCopyProperty =
			DependencyProperty.Register(
				"ReadOnlyConfirmationOptionCopy", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

		public static readonly DependencyProperty ReadOnlyConfirmationOptionCopyToolTipProperty =
			DependencyProperty.Register(
				"ReadOnlyConfirmationOptionCopyToolTip", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

		public static readonly DependencyProperty ReadOnlyConfirmationOptionEditProperty =
			DependencyProperty.Register(
				"ReadOnlyConfirmationOptionEdit", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

		public static readonly DependencyProperty ReadOnlyConfirmationOptionEditToolTipProperty =
			DependencyProperty.Register(
				"ReadOnlyConfirmationOptionEditToolTip", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

		public static readonly DependencyProperty ReadOnlyConfirmationOptionNewProperty =
			DependencyProperty.Register(
				"ReadOnlyConfirmationOptionNew", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

		public static readonly DependencyProperty ReadOnlyConfirmationOptionNewToolTipProperty =
			DependencyProperty.Register(
				"ReadOnlyConfirmationOptionNewToolTip", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

		/// <summary>
		/// Neither ShowDialog overload assigns the ReadOnlyMode* texts, so they keep string.Empty
		/// unless other code sets them.
		/// </summary>
		public static readonly DependencyProperty ReadOnlyModeProperty =
			DependencyProperty.Register(
				"ReadOnlyMode", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

		public static readonly DependencyProperty ReadOnlyModeDescriptionProperty =
			DependencyProperty.Register(
				"ReadOnlyModeDescription", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

		public static readonly DependencyProperty ReadOnlyModeOptionCancelProperty =
			DependencyProperty.Register(
				"ReadOnlyModeOptionCancel", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

		public static readonly DependencyProperty ReadOnlyModeOptionNoProperty =
			DependencyProperty.Register(
				"ReadOnlyModeOptionNo", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

		public static readonly DependencyProperty ReadOnlyModeOptionYesProperty =
			DependencyProperty.Register(
				"ReadOnlyModeOptionYes", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

		/// <summary>
		/// Written only by OnOkClicked. Until then, and also when OK is clicked with no option
		/// checked, it holds the enum default MessageBoxResult.None.
		/// </summary>
		private MessageBoxResult _result;

		#endregion Fields.
		#region Properties.

		/// <summary>
		/// Reports _result, which only OnOkClicked fills. The static ShowDialog methods don't read
		/// it and derive their answer directly from the check flags instead.
		/// </summary>
		public MessageBoxResult MessageBoxResult
		{
			get
			{
				return _result;
			}
			private set { }
		}



		/// <summary>
		/// Tested first in every mapping, so when it is true it outranks Copy and New. For example,
		/// Edit and Copy both true gives Yes, not No.
		/// </summary>
		public bool IsEditChecked
		{
			get { return (bool)GetValue(IsEditCheckedProperty); }
			set { SetValue(IsEditCheckedProperty, value); }
		}

		/// <summary>
		/// Tested second, after IsEditChecked. When it is the first true flag, the language-ID
		/// overload returns MessageBoxResult.No and the other overload returns
		/// ModeFlags.CopyEvaluationCopyDestination.
		/// </summary>
		public bool IsCopyChecked
		{
			get { return (bool)GetValue(IsCopyCheckedProperty); }
			set { SetValue(IsCopyCheckedProperty, value); }
		}

		public bool IsNewChecked
		{
			// Tested third. When it alone is true, the language-ID overload returns
			// MessageBoxResult.OK and the ten-argument overload returns ModeFlags.New.
			get { return (bool)GetValue(IsNewCheckedProperty); }
			set { SetValue(IsNewCheckedProperty, value); }
		}

		public bool IsCancelChecked
		{
			get { return (bool)GetValue(IsCancelCheckedProperty); }
			set { SetValue(IsCancelCheckedProperty, value); }
		}

		public string Title
		{
			get { return (string)GetValue(TitleProperty); }
			set { SetValue(TitleProperty, value); }
		}

		public int LanguageID
		{
			get { return (int)GetValue(LanguageIDProperty); }
			set { SetValue(LanguageIDProperty, value); }
		}

		public string ReadOnlyConfirmationCancel
		{
			get { return (string)GetValue(ReadOnlyConfirmationCancelProperty); }
			set { SetValue(ReadOnlyConfirmationCancelProperty, value); }
		}

		public string ReadOnlyConfirmationDescription
		{
			get { return (string)GetValue(ReadOnlyConfirmationDescriptionProperty); }
			set { SetValue(ReadOnlyConfirmationDescriptionProperty, value); }
		}

		public string ReadOnlyConfirmationOptionCopy
		{
			get { return (string)GetValue(ReadOnlyConfirmationOptionCopyProperty); }
			set { SetValue(ReadOnlyConfirmationOptionCopyProperty, value); }
		}

		public string ReadOnlyConfirmationOptionCopyToolTip
		{
			get { return (string)GetValue(ReadOnlyConfirmationOptionCopyToolTipProperty); }
			set { SetValue(ReadOnlyConfirmationOptionCopyToolTipProperty, value); }
		}

		public string ReadOnlyConfirmationOptionEdit
		{
			get { return (string)GetValue(ReadOnlyConfirmationOptionEditProperty); }
			set { SetValue(ReadOnlyConfirmationOptionEditProperty, value); }
		}

		public string ReadOnlyConfirmationOptionEditToolTip
		{
			get { return (string)GetValue(ReadOnlyConfirmationOptionEditToolTipProperty); }
			set { SetValue(ReadOnlyConfirmationOptionEditToolTipProperty, value); }
		}

		public string ReadOnlyConfirmationOptionNew
		{
			get { return (string)GetValue(ReadOnlyConfirmationOptionNewProperty); }
			set { SetValue(ReadOnlyConfirmationOptionNewProperty, value); }
		}

		public string ReadOnlyConfirmationOptionNewToolTip
		{
			get { return (string)GetValue(ReadOnlyConfirmationOptionNewToolTipProperty); }
			set { SetValue(ReadOnlyConfirmationOptionNewToolTipProperty, value); }
		}

		public string ReadOnlyMode
		{
			get { return (string)GetValue(ReadOnlyModeProperty); }
			set { SetValue(ReadOnlyModeProperty, value); }
		}

		public string ReadOnlyModeDescription
		{
			get { return (string)GetValue(ReadOnlyModeDescriptionProperty); }
			set { SetValue(ReadOnlyModeDescriptionProperty, value); }
		}

		public string ReadOnlyModeOptionCancel
		{
			get { return (string)GetValue(ReadOnlyModeOptionCancelProperty); }
			set { SetValue(ReadOnlyModeOptionCancelProperty, value); }
		}

		public string ReadOnlyModeOptionNo
		{
			get { return (string)GetValue(ReadOnlyModeOptionNoProperty); }
			set { SetValue(ReadOnlyModeOptionNoProperty, value); }
		}

		public string ReadOnlyModeOptionYes
		{
			get { return (string)GetValue(ReadOnlyModeOptionYesProperty); }
			set { SetValue(ReadOnlyModeOptionYesProperty, value); }
		}


		#endregion Properties.

		#region Methods.

		/// <summary>Initializes a new instance of the <see cref="ReadOnlyModeDialogWindow" /> class.</summary>
		public ReadOnlyModeDialogWindow()
		{
			// Builds the window's content and sets up fields for named elements such as ReadOnly.
			// Both ShowDialog methods call Focus on ReadOnly, so this must run first.
			this.InitializeComponent();
		}

		#region Private.

		/// <summary>Shows the dialog.</summary>
		/// <param name="languageID">The language ID.</param>
		/// <returns></returns>
		/// <exception cref="System.Exception"></exception>
		public static MessageBoxResult ShowDialog(int languageID)
	{
		// Fetches the dialog texts for languageID. Every string below is read from this object, so
		// a null return would throw at the first property access.
		ReadOnlyConfirmation readOnlyCfrm = NoahLib.GetConfirmationReadOnly(languageID);

		var readOnlyDialog = new ReadOnlyModeDialogWindow();

		// Copies the eight confirmation texts and the title onto the window before it is shown, so
		// the content displays them when it opens. LanguageID is not set here.
		readOnlyDialog.ReadOnlyConfirmationCancel = readOnlyCfrm.Cancel;
		readOnlyDialog.ReadOnlyConfirmationDescription = readOnlyCfrm.Description;
		readOnlyDialog.ReadOnlyConfirmationOptionCopy = readOnlyCfrm.OptionCopy;
		readOnlyDialog.ReadOnlyConfirmationOptionCopyToolTip = readOnlyCfrm.OptionCopyToolTip;
		readOnlyDialog.ReadOnlyConfirmationOptionEdit = readOnlyCfrm.OptionEdit;
		readOnlyDialog.ReadOnlyConfirmationOptionEditToolTip = readOnlyCfrm.OptionEditToolTip;
		readOnlyDialog.ReadOnlyConfirmationOptionNew = readOnlyCfrm.OptionNew;
		readOnlyDialog.ReadOnlyConfirmationOptionNewToolTip = readOnlyCfrm.OptionNewToolTip;
		readOnlyDialog.Title = readOnlyCfrm.Title;

		// Asks for focus on the ReadOnly element before the modal loop starts, so this runs before
		// the user can interact with the window.
		readOnlyDialog.ReadOnly.Focus();

		// Blocks until the window closes. Its bool? result is not used, so the answer below
		// depends only on the check flags as they stand when the window closes, however it was
		// closed.
		readOnlyDialog.ShowDialog();

		// The checks run in a fixed order and the first checked option wins. The four radio
		// buttons share one GroupName, so at most one flag is true after the dialog closes. If the
		// window is closed without any option chosen, no flag is set and Cancel is returned.
		if(readOnlyDialog.IsEditChecked)
			//This is the equivalent of output=4 in the old design.
			return MessageBoxResult.Yes;
		else if(readOnlyDialog.IsCopyChecked)
			//This is equivalent of output=2 in the old design.
			return MessageBoxResult.No;
		else if(readOnlyDialog.IsNewChecked)
			//This is equivalent of output=3 in the old design.
			return MessageBoxResult.OK;
		else
			//This is equivalent of output=1 in the old design.
			return MessageBoxResult.Cancel;
	}

	/// <summary>Shows the dialog.</summary>
	/// <param name="ReadOnlyConfirmationDescription">The read only confirmation description.</param>
	/// <param name="ReadOnlyConfirmationOptionEdit">The read only confirmation option edit.</param>
	/// <param name="ReadOnlyConfirmationOptionEditToolTip">The read only confirmation option edit tool tip.</param>
	/// <param name="ReadOnlyConfirmationOptionCopy">The read only confirmation option copy.</param>
	/// <param name="ReadOnlyConfirmationOptionCopyToolTip">The read only confirmation option copy tool tip.</param>
	/// <param name="ReadOnlyConfirmationOptionNew">The read only confirmation option new.</param>
	/// <param name="ReadOnlyConfirmationOptionNewToolTip">The read only confirmation option new tool tip.</param>
	/// <param name="ReadOnlyConfirmationCancel">The read only confirmation cancel.</param>
	/// <param name="title">The title.</param>
	/// <param name="langaugeId">The langauge id.</param>
	/// <returns></returns>
	public static int ShowDialog(
		string ReadOnlyConfirmationDescription,
		string ReadOnlyConfirmationOptionEdit,
		string ReadOnlyConfirmationOptionEditToolTip,
		string ReadOnlyConfirmationOptionCopy,
		string ReadOnlyConfirmationOptionCopyToolTip,
		string ReadOnlyConfirmationOptionNew,
		string ReadOnlyConfirmationOptionNewToolTip,
		string ReadOnlyConfirmationCancel,
		string title,
		int langaugeId)
	{
		// Follows the same flow as the language-ID overload, but every text comes from the
		// arguments, and langaugeId is stored in LanguageID instead of being used to look texts
		// up.
		var readOnlyDialog = new ReadOnlyModeDialogWindow();
		readOnlyDialog.ReadOnlyConfirmationCancel = ReadOnlyConfirmationCancel;
		readOnlyDialog.ReadOnlyConfirmationDescription = ReadOnlyConfirmationDescription;
		readOnlyDialog.ReadOnlyConfirmationOptionCopy = ReadOnlyConfirmationOptionCopy;
		readOnlyDialog.ReadOnlyConfirmationOptionCopyToolTip = ReadOnlyConfirmationOptionCopyToolTip;
		readOnlyDialog.ReadOnlyConfirmationOptionEdit = ReadOnlyConfirmationOptionEdit;
		readOnlyDialog.ReadOnlyConfirmationOptionEditToolTip = ReadOnlyConfirmationOptionEditToolTip;
		readOnlyDialog.ReadOnlyConfirmationOptionNew = ReadOnlyConfirmationOptionNew;
		readOnlyDialog.ReadOnlyConfirmationOptionNewToolTip = ReadOnlyConfirmationOptionNewToolTip;
		readOnlyDialog.Title = title;
		readOnlyDialog.LanguageID = langaugeId;

		// Focus is requested before ShowDialog, as in the other overload, so it runs before the
		// user can act.
		readOnlyDialog.ReadOnly.Focus();

		// Blocks until the window closes. The int result is then read from the flags: Edit gives
		// ModeFlags.Normal, Copy gives CopyEvaluationCopyDestination, New gives ModeFlags.New, and
		// none of them gives 0.
		readOnlyDialog.ShowDialog();

		//MessageBoxResults in this case are translated to values defined in OAOEnvironment.
		if (readOnlyDialog.IsEditChecked)
			//This is the equivalent of output=4 in the old design.
			return ModeFlags.Normal;
		else if (readOnlyDialog.IsCopyChecked)
			//This is equivalent of output=2 in the old design.
			return ModeFlags.CopyEvaluationCopyDestination;
		else if (readOnlyDialog.IsNewChecked)
			//This is equivalent of output=3 in the old design.
			return ModeFlags.New;
		else
			//This is equivalent of output=1 in the old design.
			return 0;
	}


		/// <summary>Called when [ok clicked].</summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void OnOkClicked(object sender, RoutedEventArgs e)
		{
			// Mirrors the static mapping, with the first true flag winning: Edit gives Yes, Copy
			// gives No and New gives OK. With no option checked, _result is left as it was rather
			// than set to Cancel.
			if (IsEditChecked)
			{
				_result = MessageBoxResult.Yes;
			}
			else if (IsCopyChecked)
			{
				_result = MessageBoxResult.No;
			}
			else if (IsNewChecked)
			{
				_result = MessageBoxResult.OK;
			}
			// Setting DialogResult to true on a window opened with ShowDialog makes ShowDialog
			// return true to the caller. Close then ends the window.
			DialogResult = true;
			Close();
		}

		#endregion Private.

		#endregion Methods.
	}
}
