namespace AlnoLix.Global
{
	#region enums

	/// <summary>
	/// enumCultures
	/// </summary>
	public enum enumCultures
	{ 
        /// <summary>
        /// The English.
        /// </summary>
        [EnumMember("", "English", "en")]
        English, 
        /// <summary>
        /// The German.
        /// </summary>
        [EnumMember("", "German", "de")]
        German,
        /// <summary>
        /// The French.
        /// </summary>
        [EnumMember("", "French", "fr")]
        French,
        /// <summary>
        /// The Spanish.
        /// </summary>
        [EnumMember("", "Spanish", "es")]
        Spanish,
        /// <summary>
        /// The Italian.
        /// </summary>
        [EnumMember("", "Italian", "it")]
        Italian,
        /// <summary>
        /// The Czech.
        /// </summary>
        [EnumMember("", "Czech", "cs")]
        Cestina
    }

	/// <summary>
	/// enumDatabaseTypes
	/// </summary>
	public enum enumDatabaseTypes {
        /// <summary>
        /// Third attribute argument is the value used for each database type.
        /// </summary>
        [EnumMember("", "SQL Server", "SQL Server")]
        SQLServer,
        [EnumMember("", "Oracle8i", "Oracle8i")]
        Oracle8i,
        [EnumMember("", "Oracle9i", "Oracle9i")]
        Oracle9i };
	#endregion
}
