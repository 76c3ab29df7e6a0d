/*
 * Lists ten permission areas plus Unknown, numbered 0 to 10, each member tagged with a GUID
 * through EnumMetaIdentification.
 */
namespace AlnoLix.Tree
{
    public enum EPermissionType
	{
		/// <summary>
		/// Zero default: a permission type left unassigned reads as Unknown rather than as any real
		/// area.
		/// </summary>
		[EnumMetaIdentification("F6D539C1-986D-4231-8EA1-8D31CB6F8E8C")]
		Unknown = 0,

		[EnumMetaIdentification("C48801C7-21A2-4ED5-9CD5-C3DD7BF0CF1F")]
		RepositoryPermission = 1,

		[EnumMetaIdentification("D0EBF788-393A-4C4D-997F-99B022538488")]
		ReportCatalogPermission = 2,

		[EnumMetaIdentification("2B0A30EA-E817-419A-9F18-067F9B658AA0")]
		ObjectPermission = 3,

		[EnumMetaIdentification("BC499A06-9120-40FF-A14B-30AA5A199554")]
		ProjectPermission = 4,

		[EnumMetaIdentification("C16F1935-5039-416C-9057-C5D4A6ACD0D3")]
		ModelPermission = 5,

		[EnumMetaIdentification("9B23562E-BE72-4CDF-A97C-D5CD65660D8C")]
		AleaPermission = 6,

		[EnumMetaIdentification("F03C8294-E44A-47E1-9866-4710CDD8E61C")]
		VisualFrameworkPermission = 7,

		[EnumMetaIdentification("F5C5D539-D8E6-42A6-8364-BB9C5DF012BF")]
		ApplicationDataPermission = 8,

		[EnumMetaIdentification("8566B8CB-1951-4AED-959B-24C531CE7CD0")]
		PlanningPermission = 9,

		/// <summary>
		/// Values are sequential, not powers of two, so each member names a single area and members
		/// are not combined as flags.
		/// </summary>
		[EnumMetaIdentification("785DA6AE-1BF7-4469-81FA-04C507591D66")]
		DashboardPermission = 10,
    }
}
