/*
 * Represents one role row of a reporting and maps the ID, owner, name, description and child-order
 * columns to fields; RefreshMember reads them and UpdateMember writes them back. Property getters
 * call OnAccess before reading. Setters change a field only after CanChange(true) and then mark
 * the object changed. Three child collections (settings, permissions, authorization objects) are
 * created on first read and filtered by this role's ID; they are then refreshed, unloaded and
 * saved together with the role. UpdateWithChildCollections saves the role itself before any of its
 * children.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.XmlStructures;
using ZalneZa.Common.Localization;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    public class ReportingRole : DataObjectBase
    {
        #region Member Decleration

        internal const string CLASSNAME = "ReportingRole";

        /// <summary>
        /// This string, not CLASSNAME, is what ObjectType() and ObjectName() return.
        /// </summary>
        internal const string OBJECT_TYPE = "ProjectOrModelRole";

        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// Column names shared by DataMembers, RefreshMember, UpdateMember and the public Property_
        /// accessors.
        /// </summary>
        internal const string MEMBER_ID = "ID";

        internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";

        internal const string MEMBER_NAME = "Name";

        internal const string MEMBER_DESCRIPTION = "Description";

        internal const string MEMBER_CHILDORDER = "ChildOrder";

        #endregion //Member Decleration

        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDProjectOrModel { get { return MEMBER_IDPROJECTORMODEL; } }
        public static string Property_Name { get { return MEMBER_NAME; } }
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
        public static string Property_ChildOrder { get { return MEMBER_CHILDORDER; } }

        /// <summary>
        /// Returns a new collection on every call, listing the five mapped columns in declaration
        /// order.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection strColl = new StringCollection();
            strColl.Add(MEMBER_ID);
            strColl.Add(MEMBER_IDPROJECTORMODEL);
            strColl.Add(MEMBER_NAME);
            strColl.Add(MEMBER_DESCRIPTION);
            strColl.Add(MEMBER_CHILDORDER);
            return strColl;
        }

        #region Constructor

        protected internal ReportingRole(DataCollectionBase<ReportingRole> Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

        #endregion //Constructor

        #region Implementation of "Distributed objects"

        private ZalneZa.Common.ObjectId _id = null;
        /// <summary>
        /// The ObjectId is built from m_ID on first read and then kept, so a later
        /// Identification(Guid) call does not change an Oid already handed out.
        /// </summary>
        public ZalneZa.Common.ObjectId Oid { get { return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID)); } }

        private System.Guid m_ID;

        /// <summary>
        /// Holds the owning reporting's ID; the Reporting property resolves it and ReportingID
        /// exposes it raw.
        /// </summary>
        private System.Guid m_IDProjectOrModel;

        public override Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(System.Guid ID)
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

        internal override bool MultipleParentType() { return true; }

        private System.String m_Name = "";

        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Only collections that have already been created are refreshed; unloaded ones stay null
        /// and load fresh on next read. Nothing happens while the ID is empty.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID == Guid.Empty)
                return;
            if (m_ReportingRoleSettings != null)
            {
                m_ReportingRoleSettings.ForceRefresh();
            }
            if (m_RolePermissions != null)
            {
                m_RolePermissions.ForceRefresh();
            }
            if (m_RoleAuthorizationObjects != null)
            {
                m_RoleAuthorizationObjects.ForceRefresh();
            }
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        #endregion

        /// <summary>
        /// Resets every field except m_ID, so the object keeps its identity, and drops the child
        /// collections so they are rebuilt on next access.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDProjectOrModel = Guid.Empty;
            m_Name = "";
            m_Description = null;
            m_ChildOrder.SetNull();
            m_ReportingRoleSettings = null;
            m_RolePermissions = null;
            m_RoleAuthorizationObjects = null;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        internal override void RefreshMember(DataRow dr)
        {
                m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
                m_IDProjectOrModel = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
                m_Name = (string)dr[MEMBER_NAME];
                if (!(dr[MEMBER_DESCRIPTION] is DBNull))
                {
                    m_Description = (string)dr[MEMBER_DESCRIPTION];
                }
                else
                {
                    m_Description = null;
                }
                if (!(dr[MEMBER_CHILDORDER] is DBNull))
                {
                    m_ChildOrder.Value = (System.Double)Convert.ToDouble(dr[MEMBER_CHILDORDER]);
                }
                else
                {
                    m_ChildOrder.SetNull();
                }

        }

        /// <summary>
        /// Writes each field into arr at the position of its column in dt. Every mapped column must
        /// exist in dt, because a missing one gives index -1. A null ChildOrder is written as
        /// DBNull.Value.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            if (m_ChildOrder.Null)
            {
                arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value;
            }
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

        /// <summary>
        /// Only with recursive set are the loaded child collections told to unload; the role has no
        /// lazy fields of its own.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (recursive)
            {
                if (m_ReportingRoleSettings != null)
                {
                    m_ReportingRoleSettings.UnloadLazyProperties(recursive);
                }
                if (m_RolePermissions != null)
                {
                    m_RolePermissions.UnloadLazyProperties(recursive);
                }
                if (m_RoleAuthorizationObjects != null)
                {
                    m_RoleAuthorizationObjects.UnloadLazyProperties(recursive);
                }
            }
        }

        #region Properties

        public System.Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        /// <summary>
        /// Creates a new history collection on every read; callers that need it repeatedly should
        /// keep the returned instance.
        /// </summary>
        public ReportingRoleHistories History
        {
            get
            {
                ReportingRoleHistories Hist = Root().Factory.CreateReportingRoleHistories(Root(), this);
                return Hist;
            }
        }

        public System.Guid ReportingID
        {
            get
            {
                return m_IDProjectOrModel;
            }
            // The internal setter changes the owner without the CanChange check or SetChanged call
            // that the Reporting setter performs.
            internal set
            {
                m_IDProjectOrModel = value;
            }
        }

        /// <summary>
        /// Looks the owner up in the root's cache first. If the cached object is missing or is not
        /// a Reporting, it builds a fresh Reportings collection filtered on the upper-case ID and
        /// returns the matching entry. An empty owner ID throws EmptyMemberPropertyException.
        /// </summary>
        public Reporting Reporting
        {
            get
            {
                if (m_IDProjectOrModel != Guid.Empty)
                {
                    ITreeBase tmp = this.Root().Cache.GetObject(m_IDProjectOrModel);
                    if (tmp is Reporting)
                    {
                        return (Reporting)tmp;
                    }
                    else
                    {
                        Reportings childs = this.Root().Factory.CreateReportings(null, IsReadOnly);
                        childs.Init(WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
                        return childs[m_IDProjectOrModel];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Reporting");
                }
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Roots are compared by reference, so a reporting from another tree is
                        // rejected with both roots' CosID values, even if it has the same ID.
                        if ((object)this.Root() == (object)value.Root())
                        {
                            this.m_IDProjectOrModel = value.Identification();
                        }
                        else
                        {
                            throw new InconsistentMemberPropertyException(
                                InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Reporting");
                    }
                    // Reached only when the value was accepted; a null or foreign value throws
                    // before the object is marked changed.
                    SetChanged();
                }
            }
        }

        public System.String Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }

        public System.String Description
        {
            get
            {
                OnAccess();
                return m_Description;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }
        private System.String m_Description;

        /// <summary>
        /// The DoubleValue instance itself is returned and replaced; a null value is tracked by its
        /// Null flag rather than by a null reference.
        /// </summary>
        public DoubleValue ChildOrder
        {
            get
            {
                OnAccess();
                return m_ChildOrder;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_ChildOrder = value;
                    SetChanged();
                }
            }
        }
        private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);

        public ReportingRoleSettings ReportingRoleSettings
        {
            get
            {
                // Created only once the role has a non-empty ID. The filter selects rows whose
                // IDRole equals the upper-case ID, and the second Init argument is true only for a
                // role that is not new.
                if ((m_ReportingRoleSettings == null) && (Identification() != Guid.Empty))
                {
                    m_ReportingRoleSettings = this.Root().Factory.CreateReportingRoleSettings(this, IsReadOnly);
                    m_ReportingRoleSettings.Init(WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }
                return m_ReportingRoleSettings;
            }
        }
        private ReportingRoleSettings m_ReportingRoleSettings;

        /// <summary>
        /// Loaded the same way as ReportingRoleSettings, with the same IDRole filter; the backing
        /// field's name differs from the property name.
        /// </summary>
        public ReportingRolePermissions ReportingRolePermissions
        {
            get
            {
                if ((m_RolePermissions == null) && (Identification() != Guid.Empty))
                {
                    m_RolePermissions = this.Root().Factory.CreateReportingRolePermissions(this, IsReadOnly);
                    m_RolePermissions.Init(WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }
                return m_RolePermissions;
            }
        }
        private ReportingRolePermissions m_RolePermissions;

        public ReportingRoleAuthorizationObjects ReportingRoleAuthorizationObjects
        {
            get
            {
                if ((m_RoleAuthorizationObjects == null) && (Identification() != Guid.Empty))
                {
                    m_RoleAuthorizationObjects = this.Root().Factory.CreateReportingRoleAuthorizationObjects(this, IsReadOnly);
                    m_RoleAuthorizationObjects.Init(WC_PREFIX + "IDRole='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }
                return m_RoleAuthorizationObjects;
            }
        }
        private ReportingRoleAuthorizationObjects m_RoleAuthorizationObjects;

        #endregion


        /// <summary>
        /// Saves the role first when it is checked out or new, then the authorization objects, then
        /// the settings (only when recursive), then the permissions. The first failing step returns
        /// false and later steps are skipped. An invalid role returns true without saving anything,
        /// and child collections that were never loaded are not visited.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!this.Update(throwException))
                    {
                        return false;
                    }
                }
                if (m_RoleAuthorizationObjects != null)
                {
                    if (!m_RoleAuthorizationObjects.UpdateChilds(recursive, throwException))
                    {
                        return false;
                    }
                }
                // Settings are saved only in a recursive update, while the other two child
                // collections are always saved.
                if (recursive)
                {
                    if (m_ReportingRoleSettings != null)
                    {
                        if (!m_ReportingRoleSettings.UpdateChilds(recursive, throwException))
                        {
                            return false;
                        }
                    }
                }
                if (m_RolePermissions != null)
                {
                    if (!m_RolePermissions.UpdateChilds(recursive, throwException))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
