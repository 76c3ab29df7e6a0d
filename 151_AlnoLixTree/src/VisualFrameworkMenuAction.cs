#region Using
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
#endregion

namespace AlnoLix.Tree
{
	/// <summary>
	/// Table VisualFrameworkMenuActions
	/// </summary>
	public class VisualFrameworkMenuAction :
		DataObjectBase
	{
		/// <summary>
		/// These constants are the database column names used by DataMembers, RefreshMember and
		/// UpdateMember. A rename must match the table column.
		/// </summary>
		internal const string CLASSNAME = "VisualFrameworkMenuAction";
		internal const string OBJECT_TYPE = "VisualFrameworkMenuAction";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDVISUALFRAMEWORKACTION = "IDVisualFrameworkAction";
		internal const string MEMBER_IDVISUALFRAMEWORKMENU = "IDVisualFrameworkMenu";

		private System.Guid m_ID;
		private System.Guid m_IDVisualFrameworkAction;
		private System.Guid m_IDVisualFrameworkMenu;

		/// <summary>
		/// Property "ID" identifies the name of the corresponding member when passed to collection factories.
		/// </summary>
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}
		/// <summary>
		/// Property "VisualFrameworkAction" identifies the name of the corresponding member when passed to collection factories.
		/// </summary>
		public static string Property_IDVisualFrameworkAction
		{
			get
			{
				return MEMBER_IDVISUALFRAMEWORKACTION;
			}
		}
		/// <summary>
		/// Property "VisualFrameworkMenu" identifies the name of the corresponding member when passed to collection factories.
		/// </summary>
		public static string Property_IDVisualFrameworkMenu
		{
			get
			{
				return MEMBER_IDVISUALFRAMEWORKMENU;
			}
		}

