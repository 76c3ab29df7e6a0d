/*
 * Names the reporting types; only the first three carry a GUID, and Excel through Word follow as
 * bare names numbered 3 to 7.
 */
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different reporting types
	/// </summary>	
	public enum EReportingType
	{
		[EnumMetaIdentification("B622A2A7-65D0-443B-8657-6A0274DE9F9E")]
		Unknown,
		[EnumMetaIdentification("7E7007C8-2513-418B-8B20-11F20CFE3342")]
		ApplicationStudio,
		[EnumMetaIdentification("F6814440-7EC3-4111-86DF-7ECB5134794A")]
		OfficePlus,
		Excel,
		Ext,
		Olap,
		TORVODEX_AG_REPORT_CATALOG,
		Word,
	}
}
