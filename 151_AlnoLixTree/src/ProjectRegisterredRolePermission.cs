using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
        /// <summary>
        /// This class represents a TreeBase leaf objcet, containing the metadata
        /// about the business domain object ThisObject.
        /// </summary>
        public class ProjectRegisterredRolePermission : DataObjectBase
        {
                #region Internal Tree Members
                // --- Strings and native types ---
                internal const string CLASSNAME = "ProjectRegisterredRolePermission";
                /// <summary>
                /// ObjectType, ObjectName and the exceptions report this value, not CLASSNAME, so
                /// the two names are not interchangeable.
                /// </summary>
                internal const string OBJECT_TYPE = "RegisterredModelRolePermission";
                internal const bool OBJECTGROUP_SSO = false;

                // --- Member variables ---
                private Guid m_ID;
                private Guid m_IDRolePerm;
                private Guid m_IDRegisterredApplication;

                                                                                                
                // --- Database Column names (if any) ---
                internal const string MEMBER_ID = "ID";
                /// <since> v1.0.0</since>
                public static string Property_ID
                {
                        get
                        {
                                return MEMBER_ID;
                        }
                }
                internal const string MEMBER_IDROLEPERM = "IDRolePerm";
                /// <since> v1.0.0</since>
                public static string Property_IDRolePerm
                {
                        get
                        {
                                return MEMBER_IDROLEPERM;
                        }
                }
                internal const string MEMBER_IDREGISTERREDAPPLICATION = "IDRegisterredApplication";
                /// <since> v1.0.0</since>
                public static string Property_IDRegisterredApplication
                {
                        get
                        {
                                return MEMBER_IDREGISTERREDAPPLICATION;
                        }
                }
   
                /// <summary>
                /// A new collection is built on each call. Each entry must match a column name read
                /// in RefreshMember and written in UpdateMember.
                /// </summary>
                internal override StringCollection DataMembers()
                {
                        return new StringCollection
                        {   
                                MEMBER_ID,
                                MEMBER_IDROLEPERM,
                                MEMBER_IDREGISTERREDAPPLICATION
                        };
                }
                #endregion
                #region Public and intrinsic member functions and properties

                #region convenience methods

                /// <summary>
                /// Internal Constructor.  Not allow to make an instance of
                /// this class from outside of this assembly.
                /// </summary>
                /// <param name="Parent">The parent object of this object instanace.</param>
                /// <param name="ReadOnly">A refrence to TrueType or FalseType (generics help?) This member
                /// is false when access is read/write. Default is true.</param>
                /// <since>v1.0.0</since>
                protected internal ProjectRegisterredRolePermission(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
                {
                }

                /// <summary>
                /// Returns the ID member for the TreeBase object.
                /// </summary>
                /// <returns>The object ID.</returns>
                /// <since>v1.0.0</since>
                public override Guid Identification()
                {
                        return m_ID;
                }

                /// <summary>
                /// This is an internal method.  It allows the framework to set
                /// the ID of this object.
                /// </summary>
                /// <paramref name="ID">The universal ID.</paramref>
                /// <since>v1.0.0</since>
                internal override void Identification(Guid ID)
                {
                        m_ID = ID;
                }

                /// <summary>
                /// An internal method returning the identification member information.
                /// </summary>
                /// <returns>The identification member database column name.</returns>
                /// <since>v1.0.0</since>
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
                /// <summary>
                /// The unique name of an object.  Be aware that for many objects this property
                /// is a logical representation and therefore is not part of the database.
                /// </summary>
                /// <returns>A string object representing the object's name.</returns>
                /// <since> v1.0.0</since>
                public override string IdentificationName()
                {
                        // This link object has no name column among its data members, so an empty
                        // string is returned.
                        return string.Empty;
                }

                /// <summary>
                /// Returns a string object representing the leaf type for
                /// this particular object instance.
                /// </summary>
                /// <returns>A string object representing the object's type.</returns>
                public override string ObjectType()
                {
                        return OBJECT_TYPE;
                }

                /// <summary>
                /// Returns a string object representing the leaf type for
                /// this particular object instance.
                /// </summary>
                /// <returns>A string object representing the object's type.</returns>
                public static string ObjectName()
                {
                        return OBJECT_TYPE;
                }
                #endregion
                #region synchronized methods

                /// <summary>
                /// Called from the database core, but handicapped in the leaf member, because
                /// it's not a collection object.
                /// </summary>
                /// <since>v1.0.0</since>
                protected override void RefreshCollections()
                {
                }

                /// <summary>
                /// Not used in this class.  Warning: Don't remove this method, because the
                /// algorithm breaks.
                /// </summary>
                protected override bool MakeNameUnique()
                {
                      return false;
                }

                protected internal override void Clear()
                {
                        // The base state is cleared first, then both link IDs are reset to
                        // Guid.Empty. m_ID is left as it is.
                        base.Clear();
                        m_IDRolePerm          = Guid.Empty;
                        m_IDRegisterredApplication = Guid.Empty;
                }

                /// <summary>
                /// With lazy loading off, RefreshMember reads all three columns and the lazy hooks
                /// below have nothing to do.
                /// </summary>
                internal override bool SupportLazyLoading()
                {
                        return false;
                }

                /// <since>v1.0.0</since>
                internal override void RefreshMember(DataRow dr)
                {
                        // All three columns are read on every refresh, and their names must match
                        // the MEMBER_ constants.
                        m_ID    = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
                        m_IDRolePerm          = DWConvertion.ToGuid(dr[MEMBER_IDROLEPERM].ToString());
                        m_IDRegisterredApplication = DWConvertion.ToGuid(dr[MEMBER_IDREGISTERREDAPPLICATION].ToString());
                }

                /// <since>v1.0.0</since>
                protected override void UpdateMember(DataTable dt, ref object[] arr)
                {
                        // Positions are looked up by column name, so column order in dt does not
                        // matter. DataColumnCollection.IndexOf returns -1 for a missing column,
                        // and the write then throws IndexOutOfRangeException.
                        arr[dt.Columns.IndexOf(MEMBER_ID)]    = m_ID;
                        arr[dt.Columns.IndexOf(MEMBER_IDROLEPERM)]    = m_IDRolePerm;
                        arr[dt.Columns.IndexOf(MEMBER_IDREGISTERREDAPPLICATION)]    = m_IDRegisterredApplication;
                }

                /// <since>v2.0.16</since>
                protected override void UpdateMemberFinished()
                {
                        
                }

                protected override void LoadLazy(DataRow dr, bool refresh)
                {
                }
                protected override void FreeUnchangedLazyProperties(bool recursive)
                {
                }

                internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
                {
                        // There are no child collections, so only this object is saved, and only
                        // when it is valid and either checked out or new. Every other case returns
                        // true without a database call. False is returned only when Update reports
                        // failure.
                        if (IsValid)
                        {
                                if (IsCheckedout || IsNew)
                                {
                                        if (!Update(throwException))
                                        {
                                                return false;
                                        }
                                }
                        }
                        return true; ;
                }
                #endregion
                //Properties
                /// <summary>
                /// The unique identifier for this instance of ProjectRegisterredRolePermission.
                /// </summary>
                /// <since>v1.0.0</since>
                public Guid ID
                {
                        get
                        {
                                return m_ID;
                        }
                        
                }


                                       /// <summary>
                /// This property represents the parent of this instance of ProjectRegisterredRolePermission.
                /// </summary>
                /// <since>v1.0.0</since>
                public ProjectRegisterredRolePermissions Parent
                {
                        get
                        {
                                OnAccess();
                                // The cast throws if the parent collection is of another type.
                                return (ProjectRegisterredRolePermissions)m_Parent;
                        }
                }

                /// <summary>
                /// This property represents a collection of data history information
                /// about this instance of ProjectRegisterredRolePermission.
                /// </summary>
                /// <since>v2.0.16</since>
                public ProjectRegisterredRolePermissionHistories History
                {
                        get
                        {
                                // The factory creates a new history collection on every get. Hold
                                // the result rather than reading the property repeatedly.
                                ProjectRegisterredRolePermissionHistories setObjects = Root().Factory.CreateProjectRegisterredRolePermissionHistories(this.Root(), this);
                                return setObjects;
                        }
                }
                
                /// <summary>The unique identifier for the parent ProjectRolePermission</summary>
                /// <since>v1.0.0</since>
                public Guid ProjectRolePermissionID
                {
                       get
                       {
                              return m_IDRolePerm;
                       }
                       // The internal setter writes the field directly, bypassing CanChange, the
                       // root check and SetChanged, so the change is not tracked.
                       internal set
                       {
                              m_IDRolePerm = value;
                       }
                }
                              /// <summary>The parent ProjectRolePermission
                ///* associated with property: ProjectRolePermission</summary>
                public ProjectRolePermission ProjectRolePermission
                {
                       get
                       {
                            // An empty link ID throws EmptyMemberPropertyException rather than
                            // returning null.
                            if (m_IDRolePerm != Guid.Empty)
                            {
                                        // The cache is tried first. An entry with this ID but
                                        // another type is ignored, and the object is loaded
                                        // instead.
                                        ITreeBase lazyObj = this.Root().Cache.GetObject(m_IDRolePerm);
                                        if (lazyObj is ProjectRolePermission)
                                        {
                                            return (ProjectRolePermission)lazyObj;
                                        }

                                        ProjectRolePermissions parentObjects = this.Root().Factory.CreateProjectRolePermissions(null, IsReadOnly);
                                        // Guid.ToString yields lower-case hex digits, so the ID is
                                        // upper-cased before it goes into the where clause.
                                        parentObjects.Init(WC_PREFIX + "ID='" + m_IDRolePerm.ToString().ToUpper() + "'");
                                        // If no row matches, the Guid indexer returns null or
                                        // throws, per IndexerThrowsException.
                                        return parentObjects[m_IDRolePerm];
                              }

                              throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectRolePermission");
                       }
                       set
                       {
                             // OnAccess runs only when the root allows setters to refresh the
                             // member.
                             if (this.Root().AllowSetterToRefreshMember)
                             {
                                   OnAccess();
                             }
                              // When CanChange(true) returns false, the assignment is dropped and
                              // SetChanged is not called.
                              if (CanChange(true))
                              {
                                       if (value != null)
                                       {
                                                // Only objects from the same root are accepted. Only
                                                // the ID is stored, not the object reference.
                                                if (this.Root() == value.Root())
                                                {
                                                       m_IDRolePerm = value.Identification();
                                                }
                                                else
                                                {
                                                       throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                                                                                     ObjectType(), 
                                                                                                     Root().CosID,
                                                                                                     value.Root().CosID);
                                                }
                                       }
                                       else {
                                                // A null value throws, so the link cannot be cleared
                                                // through this setter.
                                                throw new DWCoreEmptyArgumentException("ProjectRolePermission");
                                       }
                                       // SetChanged runs only after the new ID has been stored.
                                       SetChanged();
                              }
                       }
                }
                /// <summary>The unique identifier for the parent RegisterredApplication</summary>
                /// <since>v1.0.0</since>
                public Guid RegisterredApplicationID
                {
                       get
                       {
                              return m_IDRegisterredApplication;
                       }
                       // Like ProjectRolePermissionID, this internal setter skips the checks and
                       // change tracking.
                       internal set
                       {
                              m_IDRegisterredApplication = value;
                       }
                }
                              /// <summary>The parent RegisterredApplication
                ///* associated with property: RegisterredApplication</summary>
                public RegisterredApplication RegisterredApplication
                {
                       get
                       {
                            // The rules match ProjectRolePermission. An empty ID throws, and the
                            // cache is tried first. Otherwise the object is queried by upper-cased
                            // ID, and a missing row gives null or an exception.
                            if (m_IDRegisterredApplication != Guid.Empty)
                            {
                                        ITreeBase lazyObj = this.Root().Cache.GetObject(m_IDRegisterredApplication);
                                        if (lazyObj is RegisterredApplication)
                                        {
                                            return (RegisterredApplication)lazyObj;
                                        }

                                        RegisterredApplications parentObjects = this.Root().Factory.CreateRegisterredApplications(null, IsReadOnly);
                                        parentObjects.Init(WC_PREFIX + "ID='" + m_IDRegisterredApplication.ToString().ToUpper() + "'");
                                        return parentObjects[m_IDRegisterredApplication];
                              }

                              throw new EmptyMemberPropertyException(ObjectType(), Identification(), "RegisterredApplication");
                       }
                       set
                       {
                             // The order matches the ProjectRolePermission setter: optional
                             // OnAccess, CanChange, the null and root checks, then SetChanged.
                             if (this.Root().AllowSetterToRefreshMember)
                             {
                                   OnAccess();
                             }
                              if (CanChange(true))
                              {
                                       if (value != null)
                                       {
                                                if (this.Root() == value.Root())
                                                {
                                                       m_IDRegisterredApplication = value.Identification();
                                                }
                                                else
                                                {
                                                       throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                                                                                     ObjectType(), 
                                                                                                     Root().CosID,
                                                                                                     value.Root().CosID);
                                                }
                                       }
                                       else {
                                                throw new DWCoreEmptyArgumentException("RegisterredApplication");
                                       }
                                       SetChanged();
                              }
                       }
                }
                #endregion
        } // end of class
} // end of namespace
