using System;
using System.Collections.Specialized;
using System.Data;
using System.Xml.Serialization;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// VisualFrameworkStatusBarItemAction tree object.
	/// </summary>
	public class VisualFrameworkStatusBarItemAction : AlnoLix.Tree.DataObjectBase
	{
		internal const string CLASSNAME = "VisualFrameworkStatusBarItemAction";
		internal const string OBJECT_TYPE = "VisualFrameworkStatusBarItemAction";

		// SSO applies to business objects only. Internal data such as user session data
		// is not a business object, so this value defaults to false.
		internal const bool OBJECTGROUP_SSO = false;

		//Member internal names
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDVISUALFRAMEWORKACTION = "IDVisualFrameworkAction";
		internal const string MEMBER_IDVFSTATUSBARITEM = "IDVFStatusBarItem";

		// Private property
		private Guid m_ID;
		private Guid m_IDVisualFrameworkAction;
		private Guid m_IDVFStatusBarItem;


		#region Static property Name
		/// <summary>
		/// Static property to get only the property name.
		/// </summary>
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}

		/// <summary>
		/// Static property to get only the property name.
		/// </summary>
		public static string Property_IDVisualFrameworkAction
		{
			get
			{
				return MEMBER_IDVISUALFRAMEWORKACTION;
			}
		}

		/// <summary>
		/// Static property to get only the property name.
		/// </summary>
		public static string Property_IDVFStatusBarItem
		{
			get
			{
				return MEMBER_IDVFSTATUSBARITEM;
			}
		}


		#endregion

		#region DataMembers
		internal override StringCollection DataMembers()
		{
			// These names must match the DataRow columns read in RefreshMember and written in
			// UpdateMember.
			return new StringCollection() { MEMBER_ID, MEMBER_IDVISUALFRAMEWORKACTION, MEMBER_IDVFSTATUSBARITEM };
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Consructor of this object. This class should be created only
		/// through VisualFrameworkStatusBarItemActions by calling Add methods.
		/// </summary>
		protected internal VisualFrameworkStatusBarItemAction(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		#endregion

		#region Member compulsory abstract methods defination
		/// <summary>
		/// Get the identification of the object. Used by collection.
		/// </summary>
		/// <returns>Identification of the object.</returns>
		public override Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Set the identification of the object. Used by collection.
		/// </summary>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		/// <summary>
		/// Return the identification row name in the data table.
		/// </summary>
		/// <returns>Identification row name.</returns>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}


		/// <summary>
		/// Indicate whether this object is an SSO member or not.
		/// </summary>
		/// <returns>Indication of whether the object is an SSO member or not.</returns>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}


		/// <summary>
		/// Indicate whether this object is able to have multipe parent or not. 
		/// If true, this object might be copied under more than one collection. 
		/// </summary>
		/// <returns>An indication of whether the object can have multiple parent or not.</returns>
		internal override bool MultipleParentType()
		{
			return true;
		}
		#endregion

		#region Compulsory methods in OOAdvantech to get default value
		/// <summary>
		/// Returns the identification name of the object, which is empty for this type.
		/// </summary>
		/// <returns>The identification name of the object.</returns>
		public override string IdentificationName()
		{
			return string.Empty;
		}

		/// <summary>
		/// Returns the type which specify the VisualFrameworkStatusBarItemAction.
		/// </summary>
		/// <returns>Returns the VisualFrameworkStatusBarItemAction type</returns>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Returns the type which specify the VisualFrameworkStatusBarItemAction.
		/// </summary>
		/// <returns>Returns the VisualFrameworkStatusBarItemAction type</returns>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		#endregion

		#region Virtual methods implemented for SSO 
		protected override void RefreshCollections()
		{
			// Nothing else is refreshed whether or not the ID is set.
			if (this.ID == System.Guid.Empty) return;
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}
		#endregion

		#region Clear 
		protected internal override void Clear()
		{
			base.Clear();
			// After Clear both link IDs are Guid.Empty, so the object getters throw until the
			// links are set again.
			m_IDVisualFrameworkAction = Guid.Empty;
			m_IDVFStatusBarItem = Guid.Empty;
		}
		#endregion


		#region Lazyload Order
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		#endregion

		#region RefreshMember
		internal override void RefreshMember(DataRow dr)
		{
			// Each column is read through ToString before conversion, so the row value only needs
			// a string form of a Guid.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDVisualFrameworkAction = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKACTION].ToString());
			m_IDVFStatusBarItem = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDVFSTATUSBARITEM].ToString());
		}

		#endregion

		#region UpdateMember
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Columns are found by name, so their order in the table does not matter. arr must be
			// sized to dt's column count.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKACTION)] = m_IDVisualFrameworkAction;
			arr[dt.Columns.IndexOf(MEMBER_IDVFSTATUSBARITEM)] = m_IDVFStatusBarItem;
		}
		protected override void UpdateMemberFinished()
		{

		}

		#endregion

		#region LoadLazy
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid == false) return;
		}

		#endregion

		#region FreeUnchangedProperties
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		#endregion

		#region Update
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				//Save itself when disconnected and valid.  Only needs to happen when
				//checkout out via: checkoutenabled = true and valid
				//Now if object is new we could come here without being checkout 
				//and therefore we need to check if the object is new, in addition to ischeckout .


				if (IsCheckedout || IsNew)
				{
					// A failed save returns false at once. No child collections are saved by this
					// type.
					if (Update(throwException) == false)
					{
						return false;
					}
				}
			}
			// Objects that are invalid, or neither checked out nor new, report success without
			// saving.
			return true;
		}
		#endregion

		#region all member properties
		/// <summary>
		/// Read primary ID (GUID) only.
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		/// <summary>
		/// Read-only access to the parent collection.
		/// </summary>
		/// <returns>Parent collection.</returns>
		public VisualFrameworkStatusBarItemActions Parent
		{
			get
			{
				OnAccess(); //SSO Ready
				return (VisualFrameworkStatusBarItemActions)m_Parent;
			}
		}


		/// <summary>
		/// Read-only access to the history collection.
		/// </summary>
		/// <returns>History collection.</returns>
		public VisualFrameworkStatusBarItemActionHistories History
		{
			get
			{
				// Built through the factory on every access; nothing is held in this object.
				VisualFrameworkStatusBarItemActionHistories histories = this.Root().Factory.CreateVisualFrameworkStatusBarItemActionHistories(this.Root(), this);
				return histories;
			}
		}


		#region Guid Actions
		/// <summary>
		/// Get or set the ID to Action.
		/// </summary>
		public Guid VisualFrameworkActionID
		{
			get
			{
				return m_IDVisualFrameworkAction;
			}

			// The internal setter writes the field directly and skips CanChange, the root check
			// and SetChanged.
			internal set
			{
				m_IDVisualFrameworkAction = value;
			}
		}

		/// <summary>
		/// Get or set the Action related to this object.
		/// </summary>
		public VisualFrameworkAction VisualFrameworkAction
		{
			get
			{
				// Whether the Action and this object shares the same root or not is not checked at run time (too 
				// frequent ). It should be checked and enforced in factory.	    
				if (m_IDVisualFrameworkAction != Guid.Empty)
				{
					// The cache is checked first. An object cached under this ID with another type
					// falls through to a database load.
					ITreeBase tree = this.Root().Cache.GetObject(m_IDVisualFrameworkAction);
					if (tree is VisualFrameworkAction) return (VisualFrameworkAction)tree;
					VisualFrameworkActions actions = this.Root().Factory.CreateVisualFrameworkActions(null, this.IsReadOnly);
					// On a cache miss, a collection filtered on this one ID is loaded, with the
					// Guid upper-cased in the clause. The indexer may then return null or throw,
					// depending on the root's IndexerThrowsException.
					actions.Init(WC_PREFIX + "ID='" + m_IDVisualFrameworkAction.ToString().ToUpper() + "'");
					return actions[m_IDVisualFrameworkAction];
				}
				// An unset link throws instead of returning null. Check VisualFrameworkActionID
				// against Guid.Empty first when the link may be missing.
				throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "VisualFrameworkAction");
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess(); //SSO Ready
				}

				// If CanChange returns false, the setter changes nothing. The null and root checks
				// below run only after it passes.
				if (CanChange(true))
				{
					if (value != null)
					{
						// Only objects of the same root may be linked, because the getter resolves
						// the stored ID through this root's cache and factory.
						if (this.Root() == value.Root())
						{
							m_IDVisualFrameworkAction = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
								ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("VisualFrameworkAction");
					}
					// Runs only after a valid ID has been stored; every rejected value throws
					// before reaching it.
					SetChanged();
				}
			}
		}
		#endregion

		#region Guid Actions
		/// <summary>
		/// Get or set the ID to VisualFrameworkStatusBarItem.
		/// </summary>
		public Guid VisualFrameworkStatusBarItemID
		{
			get
			{
				return m_IDVFStatusBarItem;
			}

			internal set
			{
				m_IDVFStatusBarItem = value;
			}
		}

		/// <summary>
		/// Get or set the VisualFrameworkStatusBarItem related to this object.
		/// </summary>
		public VisualFrameworkStatusBarItem VisualFrameworkStatusBarItem
		{
			get
			{
				// Whether the VisualFrameworkStatusBarItem and this object shares the same root or not is not checked at run time (too 
				// frequent ). It should be checked and enforced in factory.	    
				if (m_IDVFStatusBarItem != Guid.Empty)
				{
					// Same lookup order as the action link: the cache first, then a load filtered
					// on this single ID.
					ITreeBase tree = this.Root().Cache.GetObject(m_IDVFStatusBarItem);
					if (tree is VisualFrameworkStatusBarItem) return (VisualFrameworkStatusBarItem)tree;
					VisualFrameworkStatusBarItems vFStatusBarItems = this.Root().Factory.CreateVisualFrameworkStatusBarItems(null, this.IsReadOnly);
					vFStatusBarItems.Init(WC_PREFIX + "ID='" + m_IDVFStatusBarItem.ToString().ToUpper() + "'");
					return vFStatusBarItems[m_IDVFStatusBarItem];
				}
				// Throws while the ID is Guid.Empty, including after Clear.
				throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "VisualFrameworkStatusBarItem");
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					OnAccess(); //SSO Ready
				}

				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							// Only the ID is kept. The object itself is looked up again on each
							// get.
							m_IDVFStatusBarItem = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,
								ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("VisualFrameworkStatusBarItem");
					}
					SetChanged();
				}
			}
		}
		#endregion
		#endregion
	}
}
