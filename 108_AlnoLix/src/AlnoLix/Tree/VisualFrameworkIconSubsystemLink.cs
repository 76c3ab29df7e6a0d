using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Properties;
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;
namespace AlnoLix.Tree
{
    /// <summary>
    /// Link row that ties one visual framework subsystem to one action, stored by the two foreign
    /// key guids alongside its own ID.
    /// </summary>
    public class VisualFrameworkIconSubsystemLink : DataObjectBase
    {
        internal const string CLASSNAME = "VisualFrameworkIconSubsystemLink";
        #region Attributes

        internal const string OBJECT_TYPE = "VisualFrameworkIconSubsystemLink";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDVISUALFRAMEWORKSUBSYSTEM = "IDVisualFrameworkSubSystem";
        internal const string MEMBER_IDVISUALFRAMEWORKACTION = "IDVisualFrameworkAction";

        private ObjectId _id;
        private System.Guid m_ID;
        private System.Guid m_IDVisualFrameworkSubSystem;
        private System.Guid m_IDVisualFrameworkAction;

        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDVisualFrameworkSubSystem { get { return MEMBER_IDVISUALFRAMEWORKSUBSYSTEM; } }
        public static string Property_IDVisualFrameworkAction { get { return MEMBER_IDVISUALFRAMEWORKACTION; } }

        #endregion

#region Framework
        /// <summary>
        /// Column names read and written by RefreshMember and UpdateMember; a new persisted field
        /// has to be listed here as well.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new System.Collections.Specialized.StringCollection { MEMBER_ID, MEMBER_IDVISUALFRAMEWORKSUBSYSTEM, MEMBER_IDVISUALFRAMEWORKACTION };
        }
      
        // create constructor
        protected internal VisualFrameworkIconSubsystemLink(DataCollectionBase<VisualFrameworkIconSubsystemLink> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        public override System.Guid Identification()
        {
            return this.m_ID;
        }
        /// <summary>
        /// Only the identity guid is set here; the two link guids are left untouched.
        /// </summary>
        internal override void Identification(System.Guid ID)
        {
            this.m_ID = ID;
        }
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }
        /// <summary>
        /// False, so this object is not treated as a member of an SSO group.
        /// </summary>
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }
        /// <summary>
        /// True, so instances may be created under more than one kind of parent collection.
        /// </summary>
        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// An empty name, because a link row has no name of its own to identify it.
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
        /// <summary>
        /// No child collections exist, so refreshing does nothing even when the ID is set.
        /// </summary>
        protected override void RefreshCollections()
        {
            if (ID != System.Guid.Empty)
            {
            }
        }
        /// <summary>
        /// Returns false, so names are never made unique here; the object has no name to adjust.
        /// </summary>
        protected override bool MakeNameUnique()
        {
            return false;
        }
        /// <summary>
        /// Base state is cleared first, then both link guids are reset to Guid.Empty; after that
        /// both navigation getters throw EmptyMemberPropertyException until the guids are set
        /// again.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_IDVisualFrameworkSubSystem = Guid.Empty;
            this.m_IDVisualFrameworkAction = Guid.Empty;
        }
        /// <summary>
        /// False, so every column is loaded from the row at once and LoadLazy has nothing to fill
        /// in.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }
        /// <summary>
        /// Each column is read as a string and parsed to a guid, so a type change in the table is
        /// absorbed by the string step.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = dr[MEMBER_ID].ToString().ToGuid();
            this.m_IDVisualFrameworkSubSystem = dr[MEMBER_IDVISUALFRAMEWORKSUBSYSTEM].ToString().ToGuid();
            this.m_IDVisualFrameworkAction = dr[MEMBER_IDVISUALFRAMEWORKACTION].ToString().ToGuid();
        }
        /// <summary>
        /// Values go into the slot given by each column's index, so the row array must come from
        /// the same table whose columns are listed in DataMembers.
        /// </summary>
        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKSUBSYSTEM)] = this.m_IDVisualFrameworkSubSystem;
            arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKACTION)] = this.m_IDVisualFrameworkAction;
        }
        protected override void UpdateMemberFinished()
        {
        }
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!this.IsValid) { return; }

        }
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// Only a valid object that is checked out or new is written; anything else counts as
        /// success without touching the store. There are no child collections, so recursive is
        /// ignored.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

#endregion

