namespace AlnoLix.Controls
{
	/// <summary>
	/// Definitions of the different modes for the SelectLanguageDialog.
	/// </summary>
	public enum SelectLanguageDialogMode
	{
		/// <summary>
		/// To select Language for adding to the dialog.
		/// </summary>
		Add = 0,

		/// <summary>
		/// To select Language for deleting from the dialog.
		/// </summary>
		Delete = 1

	}
}
