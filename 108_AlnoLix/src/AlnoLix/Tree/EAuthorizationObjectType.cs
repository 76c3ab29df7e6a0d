/*
 * Separates users from groups and manual from custom ones, with Unknown at 0 and a GUID attribute
 * on each member.
 */
namespace AlnoLix.Tree
{
    public enum EAuthorizationObjectType
	{
		[EnumMetaIdentification("08E39D29-09CC-4638-9E14-E50B066A5399")]
		Unknown = 0,

		[EnumMetaIdentification("CBDF3849-24F6-4162-A1CF-40820E174BFA")]
		ManualUser = 1,

		[EnumMetaIdentification("57E2F1AA-9E96-46B4-9E11-C437711F1A98")]
		ManualGroup = 2,

		[EnumMetaIdentification("C0248421-1639-405E-A576-314B151BABFD")]
		CustomUser = 3,

		[EnumMetaIdentification("7DDFB027-6931-4CDF-BF87-AE5602C65B57")]
		CustomGroup = 4,
    }
}
