/*
 * Maps database rows to in-memory objects and back, for two kinds of object. Editable rows derive
 * from DataObjectBase: RefreshMember copies a DataRow into private fields by column name, and
 * UpdateMember writes those fields into a row array at each column's index. Their setters check
 * CanChange, store the value and then call SetChanged. Reference properties keep only a Guid and
 * resolve it on read, trying the root cache first and otherwise loading a one-item collection
 * filtered by that ID. History classes are read-only snapshots that load their fields through
 * GetMembers on the first property read, and history collections build their entries through the
 * root factory.
 */
using AlnoLix.Tools;
using System;
using System.ComponentModel;
using System.Data;
using System.Collections.Specialized;

namespace AlnoLix.Tree
{
	#region Object MultipleParentType=True
	#region ReportingReportRoleSetting
	public class ReportingReportRoleSetting : DataObjectBase
	{				
		/// <summary>
		/// OBJECT_TYPE differs from CLASSNAME, and ObjectType and ObjectName both return
		/// OBJECT_TYPE. The MEMBER_* strings are the column names used both to index DataRow values
		/// and to find column positions in UpdateMember, so a rename has to match the table schema.
		/// </summary>
		internal const string CLASSNAME = "ReportingReportRoleSetting"; //{{Disable Refactoring}}
		internal const string OBJECT_TYPE = "ReportingObjectRoleSetting"; //{{Disable Refactoring}}
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID"; //{{Disable Refactoring}}
		internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport"; //{{Disable Refactoring}}
		internal const string MEMBER_IDREPORTINGROLE = "IDReportingRole"; //{{Disable Refactoring}}
		internal const string MEMBER_IDSETTING = "IDSetting"; //{{Disable Refactoring}}
		internal const string MEMBER_VALUE = "Value"; //{{Disable Refactoring}}
		/// <summary>
		/// These static properties expose the internal column-name constants to code outside the
		/// assembly, for example to build filters or column lists.
		/// </summary>
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		public static string Property_IDFolderReport
		{
			get { return MEMBER_IDFOLDERREPORT; }
		}
		public static string Property_IDReportingRole
		{
			get { return MEMBER_IDREPORTINGROLE; }
		}
		public static string Property_IDSetting
		{
			get { return MEMBER_IDSETTING; }
		}
		public static string Property_Value
		{
			get { return MEMBER_VALUE; }
		}
		
		/// <summary>
		/// Caches the ObjectId made by Oid on its first read from the m_ID of that moment; later
		/// reads return the same instance.
		/// </summary>
		private global::ZalneZa.Common.ObjectId _id = null;
		
		private Guid m_ID;
		private Guid m_IDFolderReport;
		private Guid m_IDReportingRole;
		private Guid m_IDSetting;
		private string m_Value;
		
		/// <summary>
		/// Builds a new collection on every call, listing the five column names in the same order
		/// as the fields.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection {MEMBER_ID, MEMBER_IDFOLDERREPORT, MEMBER_IDREPORTINGROLE, MEMBER_IDSETTING, MEMBER_VALUE};
		}		
		
		#region Constructor
		protected internal ReportingReportRoleSetting(DataCollectionBase<ReportingReportRoleSetting> Parent, Boolean ReadOnly) : base(Parent, ReadOnly)
		{
		}
		#endregion //Constructor
		#region Key and Name
    	
