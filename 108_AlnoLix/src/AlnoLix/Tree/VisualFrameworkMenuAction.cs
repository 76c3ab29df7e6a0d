/*
 * Maps one row of three Guid columns onto a DataObjectBase: the row's own ID plus the IDs of a
 * linked action and a linked menu. RefreshMember copies a DataRow into the fields, UpdateMember
 * writes them back into an object array laid out by a DataTable's columns, and DataMembers names
 * the same three columns, so these three lists must stay in step. The two navigation properties
 * turn a stored ID into an object, first through the root's cache and then through a one-row
 * collection load. Their setters keep only the target's ID and mark this object changed. There are
 * no child collections, so saving writes only this object.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections.Specialized;
    using System.Windows.Forms;
    using System.Web;
    using ZalneZa.Common.Configuration;
    using ZalneZa.Common.Application;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Client;
    using AlnoLix.GUI;
    using AlnoLix.OleDBAPI;
    using AlnoLix.Tools;
    using AlnoLix.Logging;
    using Torvodex.LogicLayerConfigurator;

    public class VisualFrameworkMenuAction : DataObjectBase
    {
        #region Fields
        internal const string CLASSNAME = "VisualFrameworkMenuAction";
        internal const string OBJECT_TYPE = "VisualFrameworkMenuAction";
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// Column names shared by DataMembers, RefreshMember, UpdateMember and the static Property_
        /// accessors; renaming one changes which table column is read and written.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDVISUALFRAMEWORKACTION = "IDVisualFrameworkAction";
        internal const string MEMBER_IDVISUALFRAMEWORKMENU = "IDVisualFrameworkMenu";
        #region Members
        /// <summary>
        /// new Guid() equals Guid.Empty, so a fresh object has no key, and both navigation getters
        /// throw until an ID is loaded or set.
        /// </summary>
        private Guid m_ID = new Guid();
        private Guid m_IDVisualFrameworkAction = new Guid();
        private Guid m_IDVisualFrameworkMenu = new Guid();
        #endregion

        #region Childs
        #endregion

        #region OID
        /// <summary>
        /// Backing cache for Oid, filled on the first read of that property.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;
        #endregion

        #endregion

        /// <summary>
        /// Property_ID
        /// </summary>

        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }
		
        /// <summary>
        /// Property_IDVisualFrameworkAction
        /// </summary>

        public static string Property_IDVisualFrameworkAction
        {
            get { return MEMBER_IDVISUALFRAMEWORKACTION; }
        }
		
        /// <summary>
        /// Property_IDVisualFrameworkMenu
        /// </summary>

        public static string Property_IDVisualFrameworkMenu
        {
            get { return MEMBER_IDVISUALFRAMEWORKMENU; }
        }
		

        /// <summary>
        /// Returns a new collection on each call, listing the same three columns that RefreshMember
        /// and UpdateMember read and write.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection()
            {
                MEMBER_ID, 
                MEMBER_IDVISUALFRAMEWORKACTION, 
                MEMBER_IDVISUALFRAMEWORKMENU                      
            };
        }

        /// <summary>
        /// Parent is the owning collection and ReadOnly its access mode; both go straight to
        /// DataObjectBase with no further set-up here.
        /// </summary>
        protected internal VisualFrameworkMenuAction(DataCollectionBase<VisualFrameworkMenuAction> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }


        public override Guid Identification()
        {
            return m_ID;
        }
        /// <summary>
        /// Stores the key directly without SetChanged; an Oid already cached keeps the old key.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }
        internal override string IdentificationColumn()
        {
            return VisualFrameworkMenuAction.MEMBER_ID;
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
        /// The type has no name column, so the identifying name is the empty string.
        /// </summary>
        public override string IdentificationName()
        {
            return ("");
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
        /// No child collections exist, so nothing is refreshed once the empty-ID check has run.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (this.ID == Guid.Empty) return;
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// After the base clear, both link IDs go back to Guid.Empty; this override leaves m_ID as
        /// it is.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_IDVisualFrameworkAction = Guid.Empty;
            m_IDVisualFrameworkMenu = Guid.Empty;
        }
    

        /// <summary>
        /// Every column is read eagerly in RefreshMember, so LoadLazy and
        /// FreeUnchangedLazyProperties have nothing to load or free.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }

        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // Each cell is turned into text before DWConvertion.ToGuid, so the column may hold
            // either a Guid or its text form, as long as that text converts.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDVisualFrameworkAction = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKACTION].ToString());
            m_IDVisualFrameworkMenu = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKMENU].ToString());
        }
        
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            // DataColumnCollection.IndexOf returns -1 for a missing column, and storing at -1
            // throws IndexOutOfRangeException, so dt must contain all three columns.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKACTION)] = this.m_IDVisualFrameworkAction;
            arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKMENU)] = this.m_IDVisualFrameworkMenu;
        }

        protected override void UpdateMemberFinished()
        {            
        }
        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            bool init = this.IsValid;
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// Writes only when the object is valid and either checked out or new. Returns false only
        /// when Update reports failure, and otherwise returns true, including for invalid objects,
        /// which are not written.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                    if (!this.Update(throwException))
                        return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the ID of the VisualFrameworkMenuAction.
        /// </summary>
        public Guid ID
        {
            get
            {
                return m_ID;
            }
        }
        public ZalneZa.Common.ObjectId Oid
        {
            // Built from m_ID on the first read and reused afterwards, so a later
            // Identification(Guid) call does not change the returned ObjectId.
            get { return this._id ?? (this._id = new ZalneZa.Common.ObjectId(this.m_ID)); }
        }
        public VisualFrameworkMenuActionHistories History
        {
            get
            {
                // Asks the factory for a new histories collection on each read; nothing is cached
                // here, so callers that need one instance should keep the result.
                VisualFrameworkMenuActionHistories myDes = this.Root().Factory.CreateVisualFrameworkMenuActionHistories(this.Root(), this);
                return myDes;
            }
        }

        /// <summary>
        /// Provides access to the IDVisualFrameworkAction of the VisualFrameworkMenuAction.
        /// </summary>
        public Guid VisualFrameworkActionID
        {
            get
            {
                return m_IDVisualFrameworkAction;
            }
            // The internal setter stores the ID directly and skips the root check, CanChange and
            // SetChanged that the VisualFrameworkAction setter applies.
            internal set
            {
                m_IDVisualFrameworkAction = value;
            }

        }

        /// <summary>
        /// Provides access to the IDVisualFrameworkAction property of the VisualFrameworkMenuAction.
        /// </summary>
        public VisualFrameworkAction VisualFrameworkAction
        {
            get
            {
                // An empty ID skips the lookup and ends in EmptyMemberPropertyException, which
                // names this type, its ID and the property.
                if (m_IDVisualFrameworkAction != Guid.Empty)
                {
                    // A cache entry is returned only if it is a VisualFrameworkAction; an entry of
                    // any other type under the same ID falls through to a load.
                    ITreeBase dco = this.Root().Cache.GetObject(m_IDVisualFrameworkAction);
                    if (dco is VisualFrameworkAction)
                        return (VisualFrameworkAction)dco;

                    // On a cache miss this builds a parentless collection with this object's
                    // read-only flag and filters it to the one ID. Example: ID
                    // 3f2504e0-4f89-11d3-9a0c-0305e82c3301 gives WC_PREFIX followed by
                    // ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301'.
                    VisualFrameworkActions myColl = this.Root().Factory.CreateVisualFrameworkActions(null, IsReadOnly);
                    myColl.Init(WC_PREFIX + @"ID='" + m_IDVisualFrameworkAction.ToString().ToUpper() + "'");
                    // The loaded collection is indexed by the Guid, so what comes back when no row
                    // matches depends on that indexer.
                    return myColl[m_IDVisualFrameworkAction];
                }
                
                throw new EmptyMemberPropertyException(ObjectType(),this.Identification(),"VisualFrameworkAction");
            }
            set
            {
                // OnAccess runs before the change check only when the root's
                // AllowSetterToRefreshMember flag is set.
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();

                // When CanChange(true) is false, nothing is stored and SetChanged is not called.
                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        // The value must share this object's root; otherwise the exception carries
                        // both roots' CosID values.
                        if (this.Root() == value.Root())
                        {
                            m_IDVisualFrameworkAction = value.Identification();
                        }
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);

                    }
                    else
                        throw new DWCoreEmptyArgumentException("VisualFrameworkAction");

                    // Reached only after a successful assignment, because the null and cross-root
                    // branches throw first.
                    this.SetChanged();
                }
            }
        }
        /// <summary>
        /// Provides access to the VisualFrameworkMenuID of the VisualFrameworkMenuAction.
        /// </summary>
        public Guid VisualFrameworkMenuID
        {
            get
            {
                return m_IDVisualFrameworkMenu;
            }
            internal set
            {
                m_IDVisualFrameworkMenu = value;
            }

        }

        /// <summary>
        /// Provides access to the VisualFrameworkMenuID property of the VisualFrameworkMenuAction.
        /// </summary>
        public VisualFrameworkMenu VisualFrameworkMenu
        {
            get
            {
                // Follows the same lookup as VisualFrameworkAction: a typed cache hit, then a
                // collection of menus filtered to this single ID, and an exception for an empty
                // ID.
                if (m_IDVisualFrameworkMenu != Guid.Empty)
                {
                    ITreeBase dco = this.Root().Cache.GetObject(m_IDVisualFrameworkMenu);
                    if (dco is VisualFrameworkMenu)
                        return (VisualFrameworkMenu)dco;

                    VisualFrameworkMenus myColl = this.Root().Factory.CreateVisualFrameworkMenus(null, IsReadOnly);
                    myColl.Init(WC_PREFIX + @"ID='" + m_IDVisualFrameworkMenu.ToString().ToUpper() + "'");
                    return myColl[m_IDVisualFrameworkMenu];
                }
                
                throw new EmptyMemberPropertyException(ObjectType(),this.Identification(),"VisualFrameworkMenu");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();

                // Follows the same rules as the action setter: a non-null value from the same root
                // and an allowed change, then SetChanged.
                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDVisualFrameworkMenu = value.Identification();
                        }
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);

                    }
                    else
                        throw new DWCoreEmptyArgumentException("VisualFrameworkMenu");

                    this.SetChanged();
                }
            }
        }

        #region NavigationMambers
        #endregion
    }
}
