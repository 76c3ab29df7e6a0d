namespace Ixritra.PM.Database.Generic
{
	/// <summary>
	/// Contains constants for different OLEDB provider names.
	/// </summary>
	public struct ProviderName
	{
		/// <summary>
		/// The SQL OLEDB provider name.
		/// </summary>
		public const string SqlOleDB = "SQLOLEDB";

		/// <summary>
		/// The Oracle OLEDB provider name.
		/// </summary>
		public const string OraOleDB = "ORAOLEDB.ORACLE";

		/// <summary>
		/// The MSDASQL provider name.
		/// </summary>
		public const string MSDASql = "MSDASQL";

		/// <summary>
		/// The MSDAORA provider name.
		/// </summary>
		public const string MSDAOra = "MSDAORA";

		/// <summary>
		/// The Alea TORVODEX provider name.
		/// </summary>
		public const string TORVODEXAlea = "MISALEA";
	}
}
