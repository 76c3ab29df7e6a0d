using System.Collections;
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Holds one object's extended property values at one version, keyed by property name.
	/// </summary>
	public sealed class PropertiesHistory : DictionaryBase
	{
		//Internal reference Directory
		private IDictionary m_diction;
		#region Fields
		private Root m_Root;
		private AlnoLix.Tree.DataObjectBase m_Parent;
		private int m_Version;
		#endregion

		internal PropertiesHistory( Root root)
		{
			// m_diction points at this instance, so adds go through the IDictionary view of the
			// base dictionary.
			m_diction = this;

			m_Root = root;
		}

		// Keys are property name strings, so the long key is taken as the position the int indexer uses.
		public bool Contains(long key)
		{
			return key >= 0 && key < Count;
		}

		/// <summary>
		/// Clears the content of the collection 
		/// </summary>
		public void Clear()
		{
			base.Clear();
		}

		/// <summary>
		/// Inizializza, mediante il parametro Parent il valore della proprietà Parent.
		/// </summary>
		/// <param name="Parent"></param>
		public void Init(DataObjectBase Parent, int Version)
		{
			// Version is stored before loading because GetMembers queries by it.
			m_Version = Version;

			// A null Parent keeps the one set by an earlier call; with none, loading fails on
			// m_Parent.
			if (Parent != null)
			{
				this.m_Parent = Parent;
			}

			this.InitializeCollection();
		}

		/// <summary>
		/// Inizializzo la collezione dei membri, se è ancora vuota
		/// </summary>
		private bool InitializeCollection()
		{
			// Loads only when empty; call Clear first to reload for another version.
			if (Count == 0)
			{	
				this.GetMembers();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Carica i membri della collezione, uno per ogni colonna della storia delle proprietà estese
		/// </summary>
		private void GetMembers()
		{	

			try
			{
				// Only the first row is read; each column becomes one member named after the
				// column, with its value as a string.
				DataTable dt = m_Root.Data.SelectExtendedPropertyHistory(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper(), m_Version);
	
				if (dt != null && 
					dt.Rows.Count > 0)
				{
					PropertyHistory obj;
					for (int i=0; i<dt.Columns.Count; i++)
					{	
						obj = CreateMember(dt.Columns[i].ColumnName, dt.Rows[0][i].ToString());

						if (obj != null)
						{					
							this.AddMemberToCollection(obj);
						}					
					}
				}
			}
			catch(DWCoreDatabaseException e1)
			{
				// An unavailable version leaves the collection empty rather than failing; every
				// other database error is rethrown.
				if(e1.ErrorType != DWCoreDatabaseExceptionType.ELogExtended_UnavailableVersion)
				{
					throw e1;	
				}
			}
			catch(Exception e2)
			{
				throw e2;
			}
		}

		/// <summary>
		/// Aggiunge al Directory (_diction) il membro passato come parametro
		/// </summary>
		internal void AddMemberToCollection(PropertyHistory Obj)
		{
			// Keys are property names; a duplicate name throws ArgumentException from the
			// dictionary.
			this.m_diction.Add(Obj.PropertyName, Obj);
		}

		/// <summary>
		/// Restituisce il membro in posizione Index
		/// </summary>
		public PropertyHistory this[int Index]
		{
			// Walks the dictionary in enumeration order, which a hashtable does not tie to
			// insertion order; out-of-range indexes give null.
			get
			{
				int counter = -1;
				PropertyHistory dobj = null;
				PropertiesHistoryEnumerator eobj= this.GetEnumerator();

				while (eobj.MoveNext())
				{ 
					counter++;
					dobj = eobj.Current;
					if(counter == Index)	 
					{ 
						return dobj;

					} 
				}
				return null;
			}
		}
		private PropertiesHistoryEnumerator GetEnumerator()
		{
			return new PropertiesHistoryEnumerator(base.GetEnumerator());
		}

		public PropertyHistory this[string PropertyName]
		{
			// Match is case-insensitive through ToUpper, unlike Contains, which uses the
			// dictionary key as stored.
			get
			{
				if( PropertyName==null)
					return null;

				PropertyHistory reg = null;
				PropertiesHistoryEnumerator eobj = this.GetEnumerator();

				while (eobj.MoveNext())
				{ 
					reg = eobj.Current;
					if (reg != null && reg.PropertyName.ToUpper().Equals(PropertyName.ToUpper()))
					{ 
						return reg;
					} 
				}
				return null;
			}
		}

		internal PropertyHistory CreateMember(string ColumnName, string Value)
		{
			PropertyHistory res = new PropertyHistory (ColumnName, Value);
			return res;
		}

		#region PropertiesHistoryEnumerator
		/// <summary>
		/// Enumerator tipizzato della collezione, restituisce elementi di tipo PropertyHistory
		/// </summary>
		public class PropertiesHistoryEnumerator
		{
			IEnumerator baseEnumerator;
			public PropertiesHistoryEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			public PropertyHistory Current
			{
				get
				{
					object retVal = baseEnumerator.Current;
					return (PropertyHistory)(((DictionaryEntry)retVal).Value);
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion
	}

	/// <summary>
	/// Holds the list of earlier versions of an object, keyed by stamp version.
	/// </summary>
	public class VisualFrameworkTreeNodeActionHistories : DictionaryBase
	{
		//Internal reference Directory
		IDictionary m_diction;

		private Root m_Root;
		private DataObjectBase m_Parent = null;

		internal VisualFrameworkTreeNodeActionHistories() 
		{
			m_diction = this;
		}

		public bool Contains(Int64 key)
		{
			return key >= int.MinValue && key <= int.MaxValue && m_diction.Contains((int)key);
		}

		/// <summary>
		/// Clears the content of the collection 
		/// </summary>
		public void Clear()
		{
			base.Clear();
		}

		/// <summary>
		/// Inizializza la collezione dei membri per l'oggetto Parent
		/// </summary>
		/// <param name="Parent"></param>
		public void Init(Root root, AlnoLix.Tree.DataObjectBase Parent)
		{
			m_Root = root;
			// A null Parent keeps any parent set before; without one, loading fails.
			if (Parent != null)
			{
				this.m_Parent = Parent;
			}

			this.InitializeCollection();
		}

		/// <summary>
		/// Inizializzo la collezione dei membri, se è ancora vuota
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			if (Count == 0)
			{	
				this.GetMembers();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Carica i membri della collezione, uno per ogni versione della storia dell'oggetto Parent
		/// </summary>
		private void GetMembers()
		{	

			try
			{

				// One member is built per history row, each filled from that row by RefreshStamp.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());	
				VisualFrameworkTreeNodeActionHistory obj;
				foreach (DataRow dr in dt.Rows)
				{		
					obj = CreateMember(dr);
					if (obj != null)
					{					
						this.AddMemberToCollection(obj);
					}
				}
			}
			catch(Exception e1)
			{
				throw e1;
			}
		}

		/// <summary>
		/// Aggiunge al Directory (_diction) il membro passato come parametro
		/// </summary>
		internal void AddMemberToCollection(VisualFrameworkTreeNodeActionHistory Obj)
		{
			// Keys are stamp versions; two rows with the same version throw on add.
			m_diction.Add(Obj.StampVersion,Obj);
		}

		/// <summary>
		///  Restituisce il membro in posizione Index
		/// </summary>
		public VisualFrameworkTreeNodeActionHistory this[int index]
		{
			get
			{
				int counter = -1;
				VisualFrameworkTreeNodeActionHistory dobj = null;
				VisualFrameworkTreeNodeActionHistoriesEnumerator eobj = this.GetEnumerator();

				while (eobj.MoveNext())
				{ 
					counter++;
					dobj = eobj.Current;
					if (counter == index)	 
					{ 
						return dobj;
					} 
				}
				return null;
			}
		}

		#region Adhoc Queries
		private VisualFrameworkTreeNodeActionHistoriesEnumerator GetEnumerator()
		{
			return new VisualFrameworkTreeNodeActionHistoriesEnumerator(base.GetEnumerator());
		}

		public VisualFrameworkTreeNodeActionHistory this[DateTime Index]
		{
			get
			{
				return this.TimeStamp(Index);
			}
		}

		/// <summary>
		/// Returns the first entry whose stamp time equals the given one exactly, or null.
		/// </summary>
		private VisualFrameworkTreeNodeActionHistory TimeStamp(DateTime TimeStamp)
		{
			VisualFrameworkTreeNodeActionHistory reg = null;
			VisualFrameworkTreeNodeActionHistoriesEnumerator eobj= this.GetEnumerator();
			while (eobj.MoveNext())
			{ 
				reg = eobj.Current;
				if (reg != null)
				{
					if (reg.StampTime.Equals(TimeStamp))	
					{ 
						return reg;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Restituisce il membro con la versione indicata
		/// </summary>
		/// <param name="Version">La versione cercata</param>
		public VisualFrameworkTreeNodeActionHistory GetHistoryByVersion( int Version)
		{
			VisualFrameworkTreeNodeActionHistory reg = null;
			VisualFrameworkTreeNodeActionHistoriesEnumerator eobj= this.GetEnumerator();
			while (eobj.MoveNext())
			{ 
				reg = eobj.Current;
				{
					// Entries are not checked for null here, unlike the timestamp lookup.
					if (reg.StampVersion == Version)	
					{ 
						return reg;
					}
				}
			}
			return null;
		}
	
		#endregion

		protected internal VisualFrameworkTreeNodeActionHistory CreateMember(DataRow dr)
		{
			// The factory may return null, and then the row is skipped.
			VisualFrameworkTreeNodeActionHistory res = m_Root.Factory.CreateVisualFrameworkTreeNodeActionHistory(m_Root, this.m_Parent);
			if (res != null)
			{			
				res.RefreshStamp(dr);
			}

			return res;
		}

		#region VisualFrameworkTreeNodeActionHistoriesEnumerator
		/// <summary>
		/// Enumerator tipizzato della collezione, restituisce elementi di tipo VisualFrameworkTreeNodeActionHistory
		/// </summary>
		public class VisualFrameworkTreeNodeActionHistoriesEnumerator
		{
			IEnumerator baseEnumerator;
			public VisualFrameworkTreeNodeActionHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			public VisualFrameworkTreeNodeActionHistory Current
			{
				get
				{
					object retVal = baseEnumerator.Current;
					return (VisualFrameworkTreeNodeActionHistory)(((DictionaryEntry)retVal).Value);
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		

		#endregion
	}
}
