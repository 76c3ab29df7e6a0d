/*
 * Represents one persisted record that ties a reporting to two users, an original user and a
 * mapped user, both resolved as AuthorizationObject instances. RefreshMember reads the four Guid
 * columns ID, IDReporting, IDOriginalUser and IDMappedUser from a DataRow, and UpdateMember writes
 * them back into a row array. The navigation getters look each ID up in the root cache and
 * otherwise query a filtered collection. The setters check CanChange, reject null and objects from
 * another root, and then mark the record changed. UpdateWithChildCollections saves only this
 * record, because it owns no child collections.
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
    /// Class: ReportingJoinedUser
    /// </summary>
    public class ReportingJoinedUser : DataObjectBase
    {
        #region Fields

        internal const string CLASSNAME = "ReportingJoinedUser";
        internal const string OBJECT_TYPE = "ReportingJoinedUser";
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// These column names are used by DataMembers, RefreshMember, UpdateMember, the exceptions
        /// thrown by the user properties and the static Property_ accessors.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDREPORTING = "IDReporting";
        internal const string MEMBER_IDORIGINALUSER = "IDOriginalUser";
        internal const string MEMBER_IDMAPPEDUSER = "IDMappedUser";

        // TypeHint: ZalneZa.Common.ObjectId
        private ZalneZa.Common.ObjectId _id;
        /// <summary>
        /// The primary key, returned by Identification() and ID and set through
        /// Identification(Guid).
        /// </summary>
        private Guid m_ID;
        // Property: Reporting
        private Guid m_IDReporting;
        // Property: IDOriginalUser
        private Guid m_IDOriginalUser;
        // Property: IDMappedUser
        private Guid m_IDMappedUser;

        #endregion

        #region Constructor

        /// <summary>
        /// Created with its owning typed collection and a read-only flag, both of which are handed
        /// to DataObjectBase.
        /// </summary>
        protected internal ReportingJoinedUser(DataCollectionBase<ReportingJoinedUser> Parent, bool ReadOnly)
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
        /// Lists the same four columns, in the same order, that RefreshMember reads and
        /// UpdateMember writes.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new System.Collections.Specialized.StringCollection()
                {
                    MEMBER_ID,
                    MEMBER_IDREPORTING,
                    MEMBER_IDORIGINALUSER,
                    MEMBER_IDMAPPEDUSER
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

        public override string IdentificationName()
        {
            return "";
        }

        public override string ObjectType()
        {
            return "ReportingJoinedUser";
        }

        public static string ObjectName()
        {
            return "ReportingJoinedUser";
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
        /// Runs the base reset first and then empties the three reference IDs. m_ID and the cached
        /// Oid stay as they were.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDReporting = Guid.Empty;
            m_IDOriginalUser = Guid.Empty;
            m_IDMappedUser = Guid.Empty;
        }
        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Converts each column value to text before DWConvertion.ToGuid. A column missing from the
        /// row makes the DataRow indexer throw ArgumentException.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[ReportingJoinedUser.MEMBER_ID].ToString());
            m_IDReporting = DWConvertion.ToGuid(dr[ReportingJoinedUser.MEMBER_IDREPORTING].ToString());
            m_IDOriginalUser = DWConvertion.ToGuid(dr[ReportingJoinedUser.MEMBER_IDORIGINALUSER].ToString());
            m_IDMappedUser = DWConvertion.ToGuid(dr[ReportingJoinedUser.MEMBER_IDMAPPEDUSER].ToString());
        }

        /// <summary>
        /// Places each field at its column's index in dt. A missing column yields index -1, and the
        /// assignment throws IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDREPORTING)] = m_IDReporting;
            arr[dt.Columns.IndexOf(MEMBER_IDORIGINALUSER)] = m_IDOriginalUser;
            arr[dt.Columns.IndexOf(MEMBER_IDMAPPEDUSER)] = m_IDMappedUser;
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
        /// Only a valid record that is checked out or new is saved. The method returns false just
        /// when Update returns false, and true in every other case, including when no save was
        /// needed.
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
        /// Built from m_ID on the first read and reused afterwards, so it keeps the ID that was
        /// current at that moment.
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
        /// A new history collection is requested from the factory on each read.
        /// </summary>
        public ReportingJoinedUserHistories History
        {
            get
            {
                ReportingJoinedUserHistories hist = Root().Factory.CreateReportingJoinedUserHistories(Root(), this);
                return hist;
            }
        }

        #endregion

        #endregion

        #region Members

        #region Reporting Members

        /// <summary>
        /// Raw ID accessors. Their internal setters skip the CanChange check, the root comparison
        /// and the SetChanged call that the object setters perform.
        /// </summary>
        public Guid ReportingID
        {
             get { return m_IDReporting; }
             internal set { m_IDReporting = value; }
        }

        public Reporting Reporting
        {
            get
            {
                // When the ID is set, a Reporting found in the root cache is returned. Otherwise a
                // fresh collection is initialised with WC_PREFIX plus ID='<upper-cased Guid>' and
                // indexed by that Guid. An empty ID throws EmptyMemberPropertyException.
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
                // When the root allows it, OnAccess runs before the change check. Nothing is
                // assigned unless CanChange(true) succeeds.
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    // A null value throws DWCoreEmptyArgumentException. An object from another
                    // root throws InconsistentMemberPropertyException with both roots' CosIDs, so
                    // this setter never stores an ID that belongs to a different root.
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
        #region IDOriginalUser Members

        public Guid IDOriginalUserID
        {
             get { return m_IDOriginalUser; }
             internal set { m_IDOriginalUser = value; }
        }

        /// <summary>
        /// Returns an AuthorizationObject for m_IDOriginalUser through the same cache-then-query
        /// lookup as Reporting. An empty ID throws EmptyMemberPropertyException naming the
        /// IDOriginalUser column.
        /// </summary>
        public AuthorizationObject IDOriginalUser
        {
            get
            {
                if (m_IDOriginalUser != Guid.Empty)
                {
                    ITreeBase cached = Root().Cache.GetObject(m_IDOriginalUser);
                    if (cached is AuthorizationObject) return (AuthorizationObject)cached;
                    AuthorizationObjects coll = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
                    coll.Init(WC_PREFIX + "ID='" + m_IDOriginalUser.ToString().ToUpper() + "'");
                    return coll[m_IDOriginalUser];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), MEMBER_IDORIGINALUSER);
            }
            // Applies the same checks as the Reporting setter. Its null-argument exception names
            // the IDOriginalUser column rather than a property label.
            set
            {
                if (Root().AllowSetterToRefreshMember) OnAccess();
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
                            m_IDOriginalUser = value.Identification();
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
                        throw new Tools.DWCoreEmptyArgumentException(MEMBER_IDORIGINALUSER);
                    }
                    SetChanged();
                }
            }
        }
        #endregion
        #region IDMappedUser Members

        public Guid IDMappedUserID
        {
             get { return m_IDMappedUser; }
             internal set { m_IDMappedUser = value; }
        }

        /// <summary>
        /// Mirrors IDOriginalUser for the mapped user, keyed on m_IDMappedUser: the same
        /// AuthorizationObject lookup, the same empty-ID exception and the same setter checks.
        /// </summary>
        public AuthorizationObject IDMappedUser
        {
            get
            {
                if (m_IDMappedUser != Guid.Empty)
                {
                    ITreeBase cached = Root().Cache.GetObject(m_IDMappedUser);
                    if (cached is AuthorizationObject) return (AuthorizationObject)cached;
                    AuthorizationObjects coll = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
                    coll.Init(WC_PREFIX + "ID='" + m_IDMappedUser.ToString().ToUpper() + "'");
                    return coll[m_IDMappedUser];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), MEMBER_IDMAPPEDUSER);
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
                            m_IDMappedUser = value.Identification();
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
                        throw new Tools.DWCoreEmptyArgumentException(MEMBER_IDMAPPEDUSER);
                    }
                    SetChanged();
                }
            }
        }
        #endregion
        #region Property_ID

        /// <summary>
        /// Static accessors that return the column names; for example, Property_IDMappedUser
        /// returns "IDMappedUser".
        /// </summary>
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        #endregion

        #region Property_IDReporting

        public static string Property_IDReporting
        {
            get { return MEMBER_IDREPORTING; }
        }

        #endregion

        #region Property_IDOriginalUser

        public static string Property_IDOriginalUser
        {
            get { return MEMBER_IDORIGINALUSER; }
        }

        #endregion

        #region Property_IDMappedUser

        public static string Property_IDMappedUser
        {
            get { return MEMBER_IDMAPPEDUSER; }
        }

        #endregion
        #endregion
    }
}
