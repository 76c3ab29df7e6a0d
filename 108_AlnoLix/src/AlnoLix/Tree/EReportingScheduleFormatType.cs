/*
 * Lists six output formats plus Unknown, numbered 0 to 6, each member carrying a GUID attribute.
 */
namespace AlnoLix.Tree
{
    public enum EReportingScheduleFormatType
	{
		[EnumMetaIdentification("43FF07BE-6202-4334-A27F-652A0ADEB675")]
		Unknown = 0,

		[EnumMetaIdentification("F99E83AA-8D95-4D50-81AF-8FAAE6642332")]
		Html = 1,

		[EnumMetaIdentification("0E8131C9-F74A-40A3-9AC7-3B5E4624105A")]
		Pdf = 2,

		[EnumMetaIdentification("ADA859BC-BC4B-4B52-B01C-29F3A82955CF")]
		Xls = 3,

		/// <summary>
		/// Xls and Xls2007 each have a Value counterpart held as its own member.
		/// </summary>
		[EnumMetaIdentification("A4CDAB34-895C-451C-AF5D-74D8BF4B3F2A")]
		XlsValue = 4,

		[EnumMetaIdentification("295542A5-E1FB-49E6-9A11-8150B2A5CB97")]
		Xls2007 = 5,

		[EnumMetaIdentification("D90FC8A2-AFEA-4DFA-B392-9C582F2FD9E1")]
		Xls2007Value = 6,
    }
}
