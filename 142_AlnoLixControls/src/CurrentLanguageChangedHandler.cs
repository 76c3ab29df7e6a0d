namespace AlnoLix.Controls
{
	/// <summary>
	/// Handler to receive notifications about the stringGrid's 
	/// property current language been changed.
	/// </summary>
	public delegate void CurrentLanguageChangedHandler(
		object sender, 
		CurrentLanguageChangedEventArgs e
		);
}
