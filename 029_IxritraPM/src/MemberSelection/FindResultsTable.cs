namespace Ixritra.PM.MemberSelection
{
	/// <summary>
	/// The columns returned by Find.
	/// </summary>
	public struct FindResultsTable
	{
		/// <summary>
		/// The fully qualified member name.
		/// </summary>
		public const string Member_Unique_Name = "MEMBER_UNIQUE_NAME";

		/// <summary>
		/// The member caption, if different from the name.
		/// </summary>
		public const string Member_Caption = "MEMBER_CAPTION";

        /// <summary>
        /// The attribute name.
        /// </summary>
        public const string Attribute_Name = "ATTRIBUTE_NAME";

        /// <summary>
        /// The attribute value.
        /// </summary>
        public const string Attribute_Value = "ATTRIBUTE_VALUE";

		/// <summary>
		/// A delimiter seperated list of the fully qualified names of
		/// the members parents.  If not supported the column may
		/// contain NULL values.
		/// </summary>
		public const string Ancestor_Names = "ANCESTOR_NAMES";
	}
}
