/*
 * Represents one database row that links a repository role to an authorization object by their
 * Guids, plus the row's own ID. RefreshMember reads these three values from a DataRow, and
 * UpdateMember writes them into the record array by column name. The RepositoryRole and
 * AuthorizationObject properties look up the stored Guid in the root cache, then fall back to a
 * one-row collection query. Assigning them keeps only the target's Identification, requires the
 * same root, and marks the object changed. Saving goes through a single Update call and only for
 * new or checked-out objects.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ObjectId = ZalneZa.Common.ObjectId;

namespace AlnoLix.Tree
{
    public class AuthorizationObjectRepositoryRole : DataObjectBase
    {
        #region Member
        /// <summary>
        /// Here CLASSNAME and OBJECT_TYPE hold the same text, so ObjectType and ObjectName both
        /// return the class name.
        /// </summary>
        internal const string CLASSNAME = "AuthorizationObjectRepositoryRole";
        internal const string OBJECT_TYPE = "AuthorizationObjectRepositoryRole";
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// Each constant is both a DataRow column key and a DataTable column name, so a rename must
        /// match the schema on both paths.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDREPOSITORYROLE = "IDRepositoryRole";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";

        private Guid m_ID;
        private Guid m_IDRepositoryRole;
        private Guid m_IDAuthorizationObject;
        #endregion
        #region Properties

        public static string Property_ID => MEMBER_ID;
        public static string Property_IDRepositoryRole => MEMBER_IDREPOSITORYROLE;
        public static string Property_IDAuthorizationObject => MEMBER_IDAUTHORIZATIONOBJECT;
        /// <summary>
        /// Returns a fresh collection of all three mapped columns on each call.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() { MEMBER_ID, MEMBER_IDREPOSITORYROLE, MEMBER_IDAUTHORIZATIONOBJECT };
        }

        protected internal AuthorizationObjectRepositoryRole(DataCollectionBase<AuthorizationObjectRepositoryRole> Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        /// <summary>Liefert Guid der ID</summary>
        /// <returns>Ein Guid korrespondierend zur Member ID</returns>
        public override Guid Identification()
        { return m_ID; }

        /// <summary>
        /// Sets m_ID without change tracking; a later RefreshMember replaces it with the row's ID.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        internal override string IdentificationColumn()
        { return MEMBER_ID; }

        internal override bool IsSsoMember()
        { return OBJECTGROUP_SSO; }

        internal override bool MultipleParentType()
        { return true; }

        /// <summary>Liefert den Namen der ID Property</summary>
        public override string IdentificationName()
        { return ""; }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>Aktualisiert Collections</summary>
        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty)
                return;
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary> Setzt den Inhalt auf Initialwerte zurück.
        /// Referenzen in das Repository werden dabei gelöst.</summary>
        protected internal override void Clear()
        {
            // After the base reset, both references become Guid.Empty, so the object getters throw
            // until new values are set or read.
            base.Clear();

            m_IDRepositoryRole = Guid.Empty;
            m_IDAuthorizationObject = Guid.Empty;
        }
        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>Aktualisiert Members</summary>
        internal override void RefreshMember(DataRow dr)
        {
            // The order of the three reads does not matter; each column is read independently by
            // name.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDRepositoryRole = DWConvertion.ToGuid(dr[MEMBER_IDREPOSITORYROLE].ToString());
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
        }

        /// <summary>Erstellt den Datensatz Member</summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Writes by column index taken from dt, so the array has to be sized to dt's column
            // count.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDREPOSITORYROLE)] = m_IDRepositoryRole;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!IsValid)
                return;
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>Aktulisiert alle Collections in Objekt, wenn es bereits in der Datenbank liegt oder eingecheckt
        /// ist</summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Invalid objects, and valid ones that are neither new nor checked out, are reported
            // as successful without an Update.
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
        /// <summary>ID der Funktion</summary>
        public Guid ID => m_ID;

        private ObjectId _id = null;
        /// <summary>
        /// The ObjectId wraps the m_ID value present on the first read and is cached from then on.
        /// </summary>
        public ObjectId Oid => _id ?? (_id = new ObjectId(m_ID));

        /// <summary> Liefert die Historietabelle für das Handling des verteilten Updates.</summary>
        public AuthorizationObjectRepositoryRoleHistories History
        {
            get
            {
                AuthorizationObjectRepositoryRoleHistories ret = default(AuthorizationObjectRepositoryRoleHistories);
                // A new history collection is produced on every read, so two reads give two
                // separate instances.
                ret = Root().Factory.CreateAuthorizationObjectRepositoryRoleHistories(Root(), this);

                return ret;
            }
        }
        /// <summary>
        /// The internal setter bypasses CanChange and SetChanged; the RepositoryRole setter below
        /// goes through both.
        /// </summary>
        public Guid RepositoryRoleID
        {
            get { return m_IDRepositoryRole; }
            internal set { m_IDRepositoryRole = value; }
        }

        public RepositoryRole RepositoryRole
        {
            get
            {
                // An empty ID throws EmptyMemberPropertyException naming this object's type, its
                // ID and the property.
                if (m_IDRepositoryRole != Guid.Empty)
                {
                    ITreeBase Interim = Root().Cache.GetObject(m_IDRepositoryRole);
                    // Only a cached RepositoryRole counts as a hit; any other cached type leads to
                    // the query below.
                    if (Interim is RepositoryRole)
                        return (RepositoryRole)Interim;

                    RepositoryRoles col = Root().Factory.CreateRepositoryRoles(null, IsReadOnly);
                    // The where clause holds the ID as upper-case text, and the result is read
                    // back through the collection's Guid indexer.
                    col.Init(WC_PREFIX + "ID='" + m_IDRepositoryRole.ToString().ToUpper() + "'");
                    return col[m_IDRepositoryRole];
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "RepositoryRole");
            }
            set
            {
                // When the root allows setters to refresh members, OnAccess runs before anything
                // is checked.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                // No effect at all when CanChange(true) returns false.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Objects from another root are rejected with both CosID values, and a
                        // null value throws DWCoreEmptyArgumentException.
                        if (Root() == value.Root())
                            m_IDRepositoryRole = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("RepositoryRole");

                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Raw access to the authorization object's Guid, without resolving it.
        /// </summary>
        public Guid AuthorizationObjectID
        {
            get { return m_IDAuthorizationObject; }
            internal set { m_IDAuthorizationObject = value; }
        }

        public AuthorizationObject AuthorizationObject
        {
            get
            {
                // Same order as RepositoryRole: the empty check first, then the cache, then an
                // AuthorizationObjects query filtered on the upper-case ID.
                if (m_IDAuthorizationObject != Guid.Empty)
                {
                    ITreeBase Interim = Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (Interim is AuthorizationObject)
                        return (AuthorizationObject)Interim;

                    AuthorizationObjects col = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
                    col.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                    return col[m_IDAuthorizationObject];
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                            m_IDAuthorizationObject = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("AuthorizationObject");

                    SetChanged();
                }
            }
        }
        #endregion
    }
}
