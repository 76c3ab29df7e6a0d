namespace AlnoLix.Controls
{
	using System;
	using System.Windows.Forms;
	using QuateTo.Tools;
	using System.Security.AccessControl;
	using AlnoLix.Resource;
	using AlnoLix.Tools;
	using AlnoLix.ServerLibrary;
	using AlnoLix.ServerAPI;
	using QuateTo.Resources;

	/// <summary>
	/// Set the XmlDatabaseSpecificProperties order.
	/// </summary>
	public enum XmlDatabaseSpecificPropertiesOrder
	{
		/// <summary>
		/// index of the list for <c>CustomPropertiesArrayList</c>.
        /// </summary>
		CustomProperties = 0,

		/// <summary>
		/// index of the list for <c>LogFileName</c>.
		/// </summary>
		AnalysisServicesLogFile = 1,

		/// <summary>
		/// index of the list for <c>AleaEventAgentState</c>.
		/// </summary>
		AleaEventAgentState = 2,

		/// <summary>
		/// index of the list for <c>SAPClient</c>.
		/// </summary>
		SAPClient = 3,

		/// <summary>
		/// index of the list for <c>SAPLanguage</c>.
		/// </summary>
		SAPLanguage = 4,
	}

	/// <summary>
	/// Set the XmlTopLevel setting order.
	/// </summary>
	public enum XmlTopLevelSettingOrder
	{
		/// <summary>
		/// Index of the connection order.
        /// </summary>
		Connect = 0,
		
		/// <summary>
		/// Index of the Authentication order.
        /// </summary>
		Authentication = 1,

		/// <summary>
		/// Index of the UserName order.
        /// </summary>
		UserName = 2,

		/// <summary>
		/// Index of the password order.
        /// </summary>
		Password = 3,

		/// <summary>
		/// Index of the database specific properties order.
        /// </summary>
		DatabaseSpecificProperties = 4,
	}
}