#region Members
        public System.Guid ID
        {
            get { return this.m_ID; }
        }

		/// <summary>
		/// Built on first use and then kept. It is not rebuilt if m_ID changes later through
		/// Identification(Guid).
		/// </summary>
		public ObjectId Oid {
			get { return _id ?? (_id = new ObjectId(m_ID)); }
		}

        #region History
        /// <summary>
        /// Each read creates a new history collection from the factory, so keep the result if it is
        /// used more than once.
        /// </summary>
        public AlnoLix.Tree.VisualFrameworkIconSubsystemLinkHistories History
        {
           get
           {
              VisualFrameworkIconSubsystemLinkHistories col = this.Root().Factory.CreateVisualFrameworkIconSubsystemLinkHistories
                  (this.Root(), this);
              return col; 
           }
        }	

        #endregion

        #region OID's

        #region VisualFrameworkSubSystemID

        /// <summary>
        /// this.Cache pattern applies to accessing other tree object relationship 
        /// use .Oid to get the value out of the member.
        /// </summary>
        public System.Guid VisualFrameworkSubSystemID
        {
            // The raw guid, with no lookup and no access check; it is Guid.Empty until it is
            // loaded or set.
            get { return m_IDVisualFrameworkSubSystem; }
            internal  set { m_IDVisualFrameworkSubSystem = value; }
        }
        #endregion

        #region VisualFrameworkSubSystem
        /// <summary>
        /// provides access to foriegn object via property, retrieves 
        /// object from collection if available, otherwise creates a 
        /// collection to retrieve and manages object from the collection.
        /// NOTE: - if object doesnt exist the 1st this.Cache is attempted, 
        ///       then the collection is checked if it exits.
        ///       lazy loading is then used.
        ///       If object is retrieved object is strongly kept by the property
        ///       until the next time it is reset.
        /// </summary>
        public AlnoLix.Tree.VisualFrameworkSubSystem VisualFrameworkSubSystem
        {
            get
            {
				// An empty guid means no subsystem is linked, and the getter throws below.
				if( m_IDVisualFrameworkSubSystem != System.Guid.Empty)
				{
					// The root cache is tried first, which avoids a round trip to the store when
					// the subsystem is already loaded.
					ITreeBase objCached = this.Root().Cache.GetObject(m_IDVisualFrameworkSubSystem);
					if (objCached is VisualFrameworkSubSystem)
						return (VisualFrameworkSubSystem)objCached;
					else 
					{
						// If it is not cached, a detached collection is created with no parent and
						// filtered on the ID, which is written in upper case to match the stored
						// key format.
						VisualFrameworkSubSystems tmp = this.Root().Factory.
						CreateVisualFrameworkSubSystems(null, this.IsReadOnly);
		
						tmp.Init(WC_PREFIX + "ID='" + m_IDVisualFrameworkSubSystem.ToString().ToUpper() + "'");
						return tmp[m_IDVisualFrameworkSubSystem];
					}
				}
                throw new EmptyMemberPropertyException(this.ObjectType(), 
					this.Identification(), "VisualFrameworkSubSystem");
            }
            set
            {
                // The object is refreshed before the edit checks, but only when the root allows
                // setters to do that.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                // CanChange(true) decides whether the edit goes ahead. When it returns false the
                // value is dropped without notice.
                if(CanChange(true))
                {
                    // if a value was provided
                    if (value != null)
                    {
                        //is it in the same root tree
                        if (this.Root() == value.Root())
                        {
                            // Only the guid is stored; the object itself is not kept, so later
                            // reads look it up again.
                            m_IDVisualFrameworkSubSystem = value.Identification();
                        }
                        else
                        {
                            // throw cross-root exception
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        // throw empty member exception
                        throw new DWCoreEmptyArgumentException("VisualFrameworkSubSystem");
                    }
                    // Marks the object dirty so UpdateWithChildCollections will write it.
                    this.SetChanged();
                }
            }
        }
        #endregion

        #region VisualFrameworkActionID

        /// <summary>
        /// this.Cache pattern applies to accessing other tree object relationship 
        /// use .Oid to get the value out of the member.
        /// </summary>
        public System.Guid VisualFrameworkActionID
        {
            // The raw guid, with no lookup and no access check.
            get { return m_IDVisualFrameworkAction; }
            internal  set { m_IDVisualFrameworkAction = value; }
        }
        #endregion

        #region VisualFrameworkAction
        /// <summary>
        /// provides access to foriegn object via property, retrieves 
        /// object from collection if available, otherwise creates a 
        /// collection to retrieve and manages object from the collection.
        /// NOTE: - if object doesnt exist the 1st this.Cache is attempted, 
        ///       then the collection is checked if it exits.
        ///       lazy loading is then used.
        ///       If object is retrieved object is strongly kept by the property
        ///       until the next time it is reset.
        /// </summary>
        public AlnoLix.Tree.VisualFrameworkAction VisualFrameworkAction
        {
            get
            {
				// An empty guid means no action is linked, and the getter throws below.
				if( m_IDVisualFrameworkAction != System.Guid.Empty)
				{
					// The root cache is tried first; on a miss the action is loaded through a
					// filtered collection.
					ITreeBase objCached = this.Root().Cache.GetObject(m_IDVisualFrameworkAction);
					if (objCached is VisualFrameworkAction)
						return (VisualFrameworkAction)objCached;
					else 
					{
						VisualFrameworkActions tmp = this.Root().Factory.
						CreateVisualFrameworkActions(null, this.IsReadOnly);
		
						// The guid is put in upper case to match the key format used by the
						// filter.
						tmp.Init(WC_PREFIX + "ID='" + m_IDVisualFrameworkAction.ToString().ToUpper() + "'");
						return tmp[m_IDVisualFrameworkAction];
					}
				}
                throw new EmptyMemberPropertyException(this.ObjectType(), 
					this.Identification(), "VisualFrameworkAction");
            }
            set
            {
                // The object is refreshed before the edit checks, but only when the root allows
                // setters to do that.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                // When CanChange is false the value is dropped without an exception.
                if(CanChange(true))
                {
                    // if a value was provided
                    if (value != null)
                    {
                        //is it in the same root tree
                        if (this.Root() == value.Root())
                        {
                            // The linked object must belong to the same root; objects from another
                            // root are refused below.
                            m_IDVisualFrameworkAction = value.Identification();
                        }
                        else
                        {
                            // throw cross-root exception
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
                                this.ObjectType(), this.Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        // throw empty member exception
                        throw new DWCoreEmptyArgumentException("VisualFrameworkAction");
                    }
                    // Marks the object dirty so the next update writes it.
                    this.SetChanged();
                }
            }
        }
        #endregion


		#endregion
		#endregion
    }
}
