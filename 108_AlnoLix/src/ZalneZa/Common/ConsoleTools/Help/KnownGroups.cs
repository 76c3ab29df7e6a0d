namespace ZalneZa.Common.ConsoleTools.Help
{
	/// <summary>
	/// This class contains the well known <see cref="GroupId"/>s used by the build-in help commands.
	/// </summary>
	internal static class KnownGroups
	{
		/// <summary>
		/// General group. Topics which do not have a category, will be assigned to this group.
		/// </summary>
		public static readonly GroupId General = GroupId.Create("General");
	}
}
