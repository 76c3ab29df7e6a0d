using System;
using System.Collections.Specialized;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using System.Data;

namespace AlnoLix.Tree
{
	#region Enum

	#endregion

	/// <summary>
	/// Data object for one framework sub-system row. Sub-systems nest through IDParentSubSystem and
	/// own actions, child sub-systems and icon links, each loaded on first access.
	/// </summary>
	public class VisualFrameworkSubSystem:DataObjectBase
	{
		internal const string CLASSNAME = "VisualFrameworkSubSystem";
		internal const string OBJECT_TYPE = "VisualFrameworkSubSystem";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDVISUALFRAMEWORK = "IDVisualFramework";
		internal const string MEMBER_IDPARENTSUBSYSTEM = "IDParentSubSystem";
		internal const string MEMBER_ASSEMBLYNAME = "AssemblyName";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_IDENTIFIER = "Identifier";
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
			// The ObjectId is built once from m_ID and cached. It is not rebuilt if
			// Identification(Guid) later changes m_ID.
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
		///    VisualFrameworkSubSystemHistories m_History = m_Object.History;
		///	   if(m_History != null)
		///    {
		///        if(m_History.Count!=0)
		///        {
		///            VisualFrameworkSubSystemHistory histItem = m_History[0];
		///            if(histItem.Before != null)
		///            {
		///                VisualFrameworkSubSystem oldObject = histItem.Before;
		///            }
		///            if(histItem.After != null)
		///            {
		///                VisualFrameworkSubSystem newObject = histItem.After;
		///            }
		///        }
		///    }
		/// }
		///
		/// </code>
		/// </remarks>
		public VisualFrameworkSubSystemHistories History
		{
			get
			{
				// A new history collection is created on every read, so callers should keep the
				// result rather than read the property repeatedly.
				VisualFrameworkSubSystemHistories m_Collection = Root().Factory.CreateVisualFrameworkSubSystemHistories(Root(), this);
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

		public static string Property_IDParentSubSystem
		{
			get { return MEMBER_IDPARENTSUBSYSTEM; }
		}

		public static string Property_AssemblyName
		{
			get { return MEMBER_ASSEMBLYNAME; }
		}

		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}

		public static string Property_Identifier
		{
			get { return MEMBER_IDENTIFIER; }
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
			// The order here matches the column order used by RefreshMember and UpdateMember; a
			// new column must be added in all three places.
			StringCollection memberList = new StringCollection();
			memberList.Add(MEMBER_ID);
			memberList.Add(MEMBER_IDVISUALFRAMEWORK);
			memberList.Add(MEMBER_IDPARENTSUBSYSTEM);
			memberList.Add(MEMBER_ASSEMBLYNAME);
			memberList.Add(MEMBER_DESCRIPTION);
			memberList.Add(MEMBER_IDENTIFIER);
			memberList.Add(MEMBER_NAME);
			return memberList;
		}
		#endregion

		#region Constructor

		protected internal VisualFrameworkSubSystem(DataCollectionBase<VisualFrameworkSubSystem> Parent, bool ReadOnly)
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

		/// <summary>
		/// Returns true, so instances can hang under more than one kind of parent collection. The
		/// IDVisualFramework setter relies on this when it moves the object between parents.
		/// </summary>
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
			// OnAccess runs first so that a stale or unloaded object is brought up to date before
			// its name is read.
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
			return "VisualFrameworkSubSystem";
		}
        public new static string ObjectName()
		{
			return "VisualFrameworkSubSystem";
		}  

		#endregion

