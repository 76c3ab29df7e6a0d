/*
 * Maps one database row that links a repository role permission to a registerred application,
 * holding only three Guid columns. RefreshMember reads all three columns from a row, and
 * UpdateMember writes them back by column name, so no lazy loading is involved. The two reference
 * properties resolve linked objects from the root cache, or else from a collection filtered by ID.
 * Their setters store only the linked object's ID, after checking that it belongs to the same
 * root.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
namespace AlnoLix.Tree
{
    public class RegisterredRolePermission : DataObjectBase
    {
        internal const string CLASSNAME = "RegisterredRolePermission"; //class name
        internal const string OBJECT_TYPE = "RegisterredRolePermission"; //object type
        internal const bool OBJECTGROUP_SSO = false; // this object type is not for SSO

        /// <summary>
        /// Possible property. with their SQL column name
        /// </summary>
        #region Property-Member Mapping variables 

        internal const string MEMBER_ID = "ID";
        /// <summary>
        /// These are column names. DataMembers, RefreshMember, UpdateMember and the Property_
        /// accessors all look up row cells by these strings.
        /// </summary>
        internal const string MEMBER_IDREPOSITORYROLEPERMISSION = "IDRepositoryRolePermission";
        internal const string MEMBER_IDREGISTERREDAPPLICATION = "IDRegisterredApplication";
        #endregion

        #region Member variable

        private Guid m_ID;
        private Guid m_IDRepositoryRolePermission;
        private Guid m_IDRegisterredApplication;
        #endregion
        /// <summary>
        /// These accessors expose the internal column-name constants publicly.
        /// </summary>
        public static string Property_ID
        {
            get { return RegisterredRolePermission.MEMBER_ID; }
        }

        public static string Property_IDRepositoryRolePermission
        {
            get { return RegisterredRolePermission.MEMBER_IDREPOSITORYROLEPERMISSION; }
        }

        public static string Property_IDRegisterredApplication
        {
            get { return RegisterredRolePermission.MEMBER_IDREGISTERREDAPPLICATION; }
        }

        #region Constructor - Initialization
        /// <summary>
        /// Lists the three columns this object reads and writes. All of them are loaded eagerly.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection()
            {
                MEMBER_ID,
                MEMBER_IDREPOSITORYROLEPERMISSION,
                MEMBER_IDREGISTERREDAPPLICATION
            };
        }

        protected internal RegisterredRolePermission(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        #endregion

        #region Property/Method defines in DataObjectBase
        public override Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return RegisterredRolePermission.MEMBER_ID;
        }



        internal override bool IsSsoMember()
        {
            return false;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        public override string IdentificationName()
        {
            return string.Empty;
        }

        public override string ObjectType()
        {
            return RegisterredRolePermission.OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return RegisterredRolePermission.OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
            // An unsaved object with an empty ID returns early, and nothing follows the check in
            // either case.
            if (m_ID == Guid.Empty)
            {
                return;
            }
        }

        protected override bool MakeNameUnique()
        {
            return false; //false means is did nothing
        }

        /// <summary>
        /// base.Clear runs first, then both link IDs are reset to Guid.Empty while m_ID is kept.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();

            m_IDRepositoryRolePermission = Guid.Empty;
            m_IDRegisterredApplication = Guid.Empty;
        }

        #endregion

        #region Property/Method defines in DataObjectBase for Lazy Loading
        /// <summary>
        /// Every column arrives through RefreshMember, so LoadLazy and FreeUnchangedLazyProperties
        /// have nothing to load or free.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }
        #endregion

        #region Property/Method to syncronize with database

        /// <summary>
        /// Each cell is turned into text and then into a Guid through DWConvertion.ToGuid.
        /// </summary>
        internal override void RefreshMember(DataRow dr) //the data reader from database
        {
            m_ID = DWConvertion.ToGuid(dr[RegisterredRolePermission.MEMBER_ID].ToString());
            m_IDRepositoryRolePermission = DWConvertion.ToGuid(dr[RegisterredRolePermission.MEMBER_IDREPOSITORYROLEPERMISSION].ToString());
            m_IDRegisterredApplication = DWConvertion.ToGuid(dr[RegisterredRolePermission.MEMBER_IDREGISTERREDAPPLICATION].ToString());
        }

        /// <summary>
        /// Positions are found by column name in the table, so the array does not depend on the
        /// order of DataMembers.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(RegisterredRolePermission.MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(RegisterredRolePermission.MEMBER_IDREPOSITORYROLEPERMISSION)] = m_IDRepositoryRolePermission;
            arr[dt.Columns.IndexOf(RegisterredRolePermission.MEMBER_IDREGISTERREDAPPLICATION)] = m_IDRegisterredApplication;
        }

        protected override void UpdateMemberFinished()
        {
        }

        /// <summary>
        /// Only the validity check remains, because there are no lazy columns to read.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)//the data reader from database ---->later- Lazy Load new requirement 
        {
            if (!this.IsValid) //it is impossible to load if passed grade is not valid
                return;
        }

        #endregion

        #region Support Lazy Loading or not (if this object is LOAD LAZY PROPERTIES)

        protected override void FreeUnchangedLazyProperties(bool recursive) //just like UnLoadLazy()
        {
        }
        #endregion

        #region Update with child collections

        /// <summary>
        /// Writes only a valid object that is checked out or new, and otherwise returns true
        /// without writing. Returns false only when Update fails.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid && (this.IsCheckedout || this.IsNew))
            {
                if (!this.Update(throwException))
                    return false;
            }
            return true;
        }
        #endregion

        #region Public property/method (from user)

        public Guid ID
        {
            get { return m_ID; }
        }


        public RegisterredRolePermissions Parent
        {
            get
            {
                this.OnAccess();
                return (RegisterredRolePermissions)m_Parent;
            }
        }


        /// <summary>
        /// Each read asks the factory for a new history collection tied to the root and to this
        /// object.
        /// </summary>
        public RegisterredRolePermissionHistories History
        {
            get
            {
                RegisterredRolePermissionHistories retVal = this.Root().Factory.CreateRegisterredRolePermissionHistories(this.Root(), this);

                return retVal;
            }
        }


        /// <summary>
        /// The internal setter writes the field directly, skipping CanChange and SetChanged.
        /// </summary>
        public Guid RepositoryRolePermissionID
        {
            get { return m_IDRepositoryRolePermission; }
            internal set { m_IDRepositoryRolePermission = value; }
        }
        /// <summary>
        /// An empty ID throws EmptyMemberPropertyException. Otherwise the root cache is tried
        /// first, and on a miss a collection is initialised with a where clause on the upper-case
        /// ID string and indexed by the ID.
        /// </summary>
        public RepositoryRolePermission RepositoryRolePermission
        {
            get
            {
                if (m_IDRepositoryRolePermission != Guid.Empty)
                {
                    ITreeBase retVal = this.Root().Cache.GetObject(m_IDRepositoryRolePermission);

                    if (retVal is RepositoryRolePermission)
                    {
                        return (RepositoryRolePermission)retVal;
                    }

                    RepositoryRolePermissions retCol = this.Root().Factory.CreateRepositoryRolePermissions(null, IsReadOnly);

                    retCol.Init(WC_PREFIX + "ID='" + m_IDRepositoryRolePermission.ToString().ToUpper() + "'");

                    return retCol[m_IDRepositoryRolePermission];
                }
                else
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "RepositoryRolePermission");
            }
            set
            {
                // OnAccess runs only when the root allows setters to refresh members. The
                // assignment happens only if CanChange(true) agrees.
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();

                if (this.CanChange(true))
                {
                    // A null value throws DWCoreEmptyArgumentException. An object from a different
                    // root throws InconsistentMemberPropertyException reporting both CosID values.
                    // Only the linked object's Identification is stored.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDRepositoryRolePermission = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(),
                                          this.Root().CosID, value.Root().CosID);
                        }

                    }
                    else
                        throw new DWCoreEmptyArgumentException("RepositoryRolePermission");

                    this.SetChanged();

                }
            }
        }


        public Guid RegisterredApplicationID
        {
            get { return m_IDRegisterredApplication; }
            internal set { m_IDRegisterredApplication = value; }
        }
        /// <summary>
        /// Follows the same lookup as RepositoryRolePermission: the cache first, then a filtered
        /// collection, and an exception when the ID is empty.
        /// </summary>
        public RegisterredApplication RegisterredApplication
        {
            get
            {
                if (m_IDRegisterredApplication != Guid.Empty)
                {
                    ITreeBase retVal = this.Root().Cache.GetObject(m_IDRegisterredApplication);

                    if (retVal is RegisterredApplication)
                    {
                        return (RegisterredApplication)retVal;
                    }

                    RegisterredApplications retCol = this.Root().Factory.CreateRegisterredApplications(null, IsReadOnly);

                    retCol.Init(WC_PREFIX + "ID='" + m_IDRegisterredApplication.ToString().ToUpper() + "'");

                    return retCol[m_IDRegisterredApplication];
                }
                else
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "RegisterredApplication");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();

                // Same rules as the other reference setter: it requires a non-null object from
                // this root, and SetChanged runs only after the ID is assigned.
                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDRegisterredApplication = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(),
                                          this.Root().CosID, value.Root().CosID);
                        }

                    }
                    else
                        throw new DWCoreEmptyArgumentException("RegisterredApplication");

                    this.SetChanged();

                }
            }
        }
        #endregion
    }
}
