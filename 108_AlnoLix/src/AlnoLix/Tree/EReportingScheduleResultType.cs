/*
 * Lists schedule result states Success, Failed and Terminated, with Unknown at 0 and a GUID
 * attribute on each.
 */
namespace AlnoLix.Tree
{
    public enum EReportingScheduleResultType
	{
		[EnumMetaIdentification("6F1D531D-0F15-463C-9113-5DD4DDC4B063")]
		Unknown = 0,

		[EnumMetaIdentification("02B32186-69F2-4BA9-B094-AEB4CFF1B0F0")]
		Success = 1,

		[EnumMetaIdentification("A88F0E27-7A4A-4F4B-8D39-399287A76095")]
		Failed = 2,

		[EnumMetaIdentification("474CFC49-1068-4FD3-9F2F-EFD799714EA5")]
		Terminated = 3,
    }
}
