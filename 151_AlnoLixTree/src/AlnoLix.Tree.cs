/*
 * Defines history records for several entity kinds and two history collections that load
 * themselves from the root's data layer. Each record keeps one row's columns in private fields,
 * filled by RefreshMember; every public getter calls the inherited GetMembers first whenever
 * Loaded is false. A collection's Init stores the root and parent, then, only while empty, queries
 * SelectHistoryIDs with the parent's object type and upper-cased identification. Each returned row
 * becomes a member through the root's factory and RefreshStamp, and is stored keyed by
 * StampVersion. Lookups by position, time or version all scan the dictionary's enumeration.
 */
using System;
using AlnoLix.Tools;
using AlnoLix.LogAPI;
using System.Data;

namespace AlnoLix.Tree
{
#region History
	/// <summary>
	/// Description résumée de VisualFrameworkPreferredRoleHistory.
	/// </summary>
public class VisualFrameworkPreferredRoleHistory: HistoryBase
{
	/// <summary>
	/// These fields are written only by RefreshMember; each column passes through
	/// DWConvertion.ToGuid rather than a direct cast.
	/// </summary>
	private Guid m_ID;
	private Guid m_IDProjectOrModel;
	private Guid m_IDAuthorizationObject;
	private Guid m_IDRole;
	internal VisualFrameworkPreferredRoleHistory(DataObjectBase Parent):base(Parent) 
	{
	}
	/// <summary>
	/// Columns are read by name, so a row lacking any of these four columns makes the DataRow
	/// indexer throw ArgumentException.
	/// </summary>
	internal override void RefreshMember(DataRow dr) 
	{
		m_ID = DWConvertion.ToGuid(dr["ID"]);
		m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
		m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
		m_IDRole = DWConvertion.ToGuid(dr["IDRole"]);
	}
	public Guid ID
	{
		get 
		{
			// Checking Loaded first means the field is returned only after the inherited
			// GetMembers has had the chance to fill it.
			if (!(Loaded)) GetMembers();

			return m_ID;
		}
	}
	public Guid IDProjectOrModel
	{
		get 
		{
			if (!(Loaded)) GetMembers();

			return m_IDProjectOrModel;
		}
	}
	public Guid IDAuthorizationObject
	{
		get 
		{
			if (!(Loaded)) GetMembers();

			return m_IDAuthorizationObject;
		}
	}
	public Guid IDRole
	{
		get 
		{
			if (!(Loaded)) GetMembers();

			return m_IDRole;
		}
	}
}
	/// <summary>
	/// Description résumée de VisualFrameworkMenuItemActionHistory.
	/// </summary>
public class VisualFrameworkMenuItemActionHistory: HistoryBase
{
	private Guid m_ID;
	private Guid m_IDVisualFrameworkAction;
	private Guid m_IDVisualFrameworkMenuItem;
	internal VisualFrameworkMenuItemActionHistory(DataObjectBase Parent):base(Parent) 
	{
	}
	/// <summary>
	/// Same pattern as the role history: three named columns, each converted with
	/// DWConvertion.ToGuid.
	/// </summary>
	internal override void RefreshMember(DataRow dr) 
	{
		m_ID = DWConvertion.ToGuid(dr["ID"]);
		m_IDVisualFrameworkAction = DWConvertion.ToGuid(dr["IDVisualFrameworkAction"]);
		m_IDVisualFrameworkMenuItem = DWConvertion.ToGuid(dr["IDVisualFrameworkMenuItem"]);
	}
	public Guid ID
	{
		get 
		{
			if (!(Loaded)) GetMembers();

			return m_ID;
		}
	}
	public Guid IDVisualFrameworkAction
	{
		get 
		{
			if (!(Loaded)) GetMembers();

			return m_IDVisualFrameworkAction;
		}
	}
	public Guid IDVisualFrameworkMenuItem
	{
		get 
		{
			if (!(Loaded)) GetMembers();

			return m_IDVisualFrameworkMenuItem;
		}
	}
}
	/// <summary>
	/// Description résumée de VisualFrameworkMenuActionHistory.
	/// </summary>
public class VisualFrameworkMenuActionHistory: HistoryBase
{
	private Guid m_ID;
	private Guid m_IDVisualFrameworkAction;
	private Guid m_IDVisualFrameworkMenu;
	internal VisualFrameworkMenuActionHistory(DataObjectBase Parent):base(Parent) 
	{
	}
	/// <summary>
	/// Reads the menu-level action link; it differs from the menu-item history only in the
	/// IDVisualFrameworkMenu column.
	/// </summary>
	internal override void RefreshMember(DataRow dr) 
	{
		m_ID = DWConvertion.ToGuid(dr["ID"]);
		m_IDVisualFrameworkAction = DWConvertion.ToGuid(dr["IDVisualFrameworkAction"]);
		m_IDVisualFrameworkMenu = DWConvertion.ToGuid(dr["IDVisualFrameworkMenu"]);
	}
	public Guid ID
	{
		get 
		{
			if (!(Loaded)) GetMembers();

			return m_ID;
		}
	}
	public Guid IDVisualFrameworkAction
	{
		get 
		{
			if (!(Loaded)) GetMembers();

			return m_IDVisualFrameworkAction;
		}
	}
	public Guid IDVisualFrameworkMenu
	{
		get 
		{
			if (!(Loaded)) GetMembers();

			return m_IDVisualFrameworkMenu;
		}
	}
}

