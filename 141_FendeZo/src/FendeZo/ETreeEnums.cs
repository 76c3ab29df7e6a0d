using System.Runtime.InteropServices;

namespace FendeZo
{
	/// <summary>
	/// The permission types; each value names its type by the Guid the repository stores it under.
	/// </summary>
	[ComVisible(true)]
	public enum EPermissionType
	{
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
	}

	/// <summary>
	/// Why a history entry was stamped.
	/// </summary>
	[ComVisible(true)]
	public enum EReasonType
	{
		Normal = 0,
		Deleted,
		Checkedout,
		Inserted,
	}

	/// <summary>
	/// The kinds of authorization objects (users and groups); each value names its kind by Guid.
	/// </summary>
	[ComVisible(true)]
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

	/// <summary>
	/// The data types of SSO property definitions; each value names its type by Guid.
	/// </summary>
	[ComVisible(true)]
	public enum ESsoPropertyDataType
	{
		[EnumMetaIdentification("A5143760-7451-4583-A2C2-10870D04D8B6")]
		Unknown = 0,
		[EnumMetaIdentification("15A78006-CA1E-4FB2-8474-2C6731414F7A")]
		String,
		[EnumMetaIdentification("6FBAAEED-0E80-48F5-A7BC-2156EFE4F8F4")]
		Xml,
		[EnumMetaIdentification("FBEAC12E-E446-44A9-9B0A-56067BC48A0E")]
		Binary,
	}
}
