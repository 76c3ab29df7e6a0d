using System;
using System.Collections;
using System.Data;
using System.Runtime.InteropServices;
using System.ComponentModel;
using AlnoLix.ServerLibrary;

namespace FendeZo
{
	/// <summary>
	/// This type supports the data model infrastructure and is not intended to be used by programmers.
	/// </summary>
	[ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Guid("92060294-15df-4fc6-bd3e-0a5133ae8769"), Description("The history collection object for data type SsoManualGroupPropertyValue")]
	public class SsoManualGroupPropertyValueHistories :  System.Collections.DictionaryBase 
	{
		IDictionary m_diction = null;
		Root m_Root = null;
		DataObjectBase m_Parent = null;
		
		/// <summary>
		/// DictionaryBase implements IDictionary explicitly, so the class keeps itself as an
		/// IDictionary. Adds and lookups then go through the base class's Hashtable and its
		/// OnValidate/OnInsert hooks.
		/// </summary>
		internal SsoManualGroupPropertyValueHistories(Root root)
		{
			m_diction = this;	
			m_Root = root;
		}

		/// <summary>
		/// Tests if the member with the long/Key key is contained in this collection.
		/// </summary>
		/// <param name="key"></param>
		/// <returns>Returns true if this collection contains a member with the key.</returns>
		[DispId(50000), Description("Tests if the member with the long/Key key is contained in this collection.")]
		public new bool Contains(long key)
		{
				return m_diction.Contains(key);
		}

		/// <summary>
		/// This method is empty and does nothing. It prevents from being executed.
		/// </summary>
		[DispId(50001),Description("This method is empty and does nothing. It prevents from being executed.")]
		public new void Clear()
		{
		}	
	      /// <summary>
		/// Make sure the collection has been inialized with this objtect only
		/// </summary>
		[DispId(50002), Description("Init the collection with the object related to the parent only")]
		public void Init(DataObjectBase Parent)
		{
			// Any failure, including a data-store error or a missing parent, reaches COM callers
			// wrapped in COMTreeException.
			try
			{
				// A null Parent keeps the parent from an earlier Init. If none was ever set,
				// loading fails on m_Parent and the error is wrapped below.
				if (Parent != null)
					m_Parent = Parent;
				InitializeCollection();
			}
			catch (Exception Exc)
			{
				throw new COMTreeException(Exc);
			}
		}
		
		protected virtual bool InitializeCollection() 
		{
			// Members load only while the collection is empty, so a later Init with another parent
			// keeps the first parent's versions. Clear does nothing, so the collection cannot be
			// emptied to force a reload.
			if (Count == 0)
			{
				GetMembers();
				return true;
			}
			return false;
		}
		
