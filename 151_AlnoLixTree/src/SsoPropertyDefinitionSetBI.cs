/*
 * Holds three data objects and one collection over a tree data store. SsoPropertyDefinitionSet
 * maps a row's ID, Name and Description into fields and writes them back into an update array. It
 * also builds its child property definitions on first access, filtered by its own ID. The two
 * value-history classes copy a snapshot row into fields, turning DBNull into null, and load
 * themselves on first property read. SsoCustomUserHistories fills a version-keyed dictionary from
 * the parent's history rows and finds entries by position, time or version by walking that
 * dictionary.
 */
using System;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.Tree;


namespace AlnoLix.Tree
{
	/// <summary>
	///	Summary:
	///	PropertyDefinitionSet object.
	/// </summary>
	public class SsoPropertyDefinitionSet : DataObjectBase
	{
		internal const string CLASSNAME = "SsoPropertyDefinitionSet";
		/// <summary>
		/// ObjectType and ObjectName both return this value.
		/// </summary>
		internal const string OBJECT_TYPE = "SsoPropertyDefinitionSet";
		internal const bool OBJECTGROUP_SSO = true;
		// Datamember constants
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		/// <summary>
		/// Stays Guid.Empty until RefreshMember or Identification(Guid) sets it; RefreshCollections
		/// and the SsoPropertyDefinitions getter both treat Empty as not yet stored.
		/// </summary>
		private Guid m_ID;
		private string m_Name = string.Empty;
		/// <summary>
		/// Null rather than empty mirrors a DBNull Description column; Clear restores both this and
		/// m_Name to these starting values.
		/// </summary>
		private string m_Description = null;
		// Initialize collections
		private SsoPropertyDefinitions m_SsoPropertyDefinitions = null;
		/// <summary>
		/// These accessors expose the column names to callers outside the assembly, since the
		/// MEMBER_ constants are internal.
		/// </summary>
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		/// <summary>
		/// Lists the same three columns that RefreshMember reads and UpdateMember writes.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() { MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION };
		}
		// Initializer
		protected internal SsoPropertyDefinitionSet(DataCollectionBase Parent, bool ReadOnly) : base (Parent, ReadOnly)
		{
		}
		public override Guid Identification ()
		{
			return this.m_ID;
		}
		internal override void Identification (Guid ID)
		{
			m_ID = ID;
		}
		internal override string IdentificationColumn ()
		{
			return MEMBER_ID;
		}
		internal override bool IsSsoMember ()
		{
			return OBJECTGROUP_SSO;
		}
		internal override bool MultipleParentType ()
		{
			return true;
		}
		public override string IdentificationName ()
		{
			OnAccess();
			return this.m_Name;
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
		/// A collection that was never built stays null here and is built fresh with the current ID
		/// on its next access.
		/// </summary>
		protected override void RefreshCollections()
		{
			// Validate that the member does not refer to a new object not yet inserted
			if (this.ID != Guid.Empty)
			{
				// Loop member collection fields initialized and refresh the collection
				if (this.m_SsoPropertyDefinitions != null)
					this.m_SsoPropertyDefinitions.ForceRefresh();
			}
		}
		protected override bool MakeNameUnique()
		{
			return false;
		}
		/// <summary>
		/// Dropping the child collection makes the SsoPropertyDefinitions getter rebuild it, with a
		/// new filter, on the next read.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			// clear member values
			m_Name = string.Empty;
			m_Description = null;
			// Initialize member collections object to null
			this.m_SsoPropertyDefinitions = null;
		}
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		/// <summary>
		/// The ID goes through ToString before conversion. Name is cast without a DBNull check, so
		/// the row must hold a string there. Only Description may be DBNull.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_Name = (string) dr[MEMBER_NAME];
			if (dr[MEMBER_DESCRIPTION] is System.DBNull)
				this.m_Description = null;
			else
				this.m_Description = (string) dr[MEMBER_DESCRIPTION];
		}
		/// <summary>
		/// Each slot is found by column name, so the table's column order does not matter. The
		/// table must contain all three columns, because IndexOf returns -1 for a missing one.
		/// </summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
		}
		protected override void UpdateMemberFinished()
		{
			return;
		}
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			bool valid = this.IsValid;
		}
		/// <summary>
		/// Only a child collection that has already been built is unloaded, and only on a recursive
		/// call.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive)
			{
				if (this.m_SsoPropertyDefinitions != null)
					this.m_SsoPropertyDefinitions.UnloadLazyProperties(true);
			}
		}
		/// <summary>
		/// An invalid object returns true without writing anything. A set that is neither new nor
		/// checked out skips its own Update but still updates its loaded children when recursive is
		/// true. The first failure, from either step, returns false and stops the rest.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
				{
					if (!this.Update(throwException))
						return false;
				}
				// Recursive update all collections
				if (recursive)
				{
					// Update all collections
					if (this.m_SsoPropertyDefinitions != null)
					{
						if (!this.m_SsoPropertyDefinitions.UpdateChilds(recursive, throwException))
							return false;
					}
				}
			}
			return true;
		}
		public Guid ID
		{
			get
			{
				return this.m_ID;
			}
		}
		/// <summary>
		/// The cast throws if the parent collection is not an SsoPropertyDefinitionSets.
		/// </summary>
		public SsoPropertyDefinitionSets Parent
		{
			get
			{
				this.OnAccess();
				return (SsoPropertyDefinitionSets) this.m_Parent;
			}
		}
		/// <summary>
		/// Each read asks the factory for a new history collection; none is cached on this object.
		/// </summary>
		public SsoPropertyDefinitionSetHistories History
		{
			get
			{
				SsoPropertyDefinitionSetHistories i  = this.Root().Factory.CreateSsoPropertyDefinitionSetHistories(this.Root(), this);
				return i;
			}
		}
		public string Name
		{
			get
			{
				OnAccess();
				return this.m_Name;
			}
			// OnAccess runs only when the root allows it. When CanChange(true) returns false, the
			// value is not stored and SetChanged is not called.
			set
			{		
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					this.m_Name = value;
					SetChanged();
				}
			}
		}
		public string Description
		{
			get
			{
				OnAccess();
				return this.m_Description;
			}
			set
			{		
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					this.m_Description = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Built once and then reused; while the ID is Guid.Empty the getter returns null. The
		/// filter is WC_PREFIX followed by IDSsoPropertyDefinitionSet='&lt;ID&gt;', with the ID in
		/// upper-case 36-character form. The second Init argument is false for a new set.
		/// </summary>
		public SsoPropertyDefinitions SsoPropertyDefinitions
		{
			get
			{
				if (this.m_SsoPropertyDefinitions == null && this.Identification()!=Guid.Empty)
				{
					this.m_SsoPropertyDefinitions = this.Root().Factory.CreateSsoPropertyDefinitions(this, this.IsReadOnly);
					this.m_SsoPropertyDefinitions.Init(DataObjectBase.WC_PREFIX + "IDSsoPropertyDefinitionSet='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}
				return this.m_SsoPropertyDefinitions;
			}
		}
	}
	/// <summary>
	///	Summary:
	///	SsoGlobalPropertyValueHistory object.
	/// Description:
	///	Inherits HistoryBase.
	/// Used to provide access to a specialized SsoGlobalPropertyValueStamp.
	/// Created when a collection of stamps is retrieved from SsoGlobalPropertyValueHistories.
	/// </summary>
	public class SsoGlobalPropertyValueHistory : HistoryBase
	{
		// Member variables
		private Guid m_ID;
		private Guid m_IDSsoPropertyDefinition;
		private string m_StringValue = null;
		private string m_XmlValue = null;
		private System.Byte[] m_BinaryValue = null;
	
		// Initializer
		internal SsoGlobalPropertyValueHistory(DataObjectBase Parent) : base(Parent)
		{				
		}

		/// <summary>
		/// Each nullable column becomes null on DBNull and is otherwise cast directly, so
		/// BinaryValue must hold a byte array.
		/// </summary>
		internal override void RefreshMember (System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDSsoPropertyDefinition = DWConvertion.ToGuid(dr["IDSsoPropertyDefinition"]);
			if (!(dr["StringValue"] is System.DBNull))
				m_StringValue = (string) dr["StringValue"];
			else
				m_StringValue = null;
			if (!(dr["XmlValue"] is System.DBNull))
				m_XmlValue = (string) dr["XmlValue"];
			else
				m_XmlValue = null;
			if (!(dr["BinaryValue"] is System.DBNull))
				m_BinaryValue = (System.Byte[]) dr["BinaryValue"];
			else
				m_BinaryValue = null;
		}		

		// Member properties
		public Guid ID
		{
			// Every getter in this class loads the snapshot through GetMembers the first time any
			// member is read, then returns the cached field.
			get
			{
				if (!Loaded)
					GetMembers();
				return m_ID;
			}
		}
		public Guid IDSsoPropertyDefinition
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_IDSsoPropertyDefinition;
			}
		}
		public string StringValue
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_StringValue;
			}
		}
		public string XmlValue
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_XmlValue;
			}
		}
		public System.Byte[] BinaryValue
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_BinaryValue;
			}
		}		
	}
	/// <summary>
	///	Summary:
	///	SsoCustomUserPropertyValueHistory object.
	/// Description:
	///	Inherits HistoryBase.
	/// Used to provide access to a specialized SsoCustomUserPropertyValueStamp.
	/// Created when a collection of stamps is retrieved from SsoCustomUserPropertyValueHistories.
	/// </summary>
	public class SsoCustomUserPropertyValueHistory : HistoryBase
	{
		// Member variables
		private Guid m_ID;
		private Guid m_IDSsoPropertyDefinition;
		private Guid m_IDCombAuthObj;
		private string m_StringValue = null;
		private string m_XmlValue = null;
		private System.Byte[] m_BinaryValue = null;
	
		// Initializer
		internal SsoCustomUserPropertyValueHistory(DataObjectBase Parent) : base(Parent)
		{				
		}

		/// <summary>
		/// Same mapping as the global value history, plus the IDCombAuthObj column.
		/// </summary>
		internal override void RefreshMember (System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDSsoPropertyDefinition = DWConvertion.ToGuid(dr["IDSsoPropertyDefinition"]);
			m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"]);
			if (!(dr["StringValue"] is System.DBNull))
				m_StringValue = (string) dr["StringValue"];
			else
				m_StringValue = null;
			if (!(dr["XmlValue"] is System.DBNull))
				m_XmlValue = (string) dr["XmlValue"];
			else
				m_XmlValue = null;
			if (!(dr["BinaryValue"] is System.DBNull))
				m_BinaryValue = (System.Byte[]) dr["BinaryValue"];
			else
				m_BinaryValue = null;
		}		

		// Member properties
		public Guid ID
		{
			// As in the global history, the first read of any member triggers GetMembers.
			get
			{
				if (!Loaded)
					GetMembers();
				return m_ID;
			}
		}
		public Guid IDSsoPropertyDefinition
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_IDSsoPropertyDefinition;
			}
		}
		public Guid IDCombAuthObj
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_IDCombAuthObj;
			}
		}
		public string StringValue
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_StringValue;
			}
		}
		public string XmlValue
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_XmlValue;
			}
		}
		public System.Byte[] BinaryValue
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_BinaryValue;
			}
		}		
	}
	/// <summary>
	///	Summary:
	///	SsoCustomUserHistories object.
	/// Description:
	///	Inherits DictionaryBase.
	/// Used to provide a specialized collection capability of retreiving and dealing with past versions of an object.
	/// </summary>
	public class SsoCustomUserHistories : System.Collections.DictionaryBase
	{
		/// <summary>
		/// Points at this object as IDictionary so Add and Contains, which DictionaryBase
		/// implements only through that interface, can be called.
		/// </summary>
		private System.Collections.IDictionary m_diction = null;
		// Member variables
		private Root m_Root;
		private DataObjectBase m_Parent;
		internal SsoCustomUserHistories()
		{
			this.m_diction = this;
		}
		public bool Contains ( long key)
		{
			return this.m_diction.Contains(key);
		}
		public void Clear ()
		{}
		/// <summary>
		/// A null Parent keeps any parent set earlier. InitializeCollection loads only while the
		/// dictionary is empty, so calling Init again does not add the same versions twice.
		/// </summary>
		public void Init (Root root, DataObjectBase Parent)
		{
			this.m_Root = root;
			if (Parent != null)
				this.m_Parent = Parent;
			this.InitializeCollection();
		}
		protected virtual bool InitializeCollection ()
		{
			if (this.Count == 0)
			{
				GetMembers();
				return true;
			}
			return false;
		}
		/// <summary>
		/// Asks the data layer for history rows of the parent's object type and upper-case ID, and
		/// turns each row into a stamp. Rows for which the factory returns null are skipped.
		/// </summary>
		private void GetMembers ()
		{
			try
			{
				System.Data.DataTable dt = this.m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(), this.m_Parent.Identification().ToString().ToUpper());
				SsoCustomUserHistory Obj;
				foreach (System.Data.DataRow dr in dt.Rows)
				{
					Obj = this.CreateMember(dr);
					if (Obj != null)
						this.AddMemberToCollection(Obj);
				}
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
		}		
		/// <summary>
		/// StampVersion is the key, so a second stamp with the same version makes Add throw
		/// ArgumentException.
		/// </summary>
		internal void  AddMemberToCollection (SsoCustomUserHistory Obj)
		{
			this.m_diction.Add(Obj.StampVersion, Obj);
		}
		/// <summary>
		/// Counts entries in the dictionary's own enumeration order, which need not follow version
		/// order. An index that is negative or past the end returns null.
		/// </summary>
		public SsoCustomUserHistory this[int index]
		{
			get
			{
				int i = -1;
				SsoCustomUserHistory member = null;		
				SsoCustomUserHistoriesEnumerator erator = this.GetEnumerator();
				while (erator.MoveNext())
				{
					i++;
					member = erator.Current;
					if (i == index)
						return member;
				}
				return null;
			}
		}
		private SsoCustomUserHistoriesEnumerator GetEnumerator ()
		{
			return new SsoCustomUserHistoriesEnumerator(base.GetEnumerator());
		}
		public SsoCustomUserHistory this[System.DateTime Index]
		{
			get
			{
				return this.TimeStamp(Index);
			}
		}
		/// <summary>
		/// Needs an exact DateTime match and returns the first matching stamp, or null when none
		/// matches.
		/// </summary>
		private SsoCustomUserHistory TimeStamp (System.DateTime TimeStamp)
		{
			SsoCustomUserHistory Obj = null;
			SsoCustomUserHistoriesEnumerator items = this.GetEnumerator();
			while (items.MoveNext())
			{
				Obj = items.Current;
				if (Obj != null)
				{
					if (Obj.StampTime.Equals(TimeStamp))
						return Obj;
				}
			}
			return null;
		}
		/// <summary>
		/// Walks every entry and compares StampVersion with Version; returns null when no stamp has
		/// that version.
		/// </summary>
		public SsoCustomUserHistory GetHistoryByVersion(int Version)
		{
			SsoCustomUserHistory Obj = null;
			SsoCustomUserHistoriesEnumerator items = this.GetEnumerator();
			while (items.MoveNext())
			{
				Obj = items.Current;
				if (Obj.StampVersion == Version)
					return Obj;
			}
			return null;
		}
		/// <summary>
		/// RefreshStamp fills the new stamp from the row only when the factory returns an object.
		/// </summary>
		protected internal SsoCustomUserHistory CreateMember (System.Data.DataRow dr)
		{
			SsoCustomUserHistory Obj = this.m_Root.Factory.CreateSsoCustomUserHistory(this.m_Root, this.m_Parent);
			if (Obj != null)
				Obj.RefreshStamp(dr);
			return Obj;
		}
		/// <summary>
		/// Wraps the dictionary's enumerator so callers get typed stamps instead of DictionaryEntry
		/// pairs.
		/// </summary>
		public class SsoCustomUserHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			public SsoCustomUserHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				this.baseEnumerator=baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public SsoCustomUserHistory Current
			{ 
				get 
				{
					// Each item from the base enumerator is a DictionaryEntry, and the stamp is
					// its Value.
					System.Collections.DictionaryEntry oDataInfo = (System.Collections.DictionaryEntry) baseEnumerator.Current;
					return (SsoCustomUserHistory) oDataInfo.Value;
				}
			}

			public void  Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
