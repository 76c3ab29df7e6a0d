/*
 * Names project cache scopes, All, Group, Role or User, each carrying a GUID through
 * EnumMetaIdentification.
 */
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Project cache type
	/// </summary>	
	public enum EProjectCacheType
	{
		/// <summary>
		/// Unknown is 0 and so the default value.
		/// </summary>
		[EnumMetaIdentification("76CEA6D1-F008-4313-A02F-BD2A8C3F03A7")]
		Unknown,
		[EnumMetaIdentification("2222B31F-8906-433D-BC1C-A24739A8962A")]
		All,
		[EnumMetaIdentification("67C26025-22AF-4B5B-BD49-74C8ACBAF7A1")]
		Group,
		[EnumMetaIdentification("AB15A0D5-0522-436F-A31A-4C1E7F031009")]
		Role,
		[EnumMetaIdentification("167C5FA2-8813-479E-BFFA-CE11A1838FFD")]
		User,
	}
}
