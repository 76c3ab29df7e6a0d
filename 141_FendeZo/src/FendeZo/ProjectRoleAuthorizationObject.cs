/*
 * Maps one role to one authorization object as a COM-visible data object that holds three Guids:
 * its own ID, the role's ID and the authorization object's ID. RefreshMember fills the Guids from
 * a DataRow, and UpdateMember writes them back into a parameter array by column position after
 * forcing lazy loading. The two reference properties resolve their stored Guid by building a
 * filtered collection from the root's factory. Their setters only accept objects from the same
 * root and then mark the object changed. Exceptions raised in the public properties are wrapped in
 * COMTreeException.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;

using AlnoLix.Tools;

namespace FendeZo
{
    /// <summary>
    /// Generated data object band to the Table 'Project_RoleAuthorizationObject'.
    /// </summary>
    [Guid("99656239-8fb8-48b2-be11-8af2456cfc65"),
    ComVisible(true),
    ClassInterface(ClassInterfaceType.AutoDual),
    Description("Map of application/model and authorization object")]
    public class ProjectRoleAuthorizationObject : DataObjectBase
    {
        #region constants

        /// <summary>
        /// Returned both by the instance method ObjectType and the static ObjectName, so type-level
        /// and instance-level lookups give the same name.
        /// </summary>
        internal const string OBJECT_TYPE = "ModelRoleAuthorizationObject";

        /// <summary>
        /// Returned by IsSsoMember, so this type always reports itself as not an SSO member.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        // member names
        internal const string MEMBER_ID = "ID";
        /// <summary>
        /// These names are used both to read DataRow columns in RefreshMember and to find parameter
        /// slots in UpdateMember, so they must match the table's column names exactly.
        /// </summary>
        internal const string MEMBER_IDROLE = "IDRole";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";

        #endregion

        #region members

        /// <summary>
        /// Guid.Empty means unset; while a reference Guid is empty, its property getter throws
        /// EmptyMemberPropertyException instead of returning an object.
        /// </summary>
        private Guid m_ID = Guid.Empty;
        private Guid m_IDRole = Guid.Empty;
        private Guid m_IDAuthorizationObject = Guid.Empty;

        #endregion

        #region construction

        internal protected ProjectRoleAuthorizationObject(DataCollectionBase Parent, bool ReadOnly) :
            base(Parent, ReadOnly)
        {
        }

        #endregion

        #region abstract members

        [ComVisible(false)]
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Overload used to assign the identity Guid that the parameterless Identification returns.
        /// </summary>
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

        [ComVisible(false)]
        public override string IdentificationName()
        {
            // Returns an empty name, since this mapping keeps no name member of its own.
            return String.Empty;
        }

        [ComVisible(false)]
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        [ComVisible(false)]
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        #endregion

        #region methods

        /// <summary>
        /// Refresh the underlying collections.
        /// </summary>
        protected override void RefreshCollections()
        {
            // ID is the string form of m_ID, so this test is true exactly when the identity Guid
            // is still empty.
            if (this.ID == Guid.Empty.ToString())
            {
                return;
            }
        }

        /// <summary>
        /// Initiates the name unique process.
        /// </summary>
        /// <returns>true for success</returns>
        protected override bool MakeNameUnique()
        {
            // Always returns false, since there is no name member to make unique.
            return false;
        }

        /// <summary>
        /// Clearing all member values.
        /// </summary>
        protected internal override void Clear()
        {
            // Only the two reference Guids are reset here; m_ID is not touched by this method.
            base.Clear();

            m_IDRole = Guid.Empty;
            m_IDAuthorizationObject = Guid.Empty;
        }

        /// <summary>
        /// Reading of data object members.
        /// </summary>
        /// <param name="dr">the data row</param>
        internal override void RefreshMember(DataRow dr)
        {
            // Each column goes through its string form, so DWConvertion.ToGuid always receives a
            // string whatever type the column stores.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDRole = DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
        }

        /// <summary>
        /// Writing of data object members into parameter array.
        /// </summary>
        /// <param name="dt">the data table associated with the data object</param>
        /// <param name="arr">the parameter array to update with the member's content</param>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Lazy properties are loaded first so the array reflects a fully loaded object.
            if (!LazyLoaded())
            {
                LoadLazyProperties(true);
            }

            // IndexOf returns -1 for a missing column, and the array write then throws, so the
            // table must contain all three columns.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
        }

        /// <summary>
        /// Lazy loading of this type do not contain external relations.
        /// </summary>
        /// <param name="dr">ignored</param>
        /// <param name="refresh">ingored</param>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (IsValid)
            {
            }
        }

        /// <summary>
        /// Cascade save.
        /// </summary>
        /// <param name="recursive">recursive save if true</param>
        /// <param name="throwException">
        /// throw error exception if true
        /// </param>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An invalid object is skipped but still reports true. Only checked-out or new objects
            // are written, and a failed Update makes the whole call return false.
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

            return true;
        }

        #endregion

        #region interface

        /// <summary>
        /// Read-only string form of m_ID; an unset object returns the all-zero Guid text.
        /// </summary>
        public string ID
        {
            [DispId(50000), Description("read-only ID of the data object")]
            get
            {
                return m_ID.ToString();
            }
        }

        public ProjectRoleAuthorizationObjects Parent
        {
            [DispId(50001), Description("Returns the parent object.")]
            get
            {
                // OnAccess runs before m_Parent is cast to the collection type and returned.
                OnAccess();

                return (ProjectRoleAuthorizationObjects)m_Parent;
            }
        }

        public ProjectRoleAuthorizationObjectHistories History
        {
            [DispId(50002),
            Description("return the ProjectRoleAuthorizationObjectHistories collection")]
            get
            {
                try
                {
                    // A new history collection is built on every read and bound to this object
                    // through Init(this).
                    ProjectRoleAuthorizationObjectHistories objects =
                        new ProjectRoleAuthorizationObjectHistories(this.Root);

                    objects.Init(this);
                    return objects;
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }

        public ProjectRole ProjectRole
        {
            [DispId(110), Description("Referenced ID of the project or model role")]
            get
            {
                try
                {
                    if (m_IDRole != Guid.Empty)
                    {
                        // A new collection is created on each read, with no parent and the same
                        // read-only flag as this object.
                        ProjectRoles objects = this.Root.Factory.CreateProjectRoles(null, IsReadOnly);

                        // The filter is WC_PREFIX followed by ID='GUID' with the Guid in upper
                        // case. For example, a role Guid of ab12… gives ID='AB12…'. ItemByGuid
                        // then picks the matching item from the filtered set.
                        objects.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");

                        return objects.ItemByGuid(m_IDRole);
                    }

                    // Thrown inside the try block, so callers receive it wrapped in
                    // COMTreeException.
                    throw new EmptyMemberPropertyException
                        (
                                ObjectType(),
                                Identification(),
                                "ProjectRole"
                        );
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
            set
            {
                try
                {
                    // When CanChange(true) is false, the setter leaves m_IDRole unchanged and does
                    // not mark the object changed.
                    if (CanChange(true))
                    {
                        if (value != null)
                        {
                            // References must share this object's root; a mismatch throws with
                            // both CosID values.
                            if (this.Root == value.Root)
                            {
                                m_IDRole = value.Identification();
                            }
                            else
                            {
                                throw new InconsistentMemberPropertyException
                                (
                                    InconsistentMemberPropertyException.Property.Root,
                                    ObjectType(),
                                    Root.CosID,
                                    value.Root.CosID
                                );
                            }
                        }
                        else
                        {
                            throw new DWCoreEmptyArgumentException("ProjectRole");
                        }

                        // Reached only after a successful assignment, because a null value or a
                        // foreign root throws first.
                        SetChanged();
                    }
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }

        public AuthorizationObject AuthorizationObject
        {
            [DispId(120),
            Description("Referenced ID of the authorization object")]
            get
            {
                try
                {
                    if (m_IDAuthorizationObject != Guid.Empty)
                    {
                        // Same lookup pattern as ProjectRole: a fresh AuthorizationObjects
                        // collection on each read, using this object's read-only flag.
                        AuthorizationObjects objects = this.Root.Factory.CreateAuthorizationObjects(null, IsReadOnly);

                        // The filter matches the upper-case Guid string, and ItemByGuid selects
                        // the item by its Guid.
                        objects.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");

                        return objects.ItemByGuid(m_IDAuthorizationObject);
                    }

                    // Also wrapped in COMTreeException by the surrounding catch.
                    throw new EmptyMemberPropertyException
                        (
                                ObjectType(),
                                Identification(),
                                "AuthorizationObject"
                        );
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
            set
            {
                try
                {
                    // When CanChange(true) is false, the assignment is skipped without any error.
                    if (CanChange(true))
                    {
                        if (value != null)
                        {
                            if (this.Root == value.Root)
                            {
                                // Only the referenced object's identity Guid is stored, not the
                                // object itself.
                                m_IDAuthorizationObject = value.Identification();
                            }
                            else
                            {
                                throw new InconsistentMemberPropertyException
                                (
                                    InconsistentMemberPropertyException.Property.Root,
                                    ObjectType(),
                                    Root.CosID,
                                    value.Root.CosID
                                );
                            }
                        }
                        else
                        {
                            throw new DWCoreEmptyArgumentException("AuthorizationObject");
                        }

                        // Marks the object changed so a later UpdateWithChildCollections will save
                        // it if it is also checked out or new.
                        SetChanged();
                    }
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }

        #endregion

    }
}
