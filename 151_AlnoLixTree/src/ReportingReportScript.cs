using System;
using System.Collections.Specialized;
using System.Linq;
using System.Data;
using System.Security.Policy;
using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Link record holding one report ID and one script ID, stored in a row with the columns ID,
    /// IDReportingReport and IDReportingScript.
    /// </summary>
    public class ReportingReportScript : DataObjectBase
    {
        internal const String CLASSNAME = "ReportingReportScript";
        internal const String OBJECT_TYPE = "ReportingReportScript";
        internal const Boolean OBJECTGROUP_SSO = false;
        private Guid m_ID;
        internal const String MEMBER_ID = "ID";
        internal const String MEMBER_IDREPORTINGREPORT = "IDReportingReport";
        internal const String MEMBER_IDREPORTINGSCRIPT = "IDReportingScript";
        private Guid m_IDReportingReport;
        private Guid m_IDReportingScript;

        #region Constants

        public static String Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static String Property_IDReportingReport
        {
            get { return MEMBER_IDREPORTINGREPORT; }
        }

        public static String Property_IDReportingScript
        {
            get { return MEMBER_IDREPORTINGSCRIPT; }
        }

        #endregion

        /// <summary>
        /// Returns a StringCollection containing all Data members
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() { MEMBER_ID, MEMBER_IDREPORTINGREPORT, MEMBER_IDREPORTINGSCRIPT };
        }

        /// <summary>
        /// Constructor
        /// </summary>
        internal protected ReportingReportScript(DataCollectionBase Parent, Boolean ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Returns the unique ID
        /// </summary>
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Sets the unique Identification
        /// </summary>
        /// <param name="ID">Unique Identification as GUID</param>
        internal override void Identification(System.Guid ID)
        {
            m_ID = ID;
        }

        /// <summary>
        /// Returns the unique identification member name
        /// </summary>
        internal override String IdentificationColumn()
        {
            return MEMBER_ID;
        }

        /// <summary>
        /// Returns if SSO is supported
        /// </summary>
        /// <remarks>Should not be used in normal code</remarks>
        internal override Boolean IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Returns if object supports multiple parents
        /// </summary>
        /// <remarks>Should not be used in normal code</remarks>
        internal override Boolean MultipleParentType()
        {
            // The same link record may appear under more than one parent collection.
            return true;
        }

        /// <summary>
        /// Returns Identification Name if object is unique
        /// </summary>
        public override String IdentificationName()
        {
            return String.Empty;
        }

        /// <summary>
        /// Calculates the type of the object
        /// </summary>
        public override String ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// returns name of object type
        /// </summary>
        public static String ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// calculates all collections within an object
        /// </summary>
        protected override void RefreshCollections()
        {
          var t=ID;
        }

        /// <summary>
        /// Make Name of an object unique and set default values
        /// </summary>
        /// <returns>True if name was changed, otherwise false</returns>
        protected override Boolean MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Clears the member fields and calls the base Clear
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            // Empty links make both reference getters throw until new values are set.
            m_IDReportingReport = Guid.Empty;
            m_IDReportingScript = Guid.Empty;
        }

        /// <summary>
        /// flag if an object supports lazy loading
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            // With lazy loading off, LoadLazy and FreeUnchangedLazyProperties have nothing to load
            // or free.
            return false;
        }

        /// <summary>
        /// refreshs a member from datamodel
        /// </summary>
        /// <param name="dr">DataRow object</param>
        internal override void RefreshMember(DataRow dr)
        {
            // The DataRow indexer throws ArgumentException if any of the three columns is missing
            // from the row.
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDReportingReport = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGREPORT].ToString());
            m_IDReportingScript = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGSCRIPT].ToString());
        }

        /// <summary>
        /// updates a member from datamodel
        /// </summary>
        /// <param name="dt">DataTable for update schema validation</param>
        /// <param name="arr">Row values, filled by column position</param>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Values are placed by the table's column order, not by DataMembers order. A missing
            // column gives IndexOf -1 and an IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGREPORT)] = m_IDReportingReport;
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGSCRIPT)] = m_IDReportingScript;
        }

        /// <summary>
        /// called after sucessfull update from datamodel at end of UpdateFinish method
        /// </summary>
        protected override void UpdateMemberFinished()
        {
        }

        /// <summary>
        /// refresh lazy properties at the end of RefreshMember
        /// </summary>
        /// <param name="dr">DataRow, if refresh by update; null, if refresh by LazyLoad</param>
        /// <param name="refresh">True, if refresh by update; False, if refresh by LazyLoad</param>
        protected override void LoadLazy(System.Data.DataRow dr, Boolean refresh)
        {
            if (IsValid)
            {

            }
        }

        /// <summary>
        /// Frees the lazy loaded properties at the end of RefreshMember, if lazy load members are not changed
        /// </summary>
        /// <param name="recursive">true, if also all stored child objects in collections should be freed</param>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// Update the object self and all collections containing checked out or new objects
        /// </summary>
        /// <param name="recursive"></param>
        /// <param name="throwException"></param>
        /// <returns></returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                //only check out or new objects can be updated
                if (IsCheckedout || IsNew)
                {
                    // Only checked-out or new objects are written. A failed update returns false;
                    // valid but unchanged objects and invalid objects both return true.
                    if (!Update(throwException))
                        return false;
                }
            };
            return true;
        }

        /// <summary>
        /// Unique identification of the ReportingReportScript object
        /// </summary>
        public Guid ID
        {
            get { return m_ID; }
        }

        /// <summary>
        /// Parent ReportingReportScripts Collection
        /// </summary>
        public ReportingReportScripts Parent
        {
            get { OnAccess(); return (ReportingReportScripts)m_Parent; }
        }

        /// <summary>
        /// ReportingReportScriptHistory Object Collection
        /// </summary>
        public AlnoLix.Tree.ReportingReportScriptHistories History
        {
            get
            {
                // Each access creates a new history collection, so callers should keep the
                // instance they get instead of reading the property again.
                ReportingReportScriptHistories h = this.Root().Factory.CreateReportingReportScriptHistories(this.Root(), this);
                return h;
            }
        }

        /// <summary>
        /// ReportingReport ID of the ReportingReport object
        /// </summary>
        /// <remarks>Refer to ReportingReport object for description</remarks>
        public Guid ReportingReportID
        {
            get { return m_IDReportingReport; }
            // The internal setter skips CanChange, the root check and SetChanged.
            internal set { m_IDReportingReport = value; }
        }

        /// <summary>
        /// References a ReportingReport object as member object
        /// </summary>
        /// <remarks>ReportingReport object reference given by the ReportingReportID property
        /// Thrown Exceptions:
        /// EmptyMemberPropertyException
        /// </remarks>
        public AlnoLix.Tree.ReportingReport ReportingReport
        {
            get
            {
                if (m_IDReportingReport != Guid.Empty) 
                {
                    ITreeBase temp = Root().Cache.GetObject(m_IDReportingReport);
                    // A cache hit counts only if the cached object is a ReportingReport. Any other
                    // type stored under the same ID falls through to a fresh load.
                    if (temp is ReportingReport)
                        return (ReportingReport)temp;
                    ReportingReports temp2 = Root().Factory.CreateReportingReports(null, IsReadOnly);
                    // The filter matches the ID column against the GUID in upper-case 36-character
                    // form, e.g. "ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301'". The collection is
                    // built with no parent and with this object's read-only flag.
                    temp2.Init(WC_PREFIX + "ID" + "='" + m_IDReportingReport.ToString().ToUpper() + "'");
                    return temp2[m_IDReportingReport];
                }
                // An empty link throws instead of returning null, so callers must check
                // ReportingReportID first.
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingReport");
            }
            set
            {
                // Members are refreshed before the change only when the root allows setters to do
                // so.
                if (this.Root().AllowSetterToRefreshMember) 
                OnAccess();
                // When the object cannot be changed, the setter returns silently, keeping the old
                // link and raising no error.
                if (! CanChange(true))
                    return;
                if (value != null)
                {
                    // Both objects must belong to the same root, otherwise the link would point
                    // into a different tree.
                    if (Root() == value.Root())
                        m_IDReportingReport = value.Identification();
                    else
                    {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                }
                else
                    throw new DWCoreEmptyArgumentException("ReportingReport");
                // Reached only after the ID was assigned. Every rejected value throws before the
                // object is marked changed.
                SetChanged();
            }
        }

        /// <summary>
        /// ReportingScript ID of the ReportingScript object
        /// </summary>
        /// <remarks>Refer to ReportingScript object for description</remarks>
        public Guid ReportingScriptID
        {
            get { return m_IDReportingScript; }
            // The internal setter skips CanChange, the root check and SetChanged.
            internal set { m_IDReportingScript = value; }
        }

        /// <summary>
        /// References a ReportingScript object as member object
        /// </summary>
        /// <remarks>ReportingScript object reference given by the ReportingScriptID property
        /// Thrown Exceptions:
        /// EmptyMemberPropertyException
        /// </remarks>
        public AlnoLix.Tree.ReportingScript ReportingScript
        {
            get
            {
                if (m_IDReportingScript != Guid.Empty) 
                {
                    ITreeBase temp = Root().Cache.GetObject(m_IDReportingScript);
                    // A cached object of another type under this ID is ignored and the script is
                    // loaded instead.
                    if (temp is ReportingScript)
                        return (ReportingScript)temp;
                    ReportingScripts temp2 = Root().Factory.CreateReportingScripts(null, IsReadOnly);
                    // Same lookup as for the report: the filter uses the upper-case GUID, and the
                    // collection has no parent and this object's read-only flag.
                    temp2.Init(WC_PREFIX + "ID" + "='" + m_IDReportingScript.ToString().ToUpper() + "'");
                    return temp2[m_IDReportingScript];
                }
                // An empty link throws instead of returning null, so callers must check
                // ReportingScriptID first.
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingScript");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember) 
                OnAccess();
                // A refused change returns silently and leaves the script link unchanged.
                if (! CanChange(true))
                    return;
                if (value != null)
                {
                    if (Root() == value.Root())
                        m_IDReportingScript = value.Identification();
                    else
                    {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                }
                else
                    throw new DWCoreEmptyArgumentException("ReportingScript");
                // Marked changed only after a valid script ID was stored.
                SetChanged();
            }
        }
    }
}
