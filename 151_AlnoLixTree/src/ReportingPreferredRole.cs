using System;
using System.Linq;
using System.Data;
using System.Collections.Specialized;

using QuateTo.Tools;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Preferred role for an authorization object in a reporting project or model.
    /// </summary>
    public class ReportingPreferredRole : DataObjectBase
    {
        #region Type information
        /// <summary>
        /// Class name used by the framework. The stored object type below differs from it and is
        /// what ObjectType and ObjectName report.
        /// </summary>
        internal const string CLASSNAME = "ReportingPreferredRole";
        		internal const string OBJECT_TYPE = "PreferredModelRoleAuthorizationObject";

        #region SSO information
        /// <summary>
        /// Returned by IsSsoMember, so this type is never treated as an SSO group member.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        #endregion SSO information

        #endregion Type information

        // Add here constants for each member
        #region Members information

	        #region ID
        internal const string MEMBER_ID = "ID";
	        #endregion

	        #region IDProjectOrModel
        internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
	        #endregion

	        #region IDAuthorizationObject
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
	        #endregion

	        #region IDRole
        internal const string MEMBER_IDROLE = "IDRole";
	        #endregion

        #endregion

        #region Variables

			#region m_ID (ID)
			private System.Guid m_ID;
			#endregion

			#region m_IDProjectOrModel (IDProjectOrModel)
			private System.Guid m_IDProjectOrModel;
			#endregion

			#region m_IDAuthorizationObject (IDAuthorizationObject)
			private System.Guid m_IDAuthorizationObject;
			#endregion

			#region m_IDRole (IDRole)
			private System.Guid m_IDRole;
			#endregion

        #endregion

        #region Properties

			#region Property Id
			public static string Property_ID
			{
			    get { return MEMBER_ID; }
			}
			#endregion

			#region Property IDProjectOrModel
			public static string Property_IDProjectOrModel
			{
			    get { return MEMBER_IDPROJECTORMODEL; }
			}
			#endregion

			#region Property IDAuthorizationObject
			public static string Property_IDAuthorizationObject
			{
			    get { return MEMBER_IDAUTHORIZATIONOBJECT; }
			}
			#endregion

			#region Property IDRole
			public static string Property_IDRole
			{
			    get { return MEMBER_IDROLE; }
			}
			#endregion


        #endregion

        #region Internal methods
        /// <summary>
        /// Add a string with the name of the member for each member
        /// </summary>
        /// <returns></returns>
        internal override StringCollection DataMembers()
        {
            // The names listed here must match the column names read in RefreshMember and written
            // in UpdateMember.
            StringCollection dataMembers = new StringCollection();

            // Add here each of the members
                dataMembers.Add(MEMBER_ID);
                dataMembers.Add(MEMBER_IDPROJECTORMODEL);
                dataMembers.Add(MEMBER_IDAUTHORIZATIONOBJECT);
                dataMembers.Add(MEMBER_IDROLE);


            return dataMembers;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Parent"></param>
        /// <param name="ReadOnly"></param>
        protected internal ReportingPreferredRole(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        { }

        /// <summary>
        /// Return objects identification
        /// </summary>
        /// <returns></returns>
        public override Guid Identification()
        {
            // The id is kept in m_ID only, and the ID property reads the same field.
            return this.m_ID;
        }

        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        /// <summary>
        /// Return the column name for the identification column of this object
        /// </summary>
        /// <returns></returns>
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        /// <summary>
        /// When object belongs to one of the groups CLASSIC_AIS, SSO_READONLY, SSO_CAN_CHECKOUT, SSO_CAN_CHANGE
        /// return OBJECTGROUP_SSO value.
        /// </summary>
        /// <returns></returns>
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Can this type have more than one type as parent database.
        /// For example: OBJECTS and TRASHCAN
        /// </summary>
        /// <returns></returns>
        internal override bool MultipleParentType()
        {
            // Objects of this type can be loaded from more than one parent table, for example
            // OBJECTS and TRASHCAN.
            return true;
        }
        #endregion

        #region External methods
        /// <summary>
        /// Return name information for this object based on Name() property.
        /// </summary>
        /// <returns></returns>
        public override string IdentificationName()
        {
            // This type has no name member, so no identification name is reported.
            return string.Empty;
        }

        /// <summary>
        /// Return object type of this object.
        /// </summary>
        /// <returns></returns>
        public override string ObjectType()
        {
            return ReportingPreferredRole.OBJECT_TYPE;
        }

        /// <summary>
        /// Public version of ObjectType();
        /// Can be used to find object type without create objects.
        /// For example: for add/delete/create/update an object of this type.
        /// </summary>
        /// <returns></returns>
        public static string ObjectName()
        {
            return ReportingPreferredRole.OBJECT_TYPE;
        }
        #endregion

        #region Methods that returns references
        #endregion

        /// <summary>
        /// Called by base class when refreshing an object.
        /// </summary>
        protected override void RefreshCollections()
        {
        }

        /// <summary>
        /// Extra stuff to do. ONLY called if the object has been changed.
        /// When updating is set/add UNIQUE_NAME in the addUpdateCommand
        /// object then the stored procedure will handle unique names for
        /// for objects that has the same name as this one.
        /// For example:
        /// report1
        /// will be named report1 (2)
        /// </summary>
        protected override bool MakeNameUnique()
        {
            // There is no name to make unique, so the update never asks for unique naming.
            return false;
        }

        /// <summary>
        /// Clear all members
        /// </summary>
        protected internal override void Clear()
        {
            // m_ID is private to this class and is not reset below, so a cleared object keeps its
            // identification. Only the three link ids are emptied.
            base.Clear();

            m_IDProjectOrModel = Guid.Empty;
            m_IDAuthorizationObject = Guid.Empty;
            m_IDRole = Guid.Empty;
        }

        /// <summary>
        /// This object supported the lazy loading or not.In case Yes it will return True otherwise False.
        /// <remarks>
        /// Lazy Loading:
        /// * When BINARY/BLOB/CLOB properties need to be loaded then the RefreshLazy() methods called.
        /// If this method return true then it used a seprate connection to database.
        /// </remarks>
        /// </summary>
        /// <returns>bool value true or false</returns>
        internal override bool SupportLazyLoading()
        {
            // All members are Guids, so there is nothing to load lazily.
            return false;
        }

        /// <summary>
        /// Update a member. Data is taken from a DataRow
        /// </summary>
        /// <param name="dr">DataRow</param>
        internal override void RefreshMember(DataRow dr)
        {
            // Each column is read as text and converted. The row must contain all four columns, or
            // the indexer throws.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
        }

        /// <summary>
        /// Update a member. Data is written to an object array
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <param name="arr">Object Array</param>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
                // DataColumnCollection.IndexOf returns -1 for a missing column, so the table must
                // hold all four columns or the array write fails.
                arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
                arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
                arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
        }

        /// <summary>
        /// Function called when updating is finished
        /// </summary>
        protected override void UpdateMemberFinished()
        {
        }

        /// <summary>
        /// Load binary objects from tabel: BLOBS. This separated
        /// because for performance and ease off usage reasons, see
        /// Class Group Collection For example.
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="refresh"></param>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
             bool valid = this.IsValid;
        }

        /// <summary>
        /// This function will only be called when RefreshLazy() is called
        /// so that we do not have to free BLOBS unnecessarily.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }
        /// <summary>
        /// Update this object and all my child collections.
        /// Used when we are commiting/updating all objects in the tree.
        /// </summary>
        /// <param name="recursive">Update all child collections.</param>
        /// <param name="throwException">Throw error if any.
        /// When set to false all updating will be rolled back.
        /// </param>
        /// <returns></returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Only valid objects that are checked out or new are written. Anything else counts as
            // success. recursive has no effect because this type has no child collections.
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!Update(throwException))
                    {
                        // A failed Update stops here with false. When throwException is true,
                        // Update is expected to throw instead.
                        return false;
                    }

                }
            }
            return true;
        }

        #region Class specific properties

        public Guid ID
        {
            get
            {
                return this.m_ID;
            }
        }
        public ReportingPreferredRoles Parent
        {
            get
            {
                // Refreshes the object on access before the parent is returned.
                OnAccess();
                return (ReportingPreferredRoles)this.m_Parent;
            }
        }
        public ReportingPreferredRoleHistories History
        {
            get
            {
                // A new history collection is created through the factory on every read, so
                // callers should keep the result rather than read the property repeatedly.
                ReportingPreferredRoleHistories coll =
                    this.Root().Factory.CreateReportingPreferredRoleHistories(this.Root(), this);
                return coll;
            }
        }
        
        
        #region IDProjectOrModel
        /// <summary>
        /// The internal setter stores the id directly, without CanChange, the root check or
        /// SetChanged, so the object is not marked as changed.
        /// </summary>
        public Guid ReportingID
        {
            get
            {
                return this.m_IDProjectOrModel;
            }
            internal set
            {
                m_IDProjectOrModel = value;
            }
        }
        public Reporting  Reporting
        {
            get
            {
                // An empty id is not looked up. It throws EmptyMemberPropertyException instead.
                if (this.m_IDProjectOrModel != Guid.Empty)
                {
                    ITreeBase o = this.Root().Cache.GetObject(this.m_IDProjectOrModel);
                    // The cache is tried first. Any other result, including null or an object of
                    // another type, falls through to a lookup on the server.
                    if (o is Reporting)
                    {
                        return (Reporting)o;
                    }
                    else
                    {
                        // We might have this object as deleted...
                        // Get the system parent and find the object...
                        Reportings owner = this.Root().Factory.CreateReportings(null, this.IsReadOnly);
                        // Builds a filter on the upper-cased id, e.g.
                        // ID='0F8FAD5B-D9CB-469F-A165-70867728950E'. The collection has no parent,
                        // so the object can be found even when it is not in the cache, for example
                        // after deletion.
                        owner.Init(WC_PREFIX + "ID='" + this.m_IDProjectOrModel.ToString().ToUpper() + "'");
                        return owner[this.m_IDProjectOrModel];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Reporting");
                }
            }
            set
            {
                // When the root allows it, the member is refreshed first, and the new id is then
                // written over the refreshed value.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                // When CanChange returns false, the assignment is ignored and the object is not
                // marked as changed.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Only objects from the same root can be linked. Only the id is stored,
                        // not the object itself.
                        if (this.Root() == value.Root())
                        {
                            m_IDProjectOrModel = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(
                                InconsistentMemberPropertyException.Property.Root, this.ObjectType(),
                                this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        // cannot set null
                        throw new DWCoreEmptyArgumentException("Reporting");
                    }
                    // Marked as changed only after the id has been stored. Both failure paths
                    // throw before reaching this line.
                    SetChanged();
                }
            }
        }
        #endregion

        #region IDAuthorizationObject
        public Guid AuthorizationObjectID
        {
            get
            {
                return this.m_IDAuthorizationObject;
            }
            internal set
            {
                m_IDAuthorizationObject = value;
            }
        }
        /// <summary>
        /// Same lookup rules as Reporting: an empty id throws, the cache is tried first, then a
        /// parentless collection filtered on the upper-cased id.
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                if (this.m_IDAuthorizationObject != Guid.Empty)
                {
                    ITreeBase o = this.Root().Cache.GetObject(this.m_IDAuthorizationObject);
                    if (o is AuthorizationObject)
                    {
                        return (AuthorizationObject)o;
                    }
                    else
                    {
                        // We might have this object as deleted...
                        // Get the system parent and find the object...
                        AuthorizationObjects owner = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
                        owner.Init(WC_PREFIX + "ID='" + this.m_IDAuthorizationObject.ToString().ToUpper() + "'");
                        return owner[this.m_IDAuthorizationObject];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AuthorizationObject");
                }
            }
            set
            {
                // Same setter rules as Reporting: optional refresh, CanChange gate, null and
                // foreign-root values throw, and SetChanged only after the id is stored.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDAuthorizationObject = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(
                                InconsistentMemberPropertyException.Property.Root, this.ObjectType(),
                                this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        // cannot set null
                        throw new DWCoreEmptyArgumentException("AuthorizationObject");
                    }
                    SetChanged();
                }
            }
        }
        #endregion

        #region IDRole
        public Guid ReportingRoleID
        {
            get
            {
                return this.m_IDRole;
            }
            internal set
            {
                m_IDRole = value;
            }
        }
        /// <summary>
        /// Same lookup rules as Reporting, using m_IDRole.
        /// </summary>
        public ReportingRole ReportingRole
        {
            get
            {
                if (this.m_IDRole != Guid.Empty)
                {
                    ITreeBase o = this.Root().Cache.GetObject(this.m_IDRole);
                    if (o is ReportingRole)
                    {
                        return (ReportingRole)o;
                    }
                    else
                    {
                        // We might have this object as deleted...
                        // Get the system parent and find the object...
                        ReportingRoles owner = this.Root().Factory.CreateReportingRoles(null, this.IsReadOnly);
                        owner.Init(WC_PREFIX + "ID='" + this.m_IDRole.ToString().ToUpper() + "'");
                        return owner[this.m_IDRole];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ReportingRole");
                }
            }
            set
            {
                // Same setter rules as Reporting, storing the role's id in m_IDRole.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDRole = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(
                                InconsistentMemberPropertyException.Property.Root, this.ObjectType(),
                                this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        // cannot set null
                        throw new DWCoreEmptyArgumentException("ReportingRole");
                    }
                    SetChanged();
                }
            }
        }
        #endregion

        #endregion
    }
}
