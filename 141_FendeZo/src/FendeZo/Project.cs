using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Linq;
using System.ComponentModel;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using System.Runtime.InteropServices;
//// INTERFACECOM , LAZY, INHERITED
namespace FendeZo
{
    /// <summary>
    /// Wraps the database object Project.
    /// </summary>
    [DescriptionAttribute("A single project containg several different client models")]
    [ComVisible(true)]
    [Guid("4c732f8e-07d5-4f40-b88b-2656f29d5cd2")]
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class Project : DataObjectBase
    {
        internal const string OBJECT_TYPE = "Project";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_UPGRADEVERSION = "UpgradeVersion";

        /// <summary>
        /// Internal Properties collection object.
        /// </summary>
        private Properties m_Properties;

        /// <summary>
        /// A unique object identification. This identification could be used
        /// to load the correct object from db or to store data.
        /// </summary>
        private Guid m_ID;

        /// <summary>
        /// Name of the member Description
        /// </summary>
        private string m_Description;

        /// <summary>
        /// Name of the member UpgradeVersion
        /// </summary>
        private Int32 m_UpgradeVersion;

        /// <summary>
        /// Internal collection object implementing the child collection Aleas.
        /// </summary>
        private Aleas m_Aleas = null;

        /// <summary>
        /// Internal collection object implementing the child collection ProjectRoles.
        /// </summary>
        private ProjectRoles m_ProjectRoles = null;

        /// <summary>
        /// Name of the member Name
        /// </summary>
        private string m_Name = String.Empty;


        /// <summary>
        /// Make the constructor protected to prevent creation on the public API.
        /// </summary>
        protected internal Project (DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

        #region Interface DataObjectBase
        /// <summary>
        /// This method returns the universaly unique object identifier.
        /// </summary>
        [ComVisible(false)]
        override public Guid Identification () { return m_ID; }

        /// <summary>
        /// This method set the object identification to the data source.
        /// </summary>
        internal override void Identification (Guid ID) { m_ID = ID; }

        internal override String IdentificationColumn () { return MEMBER_ID; }

        internal override bool IsSsoMember () { return false; }

        // This objec type define more parent types.
        internal override bool MultipleParentType () { return true; }

        /// <summary>
        /// This method returns a parameter string with the name and value
        /// of all defined primary keys properties. The format is:
        /// name=value;name=value,
        /// </summary>
        [ComVisible(false)]
        override public String IdentificationName () 
        {
            OnAccess();
            return m_Name; 
        }

        /// <summary>
        /// This method returns the object type name. This name is used to
        /// parametrize specialized methods and in error messages.
        /// </summary>
        [ComVisible(false)]
        override public string ObjectType () { return OBJECT_TYPE; }
        /// <summary>
        /// This method returns the object type name. This name is used to
        /// parametrize specialized methods and in error messages.
        /// </summary>
        [ComVisible(false)]
        static public string ObjectName () { return OBJECT_TYPE; }

        /// <summary>
        /// This method updates the current Properties collection.
        /// </summary>
        protected override void UpdateProperties ()
        {
            if (m_Properties != null)
                m_Properties.Update();
        }

        /// <summary>
        /// This method is called after a manual refresh call on the object level.
        /// You can use this method to force a refresh on all involved collection
        /// objects.
        /// </summary>
        override protected void RefreshCollections ()
        {
            // A project that has never been saved still has an empty ID, so there are no child
            // rows to reload and the refresh stops here.
            if (ID == Guid.Empty.ToString())
                return;
            if (m_Aleas != null ) 
                m_Aleas.ForceRefresh();
            if (m_ProjectRoles != null ) 
                m_ProjectRoles.ForceRefresh();
        }

        protected override bool MakeNameUnique () { return true; }
        
        /// <summary>
        /// This method set all managed members and child collection objects into the clear state.
        /// </summary>
        protected internal override void Clear ()
        {
            base.Clear();
            m_Name = String.Empty;
            m_Description = null;
            m_UpgradeVersion = 0;
            m_Aleas = null;
            m_ProjectRoles = null;
        }
        

        /// <summary>
        /// This method sets all managed members from a given DataRow.
        /// </summary>
        internal override void RefreshMember (DataRow dr)
        {
            // The ID column is read through its string form, so a column holding either a string
            // or a Guid value gives the same result.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            // A direct cast, so a DBNull in Name throws here; only Description is allowed to be
            // null.
            m_Name = (String)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is DBNull)) 
                m_Description = (String)dr[MEMBER_DESCRIPTION];
            else
                m_Description = null;
            // Convert.ToInt32 accepts any numeric column type, for example a stored 3L or 3m
            // becomes 3.
            m_UpgradeVersion = System.Convert.ToInt32(dr[MEMBER_UPGRADEVERSION]);
        }

