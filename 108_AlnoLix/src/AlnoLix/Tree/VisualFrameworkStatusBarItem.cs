using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Logging;
using AlnoLix.Caching;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.FDML;
using AlnoLix.Tools;
using System.Data;

namespace AlnoLix.Tree
{
	#region Collection
	
	/// <summary>
	/// Collection of status bar items under one VisualFramework. It supports name lookup and a
	/// trash can of removed items.
	/// </summary>
	public class VisualFrameworkStatusBarItems :DataCollectionBase<VisualFrameworkStatusBarItem>
	{

		protected internal VisualFrameworkStatusBarItems(DataObjectBase Parent, bool ReadOnly):base( Parent,  ReadOnly)
		{
		}	

		/// <summary>
		/// Returns removed items as a read-only, parentless collection marked as trash. It returns
		/// null when there are none, not an empty collection.
		/// </summary>
		public VisualFrameworkStatusBarItems RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();

			// A null parent and read-only true keep the rummage result detached, so it cannot be
			// used to add items back under the framework.
			VisualFrameworkStatusBarItems rummageObject = new VisualFrameworkStatusBarItems(null, true);
			rummageObject.IsTrash = true;
			rummageObject.Root(Root());
			// The same where clause is reused so that a refresh picks up trash for the same parent
			// only.
			rummageObject.WhereClause = this.WhereClause;

			//Add trashcan objects
			foreach (KeyValuePair<Guid, VisualFrameworkStatusBarItem> trash in TrashCan)
			{
				// The TrashCan may hold null placeholders, which are skipped.
				if (trash.Value != null)
				{
					rummageObject.InnerDictionary.Add(trash.Value.Identification(), trash.Value);
				}
			}

			//Missing trash will be refreshed
			if (rummageObject.Count == 0)
			{
				try
				{
					// Only when nothing is cached is the trash loaded from the database. Loaded
					// items are copied back into TrashCan, so the next call is served from memory.
					rummageObject.Refresh(true);
					//Add to trashcan
					foreach (var item in rummageObject)
						TrashCan[item.Identification()] = item;
				}
				catch (Exception Ex)
				{
					// A load failure is logged and treated as an empty trash can; the caller then
					// gets null.
					ApplicationContext.Log.Error(GetType(), Ex);
				}
			}
			if (rummageObject.Count == 0)
				return null;
			return rummageObject;
		}

