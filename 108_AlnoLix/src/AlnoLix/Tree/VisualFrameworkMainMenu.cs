/*
 * Data object for a row that links a VisualFramework to a VisualFrameworkMenu by their Guids,
 * keyed by its own ID. RefreshMember, UpdateMember and Clear move the two foreign keys between the
 * fields and a DataRow or column-ordered array, as the base class lifecycle calls them. The
 * VisualFramework and VisualFrameworkMenu properties turn a stored key into an object: they try
 * the root's cache first, then fall back to a new collection filtered on that ID. Their setters
 * store only the target's Identification, after checking that the target shares this object's
 * root.
 */
namespace AlnoLix.Tree
{
    using ZalneZa.Common;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using System.Runtime.CompilerServices;

    public class VisualFrameworkMainMenu : DataObjectBase
    {
        internal const string CLASSNAME = "VisualFrameworkMainMenu";
        internal const string OBJECT_TYPE = "VisualFrameworkMainMenu";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDVISUALFRAMEWORK = "IDVisualFramework";
        internal const string MEMBER_IDVISUALFRAMEWORKMENU = "IDVisualFrameworkMenu";
        private ObjectId _id;
        private Guid m_ID;
        private Guid m_IDVisualFramework;
        private Guid m_IDVisualFrameworkMenu;

        public static string Property_ID =>
            MEMBER_ID;

        public static string Property_IDVisualFramework =>
            MEMBER_IDVISUALFRAMEWORK;

        public static string Property_IDVisualFrameworkMenu =>
            MEMBER_IDVISUALFRAMEWORKMENU;

        internal override StringCollection DataMembers() => 
            new StringCollection { 
                "ID",
                "IDVisualFramework",
                "IDVisualFrameworkMenu"
            };

        public override Guid Identification() => 
            this.m_ID;

        internal override void Identification(Guid ID)
        {
            this.m_ID = ID;
        }

        internal override string IdentificationColumn() => 
            "ID";

        /// <summary>
        /// The row has no name column, so the identification name is an empty string.
        /// </summary>
        public override string IdentificationName() => 
            "";

        internal override bool IsSsoMember() => 
            false;

        internal override bool MultipleParentType() => 
            true;

        protected internal VisualFrameworkMainMenu(DataCollectionBase<VisualFrameworkMainMenu> Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        public override string ObjectType() => 
            "VisualFrameworkMainMenu";

        public static string ObjectName() =>
            "VisualFrameworkMainMenu";

        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique() => 
            false;

        /// <summary>
        /// m_ID survives Clear, but both foreign keys become Guid.Empty. The VisualFramework and
        /// VisualFrameworkMenu getters then throw EmptyMemberPropertyException until the keys are
        /// set again.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_IDVisualFramework = Guid.Empty;
            this.m_IDVisualFrameworkMenu = Guid.Empty;
        }

        internal override bool SupportLazyLoading() => 
            false;

