/*
 * Represents one persisted link between a project alias and a reporting, stored as three Guid
 * columns: ID, IDProjectAlias and IDReporting. RefreshMember reads a DataRow into the fields, and
 * UpdateMember writes them back into a row array by column index. The navigation properties turn
 * each stored ID into an object through the root's cache or a filtered collection query. The
 * setters accept only objects from the same root and mark the record changed. Saving goes through
 * UpdateWithChildCollections, which has no child collections to walk.
 */
#region Using Directives

using System;
using System.Data;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;


#endregion

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class: ReportingAlias
    /// </summary>
    public class ReportingAlias : DataObjectBase
    {
        #region Fields

        internal const string CLASSNAME = "ReportingAlias";
        internal const string OBJECT_TYPE = "ReportingAlias";
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// These column names are shared by DataMembers, RefreshMember, UpdateMember and the static
        /// Property_ accessors.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPROJECTALIAS = "IDProjectAlias";
        internal const string MEMBER_IDREPORTING = "IDReporting";

        // TypeHint: ZalneZa.Common.ObjectId
        private ZalneZa.Common.ObjectId _id;
        /// <summary>
        /// The primary key, returned by both Identification() and ID.
        /// </summary>
        private Guid m_ID;
        // Property: ProjectAlias
        private Guid m_IDProjectAlias;
        // Property: Reporting
        private Guid m_IDReporting;

        #endregion

        #region Constructor

        protected internal ReportingAlias(DataCollectionBase<ReportingAlias> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        #endregion

        #region DataObjectBase Overrides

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

        /// <summary>
        /// Lists the same three columns that RefreshMember reads and UpdateMember writes.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new System.Collections.Specialized.StringCollection()
                {
                    MEMBER_ID,
                    MEMBER_IDPROJECTALIAS,
                    MEMBER_IDREPORTING
                };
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
        /// The record has no name column, so the identifying name is an empty string.
        /// </summary>
        public override string IdentificationName()
        {
            return "";
        }

        public override string ObjectType()
        {
            return "ReportingAlias";
        }

        public static string ObjectName()
        {
            return "ReportingAlias";
        }

        protected override void RefreshCollections()
        {
            bool fetchNeeded = (ID == Guid.Empty);
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }


        /// <summary>
        /// Resets the two reference IDs after the base reset. m_ID and the cached Oid are left as
        /// they were.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDProjectAlias = Guid.Empty;
            m_IDReporting = Guid.Empty;
        }
        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Each column value is turned into text before it is passed to DWConvertion.ToGuid. A
        /// column missing from the row makes the DataRow indexer throw ArgumentException.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[ReportingAlias.MEMBER_ID].ToString());
            m_IDProjectAlias = DWConvertion.ToGuid(dr[ReportingAlias.MEMBER_IDPROJECTALIAS].ToString());
            m_IDReporting = DWConvertion.ToGuid(dr[ReportingAlias.MEMBER_IDREPORTING].ToString());
        }

        /// <summary>
        /// Writes each field into arr at the position of its column in dt. A column missing from dt
        /// makes IndexOf return -1, and the assignment then throws IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTALIAS)] = m_IDProjectAlias;
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTING)] = m_IDReporting;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!this.IsValid) { }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// Saves only a valid record that is checked out or new. It returns false only when Update
        /// returns false, and true in every other case, including when nothing needed saving.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException)) return false;
                }
            }
            return true;
        }

        #endregion

        #region ID Members

        public Guid ID
        {
           get
            {
                return m_ID;
            }
        }

        /// <summary>
        /// The ObjectId is created from m_ID on the first read and cached in _id. A later change to
        /// m_ID through Identification(Guid) is not reflected in it.
        /// </summary>
        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID));
            }
        }

        #region History-Property

        /// <summary>
        /// Each read asks the factory for a fresh history collection rather than returning a stored
        /// one.
        /// </summary>
        public ReportingAliasHistories History
        {
            get
            {
                ReportingAliasHistories hist = Root().Factory.CreateReportingAliasHistories(Root(), this);
                return hist;
            }
        }

        #endregion

        #endregion

        #region Members

        #region ProjectAlias Members

        /// <summary>
        /// Raw ID access. The internal setter bypasses the CanChange check, the root comparison and
        /// the SetChanged call that the ProjectAlias setter applies.
        /// </summary>
        public Guid ProjectAliasID
        {
             get { return m_IDProjectAlias; }
             internal set { m_IDProjectAlias = value; }
        }

        public ProjectAlias ProjectAlias
        {
            get
            {
                // Resolves the ID in two steps. A ProjectAlias already in the root cache is
                // returned directly. Otherwise a new collection is initialised with WC_PREFIX plus
                // ID='<upper-cased Guid>' and then indexed by that Guid. An empty ID throws
                // EmptyMemberPropertyException instead of returning null.
                if (m_IDProjectAlias != Guid.Empty)
                {
                    ITreeBase cached = Root().Cache.GetObject(m_IDProjectAlias);
                    if (cached is ProjectAlias) return (ProjectAlias)cached;
                    ProjectAliass coll = Root().Factory.CreateProjectAliass(null, IsReadOnly);
                    coll.Init(WC_PREFIX + "ID='" + m_IDProjectAlias.ToString().ToUpper() + "'");
                    return coll[m_IDProjectAlias];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectAlias");
            }
            set
            {
                // Nothing is assigned unless CanChange(true) allows it. A null value throws
                // DWCoreEmptyArgumentException, and a value from another root throws
                // InconsistentMemberPropertyException carrying both CosIDs. SetChanged runs only
                // after a successful assignment.
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDProjectAlias = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(
                                InconsistentMemberPropertyException.Property.Root,
                                ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new Tools.DWCoreEmptyArgumentException("ProjectAlias");
                    }
                    SetChanged();
                }
            }
        }
        #endregion
        #region Reporting Members

        public Guid ReportingID
        {
             get { return m_IDReporting; }
             internal set { m_IDReporting = value; }
        }

        /// <summary>
        /// Uses the same cache-then-query lookup and the same setter checks as ProjectAlias, keyed
        /// on m_IDReporting.
        /// </summary>
        public Reporting Reporting
        {
            get
            {
                if (m_IDReporting != Guid.Empty)
                {
                    ITreeBase cached = Root().Cache.GetObject(m_IDReporting);
                    if (cached is Reporting) return (Reporting)cached;
                    Reportings coll = Root().Factory.CreateReportings(null, IsReadOnly);
                    coll.Init(WC_PREFIX + "ID='" + m_IDReporting.ToString().ToUpper() + "'");
                    return coll[m_IDReporting];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Reporting");
            }
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDReporting = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(
                                InconsistentMemberPropertyException.Property.Root,
                                ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new Tools.DWCoreEmptyArgumentException("Reporting");
                    }
                    SetChanged();
                }
            }
        }
        #endregion
        #region Property_ID

        /// <summary>
        /// Static accessors return the column names; for example, Property_IDReporting returns
        /// "IDReporting".
        /// </summary>
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        #endregion

        #region Property_IDProjectAlias

        public static string Property_IDProjectAlias
        {
            get { return MEMBER_IDPROJECTALIAS; }
        }

        #endregion

        #region Property_IDReporting

        public static string Property_IDReporting
        {
            get { return MEMBER_IDREPORTING; }
        }

        #endregion
        #endregion
    }
}
