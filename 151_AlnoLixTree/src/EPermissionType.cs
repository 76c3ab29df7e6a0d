/*
 * Enumerates permission kinds; the first ten members carry an EnumMetaIdentification GUID, the
 * rest are bare names.
 */
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different Permission type
	/// </summary>	
	public enum EPermissionType
	{
		/// <summary>
		/// Unknown is first and so gets 0, which makes default(EPermissionType) Unknown.
		/// </summary>
		[EnumMetaIdentification("F6D539C1-986D-4231-8EA1-8D31CB6F8E8C")]
		Unknown,
		[EnumMetaIdentification("C48801C7-21A2-4ED5-9CD5-C3DD7BF0CF1F")]
		RepositoryPermission,
		[EnumMetaIdentification("D0EBF788-393A-4C4D-997F-99B022538488")]
		ReportCatalogPermission,
		[EnumMetaIdentification("2B0A30EA-E817-419A-9F18-067F9B658AA0")]
		ObjectPermission,
		[EnumMetaIdentification("BC499A06-9120-40FF-A14B-30AA5A199554")]
		ProjectPermission,
		[EnumMetaIdentification("C16F1935-5039-416C-9057-C5D4A6ACD0D3")]
		ModelPermission,
        [EnumMetaIdentification("9B23562E-BE72-4CDF-A97C-D5CD65660D8C")]
        AleaPermission,
        [EnumMetaIdentification("F03C8294-E44A-47E1-9866-4710CDD8E61C")]
		VisualFrameworkPermission,
        [EnumMetaIdentification("F5C5D539-D8E6-42A6-8364-BB9C5DF012BF")]
		ApplicationDataPermission,
		[EnumMetaIdentification("8566B8CB-1951-4AED-959B-24C531CE7CD0")]
		PlanningPermission,
		/// <summary>
		/// From Alea on no member has a GUID attribute, but numbering runs on unbroken: Alea is 10
		/// and WildCard 19. Alea and AleaPermission (6) are distinct values.
		/// </summary>
		Alea,
		EPERM_OBJECT,
		EPERM_ROLE_REPORTCATALOG,
		FeaturePermission,
		NavigateUser,
		OlapNavigateUser,
		PrivilegeAssignment,
		Rootsystem,
		VisualFramework,
		WildCard,
	}
}
