namespace Ixritra.PM.MemberSelection
{
	/// <summary>
	/// The columns returned by GetMembers.
	/// </summary>
	public struct MembersTable
	{
		/// <summary>
		/// The fully qualified member name.
		/// </summary>
		public const string Member_Unique_Name = "MEMBER_UNIQUE_NAME";

		/// <summary>
		/// The member caption, if different from the name.
		/// If the Member_Caption is not supported or the 
		/// Member_Name should be used the column may contain
		/// NULL.
		/// </summary>
		public const string Member_Caption = "MEMBER_CAPTION";

		/// <summary>
		/// The fully qualified name of the parent.
		/// If the parent is not supported, or the member
		/// is the root the column may contain NULL.
		/// If the parent is not supported this must never contain NULL
		/// for anything but the root member.
		/// </summary>
		public const string Parent_Unique_Name = "PARENT_UNIQUE_NAME";

		/// <summary>
		/// The number of children.
		/// If Children_Cardinality is not supported the column may contain NULL.
		/// </summary>
		public const string Children_Cardinality = "CHILDREN_CARDINALITY";

		/// <summary>
		/// If the member is not selectable.
		/// If Not_Selectable is not supported the column may contain NULL.
		/// </summary>
		public const string Not_Selectable = "NOT_SELECTABLE";

        /// <summary>
        /// If the member is grayed.
        /// If Grayed is not supported the column may contain NULL.
        /// </summary>
        public const string Grayed = "GRAYED";

		/// <summary>
		/// The member description.
		/// If Description is not supported the column may contain NULL.
		/// </summary>
		public const string Description = "MEMBER_DESCRIPTION";

		/// <summary>
		/// The member name.
		/// If Member_Unique_Name contains a uniqueness delimiter this column
		/// may contain just the name without the delimiter.
		/// </summary>
		public const string Name = "MEMBER_NAME";
	}
}
