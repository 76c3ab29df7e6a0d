using System;
using System.Data;

using AlnoLix.Replication;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Record linking one VisualFrameworkMenuItem to one VisualFrameworkAction. It has no name
	/// (IdentificationName is empty), so only its ID identifies it.
	/// </summary>
	public class VisualFrameworkMenuItemAction : DataObjectBase
	{
		internal const string CLASSNAME = "VisualFrameworkMenuItemAction";
		/// <summary>ObjectType</summary>
		internal const string OBJECT_TYPE = "VisualFrameworkMenuItemAction";
		/// <summary>Is SSO ObjectGroup</summary>
		internal const bool OBJECTGROUP_SSO = false;

		#region Private members
		internal const string MEMBER_ID = "ID";
		private System.Guid m_ID;
		internal const string MEMBER_IDVISUALFRAMEWORKACTION = "IDVisualFrameworkAction";
		private System.Guid m_IDVisualFrameworkAction;
		internal const string MEMBER_IDVISUALFRAMEWORKMENUITEM = "IDVisualFrameworkMenuItem";
		private System.Guid m_IDVisualFrameworkMenuItem;
		#endregion
		#region Public property methods
		/// <summary>Returns property name for type Guid</summary>
		public static string Property_ID { //!!pattern-alias:Name [OBJECTSSO]-[CLASSNAME]_[SYSTEMTYPE]
			get { return MEMBER_ID; } // Pattern: [SYSTEMTYPE]-[VISUALNAME]
		}
		/// <summary>Returns property name for type Guid</summary>
		public static string Property_IDVisualFrameworkAction { //!!pattern-alias:IDVisualFrameworkAction [OBJECTSSO]-[CLASSNAME]_[SYSTEMTYPE]
			get { return MEMBER_IDVISUALFRAMEWORKACTION; } // Pattern: [SYSTEMTYPE]-[VISUALNAME]
		}
		/// <summary>Returns property name for type Guid</summary>
		public static string Property_IDVisualFrameworkMenuItem { //!!pattern-alias:IDVisualFrameworkMenuItem [OBJECTSSO]-[CLASSNAME]_[SYSTEMTYPE]
			get { return MEMBER_IDVISUALFRAMEWORKMENUITEM; } // Pattern: [SYSTEMTYPE]-[VISUALNAME]
		}
		#endregion

		/// <summary>
		/// These names must match the columns read in RefreshMember and written in UpdateMember. A
		/// name listed here that the table lacks fails on load and save.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection() {
				MEMBER_ID,
				MEMBER_IDVISUALFRAMEWORKACTION,
				MEMBER_IDVISUALFRAMEWORKMENUITEM
			};
		}

		#region Constructors

		/// <summary>Constructor</summary>
		protected internal VisualFrameworkMenuItemAction(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		#endregion

		#region Public methods
		/// <summary>See base method.</summary>
		public override System.Guid Identification()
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

		/// <summary>
		/// False keeps this record out of the SSO object group. SsoCustomGroupRole returns true
		/// here.
		/// </summary>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{//!!multipleparenttype-noindex
			return true;
		}

		/// <summary>Returns the unique identification name of the object, if any.</summary>
		/// <returns>A unique Name String value or empty.</returns>
		public override string IdentificationName()
		{
			return string.Empty;
		}

		/// <summary>See base method.</summary>
		public override string ObjectType() 
		{ 
			return OBJECT_TYPE; 
		}
		/// <summary>
		/// This is a convenience method.
		/// Can be used if a DataObject should be accessed without having an instance of it.
		/// </summary>
		public static string ObjectName() 
		{
			return OBJECT_TYPE; //!!- VisualFrameworkMenuItemAction
		}
		#endregion

		#region DataObjectBase constraints methods
		/// <summary>See base method.</summary>
		protected override void RefreshCollections()
		{
		}

		/// <summary>
		/// There is no name member, so there is nothing to make unique.
		/// </summary>
		protected override bool MakeNameUnique()
		{//!!makenameunique-noindex
			return false;
		}

		#endregion

		#region DataObjectBase internal methods
		/// <summary>Clear object members.</summary>
		protected internal override void Clear()
		{
			// Both link IDs go back to Guid.Empty. After that the VisualFrameworkAction and
			// VisualFrameworkMenuItem getters throw EmptyMemberPropertyException until a link is
			// set again.
			base.Clear();
			m_IDVisualFrameworkAction = System.Guid.Empty;
			m_IDVisualFrameworkMenuItem = System.Guid.Empty;
		}

		/// <summary>
		/// All members load eagerly in RefreshMember, which is why LoadLazy and
		/// FreeUnchangedLazyProperties do nothing.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>See base method.</summary>
		/// <remarks>NEVER MODIFY THIS METHOD UNLESS YOU MODIFY THE PARENT VERSION!</remarks>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// A missing column throws in the DataRow indexer. Each value goes through ToString
			// before ToGuid, so the result depends on what DWConvertion.ToGuid makes of that text.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDVisualFrameworkAction = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKACTION].ToString());
			m_IDVisualFrameworkMenuItem = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORKMENUITEM].ToString());
		}

		/// <summary>See base method.</summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			// IndexOf returns -1 for a missing column, and writing to arr[-1] throws
			// IndexOutOfRangeException.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKACTION)] = m_IDVisualFrameworkAction;
			arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORKMENUITEM)] = m_IDVisualFrameworkMenuItem;
		}

		/// <summary>
		/// This method is called after the UpdateMember method has completed for all
		/// objects in the DWCore.
		/// This allows objects to store extra information from changes made
		/// in the current session and still be available in the following
		/// AfterObjectsUsed method call.
		/// </summary>
		/// <remarks>Do not use this method unless you fully understand it's purpose</remarks>
		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>Lazy load object.</summary>
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			if(IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Only valid objects that are checked out or new get written. Anything else counts as
			// success and returns true without saving.
			if(IsValid && (IsCheckedout || IsNew))
			{
				if(!Update(throwException))
					return false;
			}
			return true;
		}		
		#endregion

		#region Public properties

		/// <summary>Unique identification value.</summary>
		public System.Guid ID 
		{ 
			get { return m_ID; }	
		}

		/// <summary>Parent VisualFrameworkMenuItemActions object.</summary>
		public VisualFrameworkMenuItemActions Parent 
		{
			get 
			{ 
				OnAccess();
				return (VisualFrameworkMenuItemActions)m_Parent; 
			}
		}

		/// <summary>Histories collection.</summary>
		public VisualFrameworkMenuItemActionHistories History 
		{
			get 
			{
				// A new history collection is created on every access and is never kept, so hold
				// the result if you need it more than once.
				VisualFrameworkMenuItemActionHistories retObj = Root().Factory.CreateVisualFrameworkMenuItemActionHistories(Root(), this);
				return retObj;
			}
		}

		/// <summary>Unique ID to the associated VisualFrameworkAction object.</summary>
		public System.Guid VisualFrameworkActionID 
		{
			get 
			{ 
				return m_IDVisualFrameworkAction; 
			}
			// Writes the ID directly, with no CanChange check, no root check and no SetChanged.
			internal set
			{
				m_IDVisualFrameworkAction = value;
			}
		}
		/// <summary>Associated VisualFrameworkAction object.</summary>
		public VisualFrameworkAction VisualFrameworkAction
		{
			get
			{
				// An unset link throws instead of returning null.
				if(m_IDVisualFrameworkAction != System.Guid.Empty)
				{
					// The root cache is tried first. A cache miss, or an object of another type
					// under this ID, falls back to loading a one-row collection.
					ITreeBase retObj = Root().Cache.GetObject(m_IDVisualFrameworkAction);
					if(retObj is VisualFrameworkAction)
						return (VisualFrameworkAction)retObj;
					else
					{
						VisualFrameworkActions aCollection = Root().Factory.CreateVisualFrameworkActions(null, IsReadOnly);
						// The GUID is upper-cased in the filter, e.g.
						// ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301'.
						aCollection.Init(WC_PREFIX + "ID='"+m_IDVisualFrameworkAction.ToString().ToUpper()+"'");
						
						return aCollection[m_IDVisualFrameworkAction];
					}
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "VisualFrameworkAction");
			}
			set
			{
				// The object is refreshed before the change only when the root allows setters to
				// do so.
				if (Root().AllowSetterToRefreshMember)
					OnAccess();	
				// When CanChange returns false, the value is not stored and SetChanged is not
				// called.
				if(CanChange(true))
				{
					if(value != null)
					{
						// Both objects must share one root. On a mismatch the exception reports
						// both CosIDs and the stored ID stays as it was.
						if(Root() != value.Root())
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						else
							m_IDVisualFrameworkAction = value.Identification();
					}
					else
						throw new DWCoreEmptyArgumentException("VisualFrameworkAction");
					// Only reached after a successful assignment, because both other branches
					// throw.
					SetChanged();
				}
				
			}
		}

		/// <summary>Unique ID to the associated VisualFrameworkMenuItem object.</summary>
		public System.Guid VisualFrameworkMenuItemID 
		{
			get 
			{ 
				return m_IDVisualFrameworkMenuItem; 
			}
			internal set
			{
				m_IDVisualFrameworkMenuItem = value;
			}
		}
		/// <summary>Associated VisualFrameworkMenuItem object.</summary>
		public VisualFrameworkMenuItem VisualFrameworkMenuItem
		{
			get
			{
				if(m_IDVisualFrameworkMenuItem != System.Guid.Empty)
				{
					ITreeBase retObj = Root().Cache.GetObject(m_IDVisualFrameworkMenuItem);
					if(retObj is VisualFrameworkMenuItem)
						return (VisualFrameworkMenuItem)retObj;
					else
					{
						VisualFrameworkMenuItems aCollection = Root().Factory.CreateVisualFrameworkMenuItems(null, IsReadOnly);
						aCollection.Init(WC_PREFIX + "ID='"+m_IDVisualFrameworkMenuItem.ToString().ToUpper()+"'");
						
						return aCollection[m_IDVisualFrameworkMenuItem];
					}
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "VisualFrameworkMenuItem");
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();	
				if(CanChange(true))
				{
					if(value != null)
					{
						if(Root() != value.Root())
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						else
							m_IDVisualFrameworkMenuItem = value.Identification();
					}
					else
						throw new DWCoreEmptyArgumentException("VisualFrameworkMenuItem");
					SetChanged();
				}
				
			}
		}
		#endregion

	}
}