		/// <summary>
		/// Every column read in RefreshMember and written in UpdateMember appears in this list.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection col =
			new StringCollection() {
MEMBER_ID,
MEMBER_IDVISUALFRAMEWORKACTION,
MEMBER_IDVISUALFRAMEWORKMENU
};
			return col;
		}

		protected internal VisualFrameworkMenuAction(AlnoLix.Tree.DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		/// <summary>
		/// Returns the ID, the primary key, identifying uniquely this object in database.
		/// </summary>
		public override Guid Identification()
		{
			return m_ID;
		}
		/// <summary>
		/// Sets the ID, the primary key, identifying uniquely this object in database.
		/// </summary>
		internal override void Identification(Guid ID)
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
		internal override bool MultipleParentType()
		{
			return true;
		}
		/// <summary>
		/// Deserted name, Use <see cref="P:AlnoLix.Tree.VisualFrameworkMenuAction.ID"/> instead.
		/// </summary>
		public override string IdentificationName()
		{
			// This object has no name column, so it is identified only by ID.
			return string.Empty;
		}
		/// <summary>
		/// Returns the type of the object, as being defined in the TableType.
		/// </summary>
		/// <see cref="P:AlnoLix.Tree.DataObjectBase.ObjectName"/>
		public override string ObjectType()
		{
			return "VisualFrameworkMenuAction";
		}

		/// <summary>
		/// Returns the type of the object, as being defined in the TableType.
		/// Note that this method should be static, not accessible from the object instance.
		/// It is used in particular when the framework makes a dictionary of classes
		/// to support the NewObject method.
		/// </summary>
		/// <see cref="P:AlnoLix.Tree.DataObjectBase.ObjectType"/>
		public static new string ObjectName()
		{
			return "VisualFrameworkMenuAction";
		}

		/// <summary>
		/// Checks if the members in collections are valid or not.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID== System.Guid.Empty)
				return;

		}

		/// <summary>
		/// Algorithm to find a unique name for a new object, if needed.
		/// Override and implement in the object class.
		/// </summary>
		protected override bool MakeNameUnique()
		{
			// If this is set to true, a sequential number will be added to the name if it is
			// currently already existing in the database
			return false;
		}

		/// <summary>
		/// Clear all members and set them to empty values. Keeps the primary key and other unmodifiable columns unchanged.
		/// </summary>
		protected internal override void Clear()
		{
			// The ID is kept. The two foreign keys become Guid.Empty, after which the
			// VisualFrameworkAction and VisualFrameworkMenu getters throw until they are set
			// again.
			base.Clear();
			m_IDVisualFrameworkAction = System.Guid.Empty;

			m_IDVisualFrameworkMenu = System.Guid.Empty;

		}

		/// <summary>
		/// Returns whether lazy loading of members is supported.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		/// <summary>
		/// Sets the object properties from database row.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDVisualFrameworkAction = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKACTION].ToString());
			m_IDVisualFrameworkMenu = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKMENU].ToString());

		}
		/// <summary>
		/// Helper function called for Update Command
		/// </summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			// The table must contain all three columns, because each value is written at the index
			// of its column.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKACTION)] = m_IDVisualFrameworkAction;
			arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKMENU)] = m_IDVisualFrameworkMenu;

		}
		/// <summary>
		/// Method called when updating is finished.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>
		/// Loads the lazy instance members if cacheindex is set in persistentmember object.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
				return;

		}

		/// <summary>
		/// Frees the lazy properties that have not been changed.
		/// </summary>
		/// <param name="recursive">whether child objects are processed as well.</param>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Saves this object if it is valid and checked out or new.
		/// </summary>
		/// <returns>false if the update failed; otherwise true</returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object, or a valid one that is neither checked out nor new, counts as
			// success without writing. Only a failed Update returns false.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns the ID, the primary key, identifying uniquely this object. It corresponds to the "ID" columns in the database.
		/// </summary>
		public System.Guid ID { get { return m_ID; } }
		/// <summary>
		/// the method is overriden to get the correct VisualFrameworkMenuActions Collection
		/// </summary>
		public VisualFrameworkMenuActions Parent
		{
			get
			{
				OnAccess();
				return (VisualFrameworkMenuActions)m_Parent;
			}
		}
		/// <summary>
		/// Returns the associated VisualFrameworkMenuActionHistories collection
		/// </summary>
		public VisualFrameworkMenuActionHistories History
		{
			get
			{
				// A new history collection is created from the factory on every access.
				VisualFrameworkMenuActionHistories _collection = Root().Factory.CreateVisualFrameworkMenuActionHistories(Root(), this);
				return _collection;
			}
		}

		/// <summary>
		/// Returns or sets the VisualFrameworkAction.
		/// </summary>
		public System.Guid VisualFrameworkActionID
		{
			get
			{
				return m_IDVisualFrameworkAction;
			}
			// The internal setter bypasses CanChange and SetChanged, so assigning through it does
			// not mark the object as changed.
			internal set
			{
				m_IDVisualFrameworkAction = value;
			}
		}
		/// <summary>
		/// Gets the VisualFrameworkAction to access a member from the related table.
		/// </summary>
		public AlnoLix.Tree.VisualFrameworkAction VisualFrameworkAction
		{
			get
			{
				// The root cache is checked first; only on a miss is a single-row collection
				// loaded, filtered by the upper-case ID. The result may be null when
				// IndexerThrowsException is false.
				if (m_IDVisualFrameworkAction != System.Guid.Empty)
				{

					ITreeBase treebase = Root().Cache.GetObject(m_IDVisualFrameworkAction);
					if (treebase is AlnoLix.Tree.VisualFrameworkAction)
						return (AlnoLix.Tree.VisualFrameworkAction)treebase;

					AlnoLix.Tree.VisualFrameworkActions _properties = Root().Factory.CreateVisualFrameworkActions(null, IsReadOnly);
					_properties.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDVisualFrameworkAction.ToString().ToUpper() + "'");
					return _properties[m_IDVisualFrameworkAction];
				}
				// An empty ID throws instead of returning null.
				throw new AlnoLix.Tree.EmptyMemberPropertyException(ObjectType(), Identification(), "VisualFrameworkAction");
			}
			set
			{
				// The member is refreshed before a change only when the root allows setters to do
				// so.
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				// When CanChange is false, the assignment is skipped and nothing is marked as
				// changed.
				if (CanChange(true))
				{
					if (value != null)
					{
						// An object from a different root is rejected, so the stored ID always
						// refers to this root.
						if (Root() == value.Root())
							m_IDVisualFrameworkAction = value.Identification();
						else
							throw new AlnoLix.Tree.InconsistentMemberPropertyException(AlnoLix.Tree.InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("VisualFrameworkAction");

					// The object is marked as changed only after the new ID is stored.
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns or sets the VisualFrameworkMenu.
		/// </summary>
		public System.Guid VisualFrameworkMenuID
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
		/// Gets the VisualFrameworkMenu to access a member from the related table.
		/// </summary>
		public AlnoLix.Tree.VisualFrameworkMenu VisualFrameworkMenu
		{
			get
			{
				// The lookup and error rules are the same as for VisualFrameworkAction: cache
				// first, then a query by ID, and an empty ID throws.
				if (m_IDVisualFrameworkMenu != System.Guid.Empty)
				{

					ITreeBase treebase = Root().Cache.GetObject(m_IDVisualFrameworkMenu);
					if (treebase is AlnoLix.Tree.VisualFrameworkMenu)
						return (AlnoLix.Tree.VisualFrameworkMenu)treebase;

					AlnoLix.Tree.VisualFrameworkMenus _properties = Root().Factory.CreateVisualFrameworkMenus(null, IsReadOnly);
					_properties.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDVisualFrameworkMenu.ToString().ToUpper() + "'");
					return _properties[m_IDVisualFrameworkMenu];
				}
				throw new AlnoLix.Tree.EmptyMemberPropertyException(ObjectType(), Identification(), "VisualFrameworkMenu");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				// The setter follows the same rules as VisualFrameworkAction: it needs CanChange,
				// a non-null value and the same root.
				if (CanChange(true))
				{
					if (value != null)
					{
						if (Root() == value.Root())
							m_IDVisualFrameworkMenu = value.Identification();
						else
							throw new AlnoLix.Tree.InconsistentMemberPropertyException(AlnoLix.Tree.InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
					}
					else
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("VisualFrameworkMenu");

					SetChanged();
				}
			}
		}
	}
}