        /// <summary>
        /// This method copies all values of the member variables into the given datsrow.
        /// </summary>
        protected override void UpdateMember (DataTable dt, ref object[] arr)
        {
            // Lazy members must be loaded before the row is written, or their unloaded defaults
            // would overwrite the stored values.
            if(!LazyLoaded()) LoadLazyProperties(true);
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_UPGRADEVERSION)] = m_UpgradeVersion;
        }

        protected override void LoadLazy (DataRow dr, bool refresh)
        {
            // Project has no lazily loaded members, so there is nothing to read here.
            if ( IsValid ) 
            {
            }
        }

        #region property wrapper

        #region Type property wrapper


        #endregion 

        #region Name property wrapper


        #endregion 

        #region Description property wrapper


        #endregion 

        #region UpgradeVersion property wrapper


        #endregion 

        #region Aleas proeprty wrapper

        #endregion 

        #region ProjectRoles proeprty wrapper

        #endregion 

        #region InheritedSso property wrapper

        #endregion 

        #region InheritedProperties property wrapper

        #endregion 


        #endregion

        #endregion

        /// <summary>
        /// This method performs an update on all child objects.
        /// </summary>
        override internal bool UpdateWithChildCollections (bool recursive, bool throwException)
        {
            if ( IsValid )
            {
                if ( IsCheckedout || IsNew )
                {
                    // The project row is written before its children so that rows referring to it
                    // by IDProject or IDProjectOrModel find it in place.
                    if (!Update(throwException))
                        return false;
                }

                // Project roles are always written, even when recursive is false; aleas are
                // written only when recursive is true.
                if ( m_ProjectRoles != null ) 
                {
                    if ( !m_ProjectRoles.UpdateChilds(recursive, throwException) )
                        return false;
                }

                if (recursive)
                    if ( m_Aleas != null ) 
                    {
                        if ( !m_Aleas.UpdateChilds(recursive, throwException) )
                            return false;
                    }

            }
            // An invalid object, or one with no loaded collections, counts as updated
            // successfully.
            return true;
        }
  

        /// <summary>
        /// Return the object identification as string.
        /// </summary>
        public string ID
        { 
            [DispId((int)MemberDispatch.Base.ID)]
            [Description("read-only ID of the data object")]
            get  
            {
                // no access allowed because no ssoAccess to the object data.
                return m_ID.ToString();
            }
        }

        /// <summary>
        /// Parent collection object
        /// </summary>
        public Projects Parent
        { 
            [DispId((int)MemberDispatch.Base.Parent)]
            [Description("Returns the parent object.")]
            get
            {
                OnAccess();
                return (Projects)m_Parent;
            }
        }

        /// <summary>
        /// Returns the ProjectHistories Collection
        /// </summary>
        public ProjectHistories History
        { 
            [Description("return the ProjectHistories collection")]
            [DispId((int)MemberDispatch.Base.History)]
            get
            {
                try { 
                    // A new history collection is built on every read, so two reads never return
                    // the same instance.
                    ProjectHistories o = new ProjectHistories( Root ); 
                    o.Init(this); 
                    return o;
                }
                catch(Exception e)
                {throw new COMTreeException(e);}
            } 
        }


        /// <summary>
        /// Returns the Properties Collection
        /// </summary>
        public Properties Properties
        {
            [DispId((int)MemberDispatch.Base.Properties)]
            [Description("return the Properties collection")]
            get
            {
                try 
                { 
                    if ( m_Properties == null ) 
                    { 
                        m_Properties = new Properties( Root ); 
                        m_Properties.Init( this ); 
                    } 
                    return m_Properties; 
                }
                catch(Exception e)
                {throw new COMTreeException(e);}
            }
        }

        /// <summary>
        /// This property defines the unique name of the projevt within the object store.
        /// </summary>
        public string Name
        { 
            [DispId((int)MemberDispatch.Project.Name)]
            [Description("unique name of the project within the object store")]
            get
            {
                OnAccess();
                return m_Name;
            }
            set
            {
                if ( CanChange(true) )
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// This property defines a poerted description of the project.
        /// </summary>
        public string Description
        { 
            [DispId((int)MemberDispatch.Project.Description)]
            [Description("Description of the project")]
            get
            {
                OnAccess();
                return m_Description;
            }
            set
            {
                if ( CanChange(true) )
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// This property defines the version of the reporting in case of a upgrade scenario.
        /// 
        /// </summary>
        public Int32 UpgradeVersion
        { 
            [DispId((int)MemberDispatch.Project.UpgradeVersion)]
            [Description("Version of the reporting in case of upgrading")]
            get
            {
                OnAccess();
                return m_UpgradeVersion;
            }
            set
            {
                if ( CanChange(true) )
                {
                    m_UpgradeVersion = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns the Aleas Collection
        /// </summary>
        public Aleas Aleas
        {
			[DispId((int)MemberDispatch.Project.Aleas)]
            [Description("Returns the main Aleas collection.")]
            get
            {
            	try
            	{
            		// No collection is created while the ID is empty, so null is returned for an
            		// unsaved project and a later read builds it once an ID exists.
            		if ( m_Aleas == null && Identification() != Guid.Empty)
            		{
                        m_Aleas = Root.Factory.CreateAleas(this, IsReadOnly);
                        // The ID is upper-cased to match the upper-case Guid form used in every
                        // filter in this class.
                        m_Aleas.Init( DataObjectBase.WC_PREFIX + "IDProject='"+Identification().ToString().ToUpper() + "'");
                    }
                    return m_Aleas;
            	}
            	catch(Exception e)
            	{throw new COMTreeException(e);}
            }
        }

        /// <summary>
        /// Returns the ProjectRoles Collection
        /// </summary>
        public ProjectRoles ProjectRoles
        {
			[DispId((int)MemberDispatch.Project.ProjectRoles)]
            [Description("Returns the main ProjectRoles collection.")]
            get
            {
            	try
            	{
            		if ( m_ProjectRoles == null && Identification() != Guid.Empty)
            		{
                        m_ProjectRoles = Root.Factory.CreateProjectRoles(this, IsReadOnly);
                        // Roles are filtered by IDProjectOrModel, a column that can hold either a
                        // project ID or a model ID.
                        m_ProjectRoles.Init( DataObjectBase.WC_PREFIX + "IDProjectOrModel='"+Identification().ToString().ToUpper() + "'");
                    }
                    return m_ProjectRoles;
            	}
            	catch(Exception e)
            	{throw new COMTreeException(e);}
            }
        }
        /// <summary>
        /// This method checks if this object has been inherited a permission from his parent hierarchy. It be checks
        /// permissions of this object taking into account the authorization objects of the ticket the user currently
        /// has in this session.
        /// This object must exist and can not be seen as permission source.
        /// </summary>
        [DispId((int)MemberDispatch.Project.GetInheritedPermission)]
        [Description("The method returns true if the current user inherits the defined permission. The current state of the permission will be inherited from all relevant authorization objects the user is assigned to depending on the sso ticket. ")]
        public Boolean GetInheritedPermission(Permission Source)
        {
            try 
            {
                // A null permission is reported as not held rather than raising an error.
                if ( Source == null ) 
                    return false;
                return Root.Data.HasModelPermission(Identification().ToString().ToUpper(), Source.Identification().ToString().ToUpper());
            }
            catch(Exception e) { throw new COMTreeException(e); }
        }

        /// <summary>
        /// The method retrives the effective permissions for a specific user or group. There are two options:
        /// 1. Using WhatIf the permission assignments in the database will be taken without applying holding object
        ///    states.
        /// 2. Using WhatIf the permission assignments including all versions of currently checked out permissions.
        /// </summary>
        [DispId((int) MemberDispatch.Project.GetEffectivePermissions)]
        [Description("The method retrieves the effective permissisons for a specific user or group on this object. If WhatIf is set to true, the checked out records of the current connected user is taken into account.")]
        public Permissions GetEffectivePermissions (AuthorizationObject UserOrGroup, Boolean WhatIf)
        {
            // A null user or group gives null, not an empty collection.
            if (UserOrGroup == null)
                return null;
            string refInit = String.Empty;
            Permissions permissions = Root.Factory.CreatePermissions(this, true);
            // Only permissions of the ProjectPermission type are asked for; WhatIf also takes the
            // caller's checked-out records into account.
            DataTable dt = Root.Data.GetModelPermissions(Identification().ToString().ToUpper(), Root.TypeInfo.PermissionTypes.GetPermissionType(EPermissionType.ProjectPermission).ID.ToString().ToUpper(), UserOrGroup.Identification().ToString().ToUpper(), WhatIf);
            try
            {
                StringBuilder sb = new StringBuilder();
                foreach (DataRow dr in dt.Rows)
                {
                    // Each row becomes one ID clause joined by " or ", for example two rows give
                    // "<prefix>ID='A' or <prefix>ID='B'".
                    String objectWhere = String.Format("{0}ID='{1}'", WC_PREFIX, dr[MEMBER_ID].ToString().ToUpper());
                    if (sb.Length > 0) sb.Append(" or "); 
                    sb.Append(objectWhere);
                }
                refInit = sb.ToString();
            }
            finally
            {
                if (dt != null) dt.Dispose();
            }
            // With no rows, an empty filter would match every permission, so the always-false
            // "0=1" is used to return an empty collection.
            if (refInit.Length <= 0) refInit = "0=1";
            permissions.Init(refInit);
            return permissions;
        }

        /// <summary>
        /// The method retrives the effective roles for a specific user or group.
        /// </summary>
        [DispId((int)MemberDispatch.Project.GetEffectiveRoles)]
        [Description("The method retrieves the effective roles for a specific user or group on this object.")]
        public ProjectRoles GetEffectiveRoles(AuthorizationObject UserOrGroup)
        {
            if (UserOrGroup == null)
                return null;
            string refInit = String.Empty;
            ProjectRoles rs = Root.Factory.CreateProjectRoles(this, true);
            DataTable dt = Root.Data.GetModelRoles(Identification().ToString().ToUpper(), UserOrGroup.Identification().ToString().ToUpper());
            try
            {
                StringBuilder sb = new StringBuilder();
                foreach (DataRow dr in dt.Rows)
                {
                    // Parsing through Guid normalises the ID before it is upper-cased; a value
                    // that is not a Guid throws here.
                    Guid objectid = new Guid(dr[MEMBER_ID].ToString());
                    String listitem = "'" + objectid.ToString().ToUpper() + "'";
                    if (sb.Length > 0) sb.Append(",");
                    sb.Append(listitem);
                }
                refInit = sb.ToString();
                // Rows form a single IN list, for example "<prefix>ID in ('A','B')".
                if (refInit.Length > 0)
                    refInit = String.Format("{0}ID in ({1})", WC_PREFIX, refInit);
            }
            finally
            {
                if (dt != null) dt.Dispose();
            }
            // an empty query would return all entries
            if (refInit.Length <= 0) refInit = "0=1";
            rs.Init(refInit);
            return rs;
        }
    }
}
