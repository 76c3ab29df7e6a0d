/*
 * Loads and looks up the saved history entries of one parent data object, keyed by each entry's
 * StampVersion. Init records the parent and calls InitializeCollection, which fills the collection
 * only while it is empty. GetMembers asks Root.Data.SelectHistoryIDs for rows matching the
 * parent's object type and upper-cased identification, turns each row into a history object
 * through CreateMember, and adds it to the dictionary. The lookups by position, time stamp and
 * version all walk the same typed enumerator over the dictionary entries.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Data;
using System.Runtime.InteropServices;

namespace FendeZo
{
	[Description("The history collection object for data type RepositoryRolePermission")]
	[ComVisible(true)]
	[Guid("606e2fdf-205d-40d3-aa33-b22faa34992e")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class RepositoryRolePermissionHistories : DictionaryBase
	{
		/// <summary>
		/// Points at this instance, so adds and lookups go through DictionaryBase's IDictionary
		/// implementation.
		/// </summary>
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		internal RepositoryRolePermissionHistories(Root root)
		{
			m_diction = this;
			m_Root = root;
		}

		/// <summary>
		/// Tests if the member with the long/Key key is contained in this collection.
		/// </summary>
		[Description("Tests if the member with the long/Key key is contained in this collection.")]
		[DispId(50000)]
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		/// <summary>
		/// This method is empty and does nothing. It prevents from being executed.
		/// </summary>
		[Description("This method is empty and does nothing. It prevents from being executed.")]
		[DispId(50001)]
		public new void Clear()
		{
		}

		/// <summary>
		/// Init the collection with the object related to the parent only
		/// </summary>
		[Description("Init the collection with the object related to the parent only")]
		[DispId(50002)]
		public void Init(DataObjectBase  Parent)
		{
			// A null Parent keeps the parent from an earlier call, so a parent must have been
			// supplied at least once before loading.
			try{
				if (Parent != null)
					m_Parent = Parent;
				InitializeCollection();
			}
			catch (System.Exception ex){ throw new COMTreeException(ex);}
		}

		protected virtual bool InitializeCollection()
		{
			// Loading only when empty means a second Init does not add the same versions again,
			// which would otherwise throw on duplicate keys.
			if (this.Count == 0)
			{
				GetMembers();
				return true;
			}

			return false;
		}

		private void GetMembers()
		{
			try
			{
				// The parent's identification is passed upper-cased, so the query is built from
				// the upper-case form of the identifier.
				DataTable dt  = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper() );
				foreach (DataRow row in dt.Rows)
				{
					RepositoryRolePermissionHistory HistObj = CreateMember(row);
					if (HistObj != null)
						AddMemberToCollection(HistObj);
				}
			}
			catch (System.Exception ex){ throw ex;}
		}

		internal void AddMemberToCollection(RepositoryRolePermissionHistory Obj)
		{
			// The version is the key, so two rows with the same StampVersion make Add throw an
			// ArgumentException, which stops the load.
			m_diction.Add(Obj.StampVersion, Obj);
		}
		
		/// <summary>
		/// Returns a RepositoryRolePermissionHistory by index. Returns null if no RepositoryRolePermissionHistory with the given index was found.
		/// </summary>
		[Description("Returns a RepositoryRolePermissionHistory by index. Returns null if no RepositoryRolePermissionHistory with the given index was found.")]
		[DispId(50010)]
		public RepositoryRolePermissionHistory Item(int index)
		{
			// The index is zero-based over the dictionary's enumeration order, which is hashtable
			// order, not insertion or version order; for example index 0 is the first entry
			// enumerated, and a negative index or one at or beyond Count returns null.
			int i = -1;
			RepositoryRolePermissionHistory Obj = null;
			RepositoryRolePermissionHistoriesEnumerator en = GetEnumerator();
			while (en.MoveNext())
			{
				i++;
				Obj = en.Current;
				if (i == index)
					return Obj;
			}
			return null;
			
		}

		private RepositoryRolePermissionHistoriesEnumerator GetEnumerator()
		{
			return new RepositoryRolePermissionHistoriesEnumerator(base.GetEnumerator());
		}

		/// <summary>
		/// Returns a RepositoryRolePermissionHistory by time stamp.Returns null if no RepositoryRolePermissionHistory with the correct timestamp was found.
		/// </summary>
		[Description("Returns a RepositoryRolePermissionHistory by time stamp.Returns null if no RepositoryRolePermissionHistory with the correct timestamp was found.")]
		[DispId(50011)]
		public RepositoryRolePermissionHistory ItemByTime(DateTime Index)
		{
			return TimeStamp(Index);
		}
		private RepositoryRolePermissionHistory TimeStamp(DateTime TimeStamp)
		{
			RepositoryRolePermissionHistory Obj = null;
			RepositoryRolePermissionHistoriesEnumerator en = GetEnumerator();
			while (en.MoveNext())
			{
				Obj = en.Current;
				if(Obj != null)
				{
					// Matches on StampTime's Equals, and the first match in enumeration order is
					// returned.
					if (Obj.StampTime.Equals(TimeStamp))
						return  Obj;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns a RepositoryRolePermissionHistory by version. Returns null if no RepositoryRolePermissionHistory with the given version was found.
		/// </summary>
		[Description("Returns a RepositoryRolePermissionHistory by version. Returns null if no RepositoryRolePermissionHistory with the given version was found.")]
		[DispId(50012)]
		public RepositoryRolePermissionHistory GetHistoryByVersion(int Version)
		{
			RepositoryRolePermissionHistory Obj = null;
			RepositoryRolePermissionHistoriesEnumerator en = GetEnumerator();
			while (en.MoveNext())
			{
				Obj = en.Current;
				// Versions are the dictionary keys, so at most one entry can match.
				if (Obj.StampVersion == Version)
					return  Obj;
			}
			return null;
		}

		protected internal RepositoryRolePermissionHistory CreateMember(DataRow dr)
		{
			// Each entry is bound to the same root and parent as the collection and then filled
			// from its row by RefreshStamp.
			RepositoryRolePermissionHistory HistObj = new RepositoryRolePermissionHistory(m_Root, m_Parent);
			if (HistObj != null)
			{
				HistObj.RefreshStamp(dr);
				
			}
			return HistObj;
		}

		public class RepositoryRolePermissionHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public RepositoryRolePermissionHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public RepositoryRolePermissionHistory Current
			{
				get
				{
		
					// Each entry of the underlying dictionary enumerator is a DictionaryEntry
					// whose Value is the history object.
					object o = (DictionaryEntry)baseEnumerator.Current;
					return (RepositoryRolePermissionHistory)(((DictionaryEntry)o).Value);
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

	}
}
