/*
 * Copies user, group, role, permission and related link rows from a source snapshot into the
 * target database, one section at a time: SSO, COS, APM and application booking store. The
 * constructor binds the instance to the target data object, LoadTargetData reads the target
 * tables, and SourceData must be set to another instance, usually one read back by DeSerialize.
 * TransferData checks versions and then runs each section whose operation is nonzero; every
 * Compare*Data call runs ImportData per object type in a fixed order. ImportData matches source
 * and target rows on compare keys, translating source IDs through the maps built by
 * GetObjectMappings, then inserts, updates or deletes rows with checkout and checkin. The maps and
 * the per-type ID lists carry over between ImportData calls in one section, so the call order
 * inside each Compare*Data method matters.
 */
using QuateTo.Resources;
using AlnoLix.Global;
using AlnoLix.Resource;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace AlnoLix.ServerLibrary;

/// <summary>
/// Only fields without NonSerialized are written by Serialize: the four copy-data objects,
/// AlwaysUpdatePassword, the two version strings and the Alea and booking store IDs. After
/// DeSerialize all other fields hold their default values.
/// </summary>
[Serializable]
public class DWCoreCopyData
{
	/// <summary>
	/// Every SQL query, insert, update, delete, checkout and checkin goes through this object. It
	/// is NonSerialized, so on a deserialized instance it is null; such an instance works only as
	/// SourceData, where just its copy data and version strings are read.
	/// </summary>
	[NonSerialized]
	private IDWCoreDataObject m_DWCoreDataObject;

	[NonSerialized]
	private DWCoreCopyData m_SourceData;

	[NonSerialized]
	private TransferOperation m_SSOTransferOperation;

	[NonSerialized]
	private TransferOperation m_COSTransferOperation;

	[NonSerialized]
	private TransferOperation m_APMTransferOperation;

	[NonSerialized]
	private TransferOperation m_ABSTransferOperation;

	/// <summary>
	/// Holds the operation of the section now running. ImportData reads it to decide between
	/// inserting, updating and deleting, so it must be set before each Compare*Data call.
	/// </summary>
	[NonSerialized]
	private TransferOperation m_TransferOperation;

	/// <summary>
	/// Holds the section now running. ImportData uses it to pick the source and target tables, and
	/// GetObjectMappings and the project-ID rules branch on it.
	/// </summary>
	[NonSerialized]
	private TransferSection m_TransferSection;

	/// <summary>
	/// These four copy-data fields are serialized, so a source file carries its tables. ImportData
	/// reads them through their Data dictionaries.
	/// </summary>
	private SSOCopyData m_SSOCopyData;

	private COSCopyData m_COSCopyData;

	private APMCopyData m_APMCopyData;

	private ApplicationBookingStoreCopyData m_ABSCopyData;

	/// <summary>
	/// Read from the target-side instance in CanUpdateField. When true, a manual user's PASSWORD
	/// column is always updated on Replace.
	/// </summary>
	private bool m_AlwaysUpdatePassword;

	/// <summary>
	/// Each map goes from an upper-case source ID to an upper-case target ID and is filled by
	/// GetObjectMappings. ImportData also adds entries for newly inserted project roles.
	/// BinaryFormatter runs no field initializers, so on a deserialized instance these dictionaries
	/// are null; only the maps of the instance running the transfer are used.
	/// </summary>
	[NonSerialized]
	private Dictionary<string, string> m_ProjectRoleModelMap = new Dictionary<string, string>();

	[NonSerialized]
	private Dictionary<string, string> m_RegAppMap = new Dictionary<string, string>();

	[NonSerialized]
	private Dictionary<string, string> m_PermissionMap = new Dictionary<string, string>();

	[NonSerialized]
	private Dictionary<string, string> m_ManualUserMap = new Dictionary<string, string>();

	[NonSerialized]
	private Dictionary<string, string> m_ManualGroupMap = new Dictionary<string, string>();

	[NonSerialized]
	private Dictionary<string, string> m_CustomUserMap = new Dictionary<string, string>();

	[NonSerialized]
	private Dictionary<string, string> m_CustomGroupMap = new Dictionary<string, string>();

	[NonSerialized]
	private Dictionary<string, string> m_AuthorizationObjectMap = new Dictionary<string, string>();

	[NonSerialized]
	private Dictionary<string, string> m_CompRolePermMap = new Dictionary<string, string>();

	/// <summary>
	/// Keyed by logical object type, these lists hold the primary-key GUIDs seen in the source and
	/// target tables of the current section. The delete rules check whether the object a link row
	/// belongs to exists in the source. TransferData clears both dictionaries at the start of each
	/// section.
	/// </summary>
	[NonSerialized]
	private Dictionary<CopyObjectNames, List<Guid>> m_AllSourceObjects = new Dictionary<CopyObjectNames, List<Guid>>();

	[NonSerialized]
	private Dictionary<CopyObjectNames, List<Guid>> m_AllTargetObjects = new Dictionary<CopyObjectNames, List<Guid>>();

	/// <summary>
	/// TransferData parses this value and the source's value as integers and rejects a source whose
	/// number is lower.
	/// </summary>
	private string m_ObjectVersion = "1";

	/// <summary>
	/// The constructor replaces this value with the schema version of the connected database. A
	/// value that is not four dot-separated integers fails CheckDatabaseVersion.
	/// </summary>
	private string m_DataBaseSchemaVersion = "-1";

	/// <summary>
	/// When this is empty, LoadTargetData loads no APM data, so APMCopyData stays null and the APM
	/// section does nothing.
	/// </summary>
	private string m_AleaID = string.Empty;

	private string m_ABSID = string.Empty;

	/// <summary>
	/// The stored data object is the one returned by SsoDataObject(), not the argument itself. Both
	/// LoadTargetData and ImportData work through that returned object.
	/// </summary>
	public DWCoreCopyData(IDWCoreDataObject oDWCoreDataObject)
	{
		m_DWCoreDataObject = oDWCoreDataObject.SsoDataObject();
		// The schema version is taken from the database at construction and is serialized. A
		// source file therefore records the schema it was written under, and TransferData compares
		// it with the target's.
		m_DataBaseSchemaVersion = DWCoreDefinition.DatabaseVersion.SchemaVersion;
	}

	public string ObjectVersion => m_ObjectVersion;

	public string DataBaseSchemaVersion => m_DataBaseSchemaVersion;

	public string AleaID
	{
		get
		{
			return m_AleaID;
		}
		set
		{
			m_AleaID = value;
		}
	}

	public string ApplicationBookingStoreID
	{
		get
		{
			return m_ABSID;
		}
		set
		{
			m_ABSID = value;
		}
	}

	/// <summary>
	/// Must be set before TransferData, or DWCoreCopyDataToDesignerSourceDataNotSetException is
	/// thrown. Only the source's copy-data tables and version strings are read from it.
	/// </summary>
	public DWCoreCopyData SourceData
	{
		get
		{
			return m_SourceData;
		}
		set
		{
			m_SourceData = value;
		}
	}

	public bool AlwaysUpdatePassword
	{
		get
		{
			return m_AlwaysUpdatePassword;
		}
		set
		{
			m_AlwaysUpdatePassword = value;
		}
	}

	internal SSOCopyData SSOCopyData
	{
		get
		{
			return m_SSOCopyData;
		}
		set
		{
			m_SSOCopyData = value;
		}
	}

	internal COSCopyData COSCopyData
	{
		get
		{
			return m_COSCopyData;
		}
		set
		{
			m_COSCopyData = value;
		}
	}

	internal APMCopyData APMCopyData
	{
		get
		{
			return m_APMCopyData;
		}
		set
		{
			m_APMCopyData = value;
		}
	}

	internal ApplicationBookingStoreCopyData ApplicationBookingStoreCopyData
	{
		get
		{
			return m_ABSCopyData;
		}
		set
		{
			m_ABSCopyData = value;
		}
	}

	/// <summary>
	/// The four operation properties decide which sections TransferData runs. A value of zero, the
	/// default, skips that section.
	/// </summary>
	public TransferOperation SSOTransferOperation
	{
		get
		{
			return m_SSOTransferOperation;
		}
		set
		{
			m_SSOTransferOperation = value;
		}
	}

	public TransferOperation COSTransferOperation
	{
		get
		{
			return m_COSTransferOperation;
		}
		set
		{
			m_COSTransferOperation = value;
		}
	}

	public TransferOperation APMTransferOperation
	{
		get
		{
			return m_APMTransferOperation;
		}
		set
		{
			m_APMTransferOperation = value;
		}
	}

	public TransferOperation ABSTransferOperation
	{
		get
		{
			return m_ABSTransferOperation;
		}
		set
		{
			m_ABSTransferOperation = value;
		}
	}

	public TransferSection CurrentTransferSection
	{
		get
		{
			return m_TransferSection;
		}
		set
		{
			m_TransferSection = value;
		}
	}

