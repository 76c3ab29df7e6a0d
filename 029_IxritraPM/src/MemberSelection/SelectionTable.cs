namespace Ixritra.PM.MemberSelection
{
	/// <summary>
	/// The columns returned by GetSelection.
	/// </summary>
	public struct SelectionTable
	{
		/// <summary>
		/// The dimension to include (fully qualified).
		/// </summary>
		public const string Dimension = "DIMENSION";

		/// <summary>
		/// The dimension caption to include.
		/// May be empty if Dimension_Caption is not supported.
		/// </summary>
		public const string Dimension_Caption = "DIMENSION_CAPTION";

		/// <summary>
		/// The hierarchy to include.
		/// May be empty if hierarchies are not supported.
		/// </summary>
		public const string Hierarchy = "HIERARCHY";

		/// <summary>
		/// The hierarchy caption to include.
		/// May be empty if Hierarcy_Caption is not supported.
		/// </summary>
		public const string Hierarchy_Caption = "HIERARCHY_CAPTION";

		/// <summary>
		/// The member name to include (fully qualified).
		/// </summary>
		public const string Member = "MEMBER";

		/// <summary>
		/// The member caption to include.
		/// May be empty if Member_Caption is not supported.
		/// </summary>
		public const string Member_Caption = "MEMBER_CAPTION";

		/// <summary>
		/// The number of levels to include with the member.
		/// This is -1 if supported and not set by user.
		/// </summary>
		public const string Num_Levels = "NUM_LEVELS";

		/// <summary>
		/// The number of levels to exclude (to allow to measures)
		/// This is -1 if supported and not set by user.
		/// </summary>
		public const string Skip_Levels = "SKIP_LEVELS";

		/// <summary>
		/// Whether the base item should be included in the selection.
		/// This is false if supported and not set by user.
		/// </summary>
		public const string Include_Base = "INCLUDE_BASE";

		/// <summary>
		/// Whether the selection is an exclude or include.
		/// This is false is supported and not set by user.
		/// </summary>
		public const string Exclude_Selection = "EXCLUDE_SELECTION";
	}
}