        internal override void RefreshMember(DataRow dr)
        {
            // Each column is turned into text before DWConvertion.ToGuid converts it.
            this.m_ID = DWConvertion.ToGuid(dr["ID"].ToString());
            this.m_IDVisualFramework = DWConvertion.ToGuid(dr["IDVisualFramework"].ToString());
            this.m_IDVisualFrameworkMenu = DWConvertion.ToGuid(dr["IDVisualFrameworkMenu"].ToString());
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Slots are located by column name; a column missing from dt gives index -1 and the
            // write throws IndexOutOfRangeException.
            arr[dt.Columns.IndexOf("ID")] = this.m_ID;
            arr[dt.Columns.IndexOf("IDVisualFramework")] = this.m_IDVisualFramework;
            arr[dt.Columns.IndexOf("IDVisualFrameworkMenu")] = this.m_IDVisualFrameworkMenu;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (this.IsValid)
            {
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Saves only a valid object that is checked out or new; every other state reports
            // success without writing.
            if (this.IsValid && (this.IsCheckedout || this.IsNew))
            {
                if (!this.Update(throwException))
                {
                    return false;
                }
            }
            return true;
        }

        public Guid ID =>
            this.m_ID;

        public ObjectId Oid
        {
            get
            {
                if (this._id == null)
                {
                    this._id = new ObjectId(this.m_ID);
                }
                return this._id;
            }
        }

        /// <summary>
        /// Each read asks the factory for a new histories collection and caches nothing, so callers
        /// that use it repeatedly should keep the result.
        /// </summary>
        public VisualFrameworkMainMenuHistories History
        {
            get
            {
                VisualFrameworkMainMenuHistories histories = this.Root().Factory.CreateVisualFrameworkMainMenuHistories(this.Root(), this);
                return histories;
            }
        }

        public Guid VisualFrameworkID
        {
            get =>
                this.m_IDVisualFramework;
            // The internal setter writes the key directly, without OnAccess, CanChange or
            // SetChanged.
            internal set =>
                this.m_IDVisualFramework = value;
        }

        public VisualFramework VisualFramework
        {
            get
            {
                // An unset key throws instead of returning null.
                if (this.m_IDVisualFramework == Guid.Empty)
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "VisualFramework");
                }
                // A cached object is used only if it is a VisualFramework; anything else stored
                // under that Guid falls through to the database lookup.
                ITreeBase objOnCache = this.Root().Cache.GetObject(this.m_IDVisualFramework);
                if (objOnCache is VisualFramework)
                {
                    return (VisualFramework) objOnCache;
                }
                // The lookup collection has no parent and inherits this object's read-only flag.
                // Init receives WC_PREFIX followed by the upper-cased Guid in quotes, for example
                // ID='0F8FAD5B-D9CB-469F-A165-70867728950E'. The result is then read with the Guid
                // indexer.
                VisualFrameworks o = this.Root().Factory.CreateVisualFrameworks(null, base.IsReadOnly);
                o.Init($"{DataObjectBase.WC_PREFIX}ID='{this.m_IDVisualFramework.ToString().ToUpper() + "'"}");
                return o[this.m_IDVisualFramework];
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    // The null check runs only after CanChange passes, so when the object cannot
                    // change, a null value is ignored rather than rejected.
                    if (value == null)
                    {
                        throw new DWCoreEmptyArgumentException("VisualFramework");
                    }
                    // A target from a different root is rejected; the exception carries both
                    // roots' CosID values.
                    if (this.Root() != value.Root())
                    {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                    }
                    // Only the Guid is kept, so the getter resolves the object again on every
                    // read.
                    this.m_IDVisualFramework = value.Identification();
                    base.SetChanged();
                }
            }
        }

        public Guid VisualFrameworkMenuID
        {
            get =>
                this.m_IDVisualFrameworkMenu;
            internal set =>
                this.m_IDVisualFrameworkMenu = value;
        }

        public VisualFrameworkMenu VisualFrameworkMenu
        {
            get
            {
                // Uses the same order as VisualFramework: an empty key throws, then the cache is
                // tried, then a filtered VisualFrameworkMenus collection is queried.
                if (this.m_IDVisualFrameworkMenu == Guid.Empty)
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "VisualFrameworkMenu");
                }
                // A cached object of another type under this Guid is ignored and the query path is
                // taken.
                ITreeBase objOnCache = this.Root().Cache.GetObject(this.m_IDVisualFrameworkMenu);
                if (objOnCache is VisualFrameworkMenu)
                {
                    return (VisualFrameworkMenu) objOnCache;
                }
                VisualFrameworkMenus o = this.Root().Factory.CreateVisualFrameworkMenus(null, base.IsReadOnly);
                // The filter is built the same way as for VisualFramework, with the menu Guid
                // upper-cased inside quotes.
                o.Init($"{DataObjectBase.WC_PREFIX}ID='{this.m_IDVisualFrameworkMenu.ToString().ToUpper() + "'"}");
                return o[this.m_IDVisualFrameworkMenu];
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    if (value == null)
                    {
                        // Reached only when CanChange(true) succeeds; a null target then throws
                        // DWCoreEmptyArgumentException.
                        throw new DWCoreEmptyArgumentException("VisualFrameworkMenu");
                    }
                    if (this.Root() != value.Root())
                    {
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                    }
                    // Stores just the menu's Identification and flags the object through
                    // SetChanged.
                    this.m_IDVisualFrameworkMenu = value.Identification();
                    base.SetChanged();
                }
            }
        }
    }
}
