using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different reporting script events
	/// </summary>	
	public enum EReportingScriptEvent
	{
		/// <summary>
		/// Unknown is zero, the default for an unset field of this type.
		/// </summary>
		[EnumMetaIdentification("665F85D5-039A-48B8-ACCF-1960D6322BF8")]
		Unknown,
		[EnumMetaIdentification("8CAB8A8C-5C28-476A-AE12-4FC0B2D5310D")]
		OpenReporting,
		[EnumMetaIdentification("60AC2955-0F8A-430C-AD80-394C561155D2")]
		CloseReporting,
		/// <summary>
		/// NamedScript sits among the open and close events; its numeric value depends on this
		/// position.
		/// </summary>
		[EnumMetaIdentification("73CD0B7D-8B7F-4CC3-9EE7-52ABF6268DE1")]
		NamedScript,
		[EnumMetaIdentification("FD8C8716-013E-48DA-A94D-8FF5AB364F5E")]
		OpenReportView,
		[EnumMetaIdentification("886A5E1A-9CAF-4A92-9763-E45BE6879119")]
		OpenReportDesign,
		// The script events of older catalogs that 036's 5.2 convertor writes; no type row stands for them.
		TypeLibraries = 100,
		OnReportActionStart = 101,
	}
}
