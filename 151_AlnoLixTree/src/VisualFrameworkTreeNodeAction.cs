/*
 * Links one VisualFrameworkAction to one VisualFrameworkTreeNode through three Guids: its own ID
 * and the two referenced ids. RefreshMember fills the fields from a DataRow by column name,
 * UpdateMember writes them into a row array by column index, and DataMembers names those same
 * three columns. The object properties resolve a stored id through the root cache and, on a miss,
 * load a one-row collection filtered by ID. Their setters need the same root and CanChange to
 * pass, and mark the object changed. Lazy loading is turned off, so the lazy and collection hooks
 * do nothing.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    ////////////////////////////////////////////////////////////////////////////////
    // VisualFrameworkTreeNodeAction class
    ////////////////////////////////////////////////////////////////////////////////
    public class VisualFrameworkTreeNodeAction : DataObjectBase
	{
        #region  Constants 
		// ALL CLASS CONSTANTS 
		internal const string	CLASSNAME="VisualFrameworkTreeNodeAction";
		#endregion
        /// <summary>
        /// Holds the same text as CLASSNAME; ObjectType and ObjectName both return this value.
        /// </summary>
        internal const string OBJECT_TYPE = "VisualFrameworkTreeNodeAction";
		internal const bool OBJECTGROUP_SSO = false;
		#region Constants

		// ALL MEMBERS CONSTANTS 
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDVISUALFRAMEWORKACTION = "IDVisualFrameworkAction";
		internal const string MEMBER_IDVISUALFRAMEWORKTREENODE = "IDVisualFrameworkTreeNode";

		#endregion Constants
		#region Attributes
		private System.Guid m_ID;
		private System.Guid m_IDVisualFrameworkAction;
		private System.Guid m_IDVisualFrameworkTreeNode;
        #endregion Attributes

        public static string Property_ID
        {
            get { return VisualFrameworkTreeNodeAction.MEMBER_ID; }
        }

        public static string Property_IDVisualFrameworkAction
        {
            get { return VisualFrameworkTreeNodeAction.MEMBER_IDVISUALFRAMEWORKACTION; }
        }

        public static string Property_IDVisualFrameworkTreeNode
        {
            get { return VisualFrameworkTreeNodeAction.MEMBER_IDVISUALFRAMEWORKTREENODE; }
        }

        #region Constructors

        internal override StringCollection DataMembers()
        {
            // Column names in the order ID, action id, tree node id; these match the names read in
            // RefreshMember and written in UpdateMember.
            return new StringCollection
            {
                MEMBER_ID,
                MEMBER_IDVISUALFRAMEWORKACTION,
                MEMBER_IDVISUALFRAMEWORKTREENODE,
            };
        }

        protected internal VisualFrameworkTreeNodeAction(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        #endregion

    #region Property Access

    #region ID
        public override System.Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(System.Guid ID)
        {
            this.m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }
	#endregion ID

		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

        internal override bool MultipleParentType()
        {
            return true;
        }

        #region IdentificationName

        /// <summary>
        /// Returns an empty name, and MakeNameUnique returns false.
        /// </summary>
        public override string IdentificationName()
        {
            return string.Empty;
        }

		#endregion IdentificationName

		#region ObjectName
        public override string ObjectType()
		{
            return VisualFrameworkTreeNodeAction.OBJECT_TYPE;
		}

        public static string ObjectName()
		{
            return VisualFrameworkTreeNodeAction.OBJECT_TYPE;
		}

        #endregion ObjectName

        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        protected internal override void Clear()
		{
			base.Clear();
            // Only the two reference ids are reset here; m_ID is left to base.Clear.
            this.m_IDVisualFrameworkAction = System.Guid.Empty;
            this.m_IDVisualFrameworkTreeNode = System.Guid.Empty;
			
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

        /// <summary>
        /// Each column is read as a string and converted with DWConvertion.ToGuid, so the row must
        /// contain all three columns.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            // ID
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

            // IDVisualFrameworkAction
            this.m_IDVisualFrameworkAction = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKACTION].ToString());

            // IDVisualFrameworkTreeNode
            this.m_IDVisualFrameworkTreeNode = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKTREENODE].ToString());

        }
        /// <summary>
        /// Every column must exist in dt: IndexOf returns -1 for a missing name and the array write
        /// then throws.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // ID
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;

            // IDVisualFrameworkAction
            arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKACTION)] = this.m_IDVisualFrameworkAction;

            // IDVisualFrameworkTreeNode
            arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKTREENODE)] = this.m_IDVisualFrameworkTreeNode;

        }

        protected override void UpdateMemberFinished()
        {
            
        }

        /// <summary>
        /// Nothing is loaded here, since SupportLazyLoading returns false.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!IsValid)
            {
                
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
           
        }

        /// <summary>
        /// Has no child collections, so only this object is saved, and only when it is valid and
        /// either checked out or new.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if ((IsCheckedout) || (IsNew))
                {
                    // A false result from Update is passed on; an invalid or unchanged object
                    // counts as success and writes nothing.
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

		#region DataMember EntityAttributes

		public System.Guid ID
		{
			get
			{
				return this.m_ID;
			}
		}

        #region Parent

        public VisualFrameworkTreeNodeActions Parent
		{
			get
			{
				// Calls OnAccess before returning the owning collection.
				OnAccess();
                return (VisualFrameworkTreeNodeActions)m_Parent;
			}
		}
		#endregion
		#region Histories
        
        public VisualFrameworkTreeNodeActionHistories History
        {
        get
            {
                // Asks the factory for a new history collection on every read; the result is not
                // kept on this object.
                VisualFrameworkTreeNodeActionHistories ao = Root().Factory.CreateVisualFrameworkTreeNodeActionHistories(Root(), this);
                return ao;
            }
        }
        #endregion
		#region VisualFrameworkAction
        // VisualFrameworkActionID
        public System.Guid VisualFrameworkActionID
		{
			get
			{
				return this.m_IDVisualFrameworkAction;
			}
			// Internal setter stores the id directly, without CanChange, the root check or
			// SetChanged.
			internal set
			{
				this.m_IDVisualFrameworkAction = value;
			}
		}
        public VisualFrameworkAction VisualFrameworkAction
        {
            get
            {
                // An empty id throws EmptyMemberPropertyException rather than returning null.
                if (this.m_IDVisualFrameworkAction != System.Guid.Empty)
                {
                    // A cache hit of another type, or a miss, falls through to a database lookup.
                    ITreeBase ao = Root().Cache.GetObject(this.m_IDVisualFrameworkAction);

                    if (ao is VisualFrameworkAction)
                    {
                        return (VisualFrameworkAction)ao;
                    }
                    else
                    {
                        VisualFrameworkActions m_aos = Root().Factory.CreateVisualFrameworkActions(null, IsReadOnly);
                        
                        // Builds a filter from the upper-cased id, so an id like 1a2b... becomes
                        // ID='1A2B...' after WC_PREFIX; the result comes from the Guid indexer,
                        // which may give null or throw depending on IndexerThrowsException.
                        m_aos.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDVisualFrameworkAction.ToString().ToUpper() + "'");
                        
						return m_aos[this.m_IDVisualFrameworkAction];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "VisualFrameworkAction");
                }
            }

            set
            {
                // The object is refreshed before the change only when the root allows setters to
                // do so.
                if (Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }

                // When CanChange(true) returns false, the value is not stored and SetChanged is
                // not called.
                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
							this.m_IDVisualFrameworkAction = value.Identification();
                        }
                        else
                        {
                            // Objects from different roots cannot be linked; both CosID values go
                            // into the exception.
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("VisualFrameworkAction");
                    }
                    // Reached only after the id was stored, because null and foreign-root values
                    // throw first.
                    SetChanged();
                }
            }
        }
		#endregion
		#region VisualFrameworkTreeNode
        // VisualFrameworkTreeNodeID
        public System.Guid VisualFrameworkTreeNodeID
		{
			get
			{
				return this.m_IDVisualFrameworkTreeNode;
			}
			// Internal setter stores the id directly, without CanChange, the root check or
			// SetChanged.
			internal set
			{
				this.m_IDVisualFrameworkTreeNode = value;
			}
		}
        public VisualFrameworkTreeNode VisualFrameworkTreeNode
        {
            get
            {
                // An empty id throws EmptyMemberPropertyException rather than returning null.
                if (this.m_IDVisualFrameworkTreeNode != System.Guid.Empty)
                {
                    ITreeBase ao = Root().Cache.GetObject(this.m_IDVisualFrameworkTreeNode);

                    if (ao is VisualFrameworkTreeNode)
                    {
                        return (VisualFrameworkTreeNode)ao;
                    }
                    else
                    {
                        VisualFrameworkTreeNodes m_aos = Root().Factory.CreateVisualFrameworkTreeNodes(null, IsReadOnly);
                        
                        // Same fallback as for the action: a parentless collection filtered on the
                        // upper-cased id, read through the Guid indexer.
                        m_aos.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDVisualFrameworkTreeNode.ToString().ToUpper() + "'");
                        
						return m_aos[this.m_IDVisualFrameworkTreeNode];
                    }
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "VisualFrameworkTreeNode");
                }
            }

            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }

                // When CanChange(true) returns false, the value is not stored and SetChanged is
                // not called.
                if (this.CanChange(true))
                {
                    if (value != null)
                    {
                        if (Root() == value.Root())
                        {
							this.m_IDVisualFrameworkTreeNode = value.Identification();
                        }
                        else
                        {
                            // Rejects a tree node from another root, reporting both CosID values.
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
                        }
                    }
                    else
                    {
                        throw new DWCoreEmptyArgumentException("VisualFrameworkTreeNode");
                    }
                    SetChanged();
                }
            }
        }
		#endregion
		#endregion EntityAttributes


		#endregion Property Access
    }
}