	/// <summary>
	/// Histories of one parent object, stored in the DictionaryBase's inner table with StampVersion
	/// as the key.
	/// </summary>
	public class SsoRolePermissionHistories: System.Collections.DictionaryBase 
	{
	private System.Collections.IDictionary m_diction;
	private Root m_Root;
	private DataObjectBase m_Parent;	
	/// <summary>
	/// Pointing m_diction at this makes every add and lookup go through the IDictionary
	/// implementation of DictionaryBase.
	/// </summary>
	internal SsoRolePermissionHistories():base() {m_diction = this;}

	/// <summary>
	/// The key is matched exactly as passed, boxed value included, against the StampVersion keys
	/// stored by AddMemberToCollection.
	/// </summary>
	public bool Contains(long key) 
	{
		return m_diction.Contains(key);
	}

	/// <summary>
	/// This hides the base Clear with an empty body, so calling Clear through this type leaves
	/// every entry in place.
	/// </summary>
	public new void Clear() 
	{
	}

	/// <summary>
	/// A null Parent keeps any parent set earlier, and a second Init on a filled collection does
	/// not reload.
	/// </summary>
	public void Init(Root root, DataObjectBase Parent)
	{
		m_Root = root;
		if( Parent != null ) m_Parent = Parent;
		InitializeCollection();
	}
	/// <summary>
	/// Returns true only when the collection was empty and a load was attempted.
	/// </summary>
	protected virtual bool InitializeCollection()
	{
		if( Count == 0 )
		{
			GetMembers();
			return true;
		}
		else return false;
	}
	private void GetMembers()
	{
		try
		{			
			// The parent's identification is converted to an upper-case string before being handed
			// to the data layer.
			DataTable dtt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
			
			SsoRolePermissionHistory obj;
			foreach (DataRow dr in dtt.Rows)
			{
				obj = CreateMember(dr);			
				// Rows for which the factory returns null are skipped rather than stored.
				if(obj != null) this.AddMemberToCollection(obj);
			}
		}
		catch (Exception ex){throw ex;}
	}
	internal void AddMemberToCollection(SsoRolePermissionHistory Obj) 
	{
		// DictionaryBase rejects a key already present with ArgumentException, so two rows with
		// the same StampVersion make the load fail part-way.
		m_diction.Add(Obj.StampVersion,Obj);
	}
	/// <summary>
	/// Position follows the hashtable's enumeration order, not the load order; with three entries,
	/// index 2 returns the third one enumerated, while index 3 or -1 returns null.
	/// </summary>
	public SsoRolePermissionHistory this[ int index ]  
	{
		get 
		{
			int count = -1;
			SsoRolePermissionHistory retObj = null; 

			SsoRolePermissionHistoriesEnumerator ie = this.GetEnumerator(); 
			
			while ( ie.MoveNext())
			{								
				count++;
				retObj = ie.Current;
				if (count == index ) return retObj;
			}
			return null;
		}
	}
    /// <summary>
    /// Wraps the base enumerator so that Current yields typed histories instead of DictionaryEntry
    /// values.
    /// </summary>
    private SsoRolePermissionHistoriesEnumerator GetEnumerator()
	{
		System.Collections.IEnumerator baseEnumerator;
		baseEnumerator = base.GetEnumerator();
		SsoRolePermissionHistoriesEnumerator enumerator = new SsoRolePermissionHistoriesEnumerator(baseEnumerator);
		return enumerator;
	}


	public SsoRolePermissionHistory this[ System.DateTime Index ]  
	{
		get 
		{						
			return TimeStamp(Index);
		}
	}

