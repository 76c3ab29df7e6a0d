/*
 * Represents one row that links a permission, an authorization object and a project or model,
 * stored as three Guid fields beside its own ID. RefreshMember reads the four columns from a
 * DataRow, and UpdateMember writes them into a row array by column position, so both depend on the
 * MEMBER_* names. Each object-valued property resolves its Guid on demand, first from the root's
 * cache and otherwise by loading a collection filtered on that ID. Their setters store only the
 * target's Identification, after checking CanChange and that both objects share a root, and then
 * call SetChanged. There are no child collections, and lazy loading is turned off.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.LogAPI;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class ModelUserPermission : DataObjectBase
    {

        /// <summary>
        /// Returned by IsSsoMember.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        internal const string CLASSNAME = "ModelUserPermission";

        /// <summary>
        /// Differs from CLASSNAME. Both ObjectType and the static ObjectName return this value.
        /// </summary>
        internal const string OBJECT_TYPE = "ProjectOrModelUserPermission";
        
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPERMISSION = "IDPermission";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";

        private Guid m_ID;

        private Guid m_IDPermission;

        private Guid m_IDAuthorizationObject;

        private Guid m_IDProjectOrModel;

        #region public properties

    
        /// <summary>
        /// These static properties expose the column names, so callers can refer to a column
        /// without using the constants.
        /// </summary>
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
    
        #endregion

        /// <summary>
        /// Lists all four column names in the same order as the fields.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() {MEMBER_ID,MEMBER_IDPERMISSION,MEMBER_IDAUTHORIZATIONOBJECT,MEMBER_IDPROJECTORMODEL};
        }

        protected internal ModelUserPermission ( DataCollectionBase Parent, bool ReadOnly ) : base ( Parent, ReadOnly ) {}

        #region public members
        /// <summary>
        /// Returns the identification.
        /// </summary>
        public override Guid Identification ()
        {

            return m_ID;
        }

        /// <summary>
        /// Sets only m_ID, with none of the CanChange or SetChanged handling that the public
        /// setters use.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            this.m_ID = ID;
        }
        internal override string IdentificationColumn()
        {
                   
            return MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return ModelUserPermission.OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Returns the identification name.
        /// </summary>
        public override string IdentificationName()
        {
            // No column holds a name, so the identification name is always empty.
            return String.Empty;
        }
        /// <summary>
        /// Returns object type. 
        /// </summary>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }
        /// <summary>
        /// Returns object type. 
        /// </summary>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique()
        {
            // do not override this
            return false;
        }

        /// <summary>
        /// After base.Clear, the three link ids are reset to Guid.Empty while m_ID is kept, so the
        /// object keeps its identity.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
                
                this.m_IDPermission = Guid.Empty;
                
                this.m_IDAuthorizationObject = Guid.Empty;
                
                this.m_IDProjectOrModel = Guid.Empty;
                
        }

        #endregion

        #region internal members

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        internal override void RefreshMember ( DataRow dr )
        {
            // Each column is read as a string and converted with DWConvertion.ToGuid; m_ID is
            // overwritten from the row as well.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
                
                m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
                
                m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
                
                m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
                
        }

        protected override void UpdateMember ( DataTable dt, ref object[] arr ) 
        {
            // Each value goes to the slot given by dt.Columns.IndexOf. A name missing from dt
            // gives -1, which makes the array write throw IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
            
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
            
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
            
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy ( DataRow dr, bool refresh )
        {
            //DO NOT ELIMINATE THIS
            if (false == IsValid)
            {}
        }

        protected override void FreeUnchangedLazyProperties ( bool recursive ) 
        {
        }
        /// <summary>
        /// Update runs only for a valid object that is checked out or new. The method returns false
        /// only when that Update fails, and returns true when the object is invalid or unchanged.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
			// This shouldn't be necessary since a member never have child 
            // collections inside. Even the member be child of other generics or 
            // specifics collections.
			if ( IsValid )
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException)) return false;
				}
			}
	        return true;
        }
    
        #endregion

        public Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        /// <summary>
        /// Calls OnAccess, then casts m_Parent to the ModelUserPermissions collection.
        /// </summary>
        public AlnoLix.Tree.ModelUserPermissions Parent
        {
            get
            {
                OnAccess();
                return (AlnoLix.Tree.ModelUserPermissions)m_Parent;
            }
        }
	    ///<summary>
        ///Allow access to this entity's history.
        ///</summary>
        public AlnoLix.Tree.ModelUserPermissionHistories History
        {
            get
            {
                // A new history collection is built through the factory on every read; nothing is
                // cached here.
                AlnoLix.Tree.ModelUserPermissionHistories h = this.Root().Factory.CreateModelUserPermissionHistories(this.Root(), this);
                return h;
            }
        }
    
        /// <summary>
        /// The internal setter writes the field directly, without CanChange or SetChanged, unlike
        /// the Permission setter.
        /// </summary>
        public Guid PermissionID
        {
            get
            {
                return m_IDPermission;
            }
            internal set
            {
                 m_IDPermission = value;
            }
        }

        public AlnoLix.Tree.Permission Permission
        {
            get
            {
                // An empty id throws EmptyMemberPropertyException rather than returning null.
                if ( m_IDPermission != Guid.Empty )
                {
                    // A cached object is used only when it actually is a Permission.
                    ITreeBase obj = this.Root().Cache.GetObject(m_IDPermission);
                    if (obj is AlnoLix.Tree.Permission)
                    {
                        return (AlnoLix.Tree.Permission)obj;
                    }
                    // The fallback collection follows this object's IsReadOnly and is filtered on
                    // the upper-case id, giving WC_PREFIX followed by ID='<GUID>'. Its Guid
                    // indexer then returns null or throws, depending on the root's
                    // IndexerThrowsException.
                    AlnoLix.Tree.Permissions cln = this.Root().Factory.CreatePermissions(null, IsReadOnly);
                    cln.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
                    return cln[m_IDPermission];
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Permission");
                }
            }

            set
            {
                // OnAccess runs first only when the root allows setters to refresh the member.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                // When CanChange(true) returns false, the value is left unchanged and SetChanged
                // is not called.
                if ( CanChange(true)) 
                {
                    if ( value != null )
                    {  
                        // The two roots are compared with ==, and a mismatch throws with both
                        // CosID values.
                        if ( this.Root() == value.Root() )
                        {   // the member is in same server and database of this collection
                            m_IDPermission = value.Identification();
                        }
                        else
                        {   // the member is not in same server and database of this collection
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        // A null value throws instead of clearing the link.
                        throw new DWCoreEmptyArgumentException("Permission");
                    }
                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// Like PermissionID, the internal setter writes the field without change tracking.
        /// </summary>
        public Guid AuthorizationObjectID
        {
            get
            {
                return m_IDAuthorizationObject;
            }
            internal set
            {
                 m_IDAuthorizationObject = value;
            }
        }

        /// <summary>
        /// Follows the same cache-then-query lookup as Permission, but uses AuthorizationObjects.
        /// </summary>
        public AlnoLix.Tree.AuthorizationObject AuthorizationObject
        {
            get
            {
                if ( m_IDAuthorizationObject != Guid.Empty )
                {
                    ITreeBase obj = this.Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (obj is AlnoLix.Tree.AuthorizationObject)
                    {
                        return (AlnoLix.Tree.AuthorizationObject)obj;
                    }
                    AlnoLix.Tree.AuthorizationObjects cln = this.Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
                    cln.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                    return cln[m_IDAuthorizationObject];
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AuthorizationObject");
                }
            }

            // Applies the same checks as the Permission setter, in the same order: optional
            // OnAccess, CanChange, null, then same root.
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if ( CanChange(true)) 
                {
                    if ( value != null )
                    {  
                        if ( this.Root() == value.Root() )
                        {   // the member is in same server and database of this collection
                            m_IDAuthorizationObject = value.Identification();
                        }
                        else
                        {   // the member is not in same server and database of this collection
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("AuthorizationObject");
                    }
                    this.SetChanged();
                }
            }
        }

        /// <summary>
        /// Exposes the IDProjectOrModel column under the name ModelID.
        /// </summary>
        public Guid ModelID
        {
            get
            {
                return m_IDProjectOrModel;
            }
            internal set
            {
                 m_IDProjectOrModel = value;
            }
        }

        /// <summary>
        /// Only a cached object that is a Model is returned directly; otherwise a Models collection
        /// is queried by ID.
        /// </summary>
        public AlnoLix.Tree.Model Model
        {
            get
            {
                if ( m_IDProjectOrModel != Guid.Empty )
                {
                    ITreeBase obj = this.Root().Cache.GetObject(m_IDProjectOrModel);
                    if (obj is AlnoLix.Tree.Model)
                    {
                        return (AlnoLix.Tree.Model)obj;
                    }
                    AlnoLix.Tree.Models cln = this.Root().Factory.CreateModels(null, IsReadOnly);
                    cln.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
                    return cln[m_IDProjectOrModel];
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Model");
                }
            }

            // Stores the model's identification in m_IDProjectOrModel after the same null and root
            // checks.
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if ( CanChange(true)) 
                {
                    if ( value != null )
                    {  
                        if ( this.Root() == value.Root() )
                        {   // the member is in same server and database of this collection
                            m_IDProjectOrModel = value.Identification();
                        }
                        else
                        {   // the member is not in same server and database of this collection
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("Model");
                    }
                    this.SetChanged();
                }
            }
        }
    }
}
