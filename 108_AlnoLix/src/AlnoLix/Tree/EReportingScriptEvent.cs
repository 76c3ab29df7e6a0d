/*
 * Lists five script events plus Unknown, numbered 0 to 5, each tagged with an
 * EnumMetaIdentification GUID.
 */
namespace AlnoLix.Tree
{
    public enum EReportingScriptEvent
	{
		[EnumMetaIdentification("665F85D5-039A-48B8-ACCF-1960D6322BF8")]
		Unknown = 0,

		[EnumMetaIdentification("8CAB8A8C-5C28-476A-AE12-4FC0B2D5310D")]
		OpenReporting = 1,

		[EnumMetaIdentification("60AC2955-0F8A-430C-AD80-394C561155D2")]
		CloseReporting = 2,

		[EnumMetaIdentification("73CD0B7D-8B7F-4CC3-9EE7-52ABF6268DE1")]
		NamedScript = 3,

		[EnumMetaIdentification("FD8C8716-013E-48DA-A94D-8FF5AB364F5E")]
        OpenReportView = 4,

        /// <summary>
        /// The last member has no trailing comma, so adding a member after it needs one added here.
        /// </summary>
        [EnumMetaIdentification("886A5E1A-9CAF-4A92-9763-E45BE6879119")]
        OpenReportDesign = 5
    }
}
