namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Services
{
    /// <summary>
	/// The authentication systems. 
	/// This includes Basic, Windows and Dorveren FS modes.
	/// </summary>
    public enum AuthenticationSystems
    {
        /// <summary>
        /// Zero is the default, so an unset authentication system reads as Unknown.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Explicit values keep stored or serialized numbers stable.
        /// </summary>
        Basic = 1,
        Windows = 2,
        DorverenFs = 3
    }
}
