using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Properties;
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Link row that ties a reporting role permission to a registered application. Its object type
    /// string, RegisterredModelRolePermission, differs from the class name.
    /// </summary>
    public class ReportingRegisterredRolePermission : DataObjectBase
    {
        internal const string CLASSNAME = "ReportingRegisterredRolePermission";
        #region Attributes

        /// <summary>
        /// This is what ObjectType and ObjectName return; code that checks the type must use this
        /// value and not CLASSNAME.
        /// </summary>
        internal const string OBJECT_TYPE = "RegisterredModelRolePermission";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDROLEPERM = "IDRolePerm";
        internal const string MEMBER_IDREGISTERREDAPPLICATION = "IDRegisterredApplication";

        private ObjectId _id;
        private System.Guid m_ID;
        private System.Guid m_IDRolePerm;
        private System.Guid m_IDRegisterredApplication;

        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDRolePerm { get { return MEMBER_IDROLEPERM; } }
        public static string Property_IDRegisterredApplication { get { return MEMBER_IDREGISTERREDAPPLICATION; } }

        #endregion

#region Framework
        /// <summary>
        /// Column names read and written by RefreshMember and UpdateMember; new persisted fields
        /// must be listed here.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new System.Collections.Specialized.StringCollection { MEMBER_ID, MEMBER_IDROLEPERM, MEMBER_IDREGISTERREDAPPLICATION };
        }
      
        // create constructor
        protected internal ReportingRegisterredRolePermission(DataCollectionBase<ReportingRegisterredRolePermission> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        public override System.Guid Identification()
        {
            return this.m_ID;
        }
        internal override void Identification(System.Guid ID)
        {
            this.m_ID = ID;
        }
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }
        /// <summary>
        /// False, so this object is not treated as a member of an SSO group.
        /// </summary>
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }
        /// <summary>
        /// True, so instances may sit under more than one kind of parent collection.
        /// </summary>
        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// A link row has no name, so an empty string is returned.
        /// </summary>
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
        /// <summary>
        /// No child collections exist, so refreshing does nothing.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID != System.Guid.Empty)
            {
            }
        }
        protected override bool MakeNameUnique()
        {
            return false;
        }
        /// <summary>
        /// Base state is cleared first; after that both navigation getters throw until the guids
        /// are set again.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_IDRolePerm = Guid.Empty;
            this.m_IDRegisterredApplication = Guid.Empty;
        }
        /// <summary>
        /// False, so every column is loaded at once from the row.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }
        /// <summary>
        /// Each column is read as a string and parsed to a guid.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = dr[MEMBER_ID].ToString().ToGuid();
            this.m_IDRolePerm = dr[MEMBER_IDROLEPERM].ToString().ToGuid();
            this.m_IDRegisterredApplication = dr[MEMBER_IDREGISTERREDAPPLICATION].ToString().ToGuid();
        }
        /// <summary>
        /// Values go into slots found by column name, so the array must match the table's columns.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDROLEPERM)] = this.m_IDRolePerm;
            arr[dt.Columns.IndexOf(MEMBER_IDREGISTERREDAPPLICATION)] = this.m_IDRegisterredApplication;
        }
        protected override void UpdateMemberFinished()
        {
        }
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!this.IsValid) { return; }

        }
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// Only a valid object that is checked out or new is written; anything else returns true
        /// without writing.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

#endregion

