/*
 * Declares COM-visible enums, one per permission type, whose members carry an
 * EnumMetaIdentification Guid string. The numeric value of each member comes only from its
 * declaration position, starting at 0. Inserting or reordering members therefore changes the
 * numbers COM clients see, while the attached Guids stay with their names. Enums with no members
 * offer no predefined permission for that type.
 */
using System.Runtime.InteropServices;

namespace FendeZo
{
	// The predefined single permissions of each permission type, for Permissions.<Type>Permission(enum):
	// each value names its permission by the Guid the repository stores it under.
	[ComVisible(true)]
	public enum EAleaPermission
	{
		/// <summary>
		/// AdministerAleaDatabase is 0 and WriteValues is 4, following declaration order.
		/// </summary>
		[EnumMetaIdentification("B46CA37E-7ECB-4B40-BCA0-C6CEA9501674")]
		AdministerAleaDatabase,
		[EnumMetaIdentification("0EAE68B6-6F5E-4D80-A25F-51595B5E9C5F")]
		EditDimensions,
		[EnumMetaIdentification("970F0B54-55F6-4528-B42E-479F6A13E9DB")]
		EditRules,
		[EnumMetaIdentification("064285C7-C9D0-4B0B-B65D-38DDB14CE363")]
		ImportExportValues,
		[EnumMetaIdentification("78180855-C7E4-45E7-B635-495B465C36A4")]
		WriteValues,
	}

	[ComVisible(true)]
	public enum EApplicationDataPermission
	{
		/// <summary>
		/// Values run from 0 to 2: AdministerConsolidationRules, ParameterWrite, ParametersRead.
		/// </summary>
		[EnumMetaIdentification("82391026-DD7D-4FCD-BB5B-5F2DCDD6348A")]
		AdministerConsolidationRules,
		[EnumMetaIdentification("ADCD82ED-5881-4326-A6DA-60DB93922476")]
		ParameterWrite,
		[EnumMetaIdentification("AB644BC5-2F38-4BD0-8E5E-FC76A75F7994")]
		ParametersRead,
	}

	/// <summary>
	/// No members, so only the default value 0 exists and no Guid is attached to it.
	/// </summary>
	[ComVisible(true)]
	public enum EModelPermission
	{
	}

	[ComVisible(true)]
	public enum EObjectPermission
	{
		/// <summary>
		/// Administer is 0 and thus the default value of this enum; NoRights is 4, not 0.
		/// </summary>
		[EnumMetaIdentification("FED7DEA5-8731-4F09-BFA0-1802D7DC972A")]
		Administer,
		[EnumMetaIdentification("B3078E6E-0072-48AD-9DEF-15E6E95D76E0")]
		Createprivateadhocfolder,
		[EnumMetaIdentification("120C19D9-F354-4E3B-B862-03645E0968EC")]
		Delete,
		[EnumMetaIdentification("73B3221B-C485-4932-8F66-75EDDF1376B3")]
		Edit,
		[EnumMetaIdentification("5D5AFDFB-A7C0-4367-9A29-6B8FB8CA1510")]
		NoRights,
		[EnumMetaIdentification("BD84A239-6246-4DCE-BF38-FD846B8293BD")]
		View,
	}

	[ComVisible(true)]
	public enum EPlanningPermission
	{
	}

	[ComVisible(true)]
	public enum EProjectPermission
	{
		/// <summary>
		/// Single member with value 0.
		/// </summary>
		[EnumMetaIdentification("F0F37625-15B4-4F53-9E4E-8EA5BCE5AFC4")]
		AdministerAleaComManager,
	}

	[ComVisible(true)]
	public enum EReportCatalogPermission
	{
		/// <summary>
		/// Values run from AdministerSchedules at 0 to UseAdhoc at 5.
		/// </summary>
		[EnumMetaIdentification("7BEB0A01-3F74-451D-B966-35E8FFB974C1")]
		AdministerSchedules,
		[EnumMetaIdentification("4C4BA612-B90E-45F2-904B-5A2CD4292019")]
		BrowseFolderReport,
		[EnumMetaIdentification("DAC22F4B-BDAB-4161-BE57-71173EF3C8A2")]
		CreatePublicAdhocFolder,
		[EnumMetaIdentification("74849DF0-17B0-477A-9E2F-0B83EC127FC6")]
		CreateSchedule,
		[EnumMetaIdentification("71B73652-3F18-4F32-8B52-DF08E49D225B")]
		EditScript,
		[EnumMetaIdentification("8A6FA59F-BC1D-4EA4-9255-67E15C1E5338")]
		UseAdhoc,
	}

	[ComVisible(true)]
	public enum ERepositoryPermission
	{
		/// <summary>
		/// AdministerCOS is 0, TotalControl is 3 and UseStudio is 5.
		/// </summary>
		[EnumMetaIdentification("F79BFBC2-D0A9-4968-81C1-72779697845E")]
		AdministerCOS,
		[EnumMetaIdentification("9EBB6CDB-2885-4DCE-8B88-2540B0989451")]
		AdministerSSOLink,
		[EnumMetaIdentification("3B9D9BC1-250F-4CE1-A6CC-39397D25B30E")]
		InsertProject,
		[EnumMetaIdentification("C8E8B35B-F918-4EC0-91D1-C6FD87683B62")]
		TotalControl,
		[EnumMetaIdentification("9246135C-B32F-4A40-B8B3-064440312E99")]
		UseDesigner,
		[EnumMetaIdentification("3E4693EA-F603-4B5D-A95D-A51FE05022CD")]
		UseStudio,
	}

	/// <summary>
	/// Empty like EModelPermission, so the default value 0 has no Guid.
	/// </summary>
	[ComVisible(true)]
	public enum EUnknown
	{
	}

	[ComVisible(true)]
	public enum EVisualFrameworkPermission
	{
	}

	[ComVisible(true)]
	public enum ESsoPermission
	{
		/// <summary>
		/// AdministerSSO is 0, EditPassword is 1 and LogOnAs is 2.
		/// </summary>
		[EnumMetaIdentification("62ABC862-6B5C-4174-8EDE-2CE541A2402E")]
		AdministerSSO,
		[EnumMetaIdentification("C02E701D-4A93-422A-B81E-8BB6A1250B50")]
		EditPassword,
		[EnumMetaIdentification("9269B6EB-DA07-4966-8B2D-DC91AA876693")]
		LogOnAs,
	}
}
