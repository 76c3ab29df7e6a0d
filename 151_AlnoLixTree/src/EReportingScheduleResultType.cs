/*
 * Names the outcome of a reporting schedule run, Success, Failed or Terminated, each with a GUID.
 */
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different reporting schedule result types
	/// </summary>	
	public enum EReportingScheduleResultType
	{
		/// <summary>
		/// Unknown at 0 means a result never set reads as neither Success nor Failed.
		/// </summary>
		[EnumMetaIdentification("6F1D531D-0F15-463C-9113-5DD4DDC4B063")]
		Unknown,
		[EnumMetaIdentification("02B32186-69F2-4BA9-B094-AEB4CFF1B0F0")]
		Success,
		[EnumMetaIdentification("A88F0E27-7A4A-4F4B-8D39-399287A76095")]
		Failed,
		[EnumMetaIdentification("474CFC49-1068-4FD3-9F2F-EFD799714EA5")]
		Terminated,
	}
}