		public VisualFrameworkStatusBarItem this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				VisualFrameworkStatusBarItem item = Name(memberName);
				// A missing name throws only when the root is set to make indexers throw;
				// otherwise the result is null.
				if (item == null && Root().IndexerThrowsException)
				   throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				return item;
			}
		}

		public bool ContainsName(string name)
		{
			return !(Name(name) == null);
		}

		private VisualFrameworkStatusBarItem Name(string membername)
		{
			if(membername == null)
				return null;
			// This is a linear, case-insensitive scan using ToUpper, and the first match wins, so
			// duplicate names return the earliest member. A null name matches nothing.
			foreach(VisualFrameworkStatusBarItem  m_Member in this)
				if(m_Member != null && m_Member.Name != null && m_Member.Name.ToUpper().Equals(membername.ToUpper()))
					return m_Member;
			return null;
		}

		#region Common functions

		/// <summary>
		/// ObjectType returns the CollectionObjects type.
		/// <para>
		/// Collection ObjectType return the Objects object type.
		/// </para>
		/// </summary>
		/// <returns>The base objects type</returns>
		/// <remarks>
		/// Example 1
		/// <code>
		///
		/// Test.SampleProject.Projects m_Collection = (Test.SampleProject.Projects)Sample.GetCollection("Projects");
		/// string typ = m_Collection.ObjectType();
		///
		/// </code>
		/// </remarks>
		public override string ObjectType()
		{
			return "VisualFrameworkStatusBarItem";
		}

		internal override string IdentificationColumn()
		{
			return "ID";
		}

		/// <summary>
		/// Checks if the ObjectGroup for this type is a SSO
		/// </summary>
		/// <returns>True if this object type is a member of a SSO - ObjectGroup else false.</returns>
		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}

		internal VisualFramework Parent
		{
			get
			{
				return (VisualFramework)ParentObject;
			}
		}

		protected internal override VisualFrameworkStatusBarItem CreateMember(DataRow dr)
		{
			// The ID column is parsed with new Guid, which throws on DBNull or malformed text,
			// unlike the DWConvertion.ToGuid used in RefreshMember.
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			VisualFrameworkStatusBarItem theMember = Root().Factory.CreateVisualFrameworkStatusBarItem(id,this, IsReadOnly);
			if (theMember != null)
			{
				// An object the factory already holds, which is valid or checked out, is not
				// overwritten from the row, so local edits survive a reload.
				if (!theMember.IsValid && !theMember.IsCheckedout)
					theMember.Refresh(dr);
			}
			//Set EObjectStatus
			try
			{
				// Rows without a StampStatus column, or with a bad value, make this throw. The
				// exception is swallowed, leaving the default status and skipping PostInitialize.
				EObjectStatus stampStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				// If the factory returned null, this throws inside the try, and the method returns
				// null.
				theMember.InitStatus(stampStatus, false);
				theMember.PostInitialize();
			}
			catch (Exception)
			{
			}
			return theMember;
		}
		#endregion

		public VisualFrameworkStatusBarItem Add()
		{
			// A new random ID is used, so every call creates a distinct item.
			return Add(Guid.NewGuid());
		}

		public VisualFrameworkStatusBarItem Add(Guid id)
		{
			OnAccess();
			VisualFrameworkStatusBarItem m_Item = null;
			if (!IsReadOnly)
			{
            	VisualFrameworkStatusBarItem m_Member = Root().Factory.CreateVisualFrameworkStatusBarItem(id,this,IsReadOnly);
				if (m_Member != null)
				{
				    // The status is set to Inserted before the parent ID is assigned, so the
				    // object is already treated as changeable when the IDVisualFramework setter
				    // runs.
				    m_Member.InitStatus(EObjectStatus.Inserted, true);
                    // Assigning the parent framework's ID through the setter keeps Parent
                    // consistent with this collection.
                    m_Member.IDVisualFramework = ParentObject.Identification();
					m_Member.PostInitialize();
					AddMemberToCollection(m_Member);
					m_Item = m_Member;
				}
			}
			else
				throw new CollectionIsReadOnlyException(ObjectType());
			return m_Item;
		}
	}
	#endregion

	#region Object

	#region Enum

	#endregion

	/// <summary>
	/// Data object for one status bar item. It references an item type and an optional shared
	/// string, and owns a lazily loaded action collection.
	/// </summary>
	public class VisualFrameworkStatusBarItem:DataObjectBase
	{
		internal const string CLASSNAME = "VisualFrameworkStatusBarItem";
		internal const string OBJECT_TYPE = "VisualFrameworkStatusBarItem";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDVISUALFRAMEWORK = "IDVisualFramework";
		internal const string MEMBER_IDSTATUBARITEMTYPE = "IDStatuBarItemType";
		internal const string MEMBER_CHILDORDER = "ChildOrder";
		internal const string MEMBER_IDPROJECTSHAREDSTRING = "IDProjectSharedString";
		internal const string MEMBER_NAME = "Name";

		private ObjectId _id;
		private Guid m_ID;
		public Guid ID
		{
			get
			{
				return m_ID; 
			}
		}
		
		public ObjectId Oid
		{
			get { return _id ?? (_id = new ObjectId(m_ID)); }
		}

		/// <summary>
		/// Gets the history collection.
		/// <para>
		/// History collections contains the Object before and after last changes.
		/// </para>
		/// </summary>
		/// <remarks>
		/// Example
		/// <code>
		///
		/// Test.SampleProject.Projects m_Collection = (Test.SampleProject.Projects)Sample.GetCollection("Projects");
		/// if(m_Collection.Count!=0)
		/// {
		///    Test.SampleProject.Project m_Object = m_Collection[0];
		///    VisualFrameworkStatusBarItemHistories m_History = m_Object.History;
		///	   if(m_History != null)
		///    {
		///        if(m_History.Count!=0)
		///        {
		///            VisualFrameworkStatusBarItemHistory histItem = m_History[0];
		///            if(histItem.Before != null)
		///            {
		///                VisualFrameworkStatusBarItem oldObject = histItem.Before;
		///            }
		///            if(histItem.After != null)
		///            {
		///                VisualFrameworkStatusBarItem newObject = histItem.After;
		///            }
		///        }
		///    }
		/// }
		///
		/// </code>
		/// </remarks>
		public VisualFrameworkStatusBarItemHistories History
		{
			get
			{
				VisualFrameworkStatusBarItemHistories m_Collection = Root().Factory.CreateVisualFrameworkStatusBarItemHistories(Root(), this);
				return m_Collection;
			}
		}

		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}


		public static string Property_IDVisualFramework
		{
			get { return MEMBER_IDVISUALFRAMEWORK; }
		}

		public static string Property_IDStatuBarItemType
		{
			get { return MEMBER_IDSTATUBARITEMTYPE; }
		}

		public static string Property_ChildOrder
		{
			get { return MEMBER_CHILDORDER; }
		}

		public static string Property_IDProjectSharedString
		{
			get { return MEMBER_IDPROJECTSHAREDSTRING; }
		}

		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}

		#region CreateMemberList

		/// <summary>
		/// DataMembers returns a stringcollection containing all relevant data members.
		/// </summary>
		/// <returns>StringCollection containing all relevant data members.</returns>
		internal override StringCollection DataMembers()
		{
			StringCollection memberList = new StringCollection();
			memberList.Add(MEMBER_ID);
			memberList.Add(MEMBER_IDVISUALFRAMEWORK);
			memberList.Add(MEMBER_IDSTATUBARITEMTYPE);
			memberList.Add(MEMBER_CHILDORDER);
			memberList.Add(MEMBER_IDPROJECTSHAREDSTRING);
			memberList.Add(MEMBER_NAME);
			return memberList;
		}
		#endregion

		#region Constructor

		protected internal VisualFrameworkStatusBarItem(DataCollectionBase<VisualFrameworkStatusBarItem> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{			   
		}
		#endregion

		#region Public Static

		#endregion

		#region Common functions

		/// <summary>
		/// Identification returns the ID from the object.
		/// <para>
		/// The Identification method returns the ID from the object.
		/// </para>
		/// </summary>
		/// <returns>The ID from the Object</returns>
		/// <remarks>
		/// Example 1
		/// <code>
		///
		/// Test.SampleProject.Projects m_Collection = (Test.SampleProject.Projects)Sample.GetCollection("Projects");
		/// if(m_Collection.Count!=0)
		/// {
		///    Test.SampleProject.Project m_Object = m_Collection[0];
		///	   string m_ObjectID = m_Object.Identification().ToString();
		/// }
		///
		/// </code>
		/// </remarks>
		public override Guid Identification()
		{
		   return m_ID;
		}

		/// <summary>
		/// Identification sets the ID from the object.
		/// <para>
		/// The Identification method sets the ID from the object.
		/// </para>
		/// </summary>
		/// <returns>
		/// </returns>
		/// <remarks>
		/// Example 1
		/// <code>
		///
		/// Test.SampleProject.Projects m_Collection = (Test.SampleProject.Projects)Sample.GetCollection("Projects");
		/// if(m_Collection.Count!=0)
		/// {
		///    Test.SampleProject.Project m_Object = m_Collection[0];
		///	   m_Object.Identification(Guid.NewGuid());
		/// }
		///
		/// </code>
		/// </remarks>
		internal override void Identification(Guid ID)
	   {
		   m_ID = ID;
	   }

		/// <summary>
		/// IdentificationColumn returns the name of the unique identification column.
		/// <para>
		/// Object Identification returns the unique identification column.
		/// </para>
		/// </summary>
		/// <returns>Unique identification column.</returns>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		/// <summary>
		/// Checks if the ObjectGroup for this type is a SSO
		/// </summary>
		/// <returns>True if this object type is a member of a SSO - ObjectGroup else false.</returns>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// IdentificationName tries to find a member containing the name of the Object.
		/// <para>
		/// Object IdentificationName tries to find a member containing the name of the Object.
		/// </para>
		/// </summary>
		/// <returns>Name of the Object if the name exists, else null.</returns>
		/// <remarks>
		/// Example 1
		/// <code>
		///
		/// Test.SampleProject.Projects m_Collection = (Test.SampleProject.Projects)Sample.GetCollection("Projects");
		/// if(m_Collection.Count!=0)
		/// {
		///    Test.SampleProject.Project m_Object = m_Collection[0];
		///	   string m_ObjectName = m_Object.IdentificationName();
		/// }
		///
		/// </code>
		/// </remarks>
		public override string IdentificationName()
		{
			OnAccess(); 
			return m_Name;
		}
		#endregion

		#region Meta object types
		/// <summary>
		/// Give the objects object type.
		/// <para>
		/// Object type only exists as a Member function ObjectType() since all objects have this function and members. 
		/// </para>
		/// </summary>
		/// <returns>The type of Object return an Object typeobject</returns>
		public override string ObjectType()
		{
			return "VisualFrameworkStatusBarItem";
		}
        public new static string ObjectName()
		{
			return "VisualFrameworkStatusBarItem";
		}  

		#endregion

		#region Set and UnSet refresh methods
		protected override void RefreshCollections()
		{
			if(ID == Guid.Empty)
			   return;
			if(m_VisualFrameworkStatusBarItemActions != null)
			{
			   m_VisualFrameworkStatusBarItemActions.ForceRefresh();
			}
		}
		#endregion

		#region Set unique Name validation
		protected override bool MakeNameUnique()
		{
			return false;
		}

		#endregion

		protected internal override void Clear()
		{
			base.Clear();
			m_IDVisualFramework = Guid.Empty;
			m_IDStatuBarItemType = Guid.Empty;
			// ChildOrder is cleared to null rather than zero, so an unordered item is stored as a
			// database NULL.
			m_ChildOrder.SetNull();
			m_IDProjectSharedString = Guid.Empty;
			m_Name = "";
			m_VisualFrameworkStatusBarItemActions = null;
		}

		#region Object functions

		
		#region Support methods

		#region Lazy Loading Support Methods
		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Refresh object from DataRow.
		/// </summary>
		/// <param name="dr"></param>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDVisualFramework = DWConvertion.ToGuid(dr[MEMBER_IDVISUALFRAMEWORK].ToString());
			// IDStatuBarItemType has no DBNull check and is required to be present in the row.
			m_IDStatuBarItemType = DWConvertion.ToGuid(dr[MEMBER_IDSTATUBARITEMTYPE].ToString());
			// ChildOrder is nullable. DBNull becomes the null state of the DoubleValue and is
			// written back as DBNull by UpdateMember.
			if (!(dr[MEMBER_CHILDORDER] is DBNull))
				m_ChildOrder.Value = Convert.ToDouble(dr[MEMBER_CHILDORDER]);
			else
				m_ChildOrder.SetNull();
			// Guid.Empty stands for "no shared string", matching the NULL written in UpdateMember.
			if (!(dr[MEMBER_IDPROJECTSHAREDSTRING] is DBNull))
				m_IDProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSHAREDSTRING].ToString());
			else
				m_IDProjectSharedString = Guid.Empty;
			m_Name = ((string)dr[MEMBER_NAME]);
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORK)] = m_IDVisualFramework;
			arr[dt.Columns.IndexOf(MEMBER_IDSTATUBARITEMTYPE)] = m_IDStatuBarItemType;
			if (m_ChildOrder.Null)
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder.Value;
			if(m_IDProjectSharedString == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = m_IDProjectSharedString;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
		}
		
		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>
		/// Load Lazy used to load lazy properties when
		/// the property is used.
		/// </summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
			{
			}
		}

		/// <summary>
		/// Frees allocated memory for lazy properties
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive)
			{
				if(m_VisualFrameworkStatusBarItemActions != null)
					m_VisualFrameworkStatusBarItemActions.UnloadLazyProperties(true);
			}
		}
		#endregion 
		#endregion

		#region Internal methods

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if ( IsValid )
			{
				if ( IsCheckedout || IsNew )
				{
					if ( ! Update(throwException) )		
						return false;
				}

				// Now update all child collections as well if object update succeeded...
				if ( recursive && m_VisualFrameworkStatusBarItemActions != null )
					if ( ! m_VisualFrameworkStatusBarItemActions.UpdateChilds(recursive, throwException) )
						return false;
			}
			return true;
		}
		#endregion

		#endregion

		#region Members

		#region IDVisualFramework
		private Guid m_IDVisualFramework;

		public Guid IDVisualFramework
		{
			get
			{
				OnAccess();
				return m_IDVisualFramework;
			}
			set
			{
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange())
				{
					m_IDVisualFramework = value;
					// If the framework's status bar collection differs from Parent, the item is
					// moved into it so that the in-memory tree follows the new foreign key.
					if(VisualFramework != null && !Parent.Equals(VisualFramework.VisualFrameworkStatusBarItems))
					{
						ApplicationContext.Log.Debug(GetType(), 101, "VisualFrameworkStatusBarItem {0} is changing Parent to {1}", this.Identification(), VisualFramework.Identification());
						Parent = VisualFramework.VisualFrameworkStatusBarItems;
					}
					SetChanged();
				}
			}
		}

		public VisualFramework VisualFramework
		{
			get
			{
				if(m_IDVisualFramework != Guid.Empty)
				{
					ITreeBase objTmp = Root().Cache.GetObject(m_IDVisualFramework);

					if (objTmp is VisualFramework)
						return (VisualFramework)objTmp;

					VisualFrameworks m_Collection = Root().Factory.CreateVisualFrameworks(null,IsReadOnly);
					m_Collection.Init(WC_PREFIX + "ID='" + m_IDVisualFramework.ToString().ToUpper() + "'");
					return m_Collection[m_IDVisualFramework];
				}
				else
					return null;
			}
		}
		#endregion

		#region StatuBarItemType
		/// <summary>
		/// Get / set status bar item type enumerator value.
		/// </summary>
		public EVisualFrameworkStatusBarItemType StatuBarItemTypeEnum
		{
			get
			{
				OnAccess(); // check if lazy load is needed...

				// The enum value is found by matching the stored Guid, in upper case, against the
				// ID text in each field's EnumMetaIdentificationAttribute. This only matches if
				// those attribute IDs are written in upper case.
				Type type = typeof(EVisualFrameworkStatusBarItemType);
				foreach (System.Reflection.FieldInfo fi in type.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
				{
					foreach (object o in fi.GetCustomAttributes(false))
					{
						if (o.GetType() == typeof(EnumMetaIdentificationAttribute) && m_IDStatuBarItemType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute) o).ID)
						{
							return (EVisualFrameworkStatusBarItemType)fi.GetValue(fi);
						}
					}
				}

				// An empty or unmatched type Guid yields Unknown instead of throwing.
				return EVisualFrameworkStatusBarItemType.Unknown;
			}
			set
			{
                // Like the other setters, this one writes only when CanChange allows it.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (!CanChange())
                    return;

				Type type = value.GetType();
				System.Reflection.FieldInfo fi = type.GetField(value.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
				if (fi != null)
				{
					foreach (object o in fi.GetCustomAttributes(false))
					{
						if (o.GetType() == typeof(EnumMetaIdentificationAttribute))
						{
							// If no attribute is present, or the enum value has no named field,
							// nothing changes and SetChanged is not called.
							m_IDStatuBarItemType = new Guid(((EnumMetaIdentificationAttribute)o).ID);
							SetChanged();
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets/sets the Guid of the VisualFrameworkStatusBarItemTypId in the SSO VisualFrameworkStatusBarItemType.
		/// The Identifier of the SSO are not always the same in each database so when storing references to
		/// these objects the unique key in the SSO table must be stored instead.
		/// </summary>
		/// <returns>The value.</returns>
		public Guid StatuBarItemTypeID
		{
			get
			{
				return m_IDStatuBarItemType;
			}
			// This internal setter bypasses CanChange and SetChanged, so the change is not tracked
			// for saving.
			internal set
			{
				m_IDStatuBarItemType = value;
			}
		}

		public VisualFrameworkStatusBarItemType StatuBarItemType
		{
			get
			{
				OnAccess();
				// An empty type is an error for this property: it throws instead of returning
				// null, unlike ProjectSharedString.
				if(m_IDStatuBarItemType != Guid.Empty)
				{
					ITreeBase objTmp = Root().Cache.GetObject(m_IDStatuBarItemType);

					if (objTmp is VisualFrameworkStatusBarItemType)
						return (VisualFrameworkStatusBarItemType)objTmp;

					VisualFrameworkStatusBarItemTypes m_Collection = Root().Factory.CreateVisualFrameworkStatusBarItemTypes(null,IsReadOnly);
					m_Collection.Init(WC_PREFIX + "ID='" + m_IDStatuBarItemType.ToString().ToUpper() + "'");
					return m_Collection[m_IDStatuBarItemType];
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "StatuBarItemType");
			}
			set
			{
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange())
				{
					if(value != null)
					{
						// References must come from the same root; a type from another root is
						// rejected with an exception.
						if(this.Root() == value.Root())
							m_IDStatuBarItemType = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(),this.Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("StatuBarItemType");
					SetChanged();
				}
			}
		}
		#endregion

		#region ChildOrder
		/// <summary>
		/// Starts in the null state and is written as DBNull until a value is set.
		/// </summary>
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
        public DoubleValue ChildOrder
		{
			get
			{
				OnAccess();
				return m_ChildOrder;
			}
			set
			{
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange())
				{
					// The DoubleValue instance is stored by reference, so later changes to it
					// through the caller's reference bypass SetChanged.
					m_ChildOrder = value;
					SetChanged();
				}
			}
		}
		#endregion

		#region ProjectSharedStringID
		private Guid m_IDProjectSharedString;

        /// <summary>
        /// Gets/sets the Guid of the ProjectSharedStringId in the SSO ProjectSharedString.
        /// The Identifier of the SSO are not always the same in each database so when storing references to
        /// these objects the unique key in the SSO table must be stored instead.
        /// </summary>
        /// <returns>The value.</returns>
        public Guid ProjectSharedStringID
		{
			get
			{
				return m_IDProjectSharedString;
			}
			internal set
			{
				m_IDProjectSharedString = value;
			}
		}
		#endregion

		#region ProjectSharedString
		/// <summary>
		/// Get ProjectSharedString object referenced by ProjectSharedStringId
		/// Set ProjectSharedStringId from ProjectSharedString id
		/// </summary>
		public ProjectSharedString ProjectSharedString
		{
			get
			{
				OnAccess();
				if(m_IDProjectSharedString != Guid.Empty)
				{
					ITreeBase objTmp = Root().Cache.GetObject(m_IDProjectSharedString);

					if (objTmp is ProjectSharedString)
						return (ProjectSharedString)objTmp;

					ProjectSharedStrings m_Collection = Root().Factory.CreateProjectSharedStrings(null,IsReadOnly);
					m_Collection.Init(WC_PREFIX + "ID='" + m_IDProjectSharedString.ToString().ToUpper() + "'");
					return m_Collection[m_IDProjectSharedString];
				}
				else
					return null;
			}
			set
			{
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange())
				{
					if(value != null)
					{
						// A shared string from a different root is silently stored as Guid.Empty,
						// and so as NULL, rather than rejected.
						if(this.Root() == value.Root())
							m_IDProjectSharedString = value.Identification();
						else
							m_IDProjectSharedString = Guid.Empty;
					}
					else
						m_IDProjectSharedString = Guid.Empty;
					SetChanged();
				}
			}
		}
		#endregion

		#region Name
		private string m_Name="";

		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange())
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		#endregion

		#region VisualFrameworkStatusBarItemActions
		private VisualFrameworkStatusBarItemActions m_VisualFrameworkStatusBarItemActions;

		public VisualFrameworkStatusBarItemActions VisualFrameworkStatusBarItemActions
		{
			get
			{
				if (m_VisualFrameworkStatusBarItemActions == null && Identification() != Guid.Empty)
				{
					m_VisualFrameworkStatusBarItemActions = Root().Factory.CreateVisualFrameworkStatusBarItemActions(this,IsReadOnly);
					// Actions are selected by the IDVFStatusBarItem column, which is named
					// differently from the IDVisualFrameworkSubSystem column used by the
					// sub-system collections.
					m_VisualFrameworkStatusBarItemActions.Init(WC_PREFIX + "IDVFStatusBarItem='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkStatusBarItemActions;
			}
		}
		#endregion

		#endregion
	}
	#endregion
}
