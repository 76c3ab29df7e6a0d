/*
 * Lists delivery kinds Email, Print and FileSystem, with Unknown at 0 and a GUID attribute on
 * each.
 */
namespace AlnoLix.Tree
{
    public enum EReportingScheduleDeliveryType
	{
		[EnumMetaIdentification("DBEC46F2-F823-4895-B9F0-CCB9F37145DE")]
		Unknown = 0,

		[EnumMetaIdentification("CC8EFA3C-036B-4725-A156-7C9DF49A49E3")]
		Email = 1,

		[EnumMetaIdentification("6B82052A-7FFF-4886-AD00-C8ACCCF2DF26")]
		Print = 2,

		[EnumMetaIdentification("728A82B7-84CA-4223-8184-150DC35BBCE7")]
		FileSystem = 3,
    }
}
