/*
 * Names the script languages for reporting, jScript (1) and vbScript (2), with Unknown at 0; each
 * member has a GUID.
 */
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different reporting script languages
	/// </summary>	
	public enum EReportingScriptLanguage
	{
		[EnumMetaIdentification("9DCF56E3-C202-485E-BC7E-0660DCC177E8")]
		Unknown,
		[EnumMetaIdentification("10FB7FF8-4BD5-439A-9CBA-267E7193C819")]
		jScript,
		[EnumMetaIdentification("0F158C30-4164-46AD-B31C-E57601B99A2D")]
		vbScript,
	}
}
