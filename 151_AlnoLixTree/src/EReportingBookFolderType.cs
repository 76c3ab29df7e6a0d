using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different reporting book folder types
	/// </summary>	
	public enum EReportingBookFolderType
	{
		/// <summary>
		/// Unknown is zero, the default for an unset field.
		/// </summary>
		[EnumMetaIdentification("E6C85F38-EF40-43D4-838D-913E62E21C79")]
		Unknown,
		[EnumMetaIdentification("659DC4F5-6F7B-4258-BE62-1ABE470FC93B")]
		Standard,
		[EnumMetaIdentification("E15491F5-7BE4-410F-8E18-188230427942")]
		ScheduleBound,
	}
}