	/// <summary>
	/// Returns the first entry whose StampTime equals the argument exactly, ticks included, or null
	/// when none matches.
	/// </summary>
	private SsoRolePermissionHistory TimeStamp(System.DateTime TimeStamp)
	{
		SsoRolePermissionHistory retObj = null; 

		SsoRolePermissionHistoriesEnumerator ie = this.GetEnumerator(); 
		
		while ( ie.MoveNext())
		{								
			retObj = ie.Current;
			if( retObj != null )
			{
				if (retObj.StampTime.Equals(TimeStamp) ) return retObj;
			}
		}
		return null;
	}

	/// <summary>
	/// Scans every entry instead of using the key, and returns null when no StampVersion equals
	/// Version.
	/// </summary>
	public SsoRolePermissionHistory GetHistoryByVersion(int Version)
	{
		SsoRolePermissionHistory retObj = null; 

		SsoRolePermissionHistoriesEnumerator ie = this.GetEnumerator(); 
		
		while ( ie.MoveNext())
		{								
			retObj = ie.Current;
			if( retObj.StampVersion == Version ) return retObj;
		}
		return null;
	}

	/// <summary>
	/// The factory builds the history for this root and parent, and RefreshStamp fills its stamp
	/// data from the row before it is keyed.
	/// </summary>
	protected internal SsoRolePermissionHistory CreateMember(DataRow dr)
	{
		SsoRolePermissionHistory obj;
		obj = m_Root.Factory.CreateSsoRolePermissionHistory (m_Root,m_Parent);
		
		if( obj != null )obj.RefreshStamp(dr);
		
		return obj;
	}

	/// <summary>
	/// Current unboxes each DictionaryEntry and casts its Value, so only histories may be placed in
	/// this dictionary.
	/// </summary>
	public class SsoRolePermissionHistoriesEnumerator
	{
		private System.Collections.IEnumerator baseEnumerator;
		
		public SsoRolePermissionHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
		{
			baseEnumerator = baseEnum;
		}
		
		public bool MoveNext()
		{
			return baseEnumerator.MoveNext();
		}

		public SsoRolePermissionHistory Current 
		{
			get
			{
				System.Collections.DictionaryEntry entry;
				
				entry = (System.Collections.DictionaryEntry)baseEnumerator.Current;
				return	(SsoRolePermissionHistory)entry.Value;
			}
		}
		
		public void Reset()
		{
			baseEnumerator.Reset();
		}
	}
}
	/// <summary>
	/// Same loading, keying and lookup rules as SsoRolePermissionHistories, for
	/// property-definition-set histories.
	/// </summary>
	public class SsoPropertyDefinitionSetHistories: System.Collections.DictionaryBase 
	{
	private System.Collections.IDictionary m_diction;
	private Root m_Root;
	private DataObjectBase m_Parent;	
	internal SsoPropertyDefinitionSetHistories():base() {m_diction = this;}

	public bool Contains(long key) 
	{
		return m_diction.Contains(key);
	}

	public new void Clear() 
	{
	}

	public void Init(Root root, DataObjectBase Parent)
	{
		m_Root = root;
		if( Parent != null ) m_Parent = Parent;
		InitializeCollection();
	}
	protected virtual bool InitializeCollection()
	{
		if( Count == 0 )
		{
			GetMembers();
			return true;
		}
		else return false;
	}
	private void GetMembers()
	{
		try
		{			
			// Same query as the role-permission collection: parent object type plus upper-cased
			// identification.
			DataTable dtt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
			
			SsoPropertyDefinitionSetHistory obj;
			foreach (DataRow dr in dtt.Rows)
			{
				obj = CreateMember(dr);			
				if(obj != null) this.AddMemberToCollection(obj);
			}
		}
		catch (Exception ex){throw ex;}
	}
	internal void AddMemberToCollection(SsoPropertyDefinitionSetHistory Obj) 
	{
		// Keyed by StampVersion; a duplicate version throws ArgumentException and stops the load.
		m_diction.Add(Obj.StampVersion,Obj);
	}
	/// <summary>
	/// Returns the index-th entry in hashtable enumeration order, or null when index is out of
	/// range.
	/// </summary>
	public SsoPropertyDefinitionSetHistory this[ int index ]  
	{
		get 
		{
			int count = -1;
			SsoPropertyDefinitionSetHistory retObj = null; 

			SsoPropertyDefinitionSetHistoriesEnumerator ie = this.GetEnumerator(); 
			
			while ( ie.MoveNext())
			{								
				count++;
				retObj = ie.Current;
				if (count == index ) return retObj;
			}
			return null;
		}
	}
    private SsoPropertyDefinitionSetHistoriesEnumerator GetEnumerator()
	{
		System.Collections.IEnumerator baseEnumerator;
		baseEnumerator = base.GetEnumerator();
		SsoPropertyDefinitionSetHistoriesEnumerator enumerator = new SsoPropertyDefinitionSetHistoriesEnumerator(baseEnumerator);
		return enumerator;
	}


