/*
 * Lists the two script languages jScript and vbScript, plus Unknown at 0, each tagged with a GUID.
 */
namespace AlnoLix.Tree
{
    public enum EReportingScriptLanguage
	{
		[EnumMetaIdentification("9DCF56E3-C202-485E-BC7E-0660DCC177E8")]
		Unknown = 0,

		[EnumMetaIdentification("10FB7FF8-4BD5-439A-9CBA-267E7193C819")]
		jScript = 1,

		[EnumMetaIdentification("0F158C30-4164-46AD-B31C-E57601B99A2D")]
		vbScript = 2,
    }
}
