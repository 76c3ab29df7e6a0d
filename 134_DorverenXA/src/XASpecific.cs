namespace Dorveren.XA
{
    /// <summary>
    ///     The application view data.
    /// </summary>
    public struct ApplicationViewData
    {
        #region Fields

        /// <summary>
        ///     The logical id prefix.
        /// </summary>
        public readonly string LogicalIDPrefix;

        /// <summary>
        ///     The title.
        /// </summary>
        public readonly string Title;

        /// <summary>
        ///     The version.
        /// </summary>
        public readonly string ERPVersion;

        /// <summary>
        /// The view identifier.
        /// </summary>
        public readonly string ViewID;

        /// <summary>
        /// The URL template
        /// </summary>
        public readonly string URLTemplate;

        #endregion

        #region Constructors

        /// <summary>
        /// All values are stored as given with no checks, so null or empty strings pass through
        /// unchanged.
        /// </summary>
        public ApplicationViewData(string title, string logicalIDPrefix, string erpVersion, string viewID, string urlTemplate)
        {
            // Every readonly field must be assigned here, because a struct constructor that leaves
            // one unset does not compile.
            Title = title;
            LogicalIDPrefix = logicalIDPrefix;
            ERPVersion = erpVersion;
            ViewID = viewID;
            URLTemplate = urlTemplate;
        }     

        #endregion
    }

    /// <summary>
    ///     The application language fallback.
    /// </summary>
    public struct ApplicationLanguageFallback
    {
        #region Fields

        /// <summary>
        ///     The logical id prefix.
        /// </summary>
        public readonly string LogicalIDPrefix;

        /// <summary>
        ///     The title.
        /// </summary>
        public readonly string Title;

        /// <summary>
        ///     The version.
        /// </summary>
        public readonly string ERPVersion;

        /// <summary>
        /// Set from the constructor's localIdentifier argument; the argument and field names
        /// differ.
        /// </summary>
        public readonly string LocaleIdentifier;

        public readonly string FallbackLanguageCode;

        #endregion

        #region Constructors

        /// <summary>
        /// The parameter order differs from the field order: title comes before the logical id
        /// prefix, so positional callers must follow this signature.
        /// </summary>
        public ApplicationLanguageFallback(string title, string logicalIDPrefix, string erpVersion, string localIdentifier, string fallbackLanguageCode)
        {
            Title = title;
            LogicalIDPrefix = logicalIDPrefix;
            ERPVersion = erpVersion;
            // No value is validated; a default instance of this struct has every field null.
            LocaleIdentifier = localIdentifier;
            FallbackLanguageCode = fallbackLanguageCode;
        }

        #endregion
    }
}