#region Members
        public System.Guid ID
        {
            get { return this.m_ID; }
        }

		/// <summary>
		/// Built on first use and then kept, even if m_ID changes later.
		/// </summary>
		public ObjectId Oid {
			get { return _id ?? (_id = new ObjectId(m_ID)); }
		}

        #region History
        /// <summary>
        /// Each read creates a new history collection from the factory.
        /// </summary>
        public AlnoLix.Tree.ReportingRegisterredRolePermissionHistories History
        {
           get
           {
              ReportingRegisterredRolePermissionHistories col = this.Root().Factory.CreateReportingRegisterredRolePermissionHistories
                  (this.Root(), this);
              return col; 
           }
        }	

        #endregion

        #region OID's

        #region ReportingRolePermissionID

        /// <summary>
        /// this.Cache pattern applies to accessing other tree object relationship 
        /// use .Oid to get the value out of the member.
        /// </summary>
        public System.Guid ReportingRolePermissionID
        {
            // The raw permission guid, with no lookup and no access check.
            get { return m_IDRolePerm; }
            internal  set { m_IDRolePerm = value; }
        }
        #endregion

        #region ReportingRolePermission
        /// <summary>
        /// provides access to foriegn object via property, retrieves 
        /// object from collection if available, otherwise creates a 
        /// collection to retrieve and manages object from the collection.
        /// NOTE: - if object doesnt exist the 1st this.Cache is attempted, 
        ///       then the collection is checked if it exits.
        ///       lazy loading is then used.
        ///       If object is retrieved object is strongly kept by the property
        ///       until the next time it is reset.
        /// </summary>
        public AlnoLix.Tree.ReportingRolePermission ReportingRolePermission
        {
            get
            {
				// An empty guid means no permission is linked, and the getter throws below.
				if( m_IDRolePerm != System.Guid.Empty)
				{
					// The root cache is tried first; on a miss the permission is loaded through a
					// collection filtered on the upper-case ID.
					ITreeBase objCached = this.Root().Cache.GetObject(m_IDRolePerm);
					if (objCached is ReportingRolePermission)
						return (ReportingRolePermission)objCached;
					else 
					{
						ReportingRolePermissions tmp = this.Root().Factory.
						CreateReportingRolePermissions(null, this.IsReadOnly);
		
						tmp.Init(WC_PREFIX + "ID='" + m_IDRolePerm.ToString().ToUpper() + "'");
						return tmp[m_IDRolePerm];
					}
				}
                throw new EmptyMemberPropertyException(this.ObjectType(), 
					this.Identification(), "ReportingRolePermission");
            }
            set
            {
                // The object is refreshed first, but only when the root allows setters to do that.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                // When CanChange is false the assignment is dropped without an exception.
                if(CanChange(true))
                {
                    // if a value was provided
                    if (value != null)
                    {
                        //is it in the same root tree
                        if (this.Root() == value.Root())
                        {
                            // Only the guid is stored, and only for an object from the same root.
                            m_IDRolePerm = value.Identification();
                        }
                        else
                        {
                            // throw cross-root exception
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        // throw empty member exception
                        throw new DWCoreEmptyArgumentException("ReportingRolePermission");
                    }
                    // Marks the object dirty for the next update.
                    this.SetChanged();
                }
            }
        }
        #endregion

        #region RegisterredApplicationID

        /// <summary>
        /// this.Cache pattern applies to accessing other tree object relationship 
        /// use .Oid to get the value out of the member.
        /// </summary>
        public System.Guid RegisterredApplicationID
        {
            // The raw application guid, with no lookup.
            get { return m_IDRegisterredApplication; }
            internal  set { m_IDRegisterredApplication = value; }
        }
        #endregion

        #region RegisterredApplication
        /// <summary>
        /// provides access to foriegn object via property, retrieves 
        /// object from collection if available, otherwise creates a 
        /// collection to retrieve and manages object from the collection.
        /// NOTE: - if object doesnt exist the 1st this.Cache is attempted, 
        ///       then the collection is checked if it exits.
        ///       lazy loading is then used.
        ///       If object is retrieved object is strongly kept by the property
        ///       until the next time it is reset.
        /// </summary>
        public AlnoLix.Tree.RegisterredApplication RegisterredApplication
        {
            get
            {
				// An empty guid means no application is linked, and the getter throws below.
				if( m_IDRegisterredApplication != System.Guid.Empty)
				{
					// The root cache is tried first; on a miss the application is loaded through a
					// filtered collection using the upper-case ID.
					ITreeBase objCached = this.Root().Cache.GetObject(m_IDRegisterredApplication);
					if (objCached is RegisterredApplication)
						return (RegisterredApplication)objCached;
					else 
					{
						RegisterredApplications tmp = this.Root().Factory.
						CreateRegisterredApplications(null, this.IsReadOnly);
		
						tmp.Init(WC_PREFIX + "ID='" + m_IDRegisterredApplication.ToString().ToUpper() + "'");
						return tmp[m_IDRegisterredApplication];
					}
				}
                throw new EmptyMemberPropertyException(this.ObjectType(), 
					this.Identification(), "RegisterredApplication");
            }
            set
            {
                // The object is refreshed first, but only when the root allows it.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                // When CanChange is false the assignment is dropped without an exception.
                if(CanChange(true))
                {
                    // if a value was provided
                    if (value != null)
                    {
                        //is it in the same root tree
                        if (this.Root() == value.Root())
                        {
                            // An application from another root is refused below.
                            m_IDRegisterredApplication = value.Identification();
                        }
                        else
                        {
                            // throw cross-root exception
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        // throw empty member exception
                        throw new DWCoreEmptyArgumentException("RegisterredApplication");
                    }
                    // Marks the object dirty for the next update.
                    this.SetChanged();
                }
            }
        }
        #endregion


		#endregion
		#endregion
    }
}
