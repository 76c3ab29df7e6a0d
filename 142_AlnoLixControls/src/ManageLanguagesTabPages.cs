namespace AlnoLix.Controls
{
	/// <summary>
	/// Definition of the different tab pages in the Manage languages Dialog.
	/// </summary>
	public enum ManageLanguagesTabPages
	{
		/// <summary>
		/// index for Languages tab page.
		/// </summary>
		Languages = 0,
		/// <summary>
		/// index for Strings tab page.
		/// </summary>
		Strings = 1
	}
}