		private void GetMembers()
		{
			// retrieve from kdb to this collection
			try
			{
				DataTable dtbl;
					// The parent's identification is upper-cased before the query, so the lookup
					// ignores how the caller cased it.
					dtbl = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				
				SsoManualGroupPropertyValueHistory Obj;
				// Each row becomes one history object. An empty table leaves the collection empty,
				// and the next Init queries again.
				foreach(DataRow row in dtbl.Rows)
				{
					Obj = this.CreateMember(row);
					if (Obj != null)
						AddMemberToCollection(Obj);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		
		internal void AddMemberToCollection(SsoManualGroupPropertyValueHistory Obj)
		{
			// The version number is the dictionary key. A second row with the same StampVersion
			// makes Hashtable.Add throw ArgumentException, and loading stops partway.
			m_diction.Add(Obj.StampVersion, Obj);
		}
		/// <summary>
		/// Returns a SsoManualGroupPropertyValueHistory by index. Returns null if no SsoManualGroupPropertyValueHistory with the given index was found.
		/// </summary>
		/// <param name="Index"></param>
		/// <returns></returns>
		[DispId(50010), Description("Returns a SsoManualGroupPropertyValueHistory by index. Returns null if no SsoManualGroupPropertyValueHistory with the given index was found.")]
		public SsoManualGroupPropertyValueHistory Item(int index)
		{			
			// The position counts Hashtable enumeration order, which is neither insertion order
			// nor version order. Index 0 is not reliably the oldest or newest version. A negative
			// index or one at or past Count returns null.
			int i= -1;
			SsoManualGroupPropertyValueHistory ret= null;
			SsoManualGroupPropertyValueHistoriesEnumerator enr = this.GetEnumerator();

			while(enr.MoveNext())
			{
				i++;
				ret = enr.Current;	
				if  (i == index)
				{
					return ret;						
				}			
			}						
			return null;
		}
		
		private SsoManualGroupPropertyValueHistoriesEnumerator GetEnumerator()
		{
			// Wraps the Hashtable enumerator so Current yields the entry's Value, the history
			// object, rather than the DictionaryEntry.
			return new SsoManualGroupPropertyValueHistoriesEnumerator(base.GetEnumerator());
		}
		/// <summary>
		/// Returns a SsoManualGroupPropertyValueHistory by time stamp.Returns null if no SsoManualGroupPropertyValueHistory with the correct timestamp was found.
		/// </summary>
		/// <param name="Index"></param>
		/// <returns></returns>
		[DispId(50011), Description("Returns a SsoManualGroupPropertyValueHistory by time stamp.Returns null if no SsoManualGroupPropertyValueHistory with the correct timestamp was found.")]
		public SsoManualGroupPropertyValueHistory ItemByTime(System.DateTime Index)
		{						
			return TimeStamp(Index);
		}

		private SsoManualGroupPropertyValueHistory TimeStamp(System.DateTime TimeStamp)
		{			
			SsoManualGroupPropertyValueHistory Obj = null;
			SsoManualGroupPropertyValueHistoriesEnumerator enr = this.GetEnumerator();
			while(enr.MoveNext())
			{
				Obj = enr.Current;
				if  (Obj != null)
				{
					// DateTime.Equals compares ticks only and ignores Kind. The stamp must match
					// to the tick, and a local and a UTC time that name the same instant do not
					// match.
					if (Obj.StampTime.Equals(TimeStamp))
						return Obj;
				}
			}
			return null;
		}
		/// <summary>
		/// Returns a SsoManualGroupPropertyValueHistory by version. Returns null if no SsoManualGroupPropertyValueHistory with the given version was found.
		/// </summary>
		/// <param name="Version"></param>
		/// <returns></returns>
		[DispId(50012), Description("Returns a SsoManualGroupPropertyValueHistory by version. Returns null if no SsoManualGroupPropertyValueHistory with the given version was found.")]
		public SsoManualGroupPropertyValueHistory GetHistoryByVersion(int Version)
		{			
			SsoManualGroupPropertyValueHistory Obj = null;
			SsoManualGroupPropertyValueHistoriesEnumerator enr = this.GetEnumerator();
			while(enr.MoveNext())
			{
				Obj = enr.Current;
				// This scans every entry and does not use the hashed key. The first member with a
				// matching StampVersion is returned.
				if  (Obj.StampVersion == Version)
					return Obj;						
			}
			return null;
		}

		protected internal SsoManualGroupPropertyValueHistory CreateMember(DataRow dr)
		{			
			// The history object gets the same root and parent as the collection. RefreshStamp
			// then fills its stamp fields from the row.
			SsoManualGroupPropertyValueHistory Obj = new SsoManualGroupPropertyValueHistory(m_Root, m_Parent);
			if (Obj != null)
				Obj.RefreshStamp(dr);
			return Obj;
		}

		public class SsoManualGroupPropertyValueHistoriesEnumerator
		{
			System.Collections.IEnumerator baseEnumerator;

			public SsoManualGroupPropertyValueHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public SsoManualGroupPropertyValueHistory Current
			{
				// The cast throws InvalidCastException if any dictionary value is not this history
				// type.
				get => (SsoManualGroupPropertyValueHistory)((System.Collections.DictionaryEntry)baseEnumerator.Current).Value;
			}
			
			public void Reset()
			{
                baseEnumerator.Reset();
			}
		}
	}

	/// <summary>
	/// This type supports the data model infrastructure and is not intended to be used by programmers.
	/// </summary>
	[ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Guid("bdb7ac36-7ba5-4557-b26b-2ffd2c9e1258"), Description("The history collection object for data type SsoCustomGroup")]
	public class SsoCustomGroupHistories :  System.Collections.DictionaryBase 
	{
		IDictionary m_diction = null;
		Root m_Root = null;
		DataObjectBase m_Parent = null;
		
		/// <summary>
		/// DictionaryBase implements IDictionary explicitly, so the class keeps itself as an
		/// IDictionary. Adds go through the base class's Hashtable and hooks.
		/// </summary>
		internal SsoCustomGroupHistories(Root root)
		{
			m_diction = this;	
			m_Root = root;
		}

		/// <summary>
		/// Tests if the member with the long/Key key is contained in this collection.
		/// </summary>
		/// <param name="key"></param>
		/// <returns>Returns true if this collection contains a member with the key.</returns>
		[DispId(50000), Description("Tests if the member with the long/Key key is contained in this collection.")]
		public new bool Contains(long key)
		{
				return m_diction.Contains(key);
		}

		/// <summary>
		/// This method is empty and does nothing. It prevents from being executed.
		/// </summary>
		[DispId(50001),Description("This method is empty and does nothing. It prevents from being executed.")]
		public new void Clear()
		{
		}	
	      /// <summary>
		/// Make sure the collection has been inialized with this objtect only
		/// </summary>
		[DispId(50002), Description("Init the collection with the object related to the parent only")]
		public void Init(DataObjectBase Parent)
		{
			try
			{
				// A null Parent keeps the parent from an earlier Init. If none was ever set,
				// loading fails and the error is wrapped below.
				if (Parent != null)
					m_Parent = Parent;
				InitializeCollection();
			}
			catch (Exception Exc)
			{
				throw new COMTreeException(Exc);
			}
		}
		
		protected virtual bool InitializeCollection() 
		{
			// Members load only while the collection is empty, so a later Init with another parent
			// keeps the first parent's versions. Clear does nothing.
			if (Count == 0)
			{
				GetMembers();
				return true;
			}
			return false;
		}
		
		private void GetMembers()
		{
			// retrieve from kdb to this collection
			try
			{
				DataTable dtbl;
					// The parent's identification is upper-cased before the query, so the lookup
					// ignores how the caller cased it.
					dtbl = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				
				SsoCustomGroupHistory Obj;
				foreach(DataRow row in dtbl.Rows)
				{
					Obj = this.CreateMember(row);
					if (Obj != null)
						AddMemberToCollection(Obj);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		
		internal void AddMemberToCollection(SsoCustomGroupHistory Obj)
		{
			// The version number is the key. A duplicate StampVersion makes Hashtable.Add throw
			// ArgumentException.
			m_diction.Add(Obj.StampVersion, Obj);
		}
		/// <summary>
		/// Returns a SsoCustomGroupHistory by index. Returns null if no SsoCustomGroupHistory with the given index was found.
		/// </summary>
		/// <param name="Index"></param>
		/// <returns></returns>
		[DispId(50010), Description("Returns a SsoCustomGroupHistory by index. Returns null if no SsoCustomGroupHistory with the given index was found.")]
		public SsoCustomGroupHistory Item(int index)
		{			
			// The position counts Hashtable enumeration order, not version order. An index out of
			// range returns null.
			int i= -1;
			SsoCustomGroupHistory ret= null;
			SsoCustomGroupHistoriesEnumerator enr = this.GetEnumerator();

			while(enr.MoveNext())
			{
				i++;
				ret = enr.Current;	
				if  (i == index)
				{
					return ret;						
				}			
			}						
			return null;
		}
		
		private SsoCustomGroupHistoriesEnumerator GetEnumerator()
		{
			return new SsoCustomGroupHistoriesEnumerator(base.GetEnumerator());
		}
		/// <summary>
		/// Returns a SsoCustomGroupHistory by time stamp.Returns null if no SsoCustomGroupHistory with the correct timestamp was found.
		/// </summary>
		/// <param name="Index"></param>
		/// <returns></returns>
		[DispId(50011), Description("Returns a SsoCustomGroupHistory by time stamp.Returns null if no SsoCustomGroupHistory with the correct timestamp was found.")]
		public SsoCustomGroupHistory ItemByTime(System.DateTime Index)
		{						
			return TimeStamp(Index);
		}

		private SsoCustomGroupHistory TimeStamp(System.DateTime TimeStamp)
		{			
			SsoCustomGroupHistory Obj = null;
			SsoCustomGroupHistoriesEnumerator enr = this.GetEnumerator();
			while(enr.MoveNext())
			{
				Obj = enr.Current;
				if  (Obj != null)
				{
					// DateTime.Equals compares ticks only and ignores Kind, so the stamp must
					// match exactly.
					if (Obj.StampTime.Equals(TimeStamp))
						return Obj;
				}
			}
			return null;
		}
		/// <summary>
		/// Returns a SsoCustomGroupHistory by version. Returns null if no SsoCustomGroupHistory with the given version was found.
		/// </summary>
		/// <param name="Version"></param>
		/// <returns></returns>
		[DispId(50012), Description("Returns a SsoCustomGroupHistory by version. Returns null if no SsoCustomGroupHistory with the given version was found.")]
		public SsoCustomGroupHistory GetHistoryByVersion(int Version)
		{			
			SsoCustomGroupHistory Obj = null;
			SsoCustomGroupHistoriesEnumerator enr = this.GetEnumerator();
			while(enr.MoveNext())
			{
				Obj = enr.Current;
				// This scans linearly and returns the first member whose StampVersion matches.
				if  (Obj.StampVersion == Version)
					return Obj;						
			}
			return null;
		}

		protected internal SsoCustomGroupHistory CreateMember(DataRow dr)
		{			
			SsoCustomGroupHistory Obj = new SsoCustomGroupHistory(m_Root, m_Parent);
			if (Obj != null)
				Obj.RefreshStamp(dr);
			return Obj;
		}

		public class SsoCustomGroupHistoriesEnumerator
		{
			System.Collections.IEnumerator baseEnumerator;

			public SsoCustomGroupHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public SsoCustomGroupHistory Current
			{
				// The cast throws InvalidCastException if any dictionary value is not this history
				// type.
				get => (SsoCustomGroupHistory)((System.Collections.DictionaryEntry)baseEnumerator.Current).Value;
			}
			
			public void Reset()
			{
                baseEnumerator.Reset();
			}
		}
	}

	/// <summary>
	/// This type supports the data model infrastructure and is not intended to be used by programmers.
	/// </summary>
	[ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Guid("bf0284ac-557b-4c19-a464-053b91875400"), Description("The history collection object for data type RegisterredRolePermission")]
	public class RegisterredRolePermissionHistories :  System.Collections.DictionaryBase 
	{
		IDictionary m_diction = null;
		Root m_Root = null;
		DataObjectBase m_Parent = null;
		
		/// <summary>
		/// DictionaryBase implements IDictionary explicitly, so the class keeps itself as an
		/// IDictionary. Adds go through the base class's Hashtable and hooks.
		/// </summary>
		internal RegisterredRolePermissionHistories(Root root)
		{
			m_diction = this;	
			m_Root = root;
		}

		/// <summary>
		/// Tests if the member with the long/Key key is contained in this collection.
		/// </summary>
		/// <param name="key"></param>
		/// <returns>Returns true if this collection contains a member with the key.</returns>
		[DispId(50000), Description("Tests if the member with the long/Key key is contained in this collection.")]
		public new bool Contains(long key)
		{
				return m_diction.Contains(key);
		}

		/// <summary>
		/// This method is empty and does nothing. It prevents from being executed.
		/// </summary>
		[DispId(50001),Description("This method is empty and does nothing. It prevents from being executed.")]
		public new void Clear()
		{
		}	
	      /// <summary>
		/// Make sure the collection has been inialized with this objtect only
		/// </summary>
		[DispId(50002), Description("Init the collection with the object related to the parent only")]
		public void Init(DataObjectBase Parent)
		{
			try
			{
				// A null Parent keeps the parent from an earlier Init. If none was ever set,
				// loading fails and the error is wrapped below.
				if (Parent != null)
					m_Parent = Parent;
				InitializeCollection();
			}
			catch (Exception Exc)
			{
				throw new COMTreeException(Exc);
			}
		}
		
		protected virtual bool InitializeCollection() 
		{
			// Members load only while the collection is empty, so a later Init with another parent
			// keeps the first parent's versions. Clear does nothing.
			if (Count == 0)
			{
				GetMembers();
				return true;
			}
			return false;
		}
		
		private void GetMembers()
		{
			// retrieve from kdb to this collection
			try
			{
				DataTable dtbl;
					// The parent's identification is upper-cased before the query, so the lookup
					// ignores how the caller cased it.
					dtbl = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				
				RegisterredRolePermissionHistory Obj;
				foreach(DataRow row in dtbl.Rows)
				{
					Obj = this.CreateMember(row);
					if (Obj != null)
						AddMemberToCollection(Obj);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
		
		internal void AddMemberToCollection(RegisterredRolePermissionHistory Obj)
		{
			// The version number is the key. A duplicate StampVersion makes Hashtable.Add throw
			// ArgumentException.
			m_diction.Add(Obj.StampVersion, Obj);
		}
		/// <summary>
		/// Returns a RegisterredRolePermissionHistory by index. Returns null if no RegisterredRolePermissionHistory with the given index was found.
		/// </summary>
		/// <param name="Index"></param>
		/// <returns></returns>
		[DispId(50010), Description("Returns a RegisterredRolePermissionHistory by index. Returns null if no RegisterredRolePermissionHistory with the given index was found.")]
		public RegisterredRolePermissionHistory Item(int index)
		{			
			// The position counts Hashtable enumeration order, not version order. An index out of
			// range returns null.
			int i= -1;
			RegisterredRolePermissionHistory ret= null;
			RegisterredRolePermissionHistoriesEnumerator enr = this.GetEnumerator();

			while(enr.MoveNext())
			{
				i++;
				ret = enr.Current;	
				if  (i == index)
				{
					return ret;						
				}			
			}						
			return null;
		}
		
		private RegisterredRolePermissionHistoriesEnumerator GetEnumerator()
		{
			return new RegisterredRolePermissionHistoriesEnumerator(base.GetEnumerator());
		}
		/// <summary>
		/// Returns a RegisterredRolePermissionHistory by time stamp.Returns null if no RegisterredRolePermissionHistory with the correct timestamp was found.
		/// </summary>
		/// <param name="Index"></param>
		/// <returns></returns>
		[DispId(50011), Description("Returns a RegisterredRolePermissionHistory by time stamp.Returns null if no RegisterredRolePermissionHistory with the correct timestamp was found.")]
		public RegisterredRolePermissionHistory ItemByTime(System.DateTime Index)
		{						
			return TimeStamp(Index);
		}

		private RegisterredRolePermissionHistory TimeStamp(System.DateTime TimeStamp)
		{			
			RegisterredRolePermissionHistory Obj = null;
			RegisterredRolePermissionHistoriesEnumerator enr = this.GetEnumerator();
			while(enr.MoveNext())
			{
				Obj = enr.Current;
				if  (Obj != null)
				{
					// DateTime.Equals compares ticks only and ignores Kind, so the stamp must
					// match exactly.
					if (Obj.StampTime.Equals(TimeStamp))
						return Obj;
				}
			}
			return null;
		}
		/// <summary>
		/// Returns a RegisterredRolePermissionHistory by version. Returns null if no RegisterredRolePermissionHistory with the given version was found.
		/// </summary>
		/// <param name="Version"></param>
		/// <returns></returns>
		[DispId(50012), Description("Returns a RegisterredRolePermissionHistory by version. Returns null if no RegisterredRolePermissionHistory with the given version was found.")]
		public RegisterredRolePermissionHistory GetHistoryByVersion(int Version)
		{			
			RegisterredRolePermissionHistory Obj = null;
			RegisterredRolePermissionHistoriesEnumerator enr = this.GetEnumerator();
			while(enr.MoveNext())
			{
				Obj = enr.Current;
				// This scans linearly and returns the first member whose StampVersion matches.
				if  (Obj.StampVersion == Version)
					return Obj;						
			}
			return null;
		}

		protected internal RegisterredRolePermissionHistory CreateMember(DataRow dr)
		{			
			RegisterredRolePermissionHistory Obj = new RegisterredRolePermissionHistory(m_Root, m_Parent);
			if (Obj != null)
				Obj.RefreshStamp(dr);
			return Obj;
		}

		public class RegisterredRolePermissionHistoriesEnumerator
		{
			System.Collections.IEnumerator baseEnumerator;

			public RegisterredRolePermissionHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public RegisterredRolePermissionHistory Current
			{
				// The cast throws InvalidCastException if any dictionary value is not this history
				// type.
				get => (RegisterredRolePermissionHistory)((System.Collections.DictionaryEntry)baseEnumerator.Current).Value;
			}
			
			public void Reset()
			{
                baseEnumerator.Reset();
			}
		}
	}
}
