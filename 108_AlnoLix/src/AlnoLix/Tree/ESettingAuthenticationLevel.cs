/*
 * Lists setting levels Independent, All, User and EveryLevel, numbered 1 to 4, with Unknown as the
 * zero default and a GUID attribute on each.
 */
namespace AlnoLix.Tree
{
    public enum ESettingAuthenticationLevel
	{
		[EnumMetaIdentification("1D809C66-8848-4A0F-AE73-DC1C7F83BEB9")]
		Unknown = 0,

		[EnumMetaIdentification("1D24B9F8-6547-440F-A5CA-BDF66F3C47B5")]
		Independent = 1,

		[EnumMetaIdentification("536178DA-17CF-4DD3-BB58-D22763BBD22F")]
		All = 2,

		[EnumMetaIdentification("4A49438B-B68C-424A-80F8-BBBEAFABCF49")]
		User = 3,

		[EnumMetaIdentification("EE1568D6-53FB-4FEB-B3C6-04951D40D753")]
		EveryLevel = 4,
    }
}
