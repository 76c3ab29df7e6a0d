using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using System;
using System.ComponentModel;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class for holding VisualFrameworkMenuItemAction objects. These are normally contained in a collection VisualFrameworkMenuItemActions. To create a new VisualFrameworkMenuItemAction object, call the Add function on VisualFrameworkMenuItemActions.
    /// </summary>
    public class VisualFrameworkMenuItemAction : DataObjectBase
    {
        #region DataBase metainfo
        /// <summary>
        /// The name of the class, which have been created to handle class specific business logic for VisualFrameworkMenuItemAction objects.
        /// </summary>
        internal const string CLASSNAME = "VisualFrameworkMenuItemAction";

        /// <summary>
        /// The name of which the VisualFrameworkMenuItemAction is called in Allors.
        /// </summary>
        internal const string OBJECT_TYPE = "VisualFrameworkMenuItemAction";

        /// <summary>
        /// True if this object is member of a SSO object group in Allors.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// The name of the ID member in Allors.
        /// </summary>
        internal const string MEMBER_ID = "ID";

        /// <summary>
        /// The name of the VisualFrameworkAction member in Allors.
        /// </summary>
        internal const string MEMBER_IDVISUALFRAMEWORKACTION = "IDVisualFrameworkAction";

        /// <summary>
        /// The name of the VisualFrameworkMenuItem member in Allors.
        /// </summary>
        internal const string MEMBER_IDVISUALFRAMEWORKMENUITEM = "IDVisualFrameworkMenuItem";

        public static string Property_ID => VisualFrameworkMenuItemAction.MEMBER_ID;
        public static string Property_IDVisualFrameworkAction => VisualFrameworkMenuItemAction.MEMBER_IDVISUALFRAMEWORKACTION;
        public static string Property_IDVisualFrameworkMenuItem => VisualFrameworkMenuItemAction.MEMBER_IDVISUALFRAMEWORKMENUITEM;

        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            // The list holds the columns that RefreshMember reads and UpdateMember writes; a new
            // column has to be added in all three places.
            return new System.Collections.Specialized.StringCollection { MEMBER_ID, MEMBER_IDVISUALFRAMEWORKACTION, MEMBER_IDVISUALFRAMEWORKMENUITEM, };
        }
        #endregion DataBase metainfo

        /// <summary>
        /// This constructor should never be called in your code, it is only used when the base class sets up new objects.
        /// </summary>
        /// <param name="Parent">The collection in which this object should be contained.</param>
        /// <param name="ReadOnly">Whether this object is created read-write.</param>
        protected internal VisualFrameworkMenuItemAction(DataCollectionBase<VisualFrameworkMenuItemAction> Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

        public override Guid Identification() => m_ID;
        internal override void Identification(Guid ID) => m_ID = ID;
        internal override string IdentificationColumn() => MEMBER_ID;
        internal override bool IsSsoMember() => OBJECTGROUP_SSO;
        internal override bool MultipleParentType() => true;
        public override string IdentificationName() => "";
        public override string ObjectType() => OBJECT_TYPE;
        public static string ObjectName() => CLASSNAME;

        protected override void RefreshCollections()
        {
            // No child collections exist yet, so this refresh has nothing to do.
            if (ID != Guid.Empty)
            {
            }
        }
        protected override bool MakeNameUnique() => false;
        protected internal override void Clear()
        {
            // Only the two reference IDs are reset here; ID is left untouched, so the object keeps
            // its identity.
            base.Clear();
            m_IDVisualFrameworkAction = Guid.Empty;
            m_IDVisualFrameworkMenuItem = Guid.Empty;
        }
        internal override bool SupportLazyLoading() => false;
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // Each column is turned into text before it is parsed as a Guid.
            m_ID = dr[MEMBER_ID].ToString().ToGuid();
            m_IDVisualFrameworkAction = dr[MEMBER_IDVISUALFRAMEWORKACTION].ToString().ToGuid();
            m_IDVisualFrameworkMenuItem = dr[MEMBER_IDVISUALFRAMEWORKMENUITEM].ToString().ToGuid();
        }

        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            // Columns are looked up by name, so a column missing from the table gives index -1 and
            // the write throws.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKACTION)] = m_IDVisualFrameworkAction;
            arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKMENUITEM)] = m_IDVisualFrameworkMenuItem;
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

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Only a valid object that is checked out or new is written; anything else counts as
            // success without touching the database.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                { if (!Update(throwException)) return false; }

            }
            return true;
        }

        #region GUID
        private ObjectId _id;
        private Guid m_ID;

        /// <summary>
        /// The identification of the VisualFrameworkMenuItemAction object, which is unique within a contained collection.
        /// </summary>
        /// <value />
        /// <returns>
        /// The Identification of the VisualFrameworkMenuItemAction object.
        /// </returns>
        /// <example>
        /// This sample prints the Identification of a VisualFrameworkMenuItemAction object.
        /// <code>
        /// Console.WriteLine( visualFrameworkMenuItemActionInstance.ID );
        /// </code>
        /// </example>
        
        public Guid ID => this.m_ID;

        /// <summary>
        /// The ObjectId is built once on first use from the current ID and is not rebuilt if the ID
        /// later changes.
        /// </summary>
        public ObjectId Oid => _id ?? (_id = new ObjectId(m_ID));

        #endregion GUID



		[Browsable(false), TreeMember(TreeMember.EEditability.ReadOnly, TreeMember.EMemberType.History)]
        public VisualFrameworkMenuItemActionHistories History
        {
            get
            {
                // Every read creates a new history collection, so callers should hold on to the
                // result instead of reading the property again.
                VisualFrameworkMenuItemActionHistories result = Root().Factory.CreateVisualFrameworkMenuItemActionHistories(Root(), this);
                return result;
            }
        }


        #region VisualFrameworkAction
        private Guid m_IDVisualFrameworkAction;

        /// <summary>
        /// The ID of the referenced VisualFrameworkAction, as stored in the allors database.
        /// </summary>
        /// <value />
        /// <returns>The ID of the VisualFrameworkAction</returns>
        public Guid VisualFrameworkActionID { get { return m_IDVisualFrameworkAction; } internal set { m_IDVisualFrameworkAction = value; } }

        /// <summary>
        /// The VisualFrameworkAction member of the VisualFrameworkMenuItemAction object. This member is a mandatory member in the VisualFrameworkMenuItemAction object.
        /// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreEmptyArgumentException">
        /// If the passed value is null.
        /// </exception>
        /// <exception cref="InconsistentMemberPropertyException">
        /// If the passed value’s Root per the Root function is different than this object’s Root.
        /// </exception>
        /// <value />
        /// <returns>
        /// The VisualFrameworkAction object.
        /// </returns>
        /// <exception cref="EmptyMemberPropertyException">
        /// If the member is empty.
        /// </exception>
        public VisualFrameworkAction VisualFrameworkAction
        {
            get
            {
                // An empty ID throws instead of returning null, because this member is mandatory.
                if (m_IDVisualFrameworkAction != System.Guid.Empty)
                {
                    // The root cache is tried first; on a miss, a temporary collection is filtered
                    // by the ID in upper case and indexed with it.
                    ITreeBase temp = Root().Cache.GetObject(m_IDVisualFrameworkAction);
                    if (temp is VisualFrameworkAction) return (VisualFrameworkAction)temp;
                    else
                    {
                        VisualFrameworkActions tempCollection = Root().Factory.CreateVisualFrameworkActions(null, IsReadOnly);
                        tempCollection.Init(DWCore.ServerAPI.Database.DataObjectBase.WC_PREFIX + "ID='" + m_IDVisualFrameworkAction.ToString().ToUpper() + "'");
                        return tempCollection[m_IDVisualFrameworkAction];
                    }
                }
                else throw new EmptyMemberPropertyException(ObjectType(), Identification(), "VisualFrameworkAction");
            }
            set
            {
                // The refresh before the change only happens when the root allows setters to
                // refresh members.
                if (Root().AllowSetterToRefreshMember) OnAccess();
                // When CanChange refuses, the value is ignored silently and the object is not
                // marked changed.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // An object from another root is rejected, so references never cross
                        // repositories.
                        if (Root() == value.Root())
                        {
                            m_IDVisualFrameworkAction = value.Identification();
                        }
                        else throw new InconsistentMemberPropertyException(DWCore.Tree.InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else throw new DWCoreEmptyArgumentException("VisualFrameworkAction");

                    // Only the referenced ID is stored; the object is fetched again on the next
                    // read.
                    SetChanged();
                }
            }
        }
        #endregion VisualFrameworkAction


        #region VisualFrameworkMenuItem
        private Guid m_IDVisualFrameworkMenuItem;

        /// <summary>
        /// The ID of the referenced VisualFrameworkMenuItem, as stored in the allors database.
        /// </summary>
        /// <value />
        /// <returns>The ID of the VisualFrameworkMenuItem</returns>
        public Guid VisualFrameworkMenuItemID { get { return m_IDVisualFrameworkMenuItem; } internal set { m_IDVisualFrameworkMenuItem = value; } }

        /// <summary>
        /// The VisualFrameworkMenuItem member of the VisualFrameworkMenuItemAction object. This member is a mandatory member in the VisualFrameworkMenuItemAction object.
        /// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreEmptyArgumentException">
        /// If the passed value is null.
        /// </exception>
        /// <exception cref="InconsistentMemberPropertyException">
        /// If the passed value’s Root per the Root function is different than this object’s Root.
        /// </exception>
        /// <value />
        /// <returns>
        /// The VisualFrameworkMenuItem object.
        /// </returns>
        /// <exception cref="EmptyMemberPropertyException">
        /// If the member is empty.
        /// </exception>
        public VisualFrameworkMenuItem VisualFrameworkMenuItem
        {
            get
            {
                // An empty ID throws because this member is mandatory.
                if (m_IDVisualFrameworkMenuItem != System.Guid.Empty)
                {
                    // A cache miss loads the menu item through a temporary collection filtered by
                    // its ID in upper case.
                    ITreeBase temp = Root().Cache.GetObject(m_IDVisualFrameworkMenuItem);
                    if (temp is VisualFrameworkMenuItem) return (VisualFrameworkMenuItem)temp;
                    else
                    {
                        VisualFrameworkMenuItems tempCollection = Root().Factory.CreateVisualFrameworkMenuItems(null, IsReadOnly);
                        tempCollection.Init(DWCore.ServerAPI.Database.DataObjectBase.WC_PREFIX + "ID='" + m_IDVisualFrameworkMenuItem.ToString().ToUpper() + "'");
                        return tempCollection[m_IDVisualFrameworkMenuItem];
                    }
                }
                else throw new EmptyMemberPropertyException(ObjectType(), Identification(), "VisualFrameworkMenuItem");
            }
            set
            {
                // The refresh before the change only happens when the root allows setters to
                // refresh members.
                if (Root().AllowSetterToRefreshMember) OnAccess();
                // When CanChange refuses, the assignment is ignored without an exception.
                if (CanChange(true))
                {
                    if (value != null)
                    {
                        // A menu item from another root is rejected with the two roots' CosIDs in
                        // the exception.
                        if (Root() == value.Root())
                        {
                            m_IDVisualFrameworkMenuItem = value.Identification();
                        }
                        else throw new InconsistentMemberPropertyException(DWCore.Tree.InconsistentMemberPropertyException.Property.Root, this.ObjectType(), Root().CosID, value.Root().CosID);
                    }
                    else throw new DWCoreEmptyArgumentException("VisualFrameworkMenuItem");

                    SetChanged();
                }
            }
        }
        #endregion VisualFrameworkMenuItem

    }

}