		#region Set and UnSet refresh methods
		/// <summary>
		/// An object with an empty ID has never been given an identity, so it has no child rows to
		/// reload.
		/// </summary>
		protected override void RefreshCollections()
		{
			// Only collections that were already loaded are refreshed; unloaded ones stay null and
			// are loaded fresh on next access.
			if(ID == Guid.Empty)
			   return;
			if(m_VisualFrameworkActions != null)
			{
			   m_VisualFrameworkActions.ForceRefresh();
			}
            if (m_VisualFrameworkSubSystems != null)
            {
                m_VisualFrameworkSubSystems.ForceRefresh();
            }
			if(m_VisualFrameworkIconSubsystemLinks != null)
			{
			   m_VisualFrameworkIconSubsystemLinks.ForceRefresh();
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
			// Defaults mirror the field initialisers and the DBNull handling in RefreshMember, so
			// an empty parent ID and a null description both mean "no value".
			m_IDVisualFramework = Guid.Empty;
			m_IDParentSubSystem = Guid.Empty;
			m_AssemblyName = "";
			m_Description = null;
			m_Identifier = 0;
			m_Name = "";
			// Dropping the child collections forces them to reload with the new identity on next
			// access.
			m_VisualFrameworkActions = null;
			m_VisualFrameworkSubSystems = null;
			m_VisualFrameworkIconSubsystemLinks = null;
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
			// IDParentSubSystem may be DBNull for a top-level sub-system. That is stored as
			// Guid.Empty, and UpdateMember writes Guid.Empty back as DBNull.
			if (!(dr[MEMBER_IDPARENTSUBSYSTEM] is DBNull))
				m_IDParentSubSystem = DWConvertion.ToGuid(dr[MEMBER_IDPARENTSUBSYSTEM].ToString());
			else
				m_IDParentSubSystem = Guid.Empty;
			// AssemblyName and Name are cast directly, so a DBNull in either column throws
			// InvalidCastException.
			m_AssemblyName = ((string)dr[MEMBER_ASSEMBLYNAME]);
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = ((string)dr[MEMBER_DESCRIPTION]);
			else
				m_Description =null;
			// Convert.ToInt32 throws on DBNull, so Identifier must always be set in the row.
			m_Identifier = Convert.ToInt32(dr[MEMBER_IDENTIFIER]);
			m_Name = ((string)dr[MEMBER_NAME]);
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each value is placed by column name rather than position, so the table's column
			// order does not matter. IndexOf returns -1 for a missing column, and the assignment
			// then throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDVISUALFRAMEWORK)] = m_IDVisualFramework;
			// Guid.Empty is the in-memory marker for "no parent sub-system" and is stored as a
			// database NULL.
			if(m_IDParentSubSystem == Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDPARENTSUBSYSTEM)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPARENTSUBSYSTEM)] = m_IDParentSubSystem;
			arr[dt.Columns.IndexOf(MEMBER_ASSEMBLYNAME)] = m_AssemblyName;
			// A null description is written as null rather than DBNull.Value.
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_IDENTIFIER)] = m_Identifier;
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
				if(m_VisualFrameworkActions != null)
					m_VisualFrameworkActions.UnloadLazyProperties(true);
				if(m_VisualFrameworkSubSystems != null)
					m_VisualFrameworkSubSystems.UnloadLazyProperties(true);
				if(m_VisualFrameworkIconSubsystemLinks != null)
					m_VisualFrameworkIconSubsystemLinks.UnloadLazyProperties(true);
			}
		}
		#endregion 
		#endregion

		#region Internal methods

		/// <summary>
		/// The object itself is saved first, and children are saved only if that succeeds.
		/// Processing stops at the first failing collection, so later collections are left unsaved.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if ( IsValid )
			{
				// Unchanged, not-checked-out objects skip their own update but still pass the call
				// on to their children.
				if ( IsCheckedout || IsNew )
				{
					if ( ! Update(throwException) )		
						return false;
				}

				// Now update all child collections as well if object update succeeded...
				if ( recursive && m_VisualFrameworkActions != null )
					if ( ! m_VisualFrameworkActions.UpdateChilds(recursive, throwException) )
						return false;

				// Now update all child collections as well if object update succeeded...
				if ( recursive && m_VisualFrameworkIconSubsystemLinks != null )
					if ( ! m_VisualFrameworkIconSubsystemLinks.UpdateChilds(recursive, throwException) )
						return false;

				// Now update all child collections as well if object update succeeded...
				if ( recursive && m_VisualFrameworkSubSystems != null )
					if ( ! m_VisualFrameworkSubSystems.UpdateChilds(recursive, throwException) )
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
                // With AllowSetterToRefreshMember on, the object is refreshed before the write, so
                // the new value is not overwritten by a later load.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange())
				{
					m_IDVisualFramework = value;
					// Reading VisualFramework here uses the value just assigned. If the new
					// framework's sub-system collection differs from the current Parent, the
					// object is moved into that collection.
					if(VisualFramework != null && !Parent.Equals(VisualFramework.VisualFrameworkSubSystems))
					{
						ApplicationContext.Log.Debug(GetType(), 101, "VisualFrameworkSubSystem {0} is changing Parent to {1}", this.Identification(), VisualFramework.Identification());
						Parent = VisualFramework.VisualFrameworkSubSystems;
					}
					SetChanged();
				}
			}
		}

		public VisualFramework VisualFramework
		{
			get
			{
				// Guid.Empty means no framework, so this returns null without touching the cache
				// or database.
				if(m_IDVisualFramework != Guid.Empty)
				{
					// The shared cache is tried first; only on a miss is a one-row collection
					// queried by ID.
					ITreeBase objTmp = Root().Cache.GetObject(m_IDVisualFramework);

					if (objTmp is VisualFramework)
						return (VisualFramework)objTmp;

					VisualFrameworks m_Collection = Root().Factory.CreateVisualFrameworks(null,IsReadOnly);
					// The ID is upper-cased in the where clause, which assumes the stored text
					// form compares in upper case.
					m_Collection.Init(WC_PREFIX + "ID='" + m_IDVisualFramework.ToString().ToUpper() + "'");
					return m_Collection[m_IDVisualFramework];
				}
				else
					return null;
			}
		}
		#endregion

		#region IDParentSubSystem
		private Guid m_IDParentSubSystem;
        public Guid IDParentSubSystem
		{
			get
			{
				OnAccess();
				return m_IDParentSubSystem;
			}
			set
			{
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange())
				{
					m_IDParentSubSystem = value;
					SetChanged();
				}
			}
		}
		#endregion

		#region AssemblyName
		private string m_AssemblyName="";

		public string AssemblyName
		{
			get
			{
				OnAccess();
				return m_AssemblyName;
			}
			set
			{
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange())
				{
					m_AssemblyName = value;
					SetChanged();
				}
			}
		}
		#endregion

		#region Description
		private string m_Description;

		public string Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange())
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
		#endregion

		#region Identifier
		private int m_Identifier;

		public int Identifier
		{
			get
			{
				OnAccess();
				return m_Identifier;
			}
			set
			{
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange())
				{
					m_Identifier = value;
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

		#region VisualFrameworkActions
		private VisualFrameworkActions m_VisualFrameworkActions;

		public VisualFrameworkActions VisualFrameworkActions
		{
			get
			{
				// The collection is created only once the object has a non-empty ID. For a new
				// object, Init receives false, presumably so no rows are loaded; this returns null
				// while the ID is empty.
				if (m_VisualFrameworkActions == null && Identification() != Guid.Empty)
				{
					m_VisualFrameworkActions = Root().Factory.CreateVisualFrameworkActions(this,IsReadOnly);
					m_VisualFrameworkActions.Init(WC_PREFIX + "IDVisualFrameworkSubSystem='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkActions;
			}
		}
		#endregion

		#region VisualFrameworkSubSystems
        private VisualFrameworkSubSystems m_VisualFrameworkSubSystems;

        public VisualFrameworkSubSystems VisualFrameworkSubSystems
		{
			get
			{
				if (m_VisualFrameworkSubSystems == null && Identification() != Guid.Empty)
				{
					m_VisualFrameworkSubSystems = Root().Factory.CreateVisualFrameworkSubSystems(this,IsReadOnly);
					// Child sub-systems are the rows whose IDParentSubSystem equals this object's
					// ID.
					m_VisualFrameworkSubSystems.Init(WC_PREFIX + "IDParentSubSystem='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkSubSystems;
			}
		}
		#endregion

		#region VisualFrameworkIconSubsystemLinks
		private VisualFrameworkIconSubsystemLinks m_VisualFrameworkIconSubsystemLinks;

		public VisualFrameworkIconSubsystemLinks VisualFrameworkIconSubsystemLinks
		{
			get
			{
				if (m_VisualFrameworkIconSubsystemLinks == null && Identification() != Guid.Empty)
				{
					m_VisualFrameworkIconSubsystemLinks = Root().Factory.CreateVisualFrameworkIconSubsystemLinks(this,IsReadOnly);
					m_VisualFrameworkIconSubsystemLinks.Init(WC_PREFIX + "IDVisualFrameworkSubSystem='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_VisualFrameworkIconSubsystemLinks;
			}
		}
		#endregion

		#endregion
	}
}
