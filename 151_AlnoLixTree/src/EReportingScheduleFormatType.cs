/*
 * Names a reporting schedule's output formats, Html, Pdf, Xls and XlsValue, after Unknown at 0,
 * each with a GUID.
 */
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different reporting schedule format types
	/// </summary>	
	public enum EReportingScheduleFormatType
	{
		[EnumMetaIdentification("43FF07BE-6202-4334-A27F-652A0ADEB675")]
		Unknown,
		[EnumMetaIdentification("F99E83AA-8D95-4D50-81AF-8FAAE6642332")]
		Html,
		[EnumMetaIdentification("0E8131C9-F74A-40A3-9AC7-3B5E4624105A")]
		Pdf,
		[EnumMetaIdentification("ADA859BC-BC4B-4B52-B01C-29F3A82955CF")]
		Xls,
		/// <summary>
		/// XlsValue is 4, a value apart from Xls at 3.
		/// </summary>
		[EnumMetaIdentification("A4CDAB34-895C-451C-AF5D-74D8BF4B3F2A")]
		XlsValue,
	}
}
