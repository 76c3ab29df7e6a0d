using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Link row that ties a reporting role to an authorization object. Its object type string is
    /// ModelRoleAuthorizationObject, which differs from the class name.
    /// </summary>
    public class ReportingRoleAuthorizationObject : DataObjectBase
    {
        internal const string CLASSNAME = "ReportingRoleAuthorizationObject";
        #region Attributes

        /// <summary>
        /// This is what ObjectType and ObjectName return, so code that checks the type must use
        /// this value and not CLASSNAME.
        /// </summary>
        internal const string OBJECT_TYPE = "ModelRoleAuthorizationObject";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDROLE = "IDRole";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";

        private ObjectId _id;
        private System.Guid m_ID;
        private System.Guid m_IDRole;
        private System.Guid m_IDAuthorizationObject;

        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDRole { get { return MEMBER_IDROLE; } }
        public static string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }

        #endregion

#region Framework
        /// <summary>
        /// Column names read and written by RefreshMember and UpdateMember; new persisted fields
        /// must be listed here.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new System.Collections.Specialized.StringCollection { MEMBER_ID, MEMBER_IDROLE, MEMBER_IDAUTHORIZATIONOBJECT };
        }
      
        // create constructor
        protected internal ReportingRoleAuthorizationObject(DataCollectionBase Parent, bool ReadOnly)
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
        /// Base state is cleared first; after that both navigation getters throw
        /// EmptyMemberPropertyException until the guids are set again.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_IDRole = Guid.Empty;
            this.m_IDAuthorizationObject = Guid.Empty;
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
            this.m_IDRole = dr[MEMBER_IDROLE].ToString().ToGuid();
            this.m_IDAuthorizationObject = dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString().ToGuid();
        }
        /// <summary>
        /// Values go into slots found by column name, so the array must match the table's columns.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = this.m_IDRole;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = this.m_IDAuthorizationObject;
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
        public AlnoLix.Tree.ReportingRoleAuthorizationObjectHistories History
        {
           get
           {
              ReportingRoleAuthorizationObjectHistories col = this.Root().Factory.CreateReportingRoleAuthorizationObjectHistories
                  (this.Root(), this);
              return col; 
           }
        }	

        #endregion

        #region OID's

        #region ReportingRoleID

        /// <summary>
        /// this.Cache pattern applies to accessing other tree object relationship 
        /// use .Oid to get the value out of the member.
        /// </summary>
        public System.Guid ReportingRoleID
        {
            // The raw role guid, with no lookup and no access check.
            get { return m_IDRole; }
            internal  set { m_IDRole = value; }
        }
        #endregion

        #region ReportingRole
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
        public AlnoLix.Tree.ReportingRole ReportingRole
        {
            get
            {
				// An empty guid means no role is linked, and the getter throws below.
				if( m_IDRole != System.Guid.Empty)
				{
					// The root cache is tried first; on a miss the role is loaded through a
					// collection filtered on the ID.
					ITreeBase objCached = this.Root().Cache.GetObject(m_IDRole);
					if (objCached is ReportingRole)
						return (ReportingRole)objCached;
					else 
					{
						ReportingRoles tmp = this.Root().Factory.
						CreateReportingRoles(null, this.IsReadOnly);
		
						tmp.Init(WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
						// The cast makes the base collection's guid indexer the one that is used.
						return ((DataCollectionBase<ReportingRole>)tmp)[m_IDRole];
					}
				}
                throw new EmptyMemberPropertyException(this.ObjectType(), 
					this.Identification(), "ReportingRole");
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
                            // Only the guid is stored, and only when the role belongs to the same
                            // root.
                            m_IDRole = value.Identification();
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
                        throw new DWCoreEmptyArgumentException("ReportingRole");
                    }
                    // Marks the object dirty for the next update.
                    this.SetChanged();
                }
            }
        }
        #endregion

        #region AuthorizationObjectID

        /// <summary>
        /// this.Cache pattern applies to accessing other tree object relationship 
        /// use .Oid to get the value out of the member.
        /// </summary>
        public System.Guid AuthorizationObjectID
        {
            // The raw guid, with no lookup.
            get { return m_IDAuthorizationObject; }
            internal  set { m_IDAuthorizationObject = value; }
        }
        #endregion

        #region AuthorizationObject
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
        public AlnoLix.Tree.AuthorizationObject AuthorizationObject
        {
            get
            {
				// An empty guid means no authorization object is linked, and the getter throws
				// below.
				if( m_IDAuthorizationObject != System.Guid.Empty)
				{
					// The root cache is tried first; on a miss the object is loaded through a
					// filtered collection using the upper-case ID.
					ITreeBase objCached = this.Root().Cache.GetObject(m_IDAuthorizationObject);
					if (objCached is AuthorizationObject)
						return (AuthorizationObject)objCached;
					else 
					{
						AuthorizationObjects tmp = this.Root().Factory.
						CreateAuthorizationObjects(null, this.IsReadOnly);
		
						tmp.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
						return tmp[m_IDAuthorizationObject];
					}
				}
                throw new EmptyMemberPropertyException(this.ObjectType(), 
					this.Identification(), "AuthorizationObject");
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
                            // An object from another root is refused below.
                            m_IDAuthorizationObject = value.Identification();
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
                        throw new DWCoreEmptyArgumentException("AuthorizationObject");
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
