/*
 * Represents one link between an SsoManualUser and an SsoManualGroup, stored as a row with three
 * Guid columns: ID, IDManualUser and IDManualGroup. RefreshMember copies a DataRow into the
 * fields, and UpdateMember writes them back into an object array laid out by a DataTable's
 * columns. The two link properties store only the target's Guid. On read they resolve the object,
 * first from the root's cache and otherwise by loading a collection filtered on that ID. Setters
 * go through CanChange and SetChanged, so edits follow the base class's checkout and change
 * tracking; the internal ID setters skip both.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using CommonApplicationContext = ZalneZa.Common.Application.ApplicationContext;

namespace AlnoLix.Tree
{
    public class SsoManualUserManualGroup : DataObjectBase
    {
        #region Constructors

        /// <summary>
        /// Column names double as member names: DataMembers, RefreshMember and UpdateMember all
        /// index rows and tables with these constants, so a renamed column must change here.
        /// </summary>
        internal const string CLASSNAME = "SsoManualUserManualGroup";
        internal const string OBJECT_TYPE = "SsoManualUserManualGroup";
        internal const bool OBJECTGROUP_SSO = true;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDMANUALUSER = "IDManualUser";
        internal const string MEMBER_IDMANUALGROUP = "IDManualGroup";
        #endregion
        #region Properties

        /// <summary>
        /// Expose the column names publicly, for instance to build filters, without exposing the
        /// internal constants.
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }

        public static string Property_IDManualUser
        {
            get
            {
                return MEMBER_IDMANUALUSER;
            }
        }

        public static string Property_IDManualGroup
        {
            get
            {
                return MEMBER_IDMANUALGROUP;
            }
        }
        #endregion
        #region Overridables

        // determines the valid Vectors
        internal override StringCollection DataMembers()
        {
            // The list names all three stored columns in the order of the constants.
            StringCollection col = new StringCollection();
            col.AddRange(new string[] {
			MEMBER_ID,
			MEMBER_IDMANUALUSER,
			MEMBER_IDMANUALGROUP});
            return col;
        }

        #endregion
        #region Attributes

        /// <summary>
        /// Cache for Oid, created on first read.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;

        // ID
        private Guid m_ID;

        // IDManualUser
        private Guid m_IDManualUser;

        // IDManualGroup
        private Guid m_IDManualGroup;

        #endregion
        /// <summary>
        /// Only a typed collection of this class can be the parent, so instances come from such a
        /// collection or the factory.
        /// </summary>
        protected internal SsoManualUserManualGroup(DataCollectionBase<SsoManualUserManualGroup> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        #region Overrides

        /// <summary>
        /// The identification is the ID column value; it stays Guid.Empty until it is set or loaded
        /// from a row.
        /// </summary>
        public override Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(Guid ID)
        {
            this.m_ID = ID;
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
        /// This type has no display name, so an empty string is returned.
        /// </summary>
        public override string IdentificationName()
        {
            return "";
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
            if (ID == System.Guid.Empty)
                return;
        }

        protected override bool MakeNameUnique()
        {
            // Returning false means no unique name is generated for this nameless link.
            return false;
        }

        protected internal override void Clear()
        {
            // ID is not reset here; only the two link Guids return to Guid.Empty after the base
            // state is cleared.
            base.Clear();

            m_IDManualUser = Guid.Empty;
            m_IDManualGroup = Guid.Empty;
        }
        #endregion
        #region Eventual child cross-reference callbacks: Back propagation of Insert,Update,Delete,Checkout,Abort,Merge
        #endregion
        #region Lazy Loading
        internal override bool SupportLazyLoading()
        {
            // Every column is loaded eagerly by RefreshMember, so LoadLazy and
            // FreeUnchangedLazyProperties have nothing to handle.
            return false;
        }

        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // Each value is turned into text before conversion, so DBNull is passed to ToGuid as
            // an empty string.
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            this.m_IDManualUser = DWConvertion.ToGuid(dr[MEMBER_IDMANUALUSER].ToString());
            this.m_IDManualGroup = DWConvertion.ToGuid(dr[MEMBER_IDMANUALGROUP].ToString());
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Slots are found by column name; if a column is missing, IndexOf returns -1 and the
            // assignment throws.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDMANUALUSER)] = this.m_IDManualUser;
            arr[dt.Columns.IndexOf(MEMBER_IDMANUALGROUP)] = this.m_IDManualGroup;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (IsValid)
            {
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }
        #endregion

        #region Internals
        /// <summary>
        /// This is necessary for Audit data push in the Repository
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // No problems if this is deleted
            if (IsValid)
            {
                // If this is editable and if this has changes in itself or in child collections
                if (IsCheckedout || IsNew)
                {
                    // Update only the menu. The push to repository must be performed on individual level (Savepoint action)
                    if (!Update(throwException))
                        return false;
                }
            }

            // Invalid objects, and objects neither checked out nor new, count as success without a
            // save; false comes only from a failed Update.
            return true;
        }
        #endregion

        #region Accessors
        public Guid ID
        {
            get
            {
                return m_ID;
            }
        }
        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                // Built once from m_ID on first read; later changes to the identification do not
                // rebuild it.
                return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID));
            }
        }


        public SsoManualUserManualGroupHistories History
        {
            get
            {
                // A new history collection is made through the factory on every read.
                SsoManualUserManualGroupHistories col = this.Root().Factory.CreateSsoManualUserManualGroupHistories(this.Root(), this);
                return col;
            }
        }

        /// <summary>
        /// The raw Guid of the linked user; the internal setter skips CanChange and SetChanged, so
        /// the change is not tracked.
        /// </summary>
        public Guid SsoManualUserID
        {
            get
            {
                return m_IDManualUser;
            }
            internal set
            {
                m_IDManualUser = value;
            }
        }

        public SsoManualUser SsoManualUser
        {
            get
            {
                // An empty ID throws EmptyMemberPropertyException instead of returning null.
                if (m_IDManualUser != System.Guid.Empty)
                {
                    // The root's cache is tried first; only an object of the expected type is
                    // returned from it.
                    ITreeBase dw = Root().Cache.GetObject(m_IDManualUser);
                    if (dw is SsoManualUser)
                    {
                        return (SsoManualUser)dw;
                    }
                    else
                    {
                        // The lookup collection has no parent and copies this object's read-only
                        // flag.
                        SsoManualUsers col = this.Root().Factory.CreateSsoManualUsers(null, this.IsReadOnly);
                        // The filter compares ID with the Guid's default hyphenated text in upper
                        // case, e.g. ID='0A1B2C3D-...' after WC_PREFIX.
                        col.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDManualUser.ToString().ToUpper() + "'");
                        return col[m_IDManualUser];
                    }
                }
                throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "SsoManualUser");
            }

            set
            {
                // OnAccess runs before the change only when the root allows setters to refresh the
                // member.
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();

                // Nothing is stored or marked changed unless CanChange(true) is true.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // Both objects must share one root; otherwise the exception reports both
                        // roots' CosID values, and null throws DWCoreEmptyArgumentException.
                        if (this.Root() == value.Root())
                            m_IDManualUser = value.Identification();
                        else
                        {
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                        throw new DWCoreEmptyArgumentException("SsoManualUser");

                    // Runs only after a successful assignment, since both failure branches throw.
                    SetChanged();
                }
            }
        }

        public Guid SsoManualGroupID
        {
            get
            {
                // The internal setter writes the Guid directly, without the change checks of the
                // SsoManualGroup setter.
                return m_IDManualGroup;
            }
            internal set
            {
                m_IDManualGroup = value;
            }
        }

        public SsoManualGroup SsoManualGroup
        {
            get
            {
                // Same lookup order as SsoManualUser: cache first, then a filtered collection; an
                // empty ID throws.
                if (m_IDManualGroup != System.Guid.Empty)
                {
                    ITreeBase dw = Root().Cache.GetObject(m_IDManualGroup);
                    if (dw is SsoManualGroup)
                    {
                        return (SsoManualGroup)dw;
                    }
                    else
                    {
                        SsoManualGroups col = this.Root().Factory.CreateSsoManualGroups(null, this.IsReadOnly);
                        // Filters on the upper-case Guid text so the loaded collection holds just
                        // this group.
                        col.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDManualGroup.ToString().ToUpper() + "'");
                        return col[m_IDManualGroup];
                    }
                }
                throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "SsoManualGroup");
            }

            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();

                // Only the group's identification is stored, after the same root-match and null
                // checks as the user setter.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                            m_IDManualGroup = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                            this.ObjectType(), this.Root().CosID, value.Root().CosID);
                    }
                    else
                        throw new DWCoreEmptyArgumentException("SsoManualGroup");

                    SetChanged();
                }
            }
        }

        #endregion

    }
}
