/*
 * Represents one stored row that links a reporting task report to a listview number, with start
 * and stop unique member names. RefreshMember and UpdateMember map five columns between a DataRow
 * and the fields, and DataMembers lists the same names. Getters of the editable properties call
 * OnAccess before returning, and each setter follows one pattern: optional refresh, CanChange
 * check, assignment, SetChanged. Setting IDReportingTaskReport also moves the object into the
 * ReportingTaskListviews collection of the new report when it is not already there.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Exceptions;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    [CLSCompliant(true)]
    public class ReportingTaskListview : DataObjectBase
    {
        // begin attributes

        internal const string CLASSNAME = "ReportingTaskListview";
        /// <summary>
        /// Same value as CLASSNAME; ObjectType and ObjectName both return it.
        /// </summary>
        internal const string OBJECT_TYPE = "ReportingTaskListview";
        internal const bool OBJECTGROUP_SSO = false;

        #region MEMBERNAMES
        /// <summary>
        /// Used as DataRow keys in RefreshMember and as DataTable column names in UpdateMember, so
        /// each must match a stored column exactly.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDREPORTINGTASKREPORT = "IDReportingTaskReport";
        internal const string MEMBER_IDLISTVIEW = "IDListview";
        internal const string MEMBER_STARTUNIQUEMEMBERNAME = "StartUniqueMemberName";
        internal const string MEMBER_STOPUNIQUEMEMBERNAME = "StopUniqueMemberName";
        #endregion

        /// <summary>
        /// Built from m_ID on the first read of Oid and then reused.
        /// </summary>
        ObjectId _id;
        #region MEMBER
        Guid m_ID;
        Guid m_IDReportingTaskReport;
        /// <summary>
        /// Plain int, with 0 as its starting value and as the reset value in Clear.
        /// </summary>
        int m_IDListview;
        /// <summary>
        /// The start name defaults to an empty string and is read from the row by direct cast,
        /// while the stop name defaults to null and maps DBNull to null.
        /// </summary>
        string m_StartUniqueMemberName = "";
        string m_StopUniqueMemberName;
        #endregion

        // end attributes

        #region MEMBERNAMES
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }

        public static string Property_IDReportingTaskReport
        {
            get
            {
                return MEMBER_IDREPORTINGTASKREPORT;
            }
        }

        public static string Property_IDListview
        {
            get
            {
                return MEMBER_IDLISTVIEW;
            }
        }

        public static string Property_StartUniqueMemberName
        {
            get
            {
                return MEMBER_STARTUNIQUEMEMBERNAME;
            }
        }

        public static string Property_StopUniqueMemberName
        {
            get
            {
                return MEMBER_STOPUNIQUEMEMBERNAME;
            }
        }
        #endregion

        /// <summary>
        /// A new collection on each call, with the five column names in storage order.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection ret = new StringCollection();
			#region Attribute _Codegen member selection
			ret.Add(MEMBER_ID);
			ret.Add(MEMBER_IDREPORTINGTASKREPORT);
			ret.Add(MEMBER_IDLISTVIEW);
			ret.Add(MEMBER_STARTUNIQUEMEMBERNAME);
			ret.Add(MEMBER_STOPUNIQUEMEMBERNAME);
			#endregion
            return ret;
        }

        /// <summary>
        /// The parent collection and read-only flag go straight to the base; fields keep their
        /// initial values until RefreshMember or a setter changes them.
        /// </summary>
        protected internal ReportingTaskListview(DataCollectionBase<ReportingTaskListview> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        #region FACTORY
        #endregion

        #region OBJECTDECISION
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
        /// There is no name member, so an empty string is returned; MakeNameUnique likewise returns
        /// false.
        /// </summary>
        public override string IdentificationName()
        {
            // begin attribute IdentificationName
			return "";
            // end attribute IdentificationName
        }

        public override string ObjectType()
        {
            // begin attribute ObjectType
			return OBJECT_TYPE;
            // end attribute ObjectType
        }

        public static string ObjectName()
        {
            // begin attribute ObjectName
			return OBJECT_TYPE;
            // end attribute ObjectName
        }
        #endregion

        protected override void RefreshCollections()
        {
            if (ID != System.Guid.Empty)
            {
            }
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// After the base state, resets to the same defaults as the field initializers (Guid.Empty,
        /// 0, empty string, null); m_ID is kept.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDReportingTaskReport = System.Guid.Empty;
            m_IDListview = 0; 
            m_StartUniqueMemberName = "";
            m_StopUniqueMemberName = null; 
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Convert.ToInt32 accepts any numeric column type, but a DBNull listview or start name
        /// throws InvalidCastException; only the stop name is checked for DBNull.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDReportingTaskReport = DWConvertion.ToGuid(dr[MEMBER_IDREPORTINGTASKREPORT].ToString());
            m_IDListview = Convert.ToInt32(dr[MEMBER_IDLISTVIEW]);
            m_StartUniqueMemberName = (string)dr[MEMBER_STARTUNIQUEMEMBERNAME];
            if (!(dr[MEMBER_STOPUNIQUEMEMBERNAME] is DBNull))
            {
                m_StopUniqueMemberName = (string)dr[MEMBER_STOPUNIQUEMEMBERNAME];
            }
            else
            {
                m_StopUniqueMemberName = null;
            }
        }

        /// <summary>
        /// Values land at their column's index in dt, so arr must follow dt.Columns and every
        /// column must exist; a null stop name is written as null.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGTASKREPORT)] = m_IDReportingTaskReport;
            arr[dt.Columns.IndexOf(MEMBER_IDLISTVIEW)] = m_IDListview;
            arr[dt.Columns.IndexOf(MEMBER_STARTUNIQUEMEMBERNAME)] = m_StartUniqueMemberName;
            arr[dt.Columns.IndexOf(MEMBER_STOPUNIQUEMEMBERNAME)] = m_StopUniqueMemberName;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (IsValid)
            {
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        // begin attribute implementation

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Writes only when valid and either checked out or new; any other state counts as
            // success without a write.
            if (IsValid && (IsCheckedout || IsNew))
            {
                if (!Update(throwException))
                {
                    return false;
                }
            }
            return true;
        }

        public Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        public ObjectId Oid
        {
            get
            {
                if (_id == null)
                {
                    _id = new ObjectId(m_ID);
                }
                return _id;
            }
        }

        /// <value>Returns a collection of ReportingTaskListviewHistories.</value>
        public ReportingTaskListviewHistories History
        {
            get
            {
                // A new history collection is built on each read, owned by this object; nothing is
                // cached.
                ReportingTaskListviewHistories collection = Root().Factory.CreateReportingTaskListviewHistories(Root(), this);
                return collection;
            }
        }

        public Guid IDReportingTaskReport
        {
            get
            {
                // OnAccess runs before the field is read, so the value may be reloaded first; ID
                // and Oid read their field without it.
                OnAccess();
                return m_IDReportingTaskReport;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();	// refresh member properties from server
                }
                if (CanChange(true))
                {
                    // The key is stored before the parent check because ReportingTaskReport
                    // resolves from this field. Example: for a new key K whose report R is found,
                    // if Parent is not R.ReportingTaskListviews, a debug entry with code 101 is
                    // logged and Parent becomes that collection; setting Guid.Empty makes
                    // ReportingTaskReport null and leaves Parent unchanged.
                    m_IDReportingTaskReport = value;

                    // Implements a foreign key role that might change the parent
                    if (ReportingTaskReport != null && !this.Parent.Equals(ReportingTaskReport.ReportingTaskListviews))
                    {
                        ApplicationContext.Log.Debug(this.GetType(), 101, "ReportingTaskListview {0} is changing Parent to {1}", new object[] { Identification(), ReportingTaskReport.Identification() });
                        Parent = ReportingTaskReport.ReportingTaskListviews;
                    }
                    SetChanged();
                }
            }
        }

        /// <value>Returns ReportingTaskReport. Can be null.</value>
        public ReportingTaskReport ReportingTaskReport
        {
            get
            {
                // Returns null for an empty key rather than throwing; otherwise the cache is tried
                // first, then a collection with no parent and this object's read-only flag is
                // loaded with WC_PREFIX plus ID='KEY' (GUID in upper case) and indexed by the key.
                // There is no setter; the link changes through IDReportingTaskReport.
                if (m_IDReportingTaskReport != System.Guid.Empty)
                {
                    ITreeBase ret;
                    ret = Root().Cache.GetObject(m_IDReportingTaskReport);
                    if (ret is ReportingTaskReport)
                    {
                        return (ReportingTaskReport)ret;
                    }
                    else
                    {
                        ReportingTaskReports collection = Root().Factory.CreateReportingTaskReports(null, IsReadOnly);
                        collection.Init(WC_PREFIX + Property_ID + "='" + m_IDReportingTaskReport.ToString().ToUpper() + "'");
                        return collection[m_IDReportingTaskReport];
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        public int IDListview
        {
            get
            {
                OnAccess();
                return m_IDListview;
            }
            set
            {
                // The optional refresh runs before CanChange and the assignment, so server state
                // is reloaded first and the new value applied on top of it; if CanChange returns
                // false, nothing is stored and SetChanged is not called.
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();	// refresh member properties from server
                }
                if (CanChange(true))
                {
                    // Any int is accepted; nothing here checks it against existing listviews.
                    m_IDListview = value;
                    SetChanged();
                }
            }
        }

        public string StartUniqueMemberName
        {
            get
            {
                OnAccess();
                return m_StartUniqueMemberName;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();	// refresh member properties from server
                }
                // Same refresh, CanChange and SetChanged order as IDListview.
                if (CanChange(true))
                {
                    m_StartUniqueMemberName = value;
                    SetChanged();
                }
            }
        }

        public string StopUniqueMemberName
        {
            get
            {
                OnAccess();
                return m_StopUniqueMemberName;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();	// refresh member properties from server
                }
                // Same pattern again; null is a valid stored value for the stop name, matching how
                // RefreshMember maps DBNull.
                if (CanChange(true))
                {
                    m_StopUniqueMemberName = value;
                    SetChanged();
                }
            }
        }
        // end attribute implementation


    }

}
