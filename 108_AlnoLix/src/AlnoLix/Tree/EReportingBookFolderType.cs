/*
 * Separates standard from schedule-bound book folders, with Unknown at 0 and a GUID attribute on
 * each member.
 */
namespace AlnoLix.Tree
{
    public enum EReportingBookFolderType
	{
		[EnumMetaIdentification("E6C85F38-EF40-43D4-838D-913E62E21C79")]
		Unknown = 0,

		[EnumMetaIdentification("659DC4F5-6F7B-4258-BE62-1ABE470FC93B")]
		Standard = 1,

		[EnumMetaIdentification("E15491F5-7BE4-410F-8E18-188230427942")]
		ScheduleBound = 2,
    }
}
