/*
 * Maps one database row to a text value that ties a shared string to a project language.
 * RefreshMember fills the three Guid columns from a row, and the Content column is read separately
 * by LoadLazy. Two flags track whether Content is loaded and whether it holds an unsaved edit, and
 * these flags decide whether LoadLazy may overwrite it and whether FreeUnchangedLazyProperties may
 * drop it. UpdateMember first makes sure Content is loaded, then copies every member into the row
 * array. Reference properties resolve linked objects through the root cache, or through a
 * collection filtered by ID.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
namespace AlnoLix.Tree
{
    public class ProjectSharedStringValue : DataObjectBase
    {
        internal const string CLASSNAME = "ProjectSharedStringValue"; //class name
        internal const string OBJECT_TYPE = "ProjectSharedStringValue"; //object type
        internal const bool OBJECTGROUP_SSO = false; // this object type is not for SSO

        /// <summary>
        /// Possible property. with their SQL column name
        /// </summary>
        #region Property-Member Mapping variables 

        internal const string MEMBER_ID = "ID";
        /// <summary>
        /// These are column names. DataMembers, RefreshMember, UpdateMember, LoadLazy and the
        /// Property_ accessors all index rows by these strings, so each one must match its table
        /// column.
        /// </summary>
        internal const string MEMBER_IDPROJECTSHAREDSTRING = "IDProjectSharedString";
        internal const string MEMBER_IDPROJECTLANGUAGE = "IDProjectLanguage";
        internal const string MEMBER_CONTENT = "Content";
        #endregion

        #region Member variable

        private Guid m_ID;
        private Guid m_IDProjectSharedString;
        private Guid m_IDProjectLanguage;
        private string m_Content;
        #region Member Flag for lazy load variable
        /// <summary>
        /// m_Lazy_Content is true once m_Content holds a loaded or assigned value.
        /// m_Changed_Content is true while an assigned value has not yet been written.
        /// </summary>
        private bool m_Lazy_Content;
        private bool m_Changed_Content;
        #endregion
        #endregion
        /// <summary>
        /// These accessors expose the internal column-name constants publicly, so callers can name
        /// fields without them.
        /// </summary>
        public static string Property_ID
        {
            get { return ProjectSharedStringValue.MEMBER_ID; }
        }

        public static string Property_IDProjectSharedString
        {
            get { return ProjectSharedStringValue.MEMBER_IDPROJECTSHAREDSTRING; }
        }

        public static string Property_IDProjectLanguage
        {
            get { return ProjectSharedStringValue.MEMBER_IDPROJECTLANGUAGE; }
        }

        public static string Property_Content
        {
            get { return ProjectSharedStringValue.MEMBER_CONTENT; }
        }

        #region Constructor - Initialization
        /// <summary>
        /// Lists every column this object reads or writes, including Content, which RefreshMember
        /// skips and LoadLazy reads.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection()
            {
                MEMBER_ID,
                MEMBER_IDPROJECTSHAREDSTRING,
                MEMBER_IDPROJECTLANGUAGE,
                MEMBER_CONTENT
            };
        }

        protected internal ProjectSharedStringValue(DataCollectionBase Parent, bool ReadOnly)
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
            return ProjectSharedStringValue.MEMBER_ID;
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
            return ProjectSharedStringValue.OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return ProjectSharedStringValue.OBJECT_TYPE;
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
        /// base.Clear runs first, then every member except m_ID is reset. Clearing both lazy flags
        /// lets the next Content read trigger a load instead of returning the old value.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();

            m_IDProjectSharedString = Guid.Empty;
            m_IDProjectLanguage = Guid.Empty;
            m_Content = null;
            m_Lazy_Content = false;
            m_Changed_Content = false;
        }

        #endregion

        #region Property/Method defines in DataObjectBase for Lazy Loading
        internal override bool SupportLazyLoading()
        {
            return true; //yes, support Lazy Loading, so NEVER call LoadLazy() inside Load()
        }
        #endregion

        #region Property/Method to syncronize with database

        /// <summary>
        /// Each cell is converted to text and then to a Guid. Content is deliberately not read here
        /// because SupportLazyLoading returns true.
        /// </summary>
        internal override void RefreshMember(DataRow dr) //the data reader from database
        {
            m_ID = DWConvertion.ToGuid(dr[ProjectSharedStringValue.MEMBER_ID].ToString());
            m_IDProjectSharedString = DWConvertion.ToGuid(dr[ProjectSharedStringValue.MEMBER_IDPROJECTSHAREDSTRING].ToString());
            m_IDProjectLanguage = DWConvertion.ToGuid(dr[ProjectSharedStringValue.MEMBER_IDPROJECTLANGUAGE].ToString());
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Loads lazy properties first so that m_Content is filled before it is copied.
            // Otherwise an unloaded value, which is null after Clear or
            // FreeUnchangedLazyProperties, would be written to the Content column.
            if (!this.LazyLoaded()) { this.LoadLazyProperties(true); }
            // Positions come from a lookup by column name, so the array does not have to follow
            // the order of DataMembers.
            arr[dt.Columns.IndexOf(ProjectSharedStringValue.MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(ProjectSharedStringValue.MEMBER_IDPROJECTSHAREDSTRING)] = m_IDProjectSharedString;
            arr[dt.Columns.IndexOf(ProjectSharedStringValue.MEMBER_IDPROJECTLANGUAGE)] = m_IDProjectLanguage;
            arr[dt.Columns.IndexOf(ProjectSharedStringValue.MEMBER_CONTENT)] = m_Content;
        }

        protected override void UpdateMemberFinished()
        {
            // Once written, the content counts as unchanged again, which allows
            // FreeUnchangedLazyProperties to release it.
            m_Changed_Content = false;
        }

        protected override void LoadLazy(DataRow dr, bool refresh)//the data reader from database ---->later- Lazy Load new requirement 
        {
            if (!this.IsValid) //it is impossible to load if passed grade is not valid
                return;
            // Reads Content when it is not yet loaded, or when refresh is true. If it is loaded
            // and refresh is false, the read is skipped and an edited value survives. If it is
            // loaded and refresh is true, the value is reread and any unsaved edit is replaced.
            if (!m_Lazy_Content || (m_Lazy_Content && refresh != false))
            {
                // A DBNull cell becomes a null string rather than failing the cast.
                if (!(dr[ProjectSharedStringValue.MEMBER_CONTENT] is System.DBNull))
                {
                    m_Content = (string)dr[ProjectSharedStringValue.MEMBER_CONTENT];
                }
                else
                {
                    m_Content = null;
                }
                m_Lazy_Content = true;
                m_Changed_Content = false;
            }
        }

        #endregion

        #region Support Lazy Loading or not (if this object is LOAD LAZY PROPERTIES)

        protected override void FreeUnchangedLazyProperties(bool recursive) //just like UnLoadLazy()
        {
            // Drops Content only if it was loaded and not edited. An edited value is kept until
            // UpdateMemberFinished clears the changed flag.
            if (m_Lazy_Content && !m_Changed_Content)
            {
                m_Lazy_Content = false;
                m_Content = null;
            }
        }

        #endregion

        #region Update with child collections

        /// <summary>
        /// Writes only a valid object that is checked out or new, and otherwise reports success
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


        public ProjectSharedStringValues Parent
        {
            get
            {
                this.OnAccess();
                return (ProjectSharedStringValues)m_Parent;
            }
        }


        /// <summary>
        /// Each read asks the factory for a new history collection bound to the root and to this
        /// object.
        /// </summary>
        public ProjectSharedStringValueHistories History
        {
            get
            {
                ProjectSharedStringValueHistories retVal = this.Root().Factory.CreateProjectSharedStringValueHistories(this.Root(), this);

                return retVal;
            }
        }


        public Guid IDProjectSharedString
        {
            get
            {
                this.OnAccess();

                return m_IDProjectSharedString;
            }
            set
            {
                // OnAccess runs only when the root allows setters to refresh members. The ID is
                // stored only if CanChange(true) agrees, and then SetChanged flags the object.
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();

                if (this.CanChange(true))
                {

                    m_IDProjectSharedString = value;
                    this.SetChanged();

                }
            }
        }
        /// <summary>
        /// Returns null for an empty ID. Otherwise the root cache is tried first. On a miss, a
        /// collection is initialised with a where clause on the upper-case ID string, then indexed
        /// by that ID.
        /// </summary>
        public ProjectSharedString ProjectSharedString
        {
            get
            {
                if (m_IDProjectSharedString != Guid.Empty)
                {
                    ITreeBase retVal = this.Root().Cache.GetObject(m_IDProjectSharedString);

                    if (retVal is ProjectSharedString)
                    {
                        return (ProjectSharedString)retVal;
                    }

                    ProjectSharedStrings retCol = this.Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);

                    retCol.Init(WC_PREFIX + "ID='" + m_IDProjectSharedString.ToString().ToUpper() + "'");

                    return retCol[m_IDProjectSharedString];
                }
                else
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// The internal setter writes the field directly, without CanChange or SetChanged.
        /// </summary>
        public Guid ProjectLanguageID
        {
            get { return m_IDProjectLanguage; }
            internal set { m_IDProjectLanguage = value; }
        }
        /// <summary>
        /// Unlike ProjectSharedString, this getter calls OnAccess first and throws
        /// EmptyMemberPropertyException when the language ID is empty.
        /// </summary>
        public ProjectLanguage ProjectLanguage
        {
            get
            {
                this.OnAccess();
                if (m_IDProjectLanguage != Guid.Empty)
                {
                    ITreeBase retVal = this.Root().Cache.GetObject(m_IDProjectLanguage);

                    if (retVal is ProjectLanguage)
                    {
                        return (ProjectLanguage)retVal;
                    }

                    ProjectLanguages retCol = this.Root().Factory.CreateProjectLanguages(null, IsReadOnly);

                    retCol.Init(WC_PREFIX + "ID='" + m_IDProjectLanguage.ToString().ToUpper() + "'");

                    return retCol[m_IDProjectLanguage];
                }
                else
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ProjectLanguage");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();

                // A null value throws DWCoreEmptyArgumentException. A language from another root
                // throws InconsistentMemberPropertyException with both CosID values. SetChanged
                // runs only after a successful assignment.
                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDProjectLanguage = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(),
                                          this.Root().CosID, value.Root().CosID);
                        }

                    }
                    else
                        throw new DWCoreEmptyArgumentException("ProjectLanguage");

                    this.SetChanged();

                }
            }
        }

        public string Content
        {
            get
            {
                this.OnAccess();
                // Loads lazy properties only when this field has not been loaded and the object is
                // not already marked as lazy-loaded.
                if (!m_Lazy_Content && !this.LazyLoaded())
                {
                    this.LoadLazyProperties(true);
                }
                return m_Content;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();

                if (this.CanChange(true))
                {
                    // Marking the value as loaded stops a later LoadLazy without refresh from
                    // overwriting it. Marking it as changed stops FreeUnchangedLazyProperties from
                    // dropping it.
                    m_Content = value;
                    m_Lazy_Content = true;
                    m_Changed_Content = true;
                    this.SetChanged();

                }
            }
        }

        /// <summary>
        /// Resolves the shared string this value belongs to and calls ClearValueCache on it.
        /// Nothing happens when IDProjectSharedString is empty.
        /// </summary>
        protected override void PostChanged()
        {
            ProjectSharedString val = this.ProjectSharedString;
            if (val != null)
            {
                val.ClearValueCache();
            }
        }
        #endregion
    }
}
