/*
 * Defines a COM-exposed data object that links one Alea role permission to one registered
 * application by holding their Guids next to its own ID. The base DataObjectBase drives its life.
 * RefreshMember copies a DataRow into the three fields, UpdateMember writes them back into a row
 * array by column name, and Clear resets the links. The AleaRolePermission and
 * RegisterredApplication getters turn the stored Guids into objects by building a filtered
 * collection through Root.Factory. Their setters store the Guid of an object from the same Root
 * and mark this object changed, and every public failure reaches COM callers wrapped in a
 * COMTreeException.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Data;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace FendeZo
{
    /// <summary>
    /// Map of Alea role permission to registerred application. 
    /// </summary>
    [Guid("A9CEC443-1FEA-4ABF-A924-C7EECC6968F5"),
    Description("Map of Alea role permission to registerred application"),
    ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class AleaRegisterredRolePermission : DataObjectBase
    {
        protected internal AleaRegisterredRolePermission(DataCollectionBase Parent, Boolean ReadOnly) : base(Parent, ReadOnly)
        {
        }
        /// <summary>
        /// Type key returned by both ObjectType and ObjectName.
        /// </summary>
        internal const string OBJECT_TYPE = "RegisterredModelRolePermission";
        internal const Boolean OBJECTGROUP_SSO = false; // stored in the SSO infrastructure

        /// <summary>
        /// These column names are used both to read the row and to find array positions when
        /// writing, so they must match the table's columns.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDROLEPERM = "IDRolePerm";
        internal const string MEMBER_IDREGISTERREDAPPLICATION = "IDRegisterredApplication";

        private Guid m_ID;
        private Guid m_IDRolePerm;
        private Guid m_IDRegisterredApplication;

        [ComVisible(false)]
        public override Guid Identification()
        {
            return m_ID;
        }
        internal override void Identification(System.Guid ID)
        {
            m_ID = ID;
        }
        internal override String IdentificationColumn()
        {
            return MEMBER_ID;
        }
        internal override Boolean IsSsoMember()
        {
            return false;
        }
        internal override Boolean MultipleParentType()
        {
            return true;
        }
        /// <summary>
        /// No display name: the object is identified only by its Guid.
        /// </summary>
        [ComVisible(false)]
        public override String IdentificationName()
        {
            return String.Empty;
        }
        [ComVisible(false)]
        public override String ObjectType()
        {
            return OBJECT_TYPE;
        }
        /// <summary>
        /// Static, so the type key is available without an instance.
        /// </summary>
        [ComVisible(false)]
        public static String ObjectName()
        {
            return OBJECT_TYPE;
        }
        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty.ToString()) return;
        }
        protected override Boolean MakeNameUnique()
        {
            return false;
        }
        /// <summary>
        /// The reference Guids go back to Empty, after which both reference getters throw
        /// EmptyMemberPropertyException until they are set again.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDRolePerm = Guid.Empty;
            m_IDRegisterredApplication = Guid.Empty;
        }
        /// <summary>
        /// Each cell is turned to text and then to a Guid; all three columns must be present in the
        /// row, or the indexer throws.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDRolePerm = DWConvertion.ToGuid(dr[MEMBER_IDROLEPERM].ToString());
            m_IDRegisterredApplication = DWConvertion.ToGuid(dr[MEMBER_IDREGISTERREDAPPLICATION].ToString());
        }
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Lazy properties are loaded before writing, so the array is filled from a fully
            // loaded object.
            if (!LazyLoaded())
            {
                LoadLazyProperties(true);
            }
            // Positions come from the table's columns, not a fixed order; a missing column makes
            // IndexOf return -1 and the assignment throws.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDROLEPERM)] = m_IDRolePerm;
            arr[dt.Columns.IndexOf(MEMBER_IDREGISTERREDAPPLICATION)] = m_IDRegisterredApplication;
        }
        protected override void LoadLazy(DataRow dr, Boolean refresh)
        {
            if (!IsValid) return;
        }
        /// <summary>
        /// Writes this object only when it is valid and either new or checked out. Returns false
        /// only when Update fails, and true otherwise, including when nothing is saved.
        /// </summary>
        internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
        {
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
        [DispId(50000)]
        [Description("read-only ID of the data object")]
        public String ID
        {
            get
            {
                // Guid.ToString gives the lowercase hyphenated form, while the lookup filters
                // below use uppercase.
                return m_ID.ToString();
            }
        }
        [DispId(50001)]
        [Description("Returns the parent object.")]
        public AleaRegisterredRolePermissions Parent
        {
            get
            {
                // OnAccess runs before the parent is returned; a parent of another type makes the
                // cast throw.
                OnAccess();
                return (AleaRegisterredRolePermissions)(object)m_Parent;
            }
        }
        [DispId(50002)]
        [Description("return the AleaRegisterredRolePermissionHistories collection")]
        public AleaRegisterredRolePermissionHistories History
        {
            get
            {
                try
                {
                    // Builds a fresh history collection on every read, initialized with this
                    // object; nothing is cached between reads.
                    AleaRegisterredRolePermissionHistories history = new AleaRegisterredRolePermissionHistories(Root);
                    history.Init(this);
                    return history;
                }
                catch (Exception exc)
                {
                    throw new COMTreeException(exc);
                }
            }
        }
        [DispId(120)]
        [Description("referenced id of the Alea role permission object")]
        public AleaRolePermission AleaRolePermission
        {
            get
            {
                try
                {
                    // An empty Guid means no link is set and leads to
                    // EmptyMemberPropertyException, which the catch wraps like any other error.
                    if (m_IDRolePerm != Guid.Empty)
                    {
                        AleaRolePermissions coll = Root.Factory.CreateAleaRolePermissions(null, IsReadOnly);
                        // Loads only rows whose ID equals the stored Guid in uppercase, then looks
                        // the object up by key in that collection.
                        coll.Init(WC_PREFIX + "ID='" + m_IDRolePerm.ToString().ToUpper() + "'");
                        return coll.ItemByGuid(m_IDRolePerm);
                    }
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AleaRolePermission");
                }
                catch (Exception exc)
                {
                    throw new COMTreeException(exc);
                }
            }
            set
            {
                try
                {
                    // When CanChange returns false the setter returns quietly, leaving the link
                    // and the changed flag as they were.
                    if (CanChange(true))
                    {
                        if (value != null)
                        {
                            // Both objects must share a Root; otherwise the exception carries the
                            // CosID of each side.
                            if (this.Root == value.Root)
                            {
                                m_IDRolePerm = value.Identification();
                            }
                            else
                            {
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root.CosID, value.Root.CosID);
                            }
                        }
                        else
                        {
                            throw new AlnoLix.Tools.DWCoreEmptyArgumentException("AleaRolePermission");
                        }
                        // Reached only after the Guid is stored, since the null and Root checks
                        // throw first.
                        SetChanged();
                    }
                }
                catch (Exception exc)
                {
                    throw new COMTreeException(exc);
                }
            }
        }

        [DispId(130)]
        [Description("ID of referenced Registerred Application object")]
        public RegisterredApplication RegisterredApplication
        {
            get
            {
                try
                {
                    // Resolves the link the same way as AleaRolePermission: an empty Guid throws,
                    // otherwise a collection filtered on the uppercase ID is loaded.
                    if (m_IDRegisterredApplication != Guid.Empty)
                    {
                        RegisterredApplications coll = Root.Factory.CreateRegisterredApplications(null, IsReadOnly);
                        coll.Init(WC_PREFIX + "ID='" + m_IDRegisterredApplication.ToString().ToUpper() + "'");
                        return coll.ItemByGuid(m_IDRegisterredApplication);
                    }
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "RegisterredApplication");
                }
                catch (Exception exc)
                {
                    throw new COMTreeException(exc);
                }
            }
            set
            {
                try
                {
                    // Follows the same rules as the AleaRolePermission setter: it does nothing
                    // when CanChange is false, and null or foreign-Root values throw.
                    if (CanChange(true))
                    {
                        if (value != null)
                        {
                            if (this.Root == value.Root)
                            {
                                m_IDRegisterredApplication = value.Identification();
                            }
                            else
                            {
                                throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root.CosID, value.Root.CosID);
                            }
                        }
                        else
                        {
                            throw new AlnoLix.Tools.DWCoreEmptyArgumentException("RegisterredApplication");
                        }
                        SetChanged();
                    }
                }
                catch (Exception exc)
                {
                    throw new COMTreeException(exc);
                }
            }
        }
    }
}
