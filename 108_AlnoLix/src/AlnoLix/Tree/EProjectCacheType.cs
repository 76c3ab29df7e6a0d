/*
 * Lists cache kinds All, Group, Role and User, with Unknown as the zero default and a GUID
 * attribute on each.
 */
namespace AlnoLix.Tree
{
    public enum EProjectCacheType
	{
		[EnumMetaIdentification("76CEA6D1-F008-4313-A02F-BD2A8C3F03A7")]
		Unknown = 0,

		[EnumMetaIdentification("2222B31F-8906-433D-BC1C-A24739A8962A")]
		All = 1,

		[EnumMetaIdentification("67C26025-22AF-4B5B-BD49-74C8ACBAF7A1")]
		Group = 2,

		[EnumMetaIdentification("AB15A0D5-0522-436F-A31A-4C1E7F031009")]
		Role = 3,

		[EnumMetaIdentification("167C5FA2-8813-479E-BFFA-CE11A1838FFD")]
		User = 4,
    }
}
