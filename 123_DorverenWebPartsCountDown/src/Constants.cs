namespace Dorveren.WebParts.CountDown
{
	/// <summary>
	/// Contains the application specific constants.
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// Event Id used for logging.
		/// </summary>
		public static int CountDownLoggingEventId => 2001;

		/// <summary>
		/// Resource  name.
		/// </summary>
		public static string ResourceName => "Dorveren.CountDown";
		

		/// <summary>
		/// Countdown WebPart Feature enable Key name.
		/// </summary>
		public static string Dorveren_Infrastructure_WebPart_Countdown_Enabled => "Dorveren_Infrastructure_WebPart_Countdown_Enabled";

		/// <summary>
		/// SharePoint List name
		/// </summary>
		public static readonly string DorverenCountDownListName = "Dorveren CountDown Configuration";

		/// <summary>
		/// SharePoint List description
		/// </summary>
		public static readonly string DorverenCountDownListDescription = "Custom List created to store all the Events";
	}
}
