namespace AlnoLix.Controls
{
	using AlnoLix.Tools;
	using AlnoLix.ServerLibrary;
	/// <summary>
	/// Handler to receive notifications about the stringGrid's 
	/// property languages been changed.
	/// </summary>
	public delegate void LanguagesChangedHandler(
		object sender, 
		LanguagesChangedEventArgs e
		);
}
