/*
 * Maps one row of a reporting folder permission table onto an object holding four Guids: its own
 * key plus the keys of a reporting folder, an authorization object and a permission. RefreshMember
 * loads those columns from a DataRow, and UpdateMember writes them into a value array by column
 * position, using the names that DataMembers lists. Each foreign key has a raw Guid property with
 * an internal setter and an object property. The getter resolves the key through the root cache or
 * a one-row query, and the setter checks the value's root before storing its key. There is no
 * child collection, so saving touches only this row.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Specialized;

using ZalneZa.Common;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This class represents an instance and a row of the following SQL-Server table:
	/// <br>[ReportingFolderUserPermission]</br>
	/// </summary>
	public class ReportingFolderUserPermission : DataObjectBase
	{
		#region consts

		internal const string CLASSNAME		= "ReportingFolderUserPermission";
		/// <summary>
		/// ObjectType and ObjectName both report this value rather than CLASSNAME.
		/// </summary>
		internal const string OBJECT_TYPE	= "ReportingObjectUserPermission";
		internal const bool OBJECTGROUP_SSO	= false;


		internal const string MEMBER_ID							= "ID";											//PK
  		/// <summary>
  		/// The column is named IDFolderReport but backs the ReportingFolderID and ReportingFolder
  		/// properties.
  		/// </summary>
  		internal const string MEMBER_IDFOLDERREPORT						= "IDFolderReport";  		//FK
		internal const string MEMBER_IDAUTHORIZATIONOBJECT						= "IDAuthorizationObject";  		//FK
		internal const string MEMBER_IDPERMISSION						= "IDPermission";  		//FK




		#endregion consts

		private System.Guid m_ID;
		private System.Guid m_IDFolderReport;
		private System.Guid m_IDAuthorizationObject;
		private System.Guid m_IDPermission;

        #region properties
        public static string Property_ID {get{return MEMBER_ID;}}
        public static string Property_IDFolderReport {get{return MEMBER_IDFOLDERREPORT;}}
        public static string Property_IDAuthorizationObject {get{return MEMBER_IDAUTHORIZATIONOBJECT;}}
        public static string Property_IDPermission {get{return MEMBER_IDPERMISSION;}}
		#endregion properties
		/// <summary>
		/// RefreshMember and UpdateMember use these same four names, so adding a column means
		/// changing all three places.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection
			{
				MEMBER_ID,
				MEMBER_IDFOLDERREPORT,
				MEMBER_IDAUTHORIZATIONOBJECT,
				MEMBER_IDPERMISSION,
			};
		}

		#region constructor
		protected internal ReportingFolderUserPermission(DataCollectionBase<ReportingFolderUserPermission> Parent, bool ReadOnly)
			: base(Parent, ReadOnly) {
		}
		#endregion constructor

		#region	identification

		public override System.Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification(System.Guid ID)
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

		#endregion	identification

		#region object type

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		#endregion object type

		#region namework

		/// <summary>
		/// Has no collections to refresh, so the method returns in both cases.
		/// </summary>
		protected override void RefreshCollections()
		{
			if( ID == System.Guid.Empty ) return;
		}

		/// <summary>
		/// uniquifying the name member
		/// </summary>
		/// <returns>NameIsUnique</returns>
		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Clear the object.
		/// </summary>
		protected internal override void Clear()
		{
			// Resets the three foreign keys to Guid.Empty; m_ID is left to whatever base.Clear
			// does.
			base.Clear();
			m_IDFolderReport = System.Guid.Empty;
			m_IDAuthorizationObject = System.Guid.Empty;
			m_IDPermission = System.Guid.Empty;

		}

		#endregion namework

		#region base implementation

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Each column goes through ToString before conversion, so the row must contain all four
		/// columns listed in DataMembers.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());

		}

		/// <summary>
		/// Values land at their column's index in dt. DataColumnCollection.IndexOf gives -1 for a
		/// missing column, so dt must hold all four.
		/// </summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
			arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;

		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			if (this.IsValid) { }
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Saves only a valid object that is checked out or new, and returns false if that save
		/// fails. There is no child collection to save after it.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
				{
					if (!this.Update(throwException)) return false;
				}
			}
			return true;
		}

		#endregion base implementation


 		/// <summary>
 		/// Primary key: ID
		/// </summary> 
        public System.Guid ID { get { return m_ID; }}

        /// <summary>
        /// Built once from m_ID on first read and then reused for every later read.
        /// </summary>
        private ZalneZa.Common.ObjectId _id; // lazy init for performance
        public ZalneZa.Common.ObjectId Oid { get { return _id ?? (_id = new ObjectId(m_ID)); } }


		/// <summary>
		/// Asks the factory for a new history collection on each read; nothing is kept on this
		/// object.
		/// </summary>
		public ReportingFolderUserPermissionHistories History 
		{
			get
			{
				ReportingFolderUserPermissionHistories histories = this.Root().Factory.CreateReportingFolderUserPermissionHistories(this.Root(), this);
				return histories;
			}
		}

 		/// <summary>
 		/// Foreign key: 
		/// </summary> 
		public System.Guid ReportingFolderID 
		{
			get {
				return m_IDFolderReport;
			}
			// Stores the key directly, without the CanChange check or SetChanged call done by the
			// ReportingFolder setter.
			internal set {
				m_IDFolderReport = value;
			}
		}
		/// <summary>
		/// Dynamic parent group: ReportingFolder
		/// </summary>
		public ReportingFolder ReportingFolder
		{
			// A cached object of type ReportingFolder is returned directly. Otherwise a folder
			// collection is queried for the one row whose ID equals the upper-cased key, and its
			// Guid indexer result is returned. An empty key throws.
			get 
			{
				if( m_IDFolderReport != System.Guid.Empty )
				{
					// cache lookup
                    var obj = this.Root().Cache.GetObject(m_IDFolderReport);
					if ( obj is ReportingFolder )
					{
						return (ReportingFolder)obj;
					}

					// create lookup
					var coll = Root().Factory.CreateReportingFolders(null, IsReadOnly);
					coll.Init( WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'" );
					return coll[m_IDFolderReport];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingFolder");
			}
			// OnAccess runs first only when the root allows it. If CanChange(true) is false the
			// value is ignored. A null value or one from a different root throws, and only a
			// stored key leads to SetChanged.
			set
			{
				if( Root().AllowSetterToRefreshMember ) OnAccess();
				if( CanChange( true ) )
				{
					if ( value != null )
					{
						if( this.Root() == value.Root() ) 
						{
							m_IDFolderReport = value.Identification();
						} 
						else 
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ReportingFolder");
					}
					SetChanged();
				}
			}
		}

 		/// <summary>
 		/// Foreign key: 
		/// </summary> 
		public System.Guid AuthorizationObjectID 
		{
			get {
				return m_IDAuthorizationObject;
			}
			// Unchecked direct write, as with ReportingFolderID.
			internal set {
				m_IDAuthorizationObject = value;
			}
		}
		/// <summary>
		/// Dynamic parent group: AuthorizationObject
		/// </summary>
		public AuthorizationObject AuthorizationObject
		{
			// Same cache-then-query resolution as ReportingFolder, against the authorization
			// object collection; an empty key throws.
			get 
			{
				if( m_IDAuthorizationObject != System.Guid.Empty )
				{
					// cache lookup
                    var obj = this.Root().Cache.GetObject(m_IDAuthorizationObject);
					if ( obj is AuthorizationObject )
					{
						return (AuthorizationObject)obj;
					}

					// create lookup
					var coll = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
					coll.Init( WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'" );
					return coll[m_IDAuthorizationObject];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
			}
			// Same checks as the ReportingFolder setter: null or another root throws, and a stored
			// key is followed by SetChanged.
			set
			{
				if( Root().AllowSetterToRefreshMember ) OnAccess();
				if( CanChange( true ) )
				{
					if ( value != null )
					{
						if( this.Root() == value.Root() ) 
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
 		/// Foreign key: 
		/// </summary> 
		public System.Guid PermissionID 
		{
			get {
				return m_IDPermission;
			}
			// Unchecked direct write, as with the other key setters.
			internal set {
				m_IDPermission = value;
			}
		}
		/// <summary>
		/// Dynamic parent group: Permission
		/// </summary>
		public Permission Permission
		{
			// Same cache-then-query resolution, against the permission collection; an empty key
			// throws.
			get 
			{
				if( m_IDPermission != System.Guid.Empty )
				{
					// cache lookup
                    var obj = this.Root().Cache.GetObject(m_IDPermission);
					if ( obj is Permission )
					{
						return (Permission)obj;
					}

					// create lookup
					var coll = Root().Factory.CreatePermissions(null, IsReadOnly);
					coll.Init( WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'" );
					return coll[m_IDPermission];
				}
				throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
			}
			// Same checks as the other object setters; the permission's key is stored and
			// SetChanged follows.
			set
			{
				if( Root().AllowSetterToRefreshMember ) OnAccess();
				if( CanChange( true ) )
				{
					if ( value != null )
					{
						if( this.Root() == value.Root() ) 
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

	}
}
