/*
 * Persists one user setting value for a reporting book: a row linking a folder report, an optional
 * authorization user and a setting to a string Value. RefreshMember reads the row into fields and
 * UpdateMember writes them into an array ordered by the DataTable's columns. An empty
 * authorization user maps to DBNull in both directions. Related objects are resolved from the
 * root's Cache or, on a miss, by loading a collection filtered on the stored ID, and changing
 * IDFolderReport can move the object under another parent collection.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using ZalneZa.Common;
using AlnoLix.Tools;
using ServerAPI=AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using Validation = System.ComponentModel.DataAnnotations;

namespace AlnoLix.Tree 
{ 
	public class ReportingBookUserSetting : DataObjectBase
	{
		internal const string CLASSNAME = "ReportingBookUserSetting";

		internal const string OBJECT_TYPE = "ReportingObjectUserSetting";

		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";

		internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";

		internal const string MEMBER_IDAUTHORIZATIONUSER = "IDAuthorizationUser";

		internal const string MEMBER_IDSETTING = "IDSetting";

		internal const string MEMBER_VALUE = "Value";

		
		private ObjectId _id;
		
		private Guid m_ID;
		
		private Guid m_IDFolderReport;
		
		private Guid m_IDAuthorizationUser;
		
		private Guid m_IDSetting;
		
		private string m_Value;
		
		public static string Property_ID { get { return MEMBER_ID; } } 
		public static string Property_IDFolderReport { get { return MEMBER_IDFOLDERREPORT; } } 
		public static string Property_IDAuthorizationUser { get { return MEMBER_IDAUTHORIZATIONUSER; } } 
		public static string Property_IDSetting { get { return MEMBER_IDSETTING; } } 
		public static string Property_Value { get { return MEMBER_VALUE; } } 
		
		/// <summary>
		/// Lists the column names this object reads and writes. The same constants index the
		/// DataRow in RefreshMember and the DataTable in UpdateMember.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection { MEMBER_ID, MEMBER_IDFOLDERREPORT, MEMBER_IDAUTHORIZATIONUSER, MEMBER_IDSETTING, MEMBER_VALUE };
		}
		
	

	
		protected internal ReportingBookUserSetting(DataCollectionBase<ReportingBookUserSetting> Parent, bool ReadOnly) : base(Parent, ReadOnly) {}
    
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
			return OBJECTGROUP_SSO;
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
		}
		protected override bool MakeNameUnique()
		{
			return false;
		}
		
		/// <summary>
		/// Resets every data field except m_ID, so the object keeps its identity after clearing.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDFolderReport = Guid.Empty;
			m_IDAuthorizationUser = Guid.Empty;
			m_IDSetting = Guid.Empty;
			m_Value = null;
		}
		/// <summary>
		/// Returns false, and accordingly LoadLazy and FreeUnchangedLazyProperties do nothing for
		/// this type.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
			// A DBNull user column is stored as Guid.Empty, the same marker UpdateMember turns
			// back into DBNull.
			if (!(dr[MEMBER_IDAUTHORIZATIONUSER] is DBNull))
			{
				m_IDAuthorizationUser = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONUSER].ToString());
			}
			else
			{
				m_IDAuthorizationUser = Guid.Empty;
			}
			m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
			if (!(dr[MEMBER_VALUE] is DBNull))
			{
				m_Value = (string)dr[MEMBER_VALUE];
			}
			else
			{
				m_Value = null;
			}
		}
		/// <summary>
		/// Positions come from IndexOf on the table's columns, so arr must be laid out to match
		/// dt's columns.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
			if (m_IDAuthorizationUser == Guid.Empty)
			{
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONUSER)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONUSER)] = m_IDAuthorizationUser;
			}
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
		}
		protected override void UpdateMemberFinished()
		{
		}
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
		}
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{

			
		}
		
		/// <summary>
		/// Writes only this object: a valid object that is checked out or new is updated, and false
		/// comes back only when Update fails. The recursive flag is not used here.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{	
			if(this.IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
					{
						return false;
					}
				}
				
			}
			return true;
		}
		public Guid ID
		{
			get { return m_ID; }
		}
		
		/// <summary>
		/// Created from m_ID on first read and cached in _id, and it is not rebuilt if m_ID changes
		/// later.
		/// </summary>
		public ObjectId Oid
		{
			get
			{
				return _id ?? (_id = new ObjectId(m_ID));
			}
		}
		
		/// <summary>
		/// Each read calls the factory again instead of caching the result.
		/// </summary>
		public ReportingBookUserSettingHistories History
		{	
			get
			{
				ReportingBookUserSettingHistories His = this.Root().Factory.CreateReportingBookUserSettingHistories(this.Root(), this);
				return His;
			}
		}
		
		/// <summary>
		/// IDFolderReport
		/// </summary>
		public Guid IDFolderReport
		{ 
			get
			{
				this.OnAccess();
				return m_IDFolderReport; 
			}
			set 
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					m_IDFolderReport = value;
					// After storing the ID, if the referenced book resolves and its
					// ReportingBookUserSettings collection is not the current Parent, the move is
					// logged and the object is placed into that collection. An ID that resolves to
					// no book leaves Parent unchanged.
					if(this.FolderReport != null)
					{
					if (!(this.Parent.Equals(this.FolderReport.ReportingBookUserSettings)))
					{
					global::ZalneZa.Common.Application.ApplicationContext.Log.Debug(this.GetType(), 101, "ReportingBookUserSetting {0} is changing Parent to {1}", new object[] { this.Identification(), FolderReport.Identification()});
						Parent = this.FolderReport.ReportingBookUserSettings;
					}
					}	
					SetChanged();
				}
			}
		}
		
		public ReportingBook FolderReport
		{ 
			get
			{
				// Looks the ID up in the root's cache first. On a miss it loads a collection
				// filtered by WC_PREFIX plus the upper-cased Guid text and indexes it by the ID.
				// Guid.Empty yields null.
				if (m_IDFolderReport != Guid.Empty)
				{
					ITreeBase O = this.Root().Cache.GetObject(m_IDFolderReport);
					if (O is ReportingBook)
					{
						return (ReportingBook)O;
					}
					else
					{
						ReportingBooks Child = this.Root().Factory.CreateReportingBooks(null, this.IsReadOnly);
						Child.Init(WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'");
						return Child[m_IDFolderReport];
					}
				}
				return null;
			}
		}
		
		/// <summary>
		/// Raw access to the user ID that skips OnAccess, CanChange and SetChanged, so assigning it
		/// internally does not mark the object changed.
		/// </summary>
		public Guid AuthorizationUserID
		{
			get{ return m_IDAuthorizationUser;}
			internal set{m_IDAuthorizationUser = value;}			
		}	
		
		public AuthorizationObject AuthorizationUser
		{ 
			get
			{
				this.OnAccess();
				if (m_IDAuthorizationUser != Guid.Empty)
				{
					ITreeBase O = this.Root().Cache.GetObject(m_IDAuthorizationUser);
					if (O is AuthorizationObject)
					{
						return (AuthorizationObject)O;
					}
					else
					{
						AuthorizationObjects Child = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
						Child.Init(WC_PREFIX + "ID='" + m_IDAuthorizationUser.ToString().ToUpper() + "'");
						return Child[m_IDAuthorizationUser];
					}
				}
				return null;
			}
			set 
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					// A null user or one from a different root both clear the link to Guid.Empty,
					// unlike the Setting setter, which throws in both cases.
					if (value != null)
					{
					if (this.Root() == value.Root())
					{
							m_IDAuthorizationUser = value.Identification();
					}
					else
					{
						m_IDAuthorizationUser = Guid.Empty;

					}
					
					}
					else
					{
						m_IDAuthorizationUser = Guid.Empty;

					}
					SetChanged();
				}
			}
		}
		
		public Guid SettingID 
		{ 
			get {return m_IDSetting;}
			internal set{m_IDSetting = value;}			
		}
		public Setting Setting
		{ 
			get
			{
				this.OnAccess();
				// Setting is required: an empty ID throws EmptyMemberPropertyException instead of
				// returning null as the other lookups do.
				if (m_IDSetting != Guid.Empty)
				{
					ITreeBase O = this.Root().Cache.GetObject(m_IDSetting);
					if (O is Setting)
					{
						return (Setting)O;
					}
					else
					{
						Settings Child = this.Root().Factory.CreateSettings(null, this.IsReadOnly);
						Child.Init(WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'");
						return Child[m_IDSetting];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting");
				}
			}
			set 
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					// A setting from another root throws InconsistentMemberPropertyException
					// carrying both CosID values, and null throws DWCoreEmptyArgumentException.
					// SetChanged runs only after a successful assignment.
					if (value != null)
					{
					if (this.Root() == value.Root())
					{
							m_IDSetting = value.Identification();
					}
					else
					{
						throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root().CosID, value.Root().CosID);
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
		/// Value
		/// </summary>
		public string Value
		{ 
			get
			{
				this.OnAccess();
				return m_Value; 
			}
			set 
			{
				// With AllowSetterToRefreshMember set on the root, OnAccess runs before the
				// CanChange check. The IDFolderReport, AuthorizationUser and Setting setters
				// follow the same order.
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (this.CanChange(true))
				{
					m_Value = value;
					SetChanged();
				}
			}
		}
    

    }
}
