/*
 * Lists two reporting kinds, ApplicationStudio and OfficePlus, plus Unknown at 0, each with a GUID
 * attribute.
 */
namespace AlnoLix.Tree
{
    public enum EReportingType
	{
		[EnumMetaIdentification("B622A2A7-65D0-443B-8657-6A0274DE9F9E")]
		Unknown = 0,

		[EnumMetaIdentification("7E7007C8-2513-418B-8B20-11F20CFE3342")]
		ApplicationStudio = 1,

		[EnumMetaIdentification("F6814440-7EC3-4111-86DF-7ECB5134794A")]
		OfficePlus = 2,
    }
}