	/// <summary>
	/// Builds the target-side SSO and COS copy data from the live database, and APM and booking
	/// store data only when their IDs are set. It must run before TransferData: a section whose
	/// copy data is still null is skipped. It returns true or throws; it never returns false.
	/// </summary>
	public bool LoadTargetData()
	{
		bool result = true;
		try
		{
			m_SSOCopyData = new SSOCopyData(m_DWCoreDataObject);
			m_COSCopyData = new COSCopyData(m_DWCoreDataObject);
			// An empty AleaID leaves m_APMCopyData as it was, null on a fresh instance, so
			// CompareAPMData is never reached.
			if (AleaID.Length > 0)
			{
				m_APMCopyData = new APMCopyData(m_DWCoreDataObject, AleaID);
			}
			if (ApplicationBookingStoreID.Length > 0)
			{
				m_ABSCopyData = new ApplicationBookingStoreCopyData(m_DWCoreDataObject, ApplicationBookingStoreID);
			}
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	/// <summary>
	/// Runs the transfer with the operations set through the four properties. Any operation left at
	/// zero skips its section. It returns whatever the four-argument overload returns; exceptions
	/// propagate.
	/// </summary>
	public bool TransferData()
	{
		bool result = false;
		try
		{
			result = TransferData(m_SSOTransferOperation, m_COSTransferOperation, m_APMTransferOperation, m_ABSTransferOperation);
		}
		catch (DWCoreNotSupportedDatabaseVersionException ex)
		{
			result = false;
			throw ex;
		}
		catch (Exception ex2)
		{
			result = false;
			throw ex2;
		}
		return result;
	}

	/// <summary>
	/// Checks run in this order: SourceData must be set, the source object version must not be
	/// lower, and the schema versions must be equal. The operations are then stored and each
	/// section runs in turn. The result is the value of the last compare that ran, or false if no
	/// section had both a nonzero operation and loaded copy data.
	/// </summary>
	public bool TransferData(TransferOperation eSSOTransferOperation, TransferOperation eCOSTransferOperation, TransferOperation eAPMTransferOperation, TransferOperation eABSTransferOperation)
	{
		bool result = false;
		try
		{
			if (SourceData == null)
			{
				throw new DWCoreCopyDataToDesignerSourceDataNotSetException();
			}
			// Example: source "1" against target "1" passes, while source "0" is rejected. A
			// version string that is not a number makes int.Parse throw FormatException.
			if (int.Parse(SourceData.ObjectVersion) < int.Parse(ObjectVersion))
			{
				throw new DWCoreCopyDataToDesignerWrongSourcedataVersionException();
			}
			// CheckDatabaseVersion returns true only on an exact four-part match, so any schema
			// difference, older or newer, stops the transfer before anything is written.
			if (!CheckDatabaseVersion(SourceData.DataBaseSchemaVersion, DataBaseSchemaVersion))
			{
				throw new DWCoreNotSupportedDatabaseVersionException(string.Empty, string.Empty, string.Empty, DataBaseSchemaVersion, string.Empty);
			}
			m_SSOTransferOperation = eSSOTransferOperation;
			m_COSTransferOperation = eCOSTransferOperation;
			m_APMTransferOperation = eAPMTransferOperation;
			m_ABSTransferOperation = eABSTransferOperation;
			// The section is set before each block because ImportData and GetObjectMappings read
			// m_TransferSection to choose which copy data to use.
			m_TransferSection = TransferSection.SSO;
			if (m_SSOTransferOperation != 0)
			{
				m_TransferOperation = m_SSOTransferOperation;
				// ImportData adds an ID list only when its type key is missing. Without clearing,
				// types present in several sections, such as Permission or AuthorizationObject,
				// would keep the previous section's list.
				m_AllSourceObjects.Clear();
				m_AllTargetObjects.Clear();
				if (SSOCopyData != null)
				{
					result = CompareSSOData();
				}
			}
			// Runs after the SSO block whether or not the SSO operation was zero. It casts the
			// data object to the concrete DWCoreDataObject, so any other IDWCoreDataObject
			// implementation fails here with InvalidCastException.
			TransferSsoObjects transferSsoObjects = new TransferSsoObjects((DWCoreDataObject)m_DWCoreDataObject);
			transferSsoObjects.Transfer();
			m_TransferSection = TransferSection.COS;
			if (m_COSTransferOperation != 0)
			{
				m_TransferOperation = eCOSTransferOperation;
				m_AllSourceObjects.Clear();
				m_AllTargetObjects.Clear();
				if (COSCopyData != null)
				{
					result = CompareCOSData();
				}
			}
			// The APM block relies on APMCopyData being non-null, which LoadTargetData ensures
			// only when AleaID was set.
			m_TransferSection = TransferSection.APM;
			if (m_APMTransferOperation != 0)
			{
				m_TransferOperation = eAPMTransferOperation;
				m_AllSourceObjects.Clear();
				m_AllTargetObjects.Clear();
				if (APMCopyData != null)
				{
					result = CompareAPMData();
				}
			}
			m_TransferSection = TransferSection.ApplicationBookingStore;
			if (m_ABSTransferOperation != 0)
			{
				m_TransferOperation = eABSTransferOperation;
				m_AllSourceObjects.Clear();
				m_AllTargetObjects.Clear();
				if (ApplicationBookingStoreCopyData != null)
				{
					result = CompareABSData();
				}
			}
		}
		catch (DWCoreNotSupportedDatabaseVersionException ex)
		{
			result = false;
			throw ex;
		}
		catch (Exception ex2)
		{
			result = false;
			throw ex2;
		}
		return result;
	}

	/// <summary>
	/// Plain users, groups, roles and permissions are imported before the link tables, because the
	/// links translate their IDs through the maps those imports build. Each call overwrites result,
	/// so only the last value is returned; a failure anywhere throws. The last call runs
	/// SsoManualUser again, and GetObjectMappings clears m_ManualUserMap for that type, so
	/// afterwards the map holds only user entries.
	/// </summary>
	private bool CompareSSOData()
	{
		bool result = true;
		try
		{
			if (SourceData == null)
			{
				throw new DWCoreCopyDataToDesignerSourceDataNotSetException();
			}
			result = CompareSsoManualUser(CopyObjectNames.SsoManualUser);
			result = CompareSsoManualGroup(CopyObjectNames.SsoManualGroup);
			result = CompareSsoCustomUser(CopyObjectNames.SsoCustomUser);
			result = CompareSsoCustomGroup(CopyObjectNames.SsoCustomGroup);
			result = CompareSsoRole(CopyObjectNames.SsoRole);
			result = CompareSsoPermission(CopyObjectNames.SsoPermission);
			result = CompareSsoRolePermission(CopyObjectNames.SsoRolePermission);
			result = CompareSsoManualUserToRole(CopyObjectNames.SsoManualUserToRole);
			result = CompareSsoCustomUserToRole(CopyObjectNames.SsoCustomUserToRole);
			result = CompareSsoManualGroupToRole(CopyObjectNames.SsoManualGroupToRole);
			result = CompareSsoCustomGroupToRole(CopyObjectNames.SsoCustomGroupToRole);
			result = CompareSsoManualUserToManualGroup(CopyObjectNames.SsoManualUserManualGroup);
			result = CompareSsoCustomUserToManualGroup(CopyObjectNames.SsoCustomUserManualGroup);
			result = CompareSsoCustomGroupToManualGroup(CopyObjectNames.SsoCustomGroupManualGroup);
			result = CompareSsoPropertyDefenitionSet(CopyObjectNames.SsoPropertyDefinitionSet);
			result = CompareSsoPropertyDefenition(CopyObjectNames.SsoPropertyDefinition);
			result = CompareSsoPropertyValue(CopyObjectNames.SsoPropertyValue);
			result = CompareSsoManualUser(CopyObjectNames.SsoManualUser);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	/// <summary>
	/// Manual users are matched on ID plus Name. The ID part is translated through m_ManualUserMap.
	/// Example: source ID A1 named "bob" and target ID B2 named "BOB" give map A1 to B2, so both
	/// keys become "B2_BOB" and the pair matches instead of producing an insert. AccountDisabled
	/// and BadLoginCount are left out of the fields that Replace overwrites.
	/// </summary>
	private bool CompareSsoManualUser(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			excludedFields.Add("AccountDisabled");
			excludedFields.Add("BadLoginCount");
			// Every call in this class uses "ID" as the primary-key column that ImportData reads
			// for GUID lists, inserts and deletes.
			result = ImportData(eCopyObjectNames, "ID", new string[2] { "ID", "Name" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareSsoManualGroup(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			result = ImportData(eCopyObjectNames, "ID", new string[2] { "ID", "Name" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareSsoCustomUser(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			// Custom users and custom groups are matched on Identifier alone. GetObjectMappings
			// builds their ID maps from the same column.
			result = ImportData(eCopyObjectNames, "ID", new string[1] { "Identifier" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareSsoCustomGroup(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			result = ImportData(eCopyObjectNames, "ID", new string[1] { "Identifier" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareSsoRole(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			result = ImportData(eCopyObjectNames, "ID", new string[1] { "Name" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareSsoPermission(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			result = ImportData(eCopyObjectNames, "ID", new string[1] { "Name" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareSsoRolePermission(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			// Role-permission rows are matched on their raw permission and role IDs. ImportData
			// has no mapping branch for SsoRolePermission, so both values are compared as the
			// source holds them.
			result = ImportData(eCopyObjectNames, "ID", new string[2] { "IDPerm", "IDRole" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareSsoManualUserToRole(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			// The link row's own ID is excluded from updates. The two referenced IDs form the
			// compare key, and IDCombAuthObj is translated through the user or custom-user map in
			// ImportData.
			excludedFields.Add("ID");
			result = ImportData(eCopyObjectNames, "ID", new string[2] { "IDCombAuthObj", "IDRole" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareSsoCustomUserToRole(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			excludedFields.Add("ID");
			result = ImportData(eCopyObjectNames, "ID", new string[2] { "IDCombAuthObj", "IDRole" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareSsoManualGroupToRole(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			excludedFields.Add("ID");
			result = ImportData(eCopyObjectNames, "ID", new string[2] { "IDCombAuthObj", "IDRole" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareSsoCustomGroupToRole(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			excludedFields.Add("ID");
			result = ImportData(eCopyObjectNames, "ID", new string[2] { "IDCombAuthObj", "IDRole" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareSsoManualUserToManualGroup(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			excludedFields.Add("ID");
			// Matched on the user and group IDs, each translated through its own map, so a
			// membership matches when both ends match by name.
			result = ImportData(eCopyObjectNames, "ID", new string[2] { "IDManualUser", "IDManualGroup" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareSsoCustomUserToManualGroup(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			excludedFields.Add("ID");
			result = ImportData(eCopyObjectNames, "ID", new string[2] { "IDCustomUser", "IDManualGroup" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareSsoCustomGroupToManualGroup(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			excludedFields.Add("ID");
			result = ImportData(eCopyObjectNames, "ID", new string[2] { "IDCustomGroup", "IDManualGroup" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareSsoPropertyDefenitionSet(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			// Property definition sets and definitions are matched on Name only, with no ID
			// translation.
			result = ImportData(eCopyObjectNames, "ID", new string[1] { "Name" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareSsoPropertyDefenition(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			result = ImportData(eCopyObjectNames, "ID", new string[1] { "Name" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareSsoPropertyValue(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			// Property values are matched on IDCombAuthObj alone, translated through
			// m_ManualUserMap. That map also holds manual group IDs, so values attached to groups
			// match too.
			result = ImportData(eCopyObjectNames, "ID", new string[1] { "IDCombAuthObj" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	/// <summary>
	/// Authorization objects, Alea rows and booking store rows only build their ID map and ID
	/// lists. ImportData returns before its insert, update and delete phases for these three types.
	/// </summary>
	private bool CompareAuthorizationObject(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			result = ImportData(eCopyObjectNames, "ID", new string[1] { "Identity" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool ComparePermission(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			result = ImportData(eCopyObjectNames, "ID", new string[1] { "Name" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareRegisterredApplication(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			result = ImportData(eCopyObjectNames, "ID", new string[1] { "Name" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	/// <summary>
	/// Project or model roles are matched on project plus Name. On the source side ImportData
	/// replaces the project value with the current AleaID or booking store ID, so a role in the
	/// source project matches the role of the same name in the target project.
	/// </summary>
	private bool CompareProjectOrModelRole(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			result = ImportData(eCopyObjectNames, "ID", new string[2] { "IDProjectOrModel", "Name" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareModelRoleAuthorizationObject(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			result = ImportData(eCopyObjectNames, "ID", new string[2] { "IDAuthorizationObject", "IDRole" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareProjectOrModelRolePermission(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			result = ImportData(eCopyObjectNames, "ID", new string[2] { "IDRole", "IDPermission" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	/// <summary>
	/// The role-permission reference is translated through m_CompRolePermMap. That map is built
	/// from the project role-permission tables, so ProjectOrModelRolePermission must have been
	/// imported earlier in the same section.
	/// </summary>
	private bool CompareRegisterredModelRolePermission(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			result = ImportData(eCopyObjectNames, "ID", new string[2] { "IDRolePerm", "IDRegisterredApplication" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	/// <summary>
	/// Authorization objects are imported first, and registered applications before their role
	/// permissions, so the authorization object map and m_RegAppMap exist when the link tables use
	/// them. As in CompareSSOData, only the last result is returned.
	/// </summary>
	private bool CompareCOSData()
	{
		bool result = true;
		try
		{
			if (SourceData == null)
			{
				throw new DWCoreCopyDataToDesignerSourceDataNotSetException();
			}
			result = CompareAuthorizationObject(CopyObjectNames.AuthorizationObject);
			result = CompareRepositoryRole(CopyObjectNames.RepositoryRole);
			result = ComparePermission(CopyObjectNames.Permission);
			result = CompareAuthorizationObjectRepositoryRole(CopyObjectNames.AuthorizationObjectRepositoryRole);
			result = CompareRepositoryRolePermission(CopyObjectNames.RepositoryRolePermission);
			result = CompareRegisterredApplication(CopyObjectNames.RegisterredApplication);
			result = CompareRegisterredRolePermission(CopyObjectNames.RegisterredRolePermission);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareRepositoryRole(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			result = ImportData(eCopyObjectNames, "ID", new string[1] { "Name" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareAuthorizationObjectRepositoryRole(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			result = ImportData(eCopyObjectNames, "ID", new string[2] { "IDAuthorizationObject", "IDRepositoryRole" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareRepositoryRolePermission(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			result = ImportData(eCopyObjectNames, "ID", new string[2] { "IDPermission", "IDRepositoryRole" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareRegisterredRolePermission(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			result = ImportData(eCopyObjectNames, "ID", new string[2] { "IDRegisterredApplication", "IDRepositoryRolePermission" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	/// <summary>
	/// Returns true without importing anything when the target's Alea table has no rows. Otherwise
	/// the Alea row and authorization objects only build maps, roles and permissions follow, and
	/// then the link tables that depend on them.
	/// </summary>
	private bool CompareAPMData()
	{
		bool result = true;
		try
		{
			if (SourceData == null)
			{
				throw new DWCoreCopyDataToDesignerSourceDataNotSetException();
			}
			// This checks the target's APM copy data, which LoadTargetData filled for the current
			// AleaID, not the source.
			if (APMCopyData.Alea.Rows.Count == 0)
			{
				return true;
			}
			result = CompareAlea(CopyObjectNames.Alea);
			result = CompareAuthorizationObject(CopyObjectNames.AuthorizationObject);
			result = CompareProjectOrModelRole(CopyObjectNames.ProjectOrModelRole);
			result = ComparePermission(CopyObjectNames.Permission);
			result = CompareModelRoleAuthorizationObject(CopyObjectNames.ModelRoleAuthorizationObject);
			result = CompareProjectOrModelRolePermission(CopyObjectNames.ProjectOrModelRolePermission);
			result = CompareRegisterredApplication(CopyObjectNames.RegisterredApplication);
			result = CompareRegisterredModelRolePermission(CopyObjectNames.RegisterredModelRolePermission);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareAlea(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			result = ImportData(eCopyObjectNames, "ID", new string[2] { "ID", "Name" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	/// <summary>
	/// Follows the same order and the same empty-table exit as CompareAPMData, but uses the booking
	/// store copy data and ID.
	/// </summary>
	private bool CompareABSData()
	{
		bool result = true;
		try
		{
			if (SourceData == null)
			{
				throw new DWCoreCopyDataToDesignerSourceDataNotSetException();
			}
			if (ApplicationBookingStoreCopyData.ApplicationBookingStore.Rows.Count == 0)
			{
				return true;
			}
			result = CompareApplicationBookingStore(CopyObjectNames.ApplicationBookingStore);
			result = CompareAuthorizationObject(CopyObjectNames.AuthorizationObject);
			result = CompareProjectOrModelRole(CopyObjectNames.ProjectOrModelRole);
			result = ComparePermission(CopyObjectNames.Permission);
			result = CompareModelRoleAuthorizationObject(CopyObjectNames.ModelRoleAuthorizationObject);
			result = CompareProjectOrModelRolePermission(CopyObjectNames.ProjectOrModelRolePermission);
			result = CompareRegisterredApplication(CopyObjectNames.RegisterredApplication);
			result = CompareRegisterredModelRolePermission(CopyObjectNames.RegisterredModelRolePermission);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	private bool CompareApplicationBookingStore(CopyObjectNames eCopyObjectNames)
	{
		bool result = true;
		try
		{
			List<string> excludedFields = new List<string>();
			result = ImportData(eCopyObjectNames, "ID", new string[2] { "ID", "Name" }, excludedFields);
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	/// <summary>
	/// Builds the source-ID to target-ID map for one object type by matching a natural key, such as
	/// a name, identifier or identity. A first pass maps source key to source ID, keeping the first
	/// row on duplicates. A second pass adds one entry per target row whose key matches. If two
	/// target rows share a key that matches a source row, the second Add throws ArgumentException.
	/// Types without a case leave every map unchanged.
	/// </summary>
	private void GetObjectMappings(CopyObjectNames eCopyObjectNames, DataTable oSourceData, DataTable oTargetData)
	{
		try
		{
			// Scratch lookup for this call only. It is cleared and dropped at the end, while the
			// class-level maps persist.
			Dictionary<string, string> sourceKeyMap = new Dictionary<string, string>();
			switch (eCopyObjectNames)
			{
			case CopyObjectNames.SsoManualUser:
			{
				m_ManualUserMap.Clear();
				foreach (DataRow sourceRow in oSourceData.Rows)
				{
					// Example: source row ID a1 named "Admins" and target row ID b2 named "ADMINS"
					// give m_ManualUserMap["A1"] = "B2". Names and IDs are upper-cased, so the
					// match ignores case.
					string sourceID = sourceRow["ID"].ToString();
					string sourceName = sourceRow["Name"].ToString();
					if (!sourceKeyMap.ContainsKey(sourceName.ToUpperInvariant()))
					{
						sourceKeyMap.Add(sourceName.ToUpperInvariant(), sourceID.ToUpperInvariant());
					}
				}
				foreach (DataRow targetRow in oTargetData.Rows)
				{
					string targetID = targetRow["ID"].ToString();
					string targetName = targetRow["Name"].ToString();
					if (sourceKeyMap.ContainsKey(targetName.ToUpperInvariant()))
					{
						m_ManualUserMap.Add(sourceKeyMap[targetName.ToUpperInvariant()].ToUpperInvariant(), targetID.ToUpperInvariant());
					}
				}
				break;
			}
			case CopyObjectNames.SsoManualGroup:
			{
				m_ManualGroupMap.Clear();
				foreach (DataRow sourceRow in oSourceData.Rows)
				{
					string sourceID = sourceRow["ID"].ToString();
					string sourceName = sourceRow["Name"].ToString();
					if (!sourceKeyMap.ContainsKey(sourceName.ToUpperInvariant()))
					{
						sourceKeyMap.Add(sourceName.ToUpperInvariant(), sourceID.ToUpperInvariant());
					}
				}
				foreach (DataRow targetRow in oTargetData.Rows)
				{
					string targetID = targetRow["ID"].ToString();
					string targetName = targetRow["Name"].ToString();
					if (sourceKeyMap.ContainsKey(targetName.ToUpperInvariant()))
					{
						m_ManualGroupMap.Add(sourceKeyMap[targetName.ToUpperInvariant()].ToUpperInvariant(), targetID.ToUpperInvariant());
					}
				}
				{
					// Manual group entries are merged into m_ManualUserMap, and existing user keys
					// are kept. IDCombAuthObj in the group-to-role and property-value tables is
					// looked up through that map, so group IDs must be translated there too.
					foreach (string groupKey in m_ManualGroupMap.Keys)
					{
						if (!m_ManualUserMap.ContainsKey(groupKey))
						{
							m_ManualUserMap.Add(groupKey, m_ManualGroupMap[groupKey]);
						}
					}
					break;
				}
			}
			case CopyObjectNames.SsoCustomUser:
			{
				m_CustomUserMap.Clear();
				foreach (DataRow sourceRow in oSourceData.Rows)
				{
					string sourceID = sourceRow["ID"].ToString();
					string sourceIdentifier = sourceRow["Identifier"].ToString();
					if (!sourceKeyMap.ContainsKey(sourceIdentifier.ToUpperInvariant()))
					{
						sourceKeyMap.Add(sourceIdentifier.ToUpperInvariant(), sourceID.ToUpperInvariant());
					}
				}
				foreach (DataRow targetRow in oTargetData.Rows)
				{
					string targetID = targetRow["ID"].ToString();
					string targetIdentifier = targetRow["Identifier"].ToString();
					if (sourceKeyMap.ContainsKey(targetIdentifier.ToUpperInvariant()))
					{
						m_CustomUserMap.Add(sourceKeyMap[targetIdentifier.ToUpperInvariant()].ToUpperInvariant(), targetID.ToUpperInvariant());
					}
				}
				break;
			}
			case CopyObjectNames.SsoCustomGroup:
			{
				m_CustomGroupMap.Clear();
				foreach (DataRow sourceRow in oSourceData.Rows)
				{
					string sourceID = sourceRow["ID"].ToString();
					string sourceIdentifier = sourceRow["Identifier"].ToString();
					if (!sourceKeyMap.ContainsKey(sourceIdentifier.ToUpperInvariant()))
					{
						sourceKeyMap.Add(sourceIdentifier.ToUpperInvariant(), sourceID.ToUpperInvariant());
					}
				}
				foreach (DataRow targetRow in oTargetData.Rows)
				{
					string targetID = targetRow["ID"].ToString();
					string targetIdentifier = targetRow["Identifier"].ToString();
					if (sourceKeyMap.ContainsKey(targetIdentifier.ToUpperInvariant()))
					{
						m_CustomGroupMap.Add(sourceKeyMap[targetIdentifier.ToUpperInvariant()].ToUpperInvariant(), targetID.ToUpperInvariant());
					}
				}
				{
					// Custom group entries are merged into m_CustomUserMap in the same way,
					// because custom group-to-role rows translate IDCombAuthObj through the custom
					// user map.
					foreach (string groupKey in m_CustomGroupMap.Keys)
					{
						if (!m_CustomUserMap.ContainsKey(groupKey))
						{
							m_CustomUserMap.Add(groupKey, m_CustomGroupMap[groupKey]);
						}
					}
					break;
				}
			}
			case CopyObjectNames.ProjectOrModelRole:
			{
				m_ProjectRoleModelMap.Clear();
				foreach (DataRow sourceRow in oSourceData.Rows)
				{
					string sourceID = sourceRow["ID"].ToString();
					string sourceName = sourceRow["Name"].ToString();
					if (!sourceKeyMap.ContainsKey(sourceName.ToUpperInvariant()))
					{
						// The source ID is stored as is here but upper-cased when added to the
						// map, so the map entries match the other cases.
						sourceKeyMap.Add(sourceName.ToUpperInvariant(), sourceID);
					}
				}
				foreach (DataRow targetRow in oTargetData.Rows)
				{
					string targetID = targetRow["ID"].ToString();
					string targetName = targetRow["Name"].ToString();
					if (sourceKeyMap.ContainsKey(targetName.ToUpperInvariant()))
					{
						m_ProjectRoleModelMap.Add(sourceKeyMap[targetName.ToUpperInvariant()].ToUpperInvariant(), targetID.ToUpperInvariant());
					}
				}
				break;
			}
			case CopyObjectNames.RegisterredApplication:
			{
				m_RegAppMap.Clear();
				foreach (DataRow sourceRow in oSourceData.Rows)
				{
					string sourceID = sourceRow["ID"].ToString();
					string sourceName = sourceRow["Name"].ToString();
					if (!sourceKeyMap.ContainsKey(sourceName.ToUpperInvariant()))
					{
						sourceKeyMap.Add(sourceName.ToUpperInvariant(), sourceID);
					}
				}
				foreach (DataRow targetRow in oTargetData.Rows)
				{
					string targetID = targetRow["ID"].ToString();
					string targetName = targetRow["Name"].ToString();
					if (sourceKeyMap.ContainsKey(targetName.ToUpperInvariant()))
					{
						m_RegAppMap.Add(sourceKeyMap[targetName.ToUpperInvariant()].ToUpperInvariant(), targetID.ToUpperInvariant());
					}
				}
				break;
			}
			case CopyObjectNames.Permission:
			{
				m_PermissionMap.Clear();
				foreach (DataRow sourceRow in oSourceData.Rows)
				{
					string sourceID = sourceRow["ID"].ToString();
					string sourceName = sourceRow["Name"].ToString();
					if (!sourceKeyMap.ContainsKey(sourceName.ToUpperInvariant()))
					{
						sourceKeyMap.Add(sourceName.ToUpperInvariant(), sourceID.ToUpperInvariant());
					}
				}
				foreach (DataRow targetRow in oTargetData.Rows)
				{
					string targetID = targetRow["ID"].ToString();
					string targetName = targetRow["Name"].ToString();
					if (sourceKeyMap.ContainsKey(targetName.ToUpperInvariant()))
					{
						m_PermissionMap.Add(sourceKeyMap[targetName.ToUpperInvariant()].ToUpperInvariant(), targetID.ToUpperInvariant());
					}
				}
				break;
			}
			case CopyObjectNames.AuthorizationObject:
			{
				m_AuthorizationObjectMap.Clear();
				// Authorization objects ignore the tables passed in and read the current section's
				// source and target tables directly. Identity is compared without upper-casing, so
				// "X" and "x" do not match.
				if (m_TransferSection == TransferSection.COS)
				{
					foreach (DataRow sourceRow in SourceData.COSCopyData.AuthorizationObject.Rows)
					{
						string sourceID = sourceRow["ID"].ToString();
						string sourceIdentity = sourceRow["Identity"].ToString();
						if (!sourceKeyMap.ContainsKey(sourceIdentity))
						{
							sourceKeyMap.Add(sourceIdentity, sourceID);
						}
					}
					{
						foreach (DataRow targetRow in COSCopyData.GetDataTable(eCopyObjectNames, string.Empty).Rows)
						{
							string targetID = targetRow["ID"].ToString();
							string targetIdentity = targetRow["Identity"].ToString();
							if (sourceKeyMap.ContainsKey(targetIdentity))
							{
								m_AuthorizationObjectMap.Add(sourceKeyMap[targetIdentity].ToUpperInvariant(), targetID.ToUpperInvariant());
							}
						}
						break;
					}
				}
				if (m_TransferSection == TransferSection.APM)
				{
					foreach (DataRow sourceRow in SourceData.APMCopyData.AuthorizationObject.Rows)
					{
						string sourceID = sourceRow["ID"].ToString();
						string sourceIdentity = sourceRow["Identity"].ToString();
						if (!sourceKeyMap.ContainsKey(sourceIdentity))
						{
							sourceKeyMap.Add(sourceIdentity, sourceID);
						}
					}
					{
						foreach (DataRow targetRow in APMCopyData.GetDataTable(eCopyObjectNames, AleaID).Rows)
						{
							string targetID = targetRow["ID"].ToString();
							string targetIdentity = targetRow["Identity"].ToString();
							if (sourceKeyMap.ContainsKey(targetIdentity))
							{
								m_AuthorizationObjectMap.Add(sourceKeyMap[targetIdentity].ToUpperInvariant(), targetID.ToUpperInvariant());
							}
						}
						break;
					}
				}
				// Sections other than COS, APM and the booking store leave the authorization
				// object map empty.
				if (m_TransferSection != TransferSection.ApplicationBookingStore)
				{
					break;
				}
				foreach (DataRow sourceRow in SourceData.ApplicationBookingStoreCopyData.AuthorizationObject.Rows)
				{
					string sourceID = sourceRow["ID"].ToString();
					string sourceIdentity = sourceRow["Identity"].ToString();
					if (!sourceKeyMap.ContainsKey(sourceIdentity))
					{
						sourceKeyMap.Add(sourceIdentity, sourceID);
					}
				}
				{
					foreach (DataRow targetRow in ApplicationBookingStoreCopyData.GetDataTable(eCopyObjectNames, ApplicationBookingStoreID).Rows)
					{
						string targetID = targetRow["ID"].ToString();
						string targetIdentity = targetRow["Identity"].ToString();
						if (sourceKeyMap.ContainsKey(targetIdentity))
						{
							m_AuthorizationObjectMap.Add(sourceKeyMap[targetIdentity].ToUpperInvariant(), targetID.ToUpperInvariant());
						}
					}
					break;
				}
			}
			// Both composite types build m_CompRolePermMap from the project role-permission
			// tables. Source rows are keyed by their role and permission translated into target
			// IDs. Example: source row S1 with role r1 and permission p1, and maps r1 to R2 and p1
			// to P2, gives key "R2_P2" to S1. A target row T1 with R2 and P2 then gives map S1 to
			// T1. An unmatched target row T9 maps to itself.
			case CopyObjectNames.ProjectOrModelRolePermission:
			case CopyObjectNames.RegisterredModelRolePermission:
			{
				m_CompRolePermMap.Clear();
				if (m_TransferSection == TransferSection.APM)
				{
					foreach (DataRow sourceRow in SourceData.APMCopyData.ProjectOrModelRolePermission.Rows)
					{
						string sourceID = sourceRow["ID"].ToString();
						string roleID = sourceRow["IDRole"].ToString();
						string permissionID = sourceRow["IDPermission"].ToString();
						// m_PermissionMap and m_ProjectRoleModelMap must already be filled, so
						// Permission and ProjectOrModelRole have to be imported earlier in the
						// section. IDs with no entry stay untranslated and only match target rows
						// that use the same raw IDs.
						if (m_PermissionMap.ContainsKey(permissionID.ToUpperInvariant()))
						{
							permissionID = m_PermissionMap[permissionID.ToUpperInvariant()].ToUpperInvariant();
						}
						if (m_ProjectRoleModelMap.ContainsKey(roleID.ToUpperInvariant()))
						{
							roleID = m_ProjectRoleModelMap[roleID.ToUpperInvariant()];
						}
						if (!sourceKeyMap.ContainsKey(roleID.ToUpperInvariant() + "_" + permissionID.ToUpperInvariant()))
						{
							sourceKeyMap.Add(roleID.ToUpperInvariant() + "_" + permissionID.ToUpperInvariant(), sourceID.ToUpperInvariant());
						}
					}
					foreach (DataRow targetRow in APMCopyData.GetDataTable(CopyObjectNames.ProjectOrModelRolePermission, AleaID).Rows)
					{
						string targetID = targetRow["ID"].ToString();
						string targetRoleID = targetRow["IDRole"].ToString();
						string targetPermissionID = targetRow["IDPermission"].ToString();
						string mappedID = targetID;
						if (sourceKeyMap.ContainsKey(targetRoleID.ToUpperInvariant() + "_" + targetPermissionID.ToUpperInvariant()))
						{
							mappedID = sourceKeyMap[targetRoleID.ToUpperInvariant() + "_" + targetPermissionID.ToUpperInvariant()];
						}
						// When several target rows resolve to the same key, the first row wins.
						if (!m_CompRolePermMap.ContainsKey(mappedID.ToUpperInvariant()))
						{
							m_CompRolePermMap.Add(mappedID.ToUpperInvariant(), targetID.ToUpperInvariant());
						}
					}
					break;
				}
				if (m_TransferSection != TransferSection.ApplicationBookingStore)
				{
					break;
				}
				foreach (DataRow sourceRow in SourceData.ApplicationBookingStoreCopyData.ProjectOrModelRolePermission.Rows)
				{
					string sourceID = sourceRow["ID"].ToString();
					string roleID = sourceRow["IDRole"].ToString();
					string permissionID = sourceRow["IDPermission"].ToString();
					if (m_PermissionMap.ContainsKey(permissionID.ToUpperInvariant()))
					{
						permissionID = m_PermissionMap[permissionID.ToUpperInvariant()].ToUpperInvariant();
					}
					if (m_ProjectRoleModelMap.ContainsKey(roleID.ToUpperInvariant()))
					{
						roleID = m_ProjectRoleModelMap[roleID.ToUpperInvariant()];
					}
					if (!sourceKeyMap.ContainsKey(roleID.ToUpperInvariant() + "_" + permissionID.ToUpperInvariant()))
					{
						sourceKeyMap.Add(roleID.ToUpperInvariant() + "_" + permissionID.ToUpperInvariant(), sourceID.ToUpperInvariant());
					}
				}
				{
					foreach (DataRow targetRow in ApplicationBookingStoreCopyData.GetDataTable(CopyObjectNames.ProjectOrModelRolePermission, ApplicationBookingStoreID).Rows)
					{
						string targetID = targetRow["ID"].ToString();
						string targetRoleID = targetRow["IDRole"].ToString();
						string targetPermissionID = targetRow["IDPermission"].ToString();
						string mappedID = targetID;
						if (sourceKeyMap.ContainsKey(targetRoleID.ToUpperInvariant() + "_" + targetPermissionID.ToUpperInvariant()))
						{
							mappedID = sourceKeyMap[targetRoleID.ToUpperInvariant() + "_" + targetPermissionID.ToUpperInvariant()];
						}
						if (!m_CompRolePermMap.ContainsKey(mappedID.ToUpperInvariant()))
						{
							m_CompRolePermMap.Add(mappedID.ToUpperInvariant(), targetID.ToUpperInvariant());
						}
					}
					break;
				}
			}
			}
			sourceKeyMap.Clear();
			sourceKeyMap = null;
		}
		catch (Exception ex)
		{
			throw ex;
		}
	}

	/// <summary>
	/// Returns the mapped target ID when the row's value, upper-cased, is in the map, and otherwise
	/// the row's own value. Either way the result goes through GetFormatedIDValue, so a GUID comes
	/// out as an upper-case string.
	/// </summary>
	private object GetMappedObject(Dictionary<string, string> oObjMap, DataRow oDataRow, DataColumn oColumn, string sFieldName)
	{
		if (oObjMap.ContainsKey(oDataRow[sFieldName].ToString().ToUpperInvariant()))
		{
			return GetFormatedIDValue(oColumn, oObjMap[oDataRow[sFieldName].ToString().ToUpperInvariant()]);
		}
		return GetFormatedIDValue(oColumn, oDataRow[sFieldName]);
	}

	/// <summary>
	/// Returns the key itself when it has no entry. Callers pass upper-case keys, matching how the
	/// maps are stored.
	/// </summary>
	private string GetMappedObject(Dictionary<string, string> oObjMap, string sKey)
	{
		string result = null;
		if (oObjMap.ContainsKey(sKey))
		{
			result = oObjMap[sKey];
		}
		else
		{
			result = sKey;
		}
		return result;
	}

	private bool CheckDatabaseVersion(string SourceVersion, string TargetVersion)
	{
		bool result = true;
		string[] sourceParts = new string[4];
		string[] targetParts = new string[4];
		int comparison = 0;
		try
		{
			sourceParts = SourceVersion.Split('.');
			targetParts = TargetVersion.Split('.');
			Version sourceDbVersion = new Version(int.Parse(sourceParts[0]), int.Parse(sourceParts[1]), int.Parse(sourceParts[2]), int.Parse(sourceParts[3]));
			Version targetDbVersion = new Version(int.Parse(targetParts[0]), int.Parse(targetParts[1]), int.Parse(targetParts[2]), int.Parse(targetParts[3]));
			comparison = sourceDbVersion.CompareTo(targetDbVersion);
			if (comparison != 0)
			{
				result = false;
			}
		}
		catch
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Reads from the database metadata tables the property names of the object type for the
	/// current database version. The type name is the enum member's name, so enum names must match
	/// sObjType.Name. Names in the excluded list are dropped, and the rest are returned upper-cased
	/// to serve as the whitelist for Replace updates.
	/// </summary>
	private List<string> GetIncludedFieldNamesByObjectName(CopyObjectNames eCopyObjectNames, List<string> oExcludedFieldList)
	{
		List<string> fieldNames = new List<string>();
		try
		{
			string SQLStatement = "SELECT sObjProp.Name PropName FROM sObjType, sObjProp, sVersion, sVerObjProp WHERE sObjType.IDObjType = sObjProp.IDObjType AND sObjProp.IDObjProp = sVerObjProp.IDObjProp AND sVerObjProp.IDVersion = sVersion.IDVersion AND sVersion.Version = '" + DWCoreDefinition.DatabaseVersion.DbVersion + "' AND sObjType.Name = '" + eCopyObjectNames.ToString() + "'";
			using DataTable dataTable = ((IDWCoreSQL)m_DWCoreDataObject).Execute(SQLStatement);
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				string fieldName = dataTable.Rows[i][0].ToString();
				// The exclusion check is case-sensitive and happens before upper-casing, so
				// "AccountDisabled" is excluded only if the metadata spells it exactly that way.
				if (!oExcludedFieldList.Contains(fieldName))
				{
					fieldNames.Add(fieldName.ToUpper());
				}
			}
		}
		catch (Exception ex)
		{
			throw ex;
		}
		return fieldNames;
	}

	/// <summary>
	/// Returns true when the manual user, directly or through any manual group it belongs to, holds
	/// a role that grants the permission whose ID is in permissionID. ImportData passes the target
	/// object's GUID string as the user ID.
	/// </summary>
	private bool HasUserPasswordEditPermission(string sUserID)
	{
		bool result = false;
		string permissionID = "C02E701D-4A93-422A-B81E-8BB6A1250B50";
		// Single quotes in the ID are doubled so the value stays inside its SQL string literal,
		// and a null ID becomes an empty string.
		string escapedUserID = (sUserID ?? string.Empty).Replace("'", "''");
		try
		{
			string SQLStatement = "SELECT DISTINCT oRolePerm.IDPerm FROM oRoleAuthObj, oRolePerm WHERE oRoleAuthObj.IDCombAuthObj IN " + " (SELECT oManualUser.IDManualUser FROM" + " oManualUser" + " WHERE (oManualUser.IDManualUser='" + escapedUserID + "')" + " UNION" + " SELECT oMUserMGroup.IDManualGroup FROM" + " oManualUser, oMUserMGroup " + " WHERE (oManualUser.IDManualUser=oMUserMGroup.IDManualUser)" + " AND (oManualUser.IDManualUser='" + escapedUserID + "')" + " )" + " AND(oRoleAuthObj.IDRole=oRolePerm.IDRole) AND(oRolePerm.IDPerm='" + permissionID + "')";
			using DataTable dataTable = ((IDWCoreSQL)m_DWCoreDataObject).Execute(SQLStatement);
			if (dataTable.Rows.Count > 0)
			{
				result = true;
			}
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	/// <summary>
	/// Only the PASSWORD column of manual users can be refused. With AlwaysUpdatePassword set it is
	/// always allowed; otherwise it is refused when the target user holds the permission checked by
	/// HasUserPasswordEditPermission. Every other field returns true.
	/// </summary>
	private bool CanUpdateField(CopyObjectNames eCopyObjectNames, string sFieldName, string sParam)
	{
		bool result = true;
		try
		{
			if (eCopyObjectNames == CopyObjectNames.SsoManualUser && sFieldName.ToUpper() == "PASSWORD")
			{
				if (!AlwaysUpdatePassword)
				{
					return !HasUserPasswordEditPermission(sParam);
				}
				return true;
			}
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	/// <summary>
	/// Compares one object type between source and target and applies the current operation. Steps:
	/// pick the tables, get the updatable fields, build the ID maps, key the source rows with
	/// translated IDs and the target rows with raw values, return early for map-only types, insert
	/// missing rows on Copy or Replace, then update matches on Replace and delete unmatched rows.
	/// It returns true or throws.
	/// </summary>
	private bool ImportData(CopyObjectNames eCopyObjectNames, string sPrimaryKeyField, string[] CompareFields, List<string> oExcludedFieldList)
	{
		bool result = true;
		Dictionary<string, DataRow> sourceRows = new Dictionary<string, DataRow>();
		Dictionary<string, DataRow> targetRows = new Dictionary<string, DataRow>();
		DataTable sourceTable = null;
		DataTable targetTable = null;
		List<string> includedFields = new List<string>();
		CopyObjectNames originalObjectName = eCopyObjectNames;
		try
		{
			// Source tables come from the source's in-memory Data dictionary, and a missing type
			// throws SourceDataNoFound. Target tables are fetched through GetDataTable, filtered
			// by AleaID or the booking store ID where the section has one.
			if (CurrentTransferSection == TransferSection.SSO)
			{
				if (!SourceData.SSOCopyData.Data.ContainsKey(eCopyObjectNames))
				{
					throw new DWCoreCopyDataToDesignerSourceDataNoFoundException(eCopyObjectNames.ToString());
				}
				sourceTable = SourceData.SSOCopyData.Data[eCopyObjectNames];
				targetTable = SSOCopyData.GetDataTable(eCopyObjectNames, string.Empty);
			}
			else if (CurrentTransferSection == TransferSection.COS)
			{
				if (!SourceData.COSCopyData.Data.ContainsKey(eCopyObjectNames))
				{
					throw new DWCoreCopyDataToDesignerSourceDataNoFoundException(eCopyObjectNames.ToString());
				}
				sourceTable = SourceData.COSCopyData.Data[eCopyObjectNames];
				targetTable = COSCopyData.GetDataTable(eCopyObjectNames, string.Empty);
			}
			else if (CurrentTransferSection == TransferSection.APM)
			{
				if (!SourceData.APMCopyData.Data.ContainsKey(eCopyObjectNames))
				{
					throw new DWCoreCopyDataToDesignerSourceDataNoFoundException(eCopyObjectNames.ToString());
				}
				sourceTable = SourceData.APMCopyData.Data[eCopyObjectNames];
				targetTable = APMCopyData.GetDataTable(eCopyObjectNames, AleaID);
			}
			else if (CurrentTransferSection == TransferSection.ApplicationBookingStore)
			{
				if (!SourceData.ApplicationBookingStoreCopyData.Data.ContainsKey(eCopyObjectNames))
				{
					throw new DWCoreCopyDataToDesignerSourceDataNoFoundException(eCopyObjectNames.ToString());
				}
				sourceTable = SourceData.ApplicationBookingStoreCopyData.Data[eCopyObjectNames];
				targetTable = ApplicationBookingStoreCopyData.GetDataTable(eCopyObjectNames, ApplicationBookingStoreID);
			}
			if (targetTable == null)
			{
				throw new DWCoreCopyDataToDesignerTargetDataNoFoundException(eCopyObjectNames.ToString());
			}
			includedFields = GetIncludedFieldNamesByObjectName(eCopyObjectNames, oExcludedFieldList);
			originalObjectName = eCopyObjectNames;
			// In the SSO section the table name used for SelectBlanco, Insert, Update, Checkout
			// and Delete may be replaced by GetSsoRoleAuthenticationObjectNameByOperation.
			// originalObjectName keeps the logical type, which the map, ID-list and branch lookups
			// use.
			if (CurrentTransferSection == TransferSection.SSO)
			{
				eCopyObjectNames = SSOCopyData.GetSsoRoleAuthenticationObjectNameByOperation(eCopyObjectNames);
			}
			// The maps must exist before the source keys are built, because the compare values
			// below are translated through them.
			GetObjectMappings(originalObjectName, sourceTable, targetTable);
			List<Guid> sourceIDs = new List<Guid>();
			for (int i = 0; i < sourceTable.Rows.Count; i++)
			{
				Guid sourceID = DWConvertion.ToGuid(sourceTable.Rows[i][sPrimaryKeyField]);
				if (!sourceIDs.Contains(sourceID))
				{
					sourceIDs.Add(sourceID);
				}
				string compareKey = string.Empty;
				string compareValue = string.Empty;
				string fieldValue = string.Empty;
				// With no compare fields every row gets the key "", so only the first source row
				// and the first target row are kept. All callers pass at least one field.
				if (CompareFields.Length > 0)
				{
					foreach (string compareField in CompareFields)
					{
						// Values are upper-cased before translation and joining, so key matching
						// ignores case.
						fieldValue = sourceTable.Rows[i][compareField].ToString().ToUpperInvariant();
						if (originalObjectName == CopyObjectNames.SsoManualUser)
						{
							if (compareField == "ID")
							{
								compareValue = GetMappedObject(m_ManualUserMap, fieldValue);
							}
							else
							{
								compareValue = fieldValue;
							}
						}
						else if (originalObjectName == CopyObjectNames.SsoManualGroup)
						{
							if (compareField == "ID")
							{
								compareValue = GetMappedObject(m_ManualGroupMap, fieldValue);
							}
							else
							{
								compareValue = fieldValue;
							}
						}
						else if (originalObjectName == CopyObjectNames.SsoManualUserToRole)
						{
							if (compareField == "IDCombAuthObj")
							{
								compareValue = GetMappedObject(m_ManualUserMap, fieldValue);
							}
							else
							{
								compareValue = fieldValue;
							}
						}
						else if (originalObjectName == CopyObjectNames.SsoManualGroupToRole)
						{
							if (compareField == "IDCombAuthObj")
							{
								compareValue = GetMappedObject(m_ManualUserMap, fieldValue);
							}
							else
							{
								compareValue = fieldValue;
							}
						}
						else if (originalObjectName == CopyObjectNames.SsoCustomGroupToRole)
						{
							if (compareField == "IDCombAuthObj")
							{
								compareValue = GetMappedObject(m_CustomUserMap, fieldValue);
							}
							else
							{
								compareValue = fieldValue;
							}
						}
						else if (originalObjectName == CopyObjectNames.SsoCustomUserToRole)
						{
							if (compareField == "IDCombAuthObj")
							{
								compareValue = GetMappedObject(m_CustomUserMap, fieldValue);
							}
							else
							{
								compareValue = fieldValue;
							}
						}
						else if (originalObjectName == CopyObjectNames.SsoManualUserManualGroup)
						{
							if (compareField == "IDManualUser")
							{
								compareValue = GetMappedObject(m_ManualUserMap, fieldValue);
							}
							else if (compareField == "IDManualGroup")
							{
								compareValue = GetMappedObject(m_ManualGroupMap, fieldValue);
							}
							else
							{
								compareValue = fieldValue;
							}
						}
						else if (originalObjectName == CopyObjectNames.AuthorizationObjectRepositoryRole)
						{
							if (compareField == "IDAuthorizationObject")
							{
								compareValue = GetMappedObject(m_AuthorizationObjectMap, fieldValue);
							}
							else
							{
								compareValue = fieldValue;
							}
						}
						else if (originalObjectName == CopyObjectNames.ProjectOrModelRole)
						{
							if (compareField == "IDProjectOrModel")
							{
								// The source's project value is replaced by the current project's
								// ID, from AleaID in the APM section and the booking store ID
								// otherwise. The value is formatted by DWConvertion.ToGuid and
								// upper-cased, so roles match only within the target project.
								if (m_TransferSection == TransferSection.APM)
								{
									Guid projectID = DWConvertion.ToGuid(AleaID);
									compareValue = projectID.ToString().ToUpperInvariant();
								}
								else
								{
									Guid projectID = DWConvertion.ToGuid(ApplicationBookingStoreID);
									compareValue = projectID.ToString().ToUpperInvariant();
								}
							}
							else
							{
								compareValue = fieldValue;
							}
						}
						else if (originalObjectName == CopyObjectNames.ModelRoleAuthorizationObject)
						{
							if (compareField == "IDRole")
							{
								compareValue = GetMappedObject(m_ProjectRoleModelMap, fieldValue);
							}
							else if (compareField == "IDAuthorizationObject")
							{
								compareValue = GetMappedObject(m_AuthorizationObjectMap, fieldValue);
							}
							else
							{
								compareValue = fieldValue;
							}
						}
						else if (originalObjectName == CopyObjectNames.ProjectOrModelRolePermission)
						{
							if (compareField == "IDRole")
							{
								compareValue = GetMappedObject(m_ProjectRoleModelMap, fieldValue);
							}
							else
							{
								compareValue = fieldValue;
							}
						}
						else if (originalObjectName == CopyObjectNames.RegisterredModelRolePermission)
						{
							if (compareField == "IDRolePerm")
							{
								// This fallback compares the source row with the target row at the
								// same index i. It applies only when m_CompRolePermMap has no
								// entry, and then depends on both tables listing their rows in the
								// same order.
								string sourceRowID = sourceTable.Rows[i]["ID"].ToString().ToUpperInvariant();
								string sourceAppID = sourceTable.Rows[i]["IDRegisterredApplication"].ToString().ToUpperInvariant();
								string targetRowID = string.Empty;
								string targetAppID = string.Empty;
								string targetFieldValue = string.Empty;
								if (targetTable.Rows.Count > i)
								{
									targetRowID = targetTable.Rows[i]["ID"].ToString().ToUpperInvariant();
									targetAppID = targetTable.Rows[i]["IDRegisterredApplication"].ToString().ToUpperInvariant();
									targetFieldValue = targetTable.Rows[i][compareField].ToString().ToUpperInvariant();
								}
								if (m_CompRolePermMap.ContainsKey(sourceTable.Rows[i][compareField].ToString().ToUpperInvariant()))
								{
									compareValue = m_CompRolePermMap[sourceTable.Rows[i][compareField].ToString().ToUpperInvariant()];
								}
								else if (sourceRowID == targetRowID && sourceAppID == targetAppID)
								{
									compareValue = targetFieldValue;
								}
								else
								{
									compareValue = sourceTable.Rows[i][compareField].ToString().ToUpperInvariant();
								}
							}
							else
							{
								compareValue = sourceTable.Rows[i][compareField].ToString().ToUpperInvariant();
							}
						}
						else if (originalObjectName == CopyObjectNames.SsoPropertyValue)
						{
							if (compareField == "IDCombAuthObj")
							{
								compareValue = GetMappedObject(m_ManualUserMap, fieldValue);
							}
							else
							{
								compareValue = fieldValue;
							}
						}
						else
						{
							compareValue = fieldValue;
						}
						// Key parts are joined with "_". Example: fields {"ID","Name"}, source ID
						// a1 mapped to B2, and name "Bob" give the key "B2_BOB".
						if (compareKey.Length == 0)
						{
							compareKey = compareValue;
						}
						else
						{
							compareKey += "_" + compareValue;
						}
					}
				}
				// Source rows with a duplicate key are dropped, so only the first of them can be
				// inserted or update a target.
				if (!sourceRows.ContainsKey(compareKey))
				{
					sourceRows.Add(compareKey, sourceTable.Rows[i]);
				}
			}
			// The list is stored only the first time a type appears in this section.
			// TransferData's Clear makes sure it belongs to the current section.
			if (!m_AllSourceObjects.ContainsKey(originalObjectName))
			{
				m_AllSourceObjects.Add(originalObjectName, sourceIDs);
			}
			List<Guid> targetIDs = new List<Guid>();
			for (int j = 0; j < targetTable.Rows.Count; j++)
			{
				Guid targetID = DWConvertion.ToGuid(targetTable.Rows[j][sPrimaryKeyField]);
				if (!targetIDs.Contains(targetID))
				{
					targetIDs.Add(targetID);
				}
				// Target keys use raw upper-cased values with no translation. Source keys were
				// already translated into target IDs, so equal keys mean the same object.
				string targetCompareKey = string.Empty;
				if (CompareFields.Length > 0)
				{
					foreach (string compareField in CompareFields)
					{
						if (targetCompareKey.Length == 0)
						{
							targetCompareKey = targetTable.Rows[j][compareField].ToString().ToUpperInvariant();
						}
						else
						{
							targetCompareKey = targetCompareKey + "_" + targetTable.Rows[j][compareField].ToString().ToUpperInvariant();
						}
					}
				}
				if (!targetRows.ContainsKey(targetCompareKey))
				{
					targetRows.Add(targetCompareKey, targetTable.Rows[j]);
				}
			}
			if (!m_AllTargetObjects.ContainsKey(originalObjectName))
			{
				m_AllTargetObjects.Add(originalObjectName, targetIDs);
			}
			// These types exist only to provide maps and ID lists for later imports and are never
			// written by this method.
			if (originalObjectName == CopyObjectNames.AuthorizationObject || originalObjectName == CopyObjectNames.Alea || originalObjectName == CopyObjectNames.ApplicationBookingStore)
			{
				return true;
			}
			if (m_TransferOperation == TransferOperation.Copy || m_TransferOperation == TransferOperation.Replace)
			{
				List<string> insertedIDs = new List<string>();
				// A source row is skipped when a row with the same ID was already inserted in this
				// call, or when the target has a row with the same key.
				foreach (string sourceKey in sourceRows.Keys)
				{
					DataRow sourceRow = sourceRows[sourceKey];
					Guid sourceGuid = DWConvertion.ToGuid(sourceRow[sPrimaryKeyField]);
					string objectID = sourceRow["ID"].ToString();
					if (insertedIDs.Contains(objectID) || targetRows.ContainsKey(sourceKey))
					{
						continue;
					}
					try
					{
						bool canInsert = true;
						// A source row whose primary-key GUID already exists in the target is not
						// inserted even when its key differs, because most types copy the source
						// ID into the new row.
						if (!m_AllTargetObjects[originalObjectName].Contains(sourceGuid))
						{
							using DataTable blankTable = m_DWCoreDataObject.SelectBlanco(eCopyObjectNames.ToString());
							DataRow newRow = blankTable.NewRow();
							for (int k = 0; k < blankTable.Columns.Count; k++)
							{
								string columnName = blankTable.Columns[k].ColumnName.ToUpper();
								// DataColumnCollection.Contains and the DataRow indexer look up
								// names without regard to case, so the upper-cased name still
								// finds the source column.
								if (!sourceRow.Table.Columns.Contains(columnName))
								{
									continue;
								}
								// New authorization-object-to-role links get a fresh GUID, and
								// objectID follows it for checkin and logging. If the translated
								// authorization object is not among the target's recorded
								// authorization object IDs, canInsert is cleared and the break
								// leaves the column loop, so the row is dropped.
								if (eCopyObjectNames == CopyObjectNames.AuthorizationObjectRepositoryRole)
								{
									if (columnName.ToUpper() == "ID")
									{
										newRow[columnName] = GetFormatedIDValue(blankTable.Columns[k], Guid.NewGuid());
										objectID = newRow[columnName].ToString().ToUpperInvariant();
										continue;
									}
									if (columnName.ToUpper() == "IDAUTHORIZATIONOBJECT")
									{
										newRow[k] = GetMappedObject(m_AuthorizationObjectMap, sourceRow, blankTable.Columns[k], columnName);
										// When no AuthorizationObject list was recorded in this
										// section, the reference is accepted unchecked.
										if (!m_AllTargetObjects.ContainsKey(CopyObjectNames.AuthorizationObject) || m_AllTargetObjects[CopyObjectNames.AuthorizationObject].Contains(DWConvertion.ToGuid(newRow[k])))
										{
											continue;
										}
										canInsert = false;
										break;
									}
									newRow[k] = GetFormatedIDValue(blankTable.Columns[k], sourceRow[columnName]);
									continue;
								}
								if (eCopyObjectNames == CopyObjectNames.ProjectOrModelRole)
								{
									// A new role gets a fresh GUID, and the source ID to new ID
									// pair is added to m_ProjectRoleModelMap. Later
									// ModelRoleAuthorizationObject and
									// ProjectOrModelRolePermission inserts can then point at the
									// new role.
									if (columnName.ToUpper() == "ID")
									{
										newRow[columnName] = GetFormatedIDValue(blankTable.Columns[k], Guid.NewGuid());
										objectID = newRow[columnName].ToString().ToUpperInvariant();
										if (!m_ProjectRoleModelMap.ContainsKey(sourceGuid.ToString().ToUpperInvariant()))
										{
											m_ProjectRoleModelMap.Add(sourceGuid.ToString().ToUpperInvariant(), objectID.ToUpperInvariant());
										}
										continue;
									}
									if (columnName.ToUpper() == "IDPROJECTORMODEL")
									{
										if (m_TransferSection == TransferSection.APM)
										{
											// The inserted role is attached to the current
											// project, not the source's project.
											newRow[k] = GetFormatedIDValue(blankTable.Columns[k], AleaID);
										}
										else
										{
											newRow[k] = GetFormatedIDValue(blankTable.Columns[k], ApplicationBookingStoreID);
										}
										continue;
									}
									newRow[k] = GetFormatedIDValue(blankTable.Columns[k], sourceRow[columnName]);
									continue;
								}
								if (eCopyObjectNames == CopyObjectNames.ModelRoleAuthorizationObject)
								{
									if (columnName.ToUpper() == "ID")
									{
										newRow[columnName] = GetFormatedIDValue(blankTable.Columns[k], Guid.NewGuid());
										objectID = newRow[columnName].ToString().ToUpperInvariant();
										continue;
									}
									if (columnName.ToUpper() == "IDROLE")
									{
										newRow[k] = GetMappedObject(m_ProjectRoleModelMap, sourceRow, blankTable.Columns[k], columnName);
										continue;
									}
									if (columnName.ToUpper() == "IDAUTHORIZATIONOBJECT")
									{
										newRow[k] = GetMappedObject(m_AuthorizationObjectMap, sourceRow, blankTable.Columns[k], columnName);
										if (!m_AllTargetObjects.ContainsKey(CopyObjectNames.AuthorizationObject) || m_AllTargetObjects[CopyObjectNames.AuthorizationObject].Contains(DWConvertion.ToGuid(newRow[k])))
										{
											continue;
										}
										canInsert = false;
										break;
									}
									newRow[k] = GetFormatedIDValue(blankTable.Columns[k], sourceRow[columnName]);
									continue;
								}
								if (eCopyObjectNames == CopyObjectNames.ProjectOrModelRolePermission)
								{
									if (columnName.ToUpper() == "ID")
									{
										newRow[columnName] = GetFormatedIDValue(blankTable.Columns[k], Guid.NewGuid());
										objectID = newRow[columnName].ToString().ToUpperInvariant();
										continue;
									}
									if (columnName.ToUpper() == "IDROLE")
									{
										newRow[k] = GetMappedObject(m_ProjectRoleModelMap, sourceRow, blankTable.Columns[k], columnName);
										continue;
									}
									newRow[k] = GetFormatedIDValue(blankTable.Columns[k], sourceRow[columnName]);
									continue;
								}
								if (eCopyObjectNames == CopyObjectNames.RegisterredRolePermission)
								{
									if (columnName.ToUpper() == "IDREGISTERREDAPPLICATION")
									{
										newRow[k] = GetMappedObject(m_RegAppMap, sourceRow, blankTable.Columns[k], columnName);
									}
									else
									{
										newRow[k] = GetFormatedIDValue(blankTable.Columns[k], sourceRow[columnName]);
									}
									continue;
								}
								if (eCopyObjectNames == CopyObjectNames.RegisterredModelRolePermission)
								{
									if (columnName.ToUpper() == "IDROLEPERM")
									{
										newRow[k] = GetMappedObject(m_CompRolePermMap, sourceRow, blankTable.Columns[k], columnName);
									}
									else if (columnName.ToUpper() == "IDREGISTERREDAPPLICATION")
									{
										newRow[k] = GetMappedObject(m_RegAppMap, sourceRow, blankTable.Columns[k], columnName);
									}
									else
									{
										newRow[k] = GetFormatedIDValue(blankTable.Columns[k], sourceRow[columnName]);
									}
									continue;
								}
								// The SSO branches test originalObjectName, because
								// eCopyObjectNames may have been replaced by the SSO table name
								// above.
								if (originalObjectName == CopyObjectNames.SsoManualUserToRole)
								{
									if (columnName == "IDCOMBAUTHOBJ")
									{
										newRow[k] = GetMappedObject(m_ManualUserMap, sourceRow, blankTable.Columns[k], columnName);
									}
									else
									{
										newRow[k] = GetFormatedIDValue(blankTable.Columns[k], sourceRow[columnName]);
									}
									continue;
								}
								if (originalObjectName == CopyObjectNames.SsoCustomGroupToRole)
								{
									if (columnName == "IDCOMBAUTHOBJ")
									{
										newRow[k] = GetMappedObject(m_CustomUserMap, sourceRow, blankTable.Columns[k], columnName);
									}
									else
									{
										newRow[k] = GetFormatedIDValue(blankTable.Columns[k], sourceRow[columnName]);
									}
									continue;
								}
								if (originalObjectName == CopyObjectNames.SsoCustomUserToRole)
								{
									if (columnName == "IDCOMBAUTHOBJ")
									{
										newRow[k] = GetMappedObject(m_CustomUserMap, sourceRow, blankTable.Columns[k], columnName);
									}
									else
									{
										newRow[k] = GetFormatedIDValue(blankTable.Columns[k], sourceRow[columnName]);
									}
									continue;
								}
								if (originalObjectName == CopyObjectNames.SsoPropertyValue)
								{
									if (columnName == "IDCOMBAUTHOBJ")
									{
										newRow[k] = GetMappedObject(m_ManualUserMap, sourceRow, blankTable.Columns[k], columnName);
									}
									else
									{
										newRow[k] = GetFormatedIDValue(blankTable.Columns[k], sourceRow[columnName]);
									}
									continue;
								}
								if (originalObjectName == CopyObjectNames.SsoManualUserManualGroup)
								{
									if (columnName == "IDMANUALUSER")
									{
										newRow[k] = GetMappedObject(m_ManualUserMap, sourceRow, blankTable.Columns[k], columnName);
									}
									else if (columnName == "IDMANUALGROUP")
									{
										newRow[k] = GetMappedObject(m_ManualGroupMap, sourceRow, blankTable.Columns[k], columnName);
									}
									else
									{
										newRow[k] = GetFormatedIDValue(blankTable.Columns[k], sourceRow[columnName]);
									}
									continue;
								}
								switch (originalObjectName)
								{
								case CopyObjectNames.SsoManualUser:
									if (columnName == "IDMANUALUSER")
									{
										newRow[k] = GetMappedObject(m_ManualUserMap, sourceRow, blankTable.Columns[k], columnName);
									}
									else
									{
										newRow[k] = GetFormatedIDValue(blankTable.Columns[k], sourceRow[columnName]);
									}
									break;
								case CopyObjectNames.SsoManualGroup:
									if (columnName == "IDMANUALGROUP")
									{
										newRow[k] = GetMappedObject(m_ManualGroupMap, sourceRow, blankTable.Columns[k], columnName);
									}
									else
									{
										newRow[k] = GetFormatedIDValue(blankTable.Columns[k], sourceRow[columnName]);
									}
									break;
								case CopyObjectNames.SsoCustomUserManualGroup:
									if (columnName == "IDCUSTOMUSER")
									{
										newRow[k] = GetMappedObject(m_CustomUserMap, sourceRow, blankTable.Columns[k], columnName);
									}
									else if (columnName == "IDMANUALGROUP")
									{
										newRow[k] = GetMappedObject(m_ManualGroupMap, sourceRow, blankTable.Columns[k], columnName);
									}
									else
									{
										newRow[k] = GetFormatedIDValue(blankTable.Columns[k], sourceRow[columnName]);
									}
									break;
								case CopyObjectNames.SsoCustomGroupManualGroup:
									if (columnName == "IDCUSTOMGROUP")
									{
										newRow[k] = GetMappedObject(m_CustomGroupMap, sourceRow, blankTable.Columns[k], columnName);
									}
									else if (columnName == "IDMANUALGROUP")
									{
										newRow[k] = GetMappedObject(m_ManualGroupMap, sourceRow, blankTable.Columns[k], columnName);
									}
									else
									{
										newRow[k] = GetFormatedIDValue(blankTable.Columns[k], sourceRow[columnName]);
									}
									break;
								default:
									// Types without a special rule copy every column.
									// GetFormatedIDValue turns only GUID-shaped values into
									// upper-case strings.
									newRow[k] = GetFormatedIDValue(blankTable.Columns[k], sourceRow[columnName]);
									break;
								}
							}
							if (canInsert)
							{
								// The new row is inserted, logged under TransferCOSData whatever
								// the section, and then checked in under objectID, which is either
								// the source ID or the freshly generated one.
								blankTable.Rows.Add(newRow);
								m_DWCoreDataObject.Insert(eCopyObjectNames.ToString(), blankTable);
								insertedIDs.Add(objectID);
								string logMessage = string.Empty;
								if (m_TransferOperation == TransferOperation.Copy)
								{
									logMessage = "Copy Operation -> Insert " + eCopyObjectNames.ToString() + "\n ID " + objectID.ToUpperInvariant();
								}
								else if (m_TransferOperation == TransferOperation.Replace)
								{
									logMessage = "Replace Operation -> Insert " + eCopyObjectNames.ToString() + "\n ID " + objectID.ToUpperInvariant();
								}
								LOG.WriteInfo(LogDWCore.TransferCOSData, logMessage);
								m_DWCoreDataObject.Checkin(eCopyObjectNames.ToString(), objectID.ToUpperInvariant(), false, string.Empty);
							}
						}
					}
					catch (Exception ex)
					{
						throw ex;
					}
				}
			}
			// Every target row is now classified. Static objects are left alone, matched rows are
			// updated on Replace, and unmatched rows go to the delete rules.
			foreach (string targetKey in targetRows.Keys)
			{
				bool checkedOut = false;
				DataRow targetRow = targetRows[targetKey];
				Guid objectGuid = DWConvertion.ToGuid(targetRow[sPrimaryKeyField]);
				if (m_DWCoreDataObject.IsObjectStatic(objectGuid.ToString()))
				{
					continue;
				}
				// On Copy, matched target rows are never changed; only Replace overwrites their
				// fields from the source.
				if (sourceRows.ContainsKey(targetKey))
				{
					if (m_TransferOperation == TransferOperation.Replace)
					{
						DataRow sourceRow = sourceRows[targetKey];
						try
						{
							// The object is checked out before it is read and updated. The finally
							// block checks it back in even when the update fails.
							m_DWCoreDataObject.Checkout(eCopyObjectNames.ToString(), objectGuid.ToString().ToUpperInvariant(), false, false);
							checkedOut = true;
							bool changed = false;
							using DataTable objectTable = m_DWCoreDataObject.SelectObject(eCopyObjectNames.ToString(), objectGuid.ToString(), WithLazyProperties: true);
							{
								for (int l = 0; l < objectTable.Columns.Count; l++)
								{
									string columnName = objectTable.Columns[l].ColumnName.ToUpper();
									// A column is written only when it is in the included-field
									// list, exists in the source, is not ID, and differs from the
									// source ignoring case. Example: target Name "Admins" against
									// source "ADMINS" compares equal and is skipped.
									if (!includedFields.Contains(columnName.ToUpper()) || !sourceRow.Table.Columns.Contains(columnName) || !(columnName != "ID") || !(objectTable.Rows[0][l].ToString().ToUpperInvariant().CompareTo(sourceRow[columnName].ToString()
										.ToUpperInvariant()) != 0))
									{
										continue;
									}
									// A refused password leaves the column unchanged but still
									// sets changed, so Update runs with the target's own password
									// value.
									if (!CanUpdateField(eCopyObjectNames, columnName, objectGuid.ToString()))
									{
										changed = true;
										continue;
									}
									// The same translation rules as the insert phase apply here,
									// but existing IDs are never regenerated.
									if (eCopyObjectNames == CopyObjectNames.AuthorizationObjectRepositoryRole)
									{
										if (columnName.ToUpper() == "IDAUTHORIZATIONOBJECT")
										{
											objectTable.Rows[0][l] = GetMappedObject(m_AuthorizationObjectMap, sourceRow, objectTable.Columns[l], columnName);
										}
										else
										{
											objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], sourceRow[columnName]);
										}
									}
									else if (eCopyObjectNames == CopyObjectNames.ProjectOrModelRole)
									{
										if (columnName.ToUpper() == "IDPROJECTORMODEL")
										{
											if (m_TransferSection == TransferSection.APM)
											{
												objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], AleaID);
											}
											else
											{
												objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], ApplicationBookingStoreID);
											}
										}
										else
										{
											objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], sourceRow[columnName]);
										}
									}
									else if (eCopyObjectNames == CopyObjectNames.ModelRoleAuthorizationObject)
									{
										if (columnName.ToUpper() == "IDROLE")
										{
											objectTable.Rows[0][l] = GetMappedObject(m_ProjectRoleModelMap, sourceRow, objectTable.Columns[l], columnName);
										}
										else if (columnName.ToUpper() == "IDAUTHORIZATIONOBJECT")
										{
											objectTable.Rows[0][l] = GetMappedObject(m_AuthorizationObjectMap, sourceRow, objectTable.Columns[l], columnName);
										}
										else
										{
											objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], sourceRow[columnName]);
										}
									}
									else if (eCopyObjectNames == CopyObjectNames.ProjectOrModelRolePermission)
									{
										if (columnName.ToUpper() == "IDROLE")
										{
											objectTable.Rows[0][l] = GetMappedObject(m_ProjectRoleModelMap, sourceRow, objectTable.Columns[l], columnName);
										}
										else
										{
											objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], sourceRow[columnName]);
										}
									}
									else if (eCopyObjectNames == CopyObjectNames.RegisterredRolePermission)
									{
										if (columnName.ToUpper() == "IDREGISTERREDAPPLICATION")
										{
											objectTable.Rows[0][l] = GetMappedObject(m_RegAppMap, sourceRow, objectTable.Columns[l], columnName);
										}
										else
										{
											objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], sourceRow[columnName]);
										}
									}
									else if (eCopyObjectNames == CopyObjectNames.RegisterredModelRolePermission)
									{
										if (columnName.ToUpper() == "IDROLEPERM")
										{
											objectTable.Rows[0][l] = GetMappedObject(m_CompRolePermMap, sourceRow, objectTable.Columns[l], columnName);
										}
										else if (columnName.ToUpper() == "IDREGISTERREDAPPLICATION")
										{
											objectTable.Rows[0][l] = GetMappedObject(m_RegAppMap, sourceRow, objectTable.Columns[l], columnName);
										}
										else
										{
											objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], sourceRow[columnName]);
										}
									}
									else if (originalObjectName == CopyObjectNames.SsoManualUser)
									{
										if (columnName == "IDMANUALUSER")
										{
											objectTable.Rows[0][l] = GetMappedObject(m_ManualUserMap, sourceRow, objectTable.Columns[l], columnName);
										}
										else
										{
											objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], sourceRow[columnName]);
										}
									}
									else if (originalObjectName == CopyObjectNames.SsoManualGroup)
									{
										if (columnName == "IDMANUALGROUP")
										{
											objectTable.Rows[0][l] = GetMappedObject(m_ManualGroupMap, sourceRow, objectTable.Columns[l], columnName);
										}
										else
										{
											objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], sourceRow[columnName]);
										}
									}
									else if (originalObjectName == CopyObjectNames.SsoManualUserToRole)
									{
										if (columnName == "IDCOMBAUTHOBJ")
										{
											objectTable.Rows[0][l] = GetMappedObject(m_ManualUserMap, sourceRow, objectTable.Columns[l], columnName);
										}
										else
										{
											objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], sourceRow[columnName]);
										}
									}
									else if (originalObjectName == CopyObjectNames.SsoCustomGroupToRole)
									{
										if (columnName == "IDCOMBAUTHOBJ")
										{
											objectTable.Rows[0][l] = GetMappedObject(m_CustomUserMap, sourceRow, objectTable.Columns[l], columnName);
										}
										else
										{
											objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], sourceRow[columnName]);
										}
									}
									else if (originalObjectName == CopyObjectNames.SsoCustomUserToRole)
									{
										if (columnName == "IDCOMBAUTHOBJ")
										{
											objectTable.Rows[0][l] = GetMappedObject(m_CustomUserMap, sourceRow, objectTable.Columns[l], columnName);
										}
										else
										{
											objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], sourceRow[columnName]);
										}
									}
									else if (originalObjectName == CopyObjectNames.SsoPropertyValue)
									{
										if (columnName == "IDCOMBAUTHOBJ")
										{
											objectTable.Rows[0][l] = GetMappedObject(m_ManualUserMap, sourceRow, objectTable.Columns[l], columnName);
										}
										else
										{
											objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], sourceRow[columnName]);
										}
									}
									else if (originalObjectName == CopyObjectNames.SsoManualUserManualGroup)
									{
										if (columnName == "IDMANUALUSER")
										{
											objectTable.Rows[0][l] = GetMappedObject(m_ManualUserMap, sourceRow, objectTable.Columns[l], columnName);
										}
										else if (columnName == "IDMANUALGROUP")
										{
											objectTable.Rows[0][l] = GetMappedObject(m_ManualGroupMap, sourceRow, objectTable.Columns[l], columnName);
										}
										else
										{
											objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], sourceRow[columnName]);
										}
									}
									else if (originalObjectName == CopyObjectNames.SsoCustomUserManualGroup)
									{
										if (columnName == "IDCUSTOMUSER")
										{
											objectTable.Rows[0][l] = GetMappedObject(m_CustomUserMap, sourceRow, objectTable.Columns[l], columnName);
										}
										else if (columnName == "IDMANUALGROUP")
										{
											objectTable.Rows[0][l] = GetMappedObject(m_ManualGroupMap, sourceRow, objectTable.Columns[l], columnName);
										}
										else
										{
											objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], sourceRow[columnName]);
										}
									}
									else if (originalObjectName == CopyObjectNames.SsoCustomGroupManualGroup)
									{
										if (columnName == "IDCUSTOMGROUP")
										{
											// Equivalent to GetMappedObject with the custom group
											// and manual group maps, written out inline.
											if (m_CustomGroupMap.ContainsKey(sourceRow[columnName].ToString().ToUpperInvariant()))
											{
												objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], m_CustomGroupMap[sourceRow[columnName].ToString().ToUpperInvariant()]);
											}
											else
											{
												objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], sourceRow[columnName]);
											}
										}
										else if (columnName == "IDMANUALGROUP")
										{
											if (m_ManualGroupMap.ContainsKey(sourceRow[columnName].ToString().ToUpperInvariant()))
											{
												objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], m_ManualGroupMap[sourceRow[columnName].ToString().ToUpperInvariant()]);
											}
											else
											{
												objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], sourceRow[columnName]);
											}
										}
										else
										{
											objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], sourceRow[columnName]);
										}
									}
									else
									{
										objectTable.Rows[0][l] = GetFormatedIDValue(objectTable.Columns[l], sourceRow[columnName]);
									}
									changed = true;
								}
								// All changed columns of the object go to the database in a single
								// Update call. The log line follows the operation.
								if (changed)
								{
									m_DWCoreDataObject.Update(eCopyObjectNames.ToString(), objectGuid.ToString(), objectTable);
									string logMessage = string.Empty;
									logMessage = ((m_TransferOperation != TransferOperation.Replace) ? ("Copy Operation -> Update " + eCopyObjectNames.ToString() + "\n ID " + objectGuid.ToString().ToUpperInvariant()) : ("Replace Operation -> Update " + eCopyObjectNames.ToString() + "\n ID " + objectGuid.ToString().ToUpperInvariant()));
									LOG.WriteInfo(LogDWCore.TransferCOSData, logMessage);
								}
							}
						}
						catch (Exception ex2)
						{
							throw ex2;
						}
						finally
						{
							if (checkedOut)
							{
								m_DWCoreDataObject.Checkin(eCopyObjectNames.ToString(), objectGuid.ToString().ToUpperInvariant(), false, string.Empty);
							}
						}
					}
					continue;
				}
				// On Copy, an unmatched target link row is deleted only when the object at its
				// owning end is in the source list for this section. Target rows belonging to
				// objects the source does not have are kept.
				if (m_TransferOperation == TransferOperation.Copy)
				{
					// A new list is made for each target row, so it holds at most one ID.
					List<string> deleteIDs = new List<string>();
					switch (originalObjectName)
					{
					case CopyObjectNames.SsoRolePermission:
						// Example: a target row linking role R to permission P, where P exists in
						// the source but this link does not, is deleted. A permission missing from
						// the source keeps its links.
						if (!sourceRows.ContainsKey(targetKey))
						{
							Guid firstID = DWConvertion.ToGuid(targetRow["IDPerm"]);
							Guid secondID = DWConvertion.ToGuid(targetRow["IDRole"]);
							// The indexer throws KeyNotFoundException when the owning type was not
							// imported earlier in the same section. The order in Compare*Data
							// keeps those lists present.
							if (m_AllSourceObjects[CopyObjectNames.SsoPermission].Contains(firstID) && !deleteIDs.Contains(objectGuid.ToString()))
							{
								deleteIDs.Add(objectGuid.ToString().ToUpperInvariant());
							}
						}
						break;
					case CopyObjectNames.SsoManualUserToRole:
						if (!sourceRows.ContainsKey(targetKey))
						{
							Guid firstID = DWConvertion.ToGuid(targetRow["IDCombAuthObj"]);
							Guid secondID = DWConvertion.ToGuid(targetRow["IDRole"]);
							// Links whose second end, the role or group, is static are never
							// deleted.
							if (!m_DWCoreDataObject.IsObjectStatic(secondID.ToString()) && m_AllSourceObjects[CopyObjectNames.SsoManualUser].Contains(firstID) && !deleteIDs.Contains(objectGuid.ToString()))
							{
								deleteIDs.Add(objectGuid.ToString().ToUpperInvariant());
							}
						}
						break;
					case CopyObjectNames.SsoManualGroupToRole:
						if (!sourceRows.ContainsKey(targetKey))
						{
							Guid firstID = DWConvertion.ToGuid(targetRow["IDCombAuthObj"]);
							Guid secondID = DWConvertion.ToGuid(targetRow["IDRole"]);
							if (!m_DWCoreDataObject.IsObjectStatic(secondID.ToString()) && m_AllSourceObjects[CopyObjectNames.SsoManualGroup].Contains(firstID) && !deleteIDs.Contains(objectGuid.ToString()))
							{
								deleteIDs.Add(objectGuid.ToString().ToUpperInvariant());
							}
						}
						break;
					case CopyObjectNames.SsoCustomUserToRole:
						if (!sourceRows.ContainsKey(targetKey))
						{
							Guid firstID = DWConvertion.ToGuid(targetRow["IDCombAuthObj"]);
							Guid secondID = DWConvertion.ToGuid(targetRow["IDRole"]);
							if (!m_DWCoreDataObject.IsObjectStatic(secondID.ToString()) && m_AllSourceObjects[CopyObjectNames.SsoCustomUser].Contains(firstID) && !deleteIDs.Contains(objectGuid.ToString()))
							{
								deleteIDs.Add(objectGuid.ToString().ToUpperInvariant());
							}
						}
						break;
					case CopyObjectNames.SsoCustomGroupToRole:
						if (!sourceRows.ContainsKey(targetKey))
						{
							Guid firstID = DWConvertion.ToGuid(targetRow["IDCombAuthObj"]);
							Guid secondID = DWConvertion.ToGuid(targetRow["IDRole"]);
							if (!m_DWCoreDataObject.IsObjectStatic(secondID.ToString()) && m_AllSourceObjects[CopyObjectNames.SsoCustomGroup].Contains(firstID) && !deleteIDs.Contains(objectGuid.ToString()))
							{
								deleteIDs.Add(objectGuid.ToString().ToUpperInvariant());
							}
						}
						break;
					case CopyObjectNames.SsoManualUserManualGroup:
						if (!sourceRows.ContainsKey(targetKey))
						{
							Guid firstID = DWConvertion.ToGuid(targetRow["IDManualUser"]);
							Guid secondID = DWConvertion.ToGuid(targetRow["IDManualGroup"]);
							if (!m_DWCoreDataObject.IsObjectStatic(secondID.ToString()) && m_AllSourceObjects[CopyObjectNames.SsoManualUser].Contains(firstID) && !deleteIDs.Contains(objectGuid.ToString()))
							{
								deleteIDs.Add(objectGuid.ToString().ToUpperInvariant());
							}
						}
						break;
					case CopyObjectNames.SsoCustomUserManualGroup:
						if (!sourceRows.ContainsKey(targetKey))
						{
							Guid firstID = DWConvertion.ToGuid(targetRow["IDCustomUser"]);
							Guid secondID = DWConvertion.ToGuid(targetRow["IDManualGroup"]);
							if (!m_DWCoreDataObject.IsObjectStatic(secondID.ToString()) && m_AllSourceObjects[CopyObjectNames.SsoCustomUser].Contains(firstID) && !deleteIDs.Contains(objectGuid.ToString()))
							{
								deleteIDs.Add(objectGuid.ToString().ToUpperInvariant());
							}
						}
						break;
					case CopyObjectNames.SsoCustomGroupManualGroup:
						if (!sourceRows.ContainsKey(targetKey))
						{
							Guid firstID = DWConvertion.ToGuid(targetRow["IDCustomGroup"]);
							Guid secondID = DWConvertion.ToGuid(targetRow["IDManualGroup"]);
							if (!m_DWCoreDataObject.IsObjectStatic(secondID.ToString()) && m_AllSourceObjects[CopyObjectNames.SsoCustomGroup].Contains(firstID) && !deleteIDs.Contains(objectGuid.ToString()))
							{
								deleteIDs.Add(objectGuid.ToString().ToUpperInvariant());
							}
						}
						break;
					case CopyObjectNames.AuthorizationObjectRepositoryRole:
						if (!sourceRows.ContainsKey(targetKey))
						{
							Guid firstID = DWConvertion.ToGuid(targetRow["IDAuthorizationObject"]);
							Guid secondID = DWConvertion.ToGuid(targetRow["IDRepositoryRole"]);
							if (!m_DWCoreDataObject.IsObjectStatic(secondID.ToString()) && m_AllSourceObjects[CopyObjectNames.AuthorizationObject].Contains(firstID) && !deleteIDs.Contains(objectGuid.ToString()))
							{
								deleteIDs.Add(objectGuid.ToString().ToUpperInvariant());
							}
						}
						break;
					case CopyObjectNames.RepositoryRolePermission:
						if (!sourceRows.ContainsKey(targetKey))
						{
							Guid firstID = DWConvertion.ToGuid(targetRow["IDPermission"]);
							Guid secondID = DWConvertion.ToGuid(targetRow["IDRepositoryRole"]);
							if (!m_DWCoreDataObject.IsObjectStatic(secondID.ToString()) && m_AllSourceObjects[CopyObjectNames.Permission].Contains(firstID) && !deleteIDs.Contains(objectGuid.ToString()))
							{
								deleteIDs.Add(objectGuid.ToString().ToUpperInvariant());
							}
						}
						break;
					case CopyObjectNames.RegisterredRolePermission:
						if (!sourceRows.ContainsKey(targetKey))
						{
							Guid firstID = DWConvertion.ToGuid(targetRow["IDRegisterredApplication"]);
							Guid secondID = DWConvertion.ToGuid(targetRow["IDRepositoryRolePermission"]);
							if (!m_DWCoreDataObject.IsObjectStatic(secondID.ToString()) && m_AllSourceObjects[CopyObjectNames.RegisterredApplication].Contains(firstID) && !deleteIDs.Contains(objectGuid.ToString()))
							{
								deleteIDs.Add(objectGuid.ToString().ToUpperInvariant());
							}
						}
						break;
					case CopyObjectNames.ModelRoleAuthorizationObject:
						if (!sourceRows.ContainsKey(targetKey))
						{
							Guid firstID = DWConvertion.ToGuid(targetRow["IDAuthorizationObject"]);
							Guid secondID = DWConvertion.ToGuid(targetRow["IDRole"]);
							if (!m_DWCoreDataObject.IsObjectStatic(secondID.ToString()) && m_AllSourceObjects[CopyObjectNames.AuthorizationObject].Contains(firstID) && !deleteIDs.Contains(objectGuid.ToString()))
							{
								deleteIDs.Add(objectGuid.ToString().ToUpperInvariant());
							}
						}
						break;
					case CopyObjectNames.ProjectOrModelRolePermission:
						if (!sourceRows.ContainsKey(targetKey))
						{
							Guid firstID = DWConvertion.ToGuid(targetRow["IDPermission"]);
							Guid secondID = DWConvertion.ToGuid(targetRow["IDRole"]);
							// Project role permissions are deleted when their permission is in the
							// source, without the static check on the role.
							if (m_AllSourceObjects[CopyObjectNames.Permission].Contains(firstID) && !deleteIDs.Contains(objectGuid.ToString()))
							{
								deleteIDs.Add(objectGuid.ToString().ToUpperInvariant());
							}
						}
						break;
					case CopyObjectNames.RegisterredModelRolePermission:
						if (!sourceRows.ContainsKey(targetKey))
						{
							Guid firstID = DWConvertion.ToGuid(targetRow["IDRolePerm"]);
							Guid secondID = DWConvertion.ToGuid(targetRow["IDRegisterredApplication"]);
							// Registered model role permissions are judged by their application,
							// the second ID, not by the role-permission reference.
							if (m_AllSourceObjects[CopyObjectNames.RegisterredApplication].Contains(secondID) && !deleteIDs.Contains(objectGuid.ToString()))
							{
								deleteIDs.Add(objectGuid.ToString().ToUpperInvariant());
							}
						}
						break;
					}
					if (deleteIDs.Count > 0)
					{
						foreach (string deleteID in deleteIDs)
						{
							try
							{
								// Errors during checkout or delete are caught and ignored, so a
								// failed delete on Copy does not stop the transfer. A failed
								// checkin is rethrown unless the type is Permission or
								// RepositoryRole.
								m_DWCoreDataObject.Checkout(eCopyObjectNames.ToString(), deleteID.ToUpperInvariant(), true, false);
								checkedOut = true;
								m_DWCoreDataObject.Delete(eCopyObjectNames.ToString(), deleteID.ToUpperInvariant(), Recursive: true);
								string logMessage = "Copy Operation -> Delete " + originalObjectName.ToString() + "\n ID " + deleteID.ToUpperInvariant();
								LOG.WriteInfo(LogDWCore.TransferCOSData, logMessage);
							}
							catch (DWCoreDeleteAdminPermissionException)
							{
							}
							catch
							{
							}
							finally
							{
								if (checkedOut)
								{
									try
									{
										m_DWCoreDataObject.Checkin(eCopyObjectNames.ToString(), deleteID.ToUpperInvariant(), true, string.Empty);
									}
									catch (Exception ex3)
									{
										if (eCopyObjectNames != CopyObjectNames.Permission && eCopyObjectNames != CopyObjectNames.RepositoryRole)
										{
											throw ex3;
										}
									}
								}
							}
						}
					}
				}
				else
				{
					// On Replace, any unmatched non-static target row is deleted. Only
					// DWCoreDeleteAdminPermissionException is ignored; other delete errors end the
					// transfer.
					if (m_TransferOperation != TransferOperation.Replace)
					{
						continue;
					}
					try
					{
						m_DWCoreDataObject.Checkout(eCopyObjectNames.ToString(), objectGuid.ToString().ToUpperInvariant(), true, false);
						checkedOut = true;
						m_DWCoreDataObject.Delete(eCopyObjectNames.ToString(), objectGuid.ToString().ToUpperInvariant(), Recursive: true);
						string logMessage = "Replace Operation -> Delete " + eCopyObjectNames.ToString() + "\n ID " + objectGuid.ToString().ToUpperInvariant();
						LOG.WriteInfo(LogDWCore.TransferCOSData, logMessage);
					}
					catch (DWCoreDeleteAdminPermissionException)
					{
					}
					catch (Exception ex4)
					{
						throw ex4;
					}
					finally
					{
						if (checkedOut)
						{
							try
							{
								m_DWCoreDataObject.Checkin(eCopyObjectNames.ToString(), objectGuid.ToString().ToUpperInvariant(), true, string.Empty);
							}
							catch (Exception ex5)
							{
								// Checkin failures after a delete are tolerated only for
								// Permission and RepositoryRole; for every other type they
								// propagate.
								if (eCopyObjectNames != CopyObjectNames.Permission && eCopyObjectNames != CopyObjectNames.RepositoryRole)
								{
									throw ex5;
								}
							}
						}
					}
				}
			}
		}
		catch (Exception ex6)
		{
			result = false;
			throw ex6;
		}
		return result;
	}

	/// <summary>
	/// A value that parses as a GUID comes back as an upper-case GUID string. Anything else is
	/// returned unchanged, because the constructor's FormatException is caught. Example: "Admins"
	/// is returned as "Admins", and DBNull.Value, whose ToString is empty, is returned as DBNull. A
	/// null input throws NullReferenceException, which is not caught.
	/// </summary>
	private object GetFormatedIDValue(DataColumn oColumn, object oIn)
	{
		object obj = oIn;
		try
		{
			// Used only as a parse test; the constructed Guid is thrown away.
			_ = new Guid(oIn.ToString().ToUpper());
			if (obj.ToString().Length > 0)
			{
				obj = DWConvertion.ToGuid(obj.ToString().ToUpperInvariant()).ToString().ToUpperInvariant();
			}
			if (obj.GetType() == typeof(string))
			{
				string value = obj.ToString();
				if (value == "0")
				{
					return false;
				}
				if (value == "1")
				{
					return true;
				}
			}
		}
		catch (FormatException)
		{
		}
		return obj;
	}

	/// <summary>
	/// Copies the first row of the source Alea table into the target with the same ID, inserts and
	/// checks it in, then sets AleaID and reloads APM copy data for it. The source table needs at
	/// least one row, and every target column must exist in it.
	/// </summary>
	private bool CreateNewAlea()
	{
		bool result = true;
		string newAleaID = string.Empty;
		try
		{
			DataTable alea = SourceData.APMCopyData.Alea;
			if (alea != null)
			{
				using (DataTable dataTable = m_DWCoreDataObject.SelectBlanco(CopyObjectNames.Alea.ToString()))
				{
					DataRow dataRow = dataTable.NewRow();
					for (int i = 0; i < dataTable.Columns.Count; i++)
					{
						string columnName = dataTable.Columns[i].ColumnName;
						if (columnName == "ID")
						{
							newAleaID = alea.Rows[0][columnName].ToString();
						}
						dataRow[i] = alea.Rows[0][columnName];
					}
					dataTable.Rows.Add(dataRow);
					m_DWCoreDataObject.Insert(CopyObjectNames.Alea.ToString(), dataTable);
					string logMessage = "Copy Operation -> Insert " + CopyObjectNames.Alea.ToString() + "\n ID " + newAleaID;
					LOG.WriteInfo(LogDWCore.TransferCOSData, logMessage);
					m_DWCoreDataObject.Checkin(CopyObjectNames.Alea.ToString(), newAleaID.ToUpper(), false, string.Empty);
				}
				AleaID = newAleaID;
				m_APMCopyData = new APMCopyData(m_DWCoreDataObject, AleaID);
			}
		}
		catch (Exception ex)
		{
			result = false;
			throw ex;
		}
		return result;
	}

	/// <summary>
	/// Writes the BinaryFormatter output for this instance, reads it back, treats the bytes as code
	/// page 1252 text, encodes that with DWCryptography.CodeTwoWay, and writes the UTF-8 bytes of
	/// the result from the start of the same file. NonSerialized fields are not written.
	/// </summary>
	public void Serialize(string sFullFilePath)
	{
		FileStream fileStream = null;
		try
		{
			fileStream = new FileStream(sFullFilePath, FileMode.Create);
			new BinaryFormatter().Serialize(fileStream, this);
			long length = fileStream.Length;
			byte[] buffer = new byte[length];
			fileStream.Position = 0L;
			fileStream.Read(buffer, 0, (int)length);
			// DeSerialize reverses this with UTF-8 reading, DecodeTwoWay and the same code page,
			// so both methods must change together.
			buffer = Encoding.UTF8.GetBytes(DWCryptography.CodeTwoWay(Encoding.GetEncoding(1252).GetString(buffer)));
			fileStream.Position = 0L;
			fileStream.Write(buffer, 0, buffer.Length);
		}
		catch
		{
			throw;
		}
		finally
		{
			fileStream?.Close();
		}
	}

	/// <summary>
	/// Reads the file as text, decodes it with DecodeTwoWay, turns it back into bytes through code
	/// page 1252, and rebuilds the instance with BinaryFormatter. The result has a null data object
	/// and null maps, and is meant to be assigned to SourceData. A missing file throws
	/// FileNotFoundException with a resource message.
	/// </summary>
	public static DWCoreCopyData DeSerialize(string filePath)
	{
		FileInfo fileInfo = null;
		MemoryStream memoryStream = null;
		try
		{
			if (!File.Exists(filePath))
			{
				throw new FileNotFoundException(StringResource.Singleton.GetString("Msg_FileDoesNotExist"), filePath);
			}
			fileInfo = new FileInfo(filePath);
			string content = string.Empty;
			using (StreamReader streamReader = fileInfo.OpenText())
			{
				// OpenText reads as UTF-8, matching the encoding Serialize writes with.
				content = streamReader.ReadToEnd();
			}
			memoryStream = new MemoryStream(Encoding.GetEncoding(1252).GetBytes(DWCryptography.DecodeTwoWay(content)));
			return (DWCoreCopyData)new BinaryFormatter().Deserialize(memoryStream);
		}
		catch
		{
			throw;
		}
		finally
		{
			if (fileInfo != null)
			{
				fileInfo = null;
			}
			memoryStream?.Close();
		}
	}
}
