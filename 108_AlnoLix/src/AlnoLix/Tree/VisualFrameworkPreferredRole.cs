/*
 * Represents one link row tying a project or model, an authorization object and a role together by
 * Guid, under the object type string PreferredModelRoleAuthorizationObject. RefreshMember and
 * UpdateMember move the four Guid columns between a DataRow and the private fields. Each
 * navigation property turns a stored id into an object: it looks first in the root's Cache, then
 * loads a one-row collection filtered by that id. Setters accept only a non-null object from the
 * same root and keep just its id. The Guid-only properties have internal setters that write the
 * field directly.
 */
using ZalneZa.Common;
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    /// <summary> This is the description for the class VisualFrameworkPreferredRole.
    /// Read in the method file.
    /// </summary>
    public class VisualFrameworkPreferredRole : DataObjectBase
    {
    ///The type name of this class.	
        internal const string CLASSNAME = "VisualFrameworkPreferredRole";
    ///The object type. This is used across the data part of the package.	
        internal const string OBJECT_TYPE = "PreferredModelRoleAuthorizationObject";
    ///SSO member	
        internal const bool OBJECTGROUP_SSO = false;
    ///Names of the data members.
        internal const string MEMBER_ID = "ID";
        /// <summary>
        /// The column names do not match the property names: IDProjectOrModel backs
        /// VisualFrameworkID and VisualFramework, and IDRole backs VisualFrameworkRoleID and
        /// VisualFrameworkRole.
        /// </summary>
        internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        internal const string MEMBER_IDROLE = "IDRole";
        /// <summary>
        /// These static properties give callers outside the assembly the column names for building
        /// queries.
        /// </summary>
        public static string Property_ID
        {
            get { return MEMBER_ID;}
        }
        public static string Property_IDProjectOrModel
        {
            get { return MEMBER_IDPROJECTORMODEL;}
        }
        public static string Property_IDAuthorizationObject
        {
            get { return MEMBER_IDAUTHORIZATIONOBJECT;}
        }
        public static string Property_IDRole
        {
            get { return MEMBER_IDROLE;}
        }
        /// <summary>
        /// Builds a new four-name list on every call, in the same order as the constants.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            // DataObject members
            StringCollection result = new StringCollection(){
                    MEMBER_ID, 
                    MEMBER_IDPROJECTORMODEL, 
                    MEMBER_IDAUTHORIZATIONOBJECT, 
                    MEMBER_IDROLE             
            };

            return result;
        }

    // private variables
        private Guid m_ID;
        /// <summary>
        /// Guid.Empty means "not set"; each navigation getter throws EmptyMemberPropertyException
        /// while its key is still empty.
        /// </summary>
        private Guid m_IDProjectOrModel;
        private Guid m_IDAuthorizationObject;
        private Guid m_IDRole;
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualFrameworkPreferredRole"/> class.
        /// </summary>
        /// <param name="Parent">The parent.</param>
        /// <param name="ReadOnly">if set to <c>true</c> [read only].</param>
        protected internal VisualFrameworkPreferredRole(DataCollectionBase<VisualFrameworkPreferredRole> Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        // Public properties and methods

        /// <summary>
        /// Returns the id of the current object.
        /// </summary>
        /// <returns> the id </returns>
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Sets the id of the object.
        /// </summary>
        /// <param name="ID"> the new id</param>
        internal override void Identification(Guid ID)
        {
            this.m_ID = ID;
        }
    
        /// <summary>
        /// Returns the name of the identification column.
        /// </summary>
        /// <returns>column</returns>
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }
    
        /// <summary>
        /// Returns the constant, which is false here, so this object is not grouped as an SSO
        /// member.
        /// </summary>
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        // Mandatory methods implementation
    
        public override string IdentificationName()
        {
            // Always returns an empty string, because the row has no name column to identify it
            // by.
            return "";
        }
    
        /// <summary>
        /// an object type is use-defined to symbolize the type of the object - since the .Net class can be change from a version to another.
        /// </summary>
        /// <returns>the object type</returns>
        public override string ObjectType()
        {
            // OBJECT_TYPE differs from CLASSNAME here. This string is also the type passed into
            // the exceptions that the navigation properties throw.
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
        /// Clears this instance.
        /// </summary>
        protected internal override void Clear()
        {
            // Only the three foreign keys are reset here after the base clear.
            base.Clear();
            m_IDProjectOrModel= Guid.Empty;
            m_IDAuthorizationObject= Guid.Empty;
            m_IDRole= Guid.Empty;
        }
    
        /// <summary>
        /// Supports the lazy loading.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }
        /// <summary>
        /// Refreshes the member.
        /// </summary>
        /// <param name="dr">The dr.</param>
        internal override void RefreshMember(DataRow dr)
        {
            // All four columns are converted through their string form, so an empty or non-Guid
            // value is handled by DWConvertion.ToGuid.
            m_ID= DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDProjectOrModel= DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
            m_IDAuthorizationObject= DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
            m_IDRole= DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
        }
    
        /// <param name="dt">DataTable</param>
        /// <param name="arr">Object[]</param>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Values are placed at the DataTable's own column positions; a missing column gives
            // IndexOf -1 and an exception.
            arr[dt.Columns.IndexOf(MEMBER_ID)]= this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)]= this.m_IDProjectOrModel;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)]= this.m_IDAuthorizationObject;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)]= this.m_IDRole;
        }
    
        protected override void UpdateMemberFinished()
        {
        }
    
        /// <summary>
        /// Loads the lazy.
        /// </summary>
        /// <param name="dr">The data row.</param>
        /// <param name="refresh">if set to <c>true</c> [refresh].</param>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            System.Boolean x = IsValid;
        }
    
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }
    
        /// <param name="recursive">if true, check out also the child collections</param>
        /// <param name="throwException">if set to <c>true</c> [throw exception].</param>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Saves only a valid object that is checked out or new, and returns false only when
            // Update fails.
            if (IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!this.Update(throwException))
                        return false;
                }
            }
            return true;
        }
    
    /// <summary>
    /// the Id of the object (the Guid)
    /// </summary>
        public Guid ID 
        {
            get { return m_ID; }
        }
        private ZalneZa.Common.ObjectId _id;
        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                if (_id == null)
                    _id = new ZalneZa.Common.ObjectId(m_ID );

                return _id;
            }
        }
        public VisualFrameworkPreferredRoleHistories History
        {
            get
            { 
                // Creates a new history collection on every read; nothing is cached.
                VisualFrameworkPreferredRoleHistories hs = this.Root().Factory.CreateVisualFrameworkPreferredRoleHistories(this.Root(), this);
                return hs;
            }
        }
		/// <summary>
		/// The internal setter writes the key without OnAccess, CanChange or SetChanged, unlike the
		/// VisualFramework setter.
		/// </summary>
		public Guid VisualFrameworkID
		{
			get { return m_IDProjectOrModel; }
			internal set { m_IDProjectOrModel= value; }
		}
		public VisualFramework VisualFramework
		{
			get
			{
                // No OnAccess is made before the key is read. If the cache holds some other type
                // under this id, a new collection with no parent and this object's read-only flag
                // is filtered to the id. For example, the filter takes the form
                // ID='XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX' in uppercase hex, and the indexer then
                // returns that member.
                if (m_IDProjectOrModel != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDProjectOrModel);
					if (obj is VisualFramework)
					    return (VisualFramework) obj;
					VisualFrameworks objs = this.Root().Factory.CreateVisualFrameworks(null, this.IsReadOnly);
				    objs.Init(WC_PREFIX + "ID='"   +  m_IDProjectOrModel.ToString().ToUpper() + "'");
					return objs[m_IDProjectOrModel]; 
				}
				throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(),"VisualFramework");
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
					// The null and root checks run only inside the CanChange branch, so when
					// CanChange is false even a null value is ignored without error. A different
					// root throws with both CosIDs, and only the object's Identification is
					// stored.
					if (value != null)
						if (Root() == value.Root() )
							m_IDProjectOrModel= value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root().CosID, value.Root().CosID);
					else
						throw new Tools.DWCoreEmptyArgumentException("VisualFramework");
					SetChanged();
				}
			}
		}
		public Guid AuthorizationObjectID
		{
			get { return m_IDAuthorizationObject; }
			internal set { m_IDAuthorizationObject= value; }
		}
		public AuthorizationObject AuthorizationObject
		{
			get
			{
                // Same lookup as VisualFramework: cache first, then a one-row AuthorizationObjects
                // collection filtered by the uppercase id.
                if (m_IDAuthorizationObject != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDAuthorizationObject);
					if (obj is AuthorizationObject)
					    return (AuthorizationObject) obj;
					AuthorizationObjects objs = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
				    objs.Init(WC_PREFIX + "ID='"   +  m_IDAuthorizationObject.ToString().ToUpper() + "'");
					return objs[m_IDAuthorizationObject]; 
				}
				throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(),"AuthorizationObject");
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
					// Same rules as the VisualFramework setter: the value must be non-null and
					// share this root, and only its id is kept before SetChanged.
					if (value != null)
						if (Root() == value.Root() )
							m_IDAuthorizationObject= value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root().CosID, value.Root().CosID);
					else
						throw new Tools.DWCoreEmptyArgumentException("AuthorizationObject");
					SetChanged();
				}
			}
		}
		public Guid VisualFrameworkRoleID
		{
			get { return m_IDRole; }
			internal set { m_IDRole= value; }
		}
		public VisualFrameworkRole VisualFrameworkRole
		{
			get
			{
                // Same lookup as VisualFramework, keyed by m_IDRole and loaded through a
                // VisualFrameworkRoles collection.
                if (m_IDRole != Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDRole);
					if (obj is VisualFrameworkRole)
					    return (VisualFrameworkRole) obj;
					VisualFrameworkRoles objs = this.Root().Factory.CreateVisualFrameworkRoles(null, this.IsReadOnly);
				    objs.Init(WC_PREFIX + "ID='"   +  m_IDRole.ToString().ToUpper() + "'");
					return objs[m_IDRole]; 
				}
				throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(),"VisualFrameworkRole");
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (this.CanChange())
				{
					// Same rules as the other setters; the role's Identification goes into
					// m_IDRole.
					if (value != null)
						if (Root() == value.Root() )
							m_IDRole= value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root().CosID, value.Root().CosID);
					else
						throw new Tools.DWCoreEmptyArgumentException("VisualFrameworkRole");
					SetChanged();
				}
			}
		}
	}
}
