/*
 * Maps one row with three Guid columns to a tree object: its own ID, the role-permission it
 * belongs to (IDRolePerm) and a registered application. RefreshMember fills the fields from a
 * DataRow, and UpdateMember writes them back into a row array by column name, so the MEMBER_
 * constants must match the table's column names. The two navigation properties first look in the
 * root's cache and otherwise load a one-row collection filtered on the stored Guid. Their setters
 * require the new target to share this object's root before they store its Guid and call
 * SetChanged. The object owns no child collections and does no lazy loading.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    public class ApplicationPlanningRegisterredRolePermission : DataObjectBase
    {
        #region Static Identification

        internal const string CLASSNAME = "ApplicationPlanningRegisterredRolePermission";
        internal const string OBJECT_TYPE = "RegisterredModelRolePermission";
        internal const bool OBJECTGROUP_SSO = false;

        #endregion Static Identification

        /// <summary>
        /// m_ID changes only through Identification(Guid) and RefreshMember. ID and
        /// Identification() both return it, and Clear leaves it untouched.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDRolePerm = Guid.Empty;
        private Guid m_IDRegisterredApplication = Guid.Empty;

        #region Properties

        /// <summary>
        /// The public Property_ accessors expose the column names, while the MEMBER_ constants
        /// themselves stay internal.
        /// </summary>
        public static string Property_ID { get { return ApplicationPlanningRegisterredRolePermission.MEMBER_ID; } }
        public static string Property_IDRolePerm { get { return ApplicationPlanningRegisterredRolePermission.MEMBER_IDROLEPERM; } }
        public static string Property_IDRegisterredApplication { get { return ApplicationPlanningRegisterredRolePermission.MEMBER_IDREGISTERREDAPPLICATION; } }

        internal const string MEMBER_ID          = "ID";
        internal const string MEMBER_IDROLEPERM  = "IDRolePerm";
        internal const string MEMBER_IDREGISTERREDAPPLICATION = "IDRegisterredApplication";
        /// <summary>
        /// A new StringCollection is built on each call. It lists exactly the three columns that
        /// RefreshMember reads and UpdateMember writes.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection { MEMBER_ID, MEMBER_IDROLEPERM, MEMBER_IDREGISTERREDAPPLICATION};
        }

        #endregion Properties

        //Constructor
        protected internal ApplicationPlanningRegisterredRolePermission(DataCollectionBase Parent, Boolean ReadOnly) : 
            base(Parent, ReadOnly)
        {		
		}

        #region Identification

        /// <summary>
        /// Identification
        /// </summary>
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Identification
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        internal override Boolean IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        #endregion Identification

        #region Main Information Report

        /// <summary>
        /// Identification name
        /// </summary>
        public override string IdentificationName()
        {
            // Objects of this type carry no name field, so their identification name is always the
            // empty string.
            return String.Empty;
        }

        /// <summary>
        /// Object type
        /// </summary>
        public override string ObjectType()
        {
            return ApplicationPlanningRegisterredRolePermission.OBJECT_TYPE;
        }
        
        /// <summary>
        /// Object type
        /// </summary>
        public static string ObjectName()
        {
            return ApplicationPlanningRegisterredRolePermission.OBJECT_TYPE;
        }

        #endregion Main Information Report

        #region Children

        /// <summary>
        /// Refresh all collections owned by this object.
        /// </summary>
        protected override void RefreshCollections()
        {
            // Returns early on an empty ID. Either way there is no child collection to refresh.
            if (ID == Guid.Empty) return;
        }

        #endregion Children

        #region Data Access

        /// <summary>
        /// Make Name Unique
        /// </summary>
        protected override bool MakeNameUnique()
        {
            // There is no name field to make unique, so this override returns false
            // unconditionally.
            return false;
        }

        /// <summary>
        /// CLEAR
        /// </summary>
        protected internal override void Clear()
		{
            // The base state is cleared first, then both foreign keys are reset to Guid.Empty. The
            // own ID is kept.
            base.Clear();
            m_IDRolePerm = Guid.Empty;
            m_IDRegisterredApplication = Guid.Empty;
		}

        /// <summary>
        /// Supports LazyLoading
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            // With lazy loading off, LoadLazy and FreeUnchangedLazyProperties below have nothing
            // to do and are empty.
            return false;
        }

        /// <summary>
        /// REFRESH
        /// Initializes the member from a DataRow.
        /// </summary>
        /// <param name="dr"></param>
        internal override void RefreshMember(DataRow dr)
        {         
            // Each cell is read as text and converted by DWConvertion.ToGuid. The row must contain
            // all three columns, because the DataRow indexer throws ArgumentException for an
            // unknown column name.
            m_ID =    DWConvertion.ToGuid(dr[ApplicationPlanningRegisterredRolePermission.MEMBER_ID].ToString());
            m_IDRolePerm = DWConvertion.ToGuid(dr[ApplicationPlanningRegisterredRolePermission.MEMBER_IDROLEPERM].ToString());
            m_IDRegisterredApplication = DWConvertion.ToGuid(dr[ApplicationPlanningRegisterredRolePermission.MEMBER_IDREGISTERREDAPPLICATION].ToString());
        }

        /// <summary>
        /// UPDATEMEMBER
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="arr"></param>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Each position comes from looking up the column name in dt. IndexOf gives -1 for a
            // missing column, and indexing arr with -1 throws IndexOutOfRangeException, so the
            // table must hold all three columns.
            arr[dt.Columns.IndexOf(ApplicationPlanningRegisterredRolePermission.MEMBER_ID)] =   m_ID;
            arr[dt.Columns.IndexOf(ApplicationPlanningRegisterredRolePermission.MEMBER_IDROLEPERM)] = m_IDRolePerm;
            arr[dt.Columns.IndexOf(ApplicationPlanningRegisterredRolePermission.MEMBER_IDREGISTERREDAPPLICATION)] = m_IDRegisterredApplication;
        }

        protected override void UpdateMemberFinished()
        {
    
        }

        /// <summary>
        /// LoadLazy
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
        }

        /// <summary>
        /// FreeUnchangedLazyProperties
        /// </summary>
        /// <param name="recursive"></param>
        protected override void FreeUnchangedLazyProperties(Boolean recursive)
        {
        }

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="recursive"></param>
        internal override bool UpdateWithChildCollections(Boolean recursive, Boolean throwException)
        {
            // A row is written only for a valid object that is checked out or new. Otherwise the
            // method returns true without saving. False comes back only when Update reports
            // failure.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException)) return false;
                }
            }
            return true;
        }
        #endregion Data Access

#region Public Properties Methods

        public Guid ID
        {
            get {return m_ID;}
        }
        
        public ApplicationPlanningRegisterredRolePermissions Parent
        {
            get 
            {
                OnAccess();
                // The cast throws InvalidCastException if this object was created under a
                // collection of another type.
                return (ApplicationPlanningRegisterredRolePermissions)m_Parent; 
            }
        }

        public ApplicationPlanningRegisterredRolePermissionHistories History
        {
            get
            {
                // The factory is called on every read with the root and this object. No history
                // collection is kept in a field.
                ApplicationPlanningRegisterredRolePermissionHistories history = Root().Factory.CreateApplicationPlanningRegisterredRolePermissionHistories(Root(), this);
                return history;
            }
        }

        public Guid ApplicationPlanningRolePermissionID
        {
            get 
            {
                return m_IDRolePerm;
            }
            // The internal setter stores the Guid directly. It bypasses the CanChange check, the
            // root comparison and the SetChanged call that the object-typed setter performs.
            internal set
            {
                m_IDRolePerm = value;
            }
        }

        public ApplicationPlanningRolePermission ApplicationPlanningRolePermission
        {
            get 
            {
                // The cache is checked first. A cache hit of another type, or a miss, loads a
                // fresh parentless collection whose where clause is WC_PREFIX followed by
                // ID='<upper-case Guid>'. The result is whatever that collection's Guid indexer
                // gives. An empty Guid throws EmptyMemberPropertyException instead.
                if (m_IDRolePerm != Guid.Empty)
                {
                    ITreeBase cached_object = Root().Cache.GetObject(m_IDRolePerm);
                    if (cached_object is ApplicationPlanningRolePermission)
                        return (ApplicationPlanningRolePermission)cached_object;

                    ApplicationPlanningRolePermissions applicationplanningrolepermission_collection = Root().Factory.CreateApplicationPlanningRolePermissions(null, IsReadOnly);
                    applicationplanningrolepermission_collection.Init(WC_PREFIX + "ID='" + m_IDRolePerm.ToString().ToUpper() + "'");
                    return applicationplanningrolepermission_collection[m_IDRolePerm];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ApplicationPlanningRolePermission");
            }
            set
            {
                // The member is brought up to date by OnAccess only when the root allows setters
                // to do so.
                if (Root().AllowSetterToRefreshMember) OnAccess();

                // When CanChange returns false, the new value is dropped and SetChanged is not
                // called.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Roots are compared by reference. A target from another root throws, with
                        // both CosIDs in the exception.
                        if (Root() == value.Root())
                        {
                            m_IDRolePerm = value.Identification();
                        }
                        else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else throw new DWCoreEmptyArgumentException("ApplicationPlanningRolePermission");

                    SetChanged();
                }
            }
        }

        public Guid RegisterredApplicationID
        {
            get 
            {
                return m_IDRegisterredApplication;
            }
            internal set
            {
                m_IDRegisterredApplication = value;
            }
        }

        public RegisterredApplication RegisterredApplication
        {
            get 
            {
                // This uses the same cache-then-collection lookup as
                // ApplicationPlanningRolePermission above, keyed on the registered application
                // Guid.
                if (m_IDRegisterredApplication != Guid.Empty)
                {
                    ITreeBase cached_object = Root().Cache.GetObject(m_IDRegisterredApplication);
                    if (cached_object is RegisterredApplication)
                        return (RegisterredApplication)cached_object;

                    RegisterredApplications registeredapplication_collection = Root().Factory.CreateRegisterredApplications(null, IsReadOnly);
                    registeredapplication_collection.Init(WC_PREFIX + "ID='" + m_IDRegisterredApplication.ToString().ToUpper() + "'");
                    return registeredapplication_collection[m_IDRegisterredApplication];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "RegisterredApplication");
            }
            set
            {
                // This setter follows the same rules as the ApplicationPlanningRolePermission
                // setter: optional OnAccess, the CanChange gate, a null check and a same-root
                // check before the Guid is stored.
                if (Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDRegisterredApplication = value.Identification();
                        }
                        else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else throw new DWCoreEmptyArgumentException("RegisterredApplication");

                    SetChanged();
                }
            }
        }

#endregion Public Properties Methods

    } // end ApplicationPlanningRegisterredRolePermission
}
