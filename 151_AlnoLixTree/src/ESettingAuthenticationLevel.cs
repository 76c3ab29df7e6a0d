/*
 * Names the authentication levels a setting can apply at, with Unknown at 0; the first five
 * members carry a GUID.
 */
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// User's Level of Authentication.
	/// </summary>	
	public enum ESettingAuthenticationLevel
	{
		[EnumMetaIdentification("1D809C66-8848-4A0F-AE73-DC1C7F83BEB9")]
		Unknown = 0,
		[EnumMetaIdentification("1D24B9F8-6547-440F-A5CA-BDF66F3C47B5")]
		Independent,
		[EnumMetaIdentification("536178DA-17CF-4DD3-BB58-D22763BBD22F")]
		All,
		[EnumMetaIdentification("4A49438B-B68C-424A-80F8-BBBEAFABCF49")]
		User,
		[EnumMetaIdentification("EE1568D6-53FB-4FEB-B3C6-04951D40D753")]
		EveryLevel,
		/// <summary>
		/// Any and EnterpriseOnly, 5 and 6, have no GUID attribute.
		/// </summary>
		Any,
		EnterpriseOnly,
	}
}
