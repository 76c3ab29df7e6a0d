using System;
using System.Data;
using System.Collections.Specialized;
using System.ComponentModel;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
	#region Enums

	#endregion Enums

	/// <summary>
	/// <c>ReportingReportUserSetting</c> class is used to handle a user setting of a report.
	/// </summary>
	/// <seealso cref="AlnoLix.ServerAPI.DataObjectBase"/>
	public class ReportingReportUserSetting : DataObjectBase
	{

		#region static members

		/// <summary>
		/// Class Name
		/// </summary>
		internal const string CLASSNAME = "ReportingReportUserSetting";
		
		/// <summary>
		/// Returns the object type. Returns the same value as the function <c>ObjectType</c>.
		/// </summary>
		internal const string OBJECT_TYPE = "ReportingObjectUserSetting";
		
		/// <summary>
		/// Indicates if the object is validated by Single Sign On.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;

		#endregion static members

		#region member names
		
		/// <summary>
		/// Enterprise member: ID.
		/// </summary>
		internal const string MEMBER_ID = "ID";

		/// <summary>
		/// Enterprise member: IDFolderReport.
		/// </summary>
		internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";

		/// <summary>
		/// Enterprise member: IDAuthorizationUser.
		/// </summary>
		internal const string MEMBER_IDAUTHORIZATIONUSER = "IDAuthorizationUser";

		/// <summary>
		/// Enterprise member: IDSetting.
		/// </summary>
		internal const string MEMBER_IDSETTING = "IDSetting";

		/// <summary>
		/// Enterprise member: Value.
		/// </summary>
		internal const string MEMBER_VALUE = "Value";
		
		#endregion member names

		#region Private Members

		/// <summary>
		/// ID private member
		/// </summary>
		private Guid m_ID;

		/// <summary>
		/// IDFolderReport private member
		/// </summary>
		private Guid m_IDFolderReport;

		/// <summary>
		/// IDAuthorizationUser private member
		/// </summary>
		private Guid m_IDAuthorizationUser;

		/// <summary>
		/// IDSetting private member
		/// </summary>
		private Guid m_IDSetting;

		/// <summary>
		/// Value private member
		/// </summary>
		private string m_Value;

		#endregion Private Members

		#region Public Properties
		
		/// <summary>
		/// Property name by ID
		/// </summary>
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}


		/// <summary>
		/// Property name by IDFolderReport
		/// </summary>
		public static string Property_IDFolderReport
		{
			get
			{
				return MEMBER_IDFOLDERREPORT;
			}
		}


		/// <summary>
		/// Property name by IDAuthorizationUser
		/// </summary>
		public static string Property_IDAuthorizationUser
		{
			get
			{
				return MEMBER_IDAUTHORIZATIONUSER;
			}
		}


		/// <summary>
		/// Property name by IDSetting
		/// </summary>
		public static string Property_IDSetting
		{
			get
			{
				return MEMBER_IDSETTING;
			}
		}


		/// <summary>
		/// Property name by Value
		/// </summary>
		public static string Property_Value
		{
			get
			{
				return MEMBER_VALUE;
			}
		}

		#endregion Public Properties

		#region Constructor

		/// <summary>
		/// It returns the members of the object mapped in a StringCollection.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() { MEMBER_ID, MEMBER_IDFOLDERREPORT, MEMBER_IDAUTHORIZATIONUSER, MEMBER_IDSETTING, MEMBER_VALUE};
		}

		/// <summary>
		/// Constructor
		/// </summary>
		protected internal ReportingReportUserSetting( DataCollectionBase Parent, bool ReadOnly ):base( Parent, ReadOnly ){ }

		#endregion Constructor

		#region Static IdentificationColumn Function


		/// <summary>
		/// Returns the column identificator 
		/// </summary>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}
		
		/// <summary>
		/// Returns the value of SSO static property
		/// </summary>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		/// <summary>
		/// Returns true if the object is a collection of objects from another object.
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		}
		
		#endregion Static IdentificationColumn Function

		#region Metodos de la clase

		#region Public Methods

		/// <summary>
		/// Returns the value of the identification field
		/// </summary>
		public override Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Sets the value of the identification field
		/// </summary>
		internal override void Identification( Guid ID )
		{
			m_ID = ID;
		}

		/// <summary>
		/// Returns a string identifier for the object.
		/// </summary>
		public override string IdentificationName()
		{
			return string.Empty;
		}
		
		/// <summary>
		/// Returns the object type. Returns the same value as the static method <c>ObjectName</c>.
		/// </summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Returns the object type
		/// </summary>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		
		#endregion Public methods


		#region Protected Methods

		/// <summary>
		/// Refresh the members that are cached
		/// </summary>
		protected override void RefreshCollections()
		{
		if ( ID == Guid.Empty) return;
		}

		/// <summary>
		/// Make the name's object unique
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return false;
		}
		
		/// <summary>
		/// Clear all the object members
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDFolderReport = Guid.Empty;
			m_IDAuthorizationUser = Guid.Empty;
			m_IDSetting = Guid.Empty;
			m_Value = null;
		}

		#endregion Protected Methods


		#region Internal Methods
		
		/// <summary>
		/// Support for lazy loading
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Fill the object with data table information
		/// </summary>
		internal override void RefreshMember( DataRow dr)
		{
			// ID, IDFolderReport and IDSetting are read with no DBNull check, so those columns
			// must always hold a value. Only IDAuthorizationUser and Value are nullable.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
			// A NULL user column maps to Guid.Empty. UpdateMember maps Guid.Empty back to NULL, so
			// the round trip is symmetric.
			if ( !(dr[MEMBER_IDAUTHORIZATIONUSER] is DBNull))
				m_IDAuthorizationUser = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONUSER].ToString());
			else
                m_IDAuthorizationUser = Guid.Empty;
			m_IDSetting = DWConvertion.ToGuid(dr[MEMBER_IDSETTING].ToString());
			if ( !( dr[MEMBER_VALUE]is DBNull))
				m_Value = ((string)dr[MEMBER_VALUE]);
			else
				m_Value = null;
		}

		/// <summary>
		/// Update the database
		/// </summary>
		protected override void UpdateMember( DataTable dt, ref object[] arr)
		{
			// Each column is located by name. A missing column makes IndexOf return -1, and the
			// array write then throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
			if ( m_IDAuthorizationUser == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONUSER)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONUSER)] = m_IDAuthorizationUser;
			arr[dt.Columns.IndexOf(MEMBER_IDSETTING)] = m_IDSetting;
			arr[dt.Columns.IndexOf(MEMBER_VALUE)] = m_Value;
		}

		/// <summary>
		/// Shows the UpdateMember function has update the object
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>
		/// Lazy loading functionality
		/// </summary>
		protected override void LoadLazy( DataRow dr, bool refresh )
		{
			if ( !this.IsValid) return;
		}
		
		protected override void FreeUnchangedLazyProperties( bool recursive)
		{
		}
		
		/// <summary>
		/// Only a valid member that is new or checked out is written. Every other state counts as
		/// success. False comes only from a failed Update.
		/// </summary>
		internal override bool UpdateWithChildCollections( bool recursive, bool throwException)
		{
			if ( this.IsValid)
			{
				if ( this.IsCheckedout || this.IsNew)
				{
					if ( !this.Update(throwException))
						return false;
				}
			}
			return true;
		}
		#endregion Internal Methods


		#region Agregaciones

		#endregion Agregaciones

		#endregion Metodos de la clase


		#region Interface Members

		/// <summary>
		/// ID
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		} 
      
		/// <summary>
		/// finds out the Object's Parent object.
		/// </summary>
		public ReportingReportUserSettings Parent
		{
			get
			{
				 OnAccess();
				return (ReportingReportUserSettings)m_Parent;
			}
		}

		/// <summary>
		/// finds out History's object.
		/// </summary>
		public ReportingReportUserSettingHistories History
		{
			get
			{
				// A new history collection is built on every access. Keep a reference rather than
				// reading the property repeatedly.
				ReportingReportUserSettingHistories coll = Root().Factory.CreateReportingReportUserSettingHistories( Root(), this);
				return coll;
			}
		}

		/// <summary>
		/// IDFolderReport.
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
				// When CanChange is false the assignment is silently ignored. Nothing is stored
				// and the member is not marked changed.
				if ( Root().AllowSetterToRefreshMember) OnAccess();
				if ( CanChange( true))
				{
					m_IDFolderReport = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// finds out Object's FolderReport.
		/// </summary>
		public ReportingReport FolderReport 
		{ 
			get 
			{ 
				OnAccess();
				// The cache is checked first. On a miss, a one-row query by the upper-cased id
				// loads the report. An empty id returns null.
				if( m_IDFolderReport != Guid.Empty )
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDFolderReport);
					if( obj is ReportingReport )
						return (ReportingReport)obj;
					ReportingReports				coll = Root().Factory.CreateReportingReports(null, IsReadOnly);
					coll.Init( WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'" );
					// An id that cannot be found yields null or throws, depending on the root's
					// IndexerThrowsException.
					return coll[m_IDFolderReport];
				}
				return null; 
			} 
		}

		/// <summary>
		/// AuthorizationUser.
		/// </summary>
		public Guid AuthorizationUserID
		{
			get 
			{ 
				return m_IDAuthorizationUser;
			}
			// This setter skips OnAccess, CanChange and SetChanged. It is an internal raw
			// assignment that does not mark the member for saving.
			internal set
			{
				m_IDAuthorizationUser = value;
			}
		}

		/// <summary>
		/// finds out Object's AuthorizationUser.
		/// </summary>
		public AuthorizationObject AuthorizationUser 
		{ 
			get 
			{ 
				OnAccess();
				if( m_IDAuthorizationUser != Guid.Empty )
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDAuthorizationUser);
					if( obj is AuthorizationObject )
						return (AuthorizationObject)obj;
					AuthorizationObjects				coll = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
					coll.Init( WC_PREFIX + "ID='" + m_IDAuthorizationUser.ToString().ToUpper() + "'" );
					return coll[m_IDAuthorizationUser];
				}
				return null; 
			} 
			set
			{
				if ( Root().AllowSetterToRefreshMember) OnAccess();
				if ( CanChange( true))
				{
					if ( value != null)
					{
						// A user from a different DataServer root is stored as an empty id instead
						// of being rejected. This differs from Setting, which throws in the same
						// case.
						if ( Root() == value.Root())
							m_IDAuthorizationUser = value.Identification();
						else
							m_IDAuthorizationUser = Guid.Empty;
					}
					else m_IDAuthorizationUser = Guid.Empty;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Setting.
		/// </summary>
		public Guid SettingID
		{
			get 
			{ 
				return m_IDSetting;
			}
			internal set
			{
				m_IDSetting = value;
			}
		}

		/// <summary>
		/// finds out Object's Setting.
		/// If empty an exception is thrown.
		/// </summary>
		public Setting Setting 
		{ 
			get 
			{ 
				OnAccess();
				if( m_IDSetting != Guid.Empty )
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDSetting);
					if( obj is Setting )
						return (Setting)obj;
					Settings				coll = Root().Factory.CreateSettings(null, IsReadOnly);
					coll.Init( WC_PREFIX + "ID='" + m_IDSetting.ToString().ToUpper() + "'" );
					return coll[m_IDSetting];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Setting" ); 
			} 
			set
			{
				if ( Root().AllowSetterToRefreshMember) OnAccess();
				if ( CanChange( true))
				{
					if ( value != null)
					{
						// A setting from another root is rejected with an exception naming both
						// roots' CosID values.
						if ( Root() == value.Root())
							m_IDSetting = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID );
					}
					else throw new DWCoreEmptyArgumentException("Setting" );
					SetChanged();
				}
			}
		}

		/// <summary>
		/// The text writen into the table belonging to the value field.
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
				if ( Root().AllowSetterToRefreshMember) OnAccess();
				if ( CanChange( true))
				{
					m_Value = value;
					SetChanged();
				}
			}
		}
		#endregion Interface Members
	}

}