		/// <summary>
		/// This getter and the internal setter below are the only shown paths besides RefreshMember
		/// that touch m_ID; IdentificationColumn tells the base class that the key lives in the
		/// "ID" column.
		/// </summary>
		public override Guid Identification()
		{
			return m_ID;
		}		
		internal override void Identification(Guid ID) 
		{
			m_ID = ID;
		}
		internal override string IdentificationColumn() 
		{
			return MEMBER_ID;
		}		
		internal override bool IsSsoMember()
		{
			return false;
		}		
		internal override bool MultipleParentType()
		{
			return true;
		}
		public override string IdentificationName() 
		{
			return "";
		}
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty){
			}
		}
		protected override bool MakeNameUnique()
		{
		return false;
		}
		/// <summary>
		/// Runs base.Clear first, then resets every field except m_ID: the Guid references become
		/// Guid.Empty and Value becomes null.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDFolderReport = Guid.Empty;
			m_IDReportingRole = Guid.Empty;
			m_IDSetting = Guid.Empty;
			m_Value = null;
		}
		#endregion //Key and Name
		#region Members	
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		/// <summary>
		/// Each Guid column goes through ToString and then the ToGuid extension. Value is the only
		/// column checked for DBNull, which maps to null; any other non-string content in that
		/// column makes the cast throw InvalidCastException.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = dr[MEMBER_ID].ToString().ToGuid();
			m_IDFolderReport = dr[MEMBER_IDFOLDERREPORT].ToString().ToGuid();
			m_IDReportingRole = dr[MEMBER_IDREPORTINGROLE].ToString().ToGuid();
			m_IDSetting = dr[MEMBER_IDSETTING].ToString().ToGuid();
			if (!(dr[MEMBER_VALUE] is DBNull)) m_Value = (string)dr[MEMBER_VALUE]; else m_Value = null;
		}
		/// <summary>
		/// DataColumnCollection.IndexOf returns -1 for a column that is not in the table, so a
		/// table lacking any of these five columns makes the array store throw
		/// IndexOutOfRangeException.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGROLE)] = m_IDReportingRole;
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
		}
		protected override void UpdateMemberFinished()
		{
		}
		protected override void LoadLazy(DataRow dr, Boolean refresh)
		{
			if (!IsValid)
			{
			}
		}
		protected override void FreeUnchangedLazyProperties(Boolean recursive)
		{
		}
		#endregion //Members
		#region FlushChangesAndMaybeCheckin
		
		/// <summary>
		/// Writes only when the object is valid and either checked out or new; otherwise it returns
		/// true without saving. It returns false only when Update reports failure.
		/// </summary>
		internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
		{
			if (IsValid && (IsCheckedout || IsNew))
			{
				if (!Update(throwException)) return false;
			}
						
			return true;
		}
		
		#endregion
		#region Property get
		public Guid ID
		{
			get 
			{
			return m_ID; 
			}
		}
		public global::ZalneZa.Common.ObjectId Oid {
			get { 
				if (_id == null)
					_id = new global::ZalneZa.Common.ObjectId(m_ID);
				return _id;
			}
		}
		/// <summary>
		/// Every read asks the factory for a new history collection with this object as its parent,
		/// so callers should keep the result rather than read the property repeatedly.
		/// </summary>
		public ReportingReportRoleSettingHistories History
		{
			get { 			
			ReportingReportRoleSettingHistories h = Root().Factory.CreateReportingReportRoleSettingHistories(Root(), this);
			return h;
			}
		}
		/// <summary>
		/// Reading goes through OnAccess first, while writing does so only when the root's
		/// AllowSetterToRefreshMember is set. If CanChange(true) refuses, the assignment is dropped
		/// without an error.
		/// </summary>
		public Guid IDFolderReport
		{
			get 
			{
				OnAccess();
			return m_IDFolderReport; 
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) 
				{
					m_IDFolderReport = value;
					// When the new ID resolves to a report whose ReportingReportRoleSettings
					// collection is not the current Parent, the object is moved into that
					// collection and the move is logged. FolderReport is read twice here, so a
					// cache miss costs two lookups.
					if (FolderReport != null && !Parent.Equals(FolderReport.ReportingReportRoleSettings))
					{
						global::ZalneZa.Common.Application.ApplicationContext.Log.Debug(GetType(), 101, "ReportingReportRoleSetting {0} is changing Parent to {1}", this.Identification(), 
							FolderReport.Identification());
						Parent = FolderReport.ReportingReportRoleSettings;
					}
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Unlike ReportingRole and Setting, an empty ID yields null here instead of an exception,
		/// and no OnAccess call is made before the lookup.
		/// </summary>
		public ReportingReport FolderReport
		{
			get 
			{
				if (m_IDFolderReport != Guid.Empty)
				{
					ITreeBase t = Root().Cache.GetObject(m_IDFolderReport);
					if (t is ReportingReport) return (ReportingReport)t;
					// On a cache miss, a parentless collection with this object's read-only flag
					// is filtered to the single ID. For example, ID
					// 3f2504e0-4f89-11d3-9a0c-0305e82c3301 becomes the filter WC_PREFIX +
					// "ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301'", and the indexer then picks that
					// ID out of the loaded items.
					ReportingReports temp = Root().Factory.CreateReportingReports(null, IsReadOnly);
					temp.Init(WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'");
					return temp[m_IDFolderReport];
				}
				else
				{
					return null;
				}
			}
		}
		/// <summary>
		/// Reads the raw Guid without OnAccess. The internal setter skips CanChange and SetChanged,
		/// so a value set through it is not marked as a change by this property.
		/// </summary>
		public Guid ReportingRoleID
		{
			get { return m_IDReportingRole; }
			internal set { m_IDReportingRole = value; }
		}
		/// <summary>
		/// Throws EmptyMemberPropertyException when no role is set. On a cache hit with a
		/// non-ReportingRole object under that ID, it falls through to the database lookup.
		/// </summary>
		public ReportingRole ReportingRole
		{
			get
			{
				OnAccess();
				if (m_IDReportingRole != Guid.Empty)
				{
					ITreeBase t = Root().Cache.GetObject(m_IDReportingRole);
					if (t is ReportingRole) return (ReportingRole)t;
					ReportingRoles temp = Root().Factory.CreateReportingRoles(null, IsReadOnly);
					temp.Init(WC_PREFIX + "ID='" + m_IDReportingRole.ToString().ToUpper() + "'");
					return temp[m_IDReportingRole];
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingRole");
				}
			}
			// Only the role's ID is stored. A null value throws DWCoreEmptyArgumentException, and
			// a role from a different root throws InconsistentMemberPropertyException with both
			// roots' CosID values. In either case nothing is changed and SetChanged is not
			// reached.
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) 
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							m_IDReportingRole = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ReportingRole");
					}
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Like ReportingRoleID, this accessor bypasses OnAccess, and its internal setter bypasses
		/// change tracking.
		/// </summary>
		public Guid SettingID
		{
			get { return m_IDSetting; }
			internal set { m_IDSetting = value; }
		}
		/// <summary>
		/// Follows the same resolve-and-validate pattern as ReportingRole: OnAccess, cache, then a
		/// filtered load, with exceptions for an empty ID, a null value or a foreign root.
		/// </summary>
		public Setting Setting
		{
			get
			{
				OnAccess();
				if (m_IDSetting != Guid.Empty)
				{
					ITreeBase t = Root().Cache.GetObject(m_IDSetting);
					if (t is Setting) return (Setting)t;
					Settings temp = Root().Factory.CreateSettings(null, IsReadOnly);
					temp.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
					return temp[m_IDSetting];
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
				}
			}
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) 
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							m_IDSetting = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("Setting");
					}
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Null is a legal value and is written back unchanged by UpdateMember; RefreshMember reads
		/// DBNull back as null.
		/// </summary>
		public string Value
		{
			get 
			{
				OnAccess();
			return m_Value; 
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) 
				{
					m_Value = value;
					SetChanged();
				}
			}
		}
		#endregion //Property get
	}
	#endregion //ReportingReportRoleSetting
	#region Enums
	#endregion //Enums
	#endregion Object MultipleParentType=True
	#region Object MultipleParentType=False
	#region ReportingReportRolePermissionHistories
	/// <summary>
	/// This class holds versions of ReportingReportRolePermission. Do not change this file.
	/// </summary>
	/// <packageref in-file="ReportingReportRolePermissionHistory.cs">
	/// ReportingReportRolePermissionHistory (ReportingReportRolePermissionHistory.cs)
	/// </packageref>	
	public class ReportingReportRolePermissionHistories : HistoryCollectionBase<ReportingReportRolePermissionHistory>
	{
		/// <summary>
		/// Delegates creation to the root factory, passing the collection's Root and Parent
		/// properties. Here these are properties, not the Root() method the row objects call.
		/// </summary>
		protected override ReportingReportRolePermissionHistory CreateHistory()
		{
			return Root.Factory.CreateReportingReportRolePermissionHistory(Root, Parent);	
		}
	}
	#endregion //ReportingReportRolePermissionHistories
	#region ReportingReportPrintHistories
	/// <summary>
	/// This class holds versions of ReportingReportPrint. Do not change this file.
	/// </summary>
	/// <packageref in-file="ReportingReportPrintHistory.cs">
	/// ReportingReportPrintHistory (ReportingReportPrintHistory.cs)
	/// </packageref>	
	public class ReportingReportPrintHistories : HistoryCollectionBase<ReportingReportPrintHistory>
	{
		protected override ReportingReportPrintHistory CreateHistory()
		{
			return Root.Factory.CreateReportingReportPrintHistory(Root, Parent);	
		}
	}
	#endregion //ReportingReportPrintHistories
	#region RegisterredApplicationHistory
	/// <summary>
	/// The object holds history-information related to RegisterredApplicationHistory&#x3c;see cref="RegisterredApplicationHistory"/&#x3e;	 Do not change this file.
	/// </summary>
	/// <packageref in-file="RegisterredApplicationHistories.cs">
	/// RegisterredApplicationHistories (RegisterredApplicationHistories.cs)
	/// </packageref>
	public class RegisterredApplicationHistory : HistoryBase
	{
		/// <summary>
		/// The fields stay unset until the first property read triggers GetMembers, which is
		/// expected to call RefreshMember.
		/// </summary>
		private Guid m_ID;
		private string m_Name;
		private string m_Description;
		private string m_Key;
		
		internal RegisterredApplicationHistory(DataObjectBase Parent): base(Parent)
		{
		}
		
		/// <summary>
		/// Converts the ID value with ToGuid directly, without ToString first. Name and Key are
		/// cast with no DBNull check, so a null in either column throws InvalidCastException, while
		/// a null Description becomes null.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = dr["ID"].ToGuid();
			m_Name = (string)dr["Name"];
			if (!(dr["Description"] is DBNull)) m_Description = (string)dr["Description"]; else m_Description = null;
			m_Key = (string)dr["Key"];
		}
		/// <summary>
		/// Each accessor loads all members on first use, so reading any one of them fills every
		/// field.
		/// </summary>
		public Guid ID
		{
			get 
			{
				if (!Loaded) GetMembers();
				return m_ID; 
			}
		}
		public string Name
		{
			get 
			{
				if (!Loaded) GetMembers();
				return m_Name; 
			}
		}
		public string Description
		{
			get 
			{
				if (!Loaded) GetMembers();
				return m_Description; 
			}
		}
		public string Key
		{
			get 
			{
				if (!Loaded) GetMembers();
				return m_Key; 
			}
		}
	}
	#endregion //RegisterredApplicationHistory
	#region ProjectVariableValueHistory
	/// <summary>
	/// The object holds history-information related to ProjectVariableValueHistory&#x3c;see cref="ProjectVariableValueHistory"/&#x3e;	 Do not change this file.
	/// </summary>
	/// <packageref in-file="ProjectVariableValueHistories.cs">
	/// ProjectVariableValueHistories (ProjectVariableValueHistories.cs)
	/// </packageref>
	public class ProjectVariableValueHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDProjectVariable;
		private Guid m_IDUser;
		private string m_Content;
		
		internal ProjectVariableValueHistory(DataObjectBase Parent): base(Parent)
		{
		}
		
		/// <summary>
		/// Only Content is null-checked; a DBNull in ID, IDProjectVariable or IDUser goes straight
		/// to ToGuid.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = dr["ID"].ToGuid();
			m_IDProjectVariable = dr["IDProjectVariable"].ToGuid();
			m_IDUser = dr["IDUser"].ToGuid();
			if (!(dr["Content"] is DBNull)) m_Content = (string)dr["Content"]; else m_Content = null;
		}
		/// <summary>
		/// Same lazy pattern as the other history classes: the first read loads all four fields,
		/// and later reads return the stored values.
		/// </summary>
		public Guid ID
		{
			get 
			{
				if (!Loaded) GetMembers();
				return m_ID; 
			}
		}
		public Guid IDProjectVariable
		{
			get 
			{
				if (!Loaded) GetMembers();
				return m_IDProjectVariable; 
			}
		}
		public Guid IDUser
		{
			get 
			{
				if (!Loaded) GetMembers();
				return m_IDUser; 
			}
		}
		public string Content
		{
			get 
			{
				if (!Loaded) GetMembers();
				return m_Content; 
			}
		}
	}
	#endregion //ProjectVariableValueHistory
	#region ProjectVariableRoleValueHistories
	/// <summary>
	/// This class holds versions of ProjectVariableRoleValue. Do not change this file.
	/// </summary>
	/// <packageref in-file="ProjectVariableRoleValueHistory.cs">
	/// ProjectVariableRoleValueHistory (ProjectVariableRoleValueHistory.cs)
	/// </packageref>	
	public class ProjectVariableRoleValueHistories : HistoryCollectionBase<ProjectVariableRoleValueHistory>
	{
		/// <summary>
		/// The factory builds the history entry for the owning ProjectVariableRoleValue through
		/// Root and Parent.
		/// </summary>
		protected override ProjectVariableRoleValueHistory CreateHistory()
		{
			return Root.Factory.CreateProjectVariableRoleValueHistory(Root, Parent);	
		}
	}
	#endregion //ProjectVariableRoleValueHistories
	#region ProjectUserSettingHistory
	/// <summary>
	/// The object holds history-information related to ProjectUserSettingHistory&#x3c;see cref="ProjectUserSettingHistory"/&#x3e;	 Do not change this file.
	/// </summary>
	/// <packageref in-file="ProjectUserSettingHistories.cs">
	/// ProjectUserSettingHistories (ProjectUserSettingHistories.cs)
	/// </packageref>
	public class ProjectUserSettingHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDProjectOrModel;
		private Guid m_IDAuthorizationObject;
		private Guid m_IDSetting;
		private string m_Value;
		
		internal ProjectUserSettingHistory(DataObjectBase Parent): base(Parent)
		{
		}
		
		/// <summary>
		/// IDAuthorizationObject is the only nullable Guid column here: DBNull becomes Guid.Empty,
		/// so an empty Guid and a missing value look the same to callers.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = dr["ID"].ToGuid();
			m_IDProjectOrModel = dr["IDProjectOrModel"].ToGuid();
			if (!(dr["IDAuthorizationObject"] is DBNull)) m_IDAuthorizationObject = dr["IDAuthorizationObject"].ToGuid(); else m_IDAuthorizationObject = Guid.Empty;
			m_IDSetting = dr["IDSetting"].ToGuid();
			if (!(dr["Value"] is DBNull)) m_Value = (string)dr["Value"]; else m_Value = null;
		}
		/// <summary>
		/// Any of these accessors triggers GetMembers once while Loaded is false, and the rest of
		/// the fields are filled along the way.
		/// </summary>
		public Guid ID
		{
			get 
			{
				if (!Loaded) GetMembers();
				return m_ID; 
			}
		}
		public Guid IDProjectOrModel
		{
			get 
			{
				if (!Loaded) GetMembers();
				return m_IDProjectOrModel; 
			}
		}
		public Guid IDAuthorizationObject
		{
			get 
			{
				if (!Loaded) GetMembers();
				return m_IDAuthorizationObject; 
			}
		}
		public Guid IDSetting
		{
			get 
			{
				if (!Loaded) GetMembers();
				return m_IDSetting; 
			}
		}
		public string Value
		{
			get 
			{
				if (!Loaded) GetMembers();
				return m_Value; 
			}
		}
	}
	#endregion //ProjectUserSettingHistory
	#region ProjectUserPermission
	/// <summary>
	/// Follows the same row pattern as ReportingReportRoleSetting, with four Guid columns and no
	/// text value. The class name and OBJECT_TYPE differ, and ObjectType reports the latter.
	/// </summary>
	public class ProjectUserPermission : DataObjectBase
	{				
		internal const string CLASSNAME = "ProjectUserPermission"; //{{Disable Refactoring}}
		internal const string OBJECT_TYPE = "ProjectOrModelUserPermission"; //{{Disable Refactoring}}
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID"; //{{Disable Refactoring}}
		internal const string MEMBER_IDPERMISSION = "IDPermission"; //{{Disable Refactoring}}
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject"; //{{Disable Refactoring}}
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel"; //{{Disable Refactoring}}
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		public static string Property_IDPermission
		{
			get { return MEMBER_IDPERMISSION; }
		}
		public static string Property_IDAuthorizationObject
		{
			get { return MEMBER_IDAUTHORIZATIONOBJECT; }
		}
		public static string Property_IDProjectOrModel
		{
			get { return MEMBER_IDPROJECTORMODEL; }
		}
		
		private global::ZalneZa.Common.ObjectId _id = null;
		
		private Guid m_ID;
		private Guid m_IDPermission;
		private Guid m_IDAuthorizationObject;
		private Guid m_IDProjectOrModel;
		
		/// <summary>
		/// Lists the four column names that RefreshMember reads and UpdateMember writes, in field
		/// order.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection {MEMBER_ID, MEMBER_IDPERMISSION, MEMBER_IDAUTHORIZATIONOBJECT, MEMBER_IDPROJECTORMODEL};
		}		
		
		#region Constructor
		protected internal ProjectUserPermission(DataCollectionBase<ProjectUserPermission> Parent, Boolean ReadOnly) : base(Parent, ReadOnly)
		{
		}
		#endregion //Constructor
		#region Key and Name
    	
		public override Guid Identification()
		{
			return m_ID;
		}		
		internal override void Identification(Guid ID) 
		{
			m_ID = ID;
		}
		internal override string IdentificationColumn() 
		{
			return MEMBER_ID;
		}		
		internal override bool IsSsoMember()
		{
			return false;
		}		
		internal override bool MultipleParentType()
		{
			return true;
		}
		public override string IdentificationName() 
		{
			return "";
		}
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty){
			}
		}
		protected override bool MakeNameUnique()
		{
		return false;
		}
		/// <summary>
		/// Resets the three reference IDs to Guid.Empty after base.Clear; m_ID is left to the base
		/// class.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDPermission = Guid.Empty;
			m_IDAuthorizationObject = Guid.Empty;
			m_IDProjectOrModel = Guid.Empty;
		}
		#endregion //Key and Name
		#region Members	
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		/// <summary>
		/// Every column, including IDAuthorizationObject, goes through ToString and then ToGuid
		/// with no DBNull branch, unlike the history class for user settings.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = dr[MEMBER_ID].ToString().ToGuid();
			m_IDPermission = dr[MEMBER_IDPERMISSION].ToString().ToGuid();
			m_IDAuthorizationObject = dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString().ToGuid();
			m_IDProjectOrModel = dr[MEMBER_IDPROJECTORMODEL].ToString().ToGuid();
		}
		/// <summary>
		/// Fills the row array by column position. A missing column gives index -1 and therefore an
		/// IndexOutOfRangeException.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
		}
		protected override void UpdateMemberFinished()
		{
		}
		protected override void LoadLazy(DataRow dr, Boolean refresh)
		{
			if (!IsValid)
			{
			}
		}
		protected override void FreeUnchangedLazyProperties(Boolean recursive)
		{
		}
		#endregion //Members
		#region FlushChangesAndMaybeCheckin
		
		/// <summary>
		/// Saves only valid objects that are checked out or new, and returns false only when Update
		/// fails.
		/// </summary>
		internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
		{
			if (IsValid && (IsCheckedout || IsNew))
			{
				if (!Update(throwException)) return false;
			}
						
			return true;
		}
		
		#endregion
		#region Property get
		public Guid ID
		{
			get 
			{
			return m_ID; 
			}
		}
		/// <summary>
		/// Built once from m_ID on first access, then reused.
		/// </summary>
		public global::ZalneZa.Common.ObjectId Oid {
			get { 
				if (_id == null)
					_id = new global::ZalneZa.Common.ObjectId(m_ID);
				return _id;
			}
		}
		/// <summary>
		/// Each read creates a new history collection through the factory, with this permission as
		/// its parent.
		/// </summary>
		public ProjectUserPermissionHistories History
		{
			get { 			
			ProjectUserPermissionHistories h = Root().Factory.CreateProjectUserPermissionHistories(Root(), this);
			return h;
			}
		}
		/// <summary>
		/// Raw access to the permission ID; the internal setter does not go through CanChange or
		/// SetChanged.
		/// </summary>
		public Guid PermissionID
		{
			get { return m_IDPermission; }
			internal set { m_IDPermission = value; }
		}
		/// <summary>
		/// This getter does not call OnAccess before resolving, unlike ReportingRole, so it uses
		/// whatever m_IDPermission currently holds. An empty ID throws
		/// EmptyMemberPropertyException.
		/// </summary>
		public Permission Permission
		{
			get
			{
				if (m_IDPermission != Guid.Empty)
				{
					ITreeBase t = Root().Cache.GetObject(m_IDPermission);
					if (t is Permission) return (Permission)t;
					Permissions temp = Root().Factory.CreatePermissions(null, IsReadOnly);
					temp.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
					return temp[m_IDPermission];
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
				}
			}
			// Stores the ID of a non-null permission from the same root, then marks the object
			// changed. A null value or a foreign root throws before any field is touched.
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) 
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							m_IDPermission = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("Permission");
					}
					SetChanged();
				}
			}
		}
		public Guid AuthorizationObjectID
		{
			get { return m_IDAuthorizationObject; }
			internal set { m_IDAuthorizationObject = value; }
		}
		/// <summary>
		/// Resolves the Guid in the same order as Permission: cache hit of the right type, then a
		/// filtered single-ID load of AuthorizationObjects.
		/// </summary>
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				if (m_IDAuthorizationObject != Guid.Empty)
				{
					ITreeBase t = Root().Cache.GetObject(m_IDAuthorizationObject);
					if (t is AuthorizationObject) return (AuthorizationObject)t;
					AuthorizationObjects temp = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
					temp.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
					return temp[m_IDAuthorizationObject];
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
				}
			}
			// Follows the same rules as the Permission setter: null and cross-root values throw,
			// and a refused CanChange leaves the field as it was.
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) 
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							m_IDAuthorizationObject = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("AuthorizationObject");
					}
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Reads and writes the IDProjectOrModel column under the name ProjectID.
		/// </summary>
		public Guid ProjectID
		{
			get { return m_IDProjectOrModel; }
			internal set { m_IDProjectOrModel = value; }
		}
		/// <summary>
		/// If the cached object under this ID is not a Project, the getter does not return it and
		/// loads from Projects instead, so the indexer result depends on that query.
		/// </summary>
		public Project Project
		{
			get
			{
				if (m_IDProjectOrModel != Guid.Empty)
				{
					ITreeBase t = Root().Cache.GetObject(m_IDProjectOrModel);
					if (t is Project) return (Project)t;
					Projects temp = Root().Factory.CreateProjects(null, IsReadOnly);
					temp.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
					return temp[m_IDProjectOrModel];
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Project");
				}
			}
			// The project must share this object's root; only its Identification is kept, and
			// SetChanged follows the assignment.
			set
			{
				if (Root().AllowSetterToRefreshMember) OnAccess();
				if (CanChange(true)) 
				{
					if (value != null)
					{
						if (Root() == value.Root())
						{
							m_IDProjectOrModel = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("Project");
					}
					SetChanged();
				}
			}
		}
		#endregion //Property get
	}
	#endregion //ProjectUserPermission
	#endregion Object MultipleParentType=False
}