	public SsoPropertyDefinitionSetHistory this[ System.DateTime Index ]  
	{
		get 
		{						
			return TimeStamp(Index);
		}
	}

	/// <summary>
	/// Exact StampTime match; a null entry is skipped rather than compared.
	/// </summary>
	private SsoPropertyDefinitionSetHistory TimeStamp(System.DateTime TimeStamp)
	{
		SsoPropertyDefinitionSetHistory retObj = null; 

		SsoPropertyDefinitionSetHistoriesEnumerator ie = this.GetEnumerator(); 
		
		while ( ie.MoveNext())
		{								
			retObj = ie.Current;
			if( retObj != null )
			{
				if (retObj.StampTime.Equals(TimeStamp) ) return retObj;
			}
		}
		return null;
	}

	/// <summary>
	/// Linear scan by StampVersion; returns null when absent.
	/// </summary>
	public SsoPropertyDefinitionSetHistory GetHistoryByVersion(int Version)
	{
		SsoPropertyDefinitionSetHistory retObj = null; 

		SsoPropertyDefinitionSetHistoriesEnumerator ie = this.GetEnumerator(); 
		
		while ( ie.MoveNext())
		{								
			retObj = ie.Current;
			if( retObj.StampVersion == Version ) return retObj;
		}
		return null;
	}

	/// <summary>
	/// Builds the member through the root factory and stamps it from the row when the factory
	/// returns one.
	/// </summary>
	protected internal SsoPropertyDefinitionSetHistory CreateMember(DataRow dr)
	{
		SsoPropertyDefinitionSetHistory obj;
		obj = m_Root.Factory.CreateSsoPropertyDefinitionSetHistory (m_Root,m_Parent);
		
		if( obj != null )obj.RefreshStamp(dr);
		
		return obj;
	}

	public class SsoPropertyDefinitionSetHistoriesEnumerator
	{
		private System.Collections.IEnumerator baseEnumerator;
		
		public SsoPropertyDefinitionSetHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
		{
			baseEnumerator = baseEnum;
		}
		
		public bool MoveNext()
		{
			return baseEnumerator.MoveNext();
		}

		public SsoPropertyDefinitionSetHistory Current 
		{
			get
			{
				System.Collections.DictionaryEntry entry;
				
				entry = (System.Collections.DictionaryEntry)baseEnumerator.Current;
				return	(SsoPropertyDefinitionSetHistory)entry.Value;
			}
		}
		
		public void Reset()
		{
			baseEnumerator.Reset();
		}
	}
}
	/// <summary>
	/// Description résumée de SsoPropertyDefinitionHistory.
	/// </summary>
public class SsoPropertyDefinitionHistory: HistoryBase
{
	private Guid m_ID;
	private string m_Name;
	private string m_Description;
	private Guid m_IDSsoPropertyDefinitionSet;
	private Guid m_IDSsoPropertyDataType;
	internal SsoPropertyDefinitionHistory(DataObjectBase Parent):base(Parent) 
	{
	}
	/// <summary>
	/// Name is cast directly and throws InvalidCastException if the column holds DBNull, whereas
	/// Description maps DBNull to null.
	/// </summary>
	internal override void RefreshMember(DataRow dr) 
	{
		m_ID = DWConvertion.ToGuid(dr["ID"]);
		m_Name = (string)dr["Name"];
		if(!(dr["Description"] is DBNull)) m_Description = (string)dr["Description"];
		else m_Description = null;
		m_IDSsoPropertyDefinitionSet = DWConvertion.ToGuid(dr["IDSsoPropertyDefinitionSet"]);
		m_IDSsoPropertyDataType = DWConvertion.ToGuid(dr["IDSsoPropertyDataType"]);
	}
	public Guid ID
	{
		get 
		{
			if (!(Loaded)) GetMembers();

			return m_ID;
		}
	}
	public string Name
	{
		get 
		{
			if (!(Loaded)) GetMembers();

			return m_Name;
		}
	}
	public string Description
	{
		get 
		{
			if (!(Loaded)) GetMembers();

			return m_Description;
		}
	}
	public Guid IDSsoPropertyDefinitionSet
	{
		get 
		{
			if (!(Loaded)) GetMembers();

			return m_IDSsoPropertyDefinitionSet;
		}
	}
	public Guid IDSsoPropertyDataType
	{
		get 
		{
			if (!(Loaded)) GetMembers();

			return m_IDSsoPropertyDataType;
		}
	}
}
#endregion

}
