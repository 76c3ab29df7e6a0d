using System;
using System.Collections;

using System.Data;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection Class. Objects Contained are of Type VisualFrameworkHistory. config node AreaChangeHistory :: ChildObject
	/// </summary>
	/// <remarks>
	/// It is recommended, that only the owner of the collection access the object contained.
	/// This is to ensure proper validation using Rule, but more important is that
	/// Parent- Property &amp; OwnerIdentification must be reffered to the owning object.
	/// </remarks>
	public class VisualFrameworkHistories:DictionaryBase
	{

		/// <summary>
		/// The collection stores its members in its own DictionaryBase table through m_diction,
		/// keyed by StampVersion.
		/// </summary>
		internal VisualFrameworkHistories()
		{
			m_diction = this;
		}

		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		public void Clear()
		{ }

		/// <summary>
		/// A null Parent leaves any earlier parent in place. Loading only happens while the
		/// collection is empty, so calling Init again on a filled collection does not reload.
		/// </summary>
		public void Init(Root root,DataObjectBase Parent)
		{
			m_Root= root;
			if(Parent!=null)
			{
				m_Parent=Parent;
			}
			this.InitializeCollection();
		}
		protected virtual bool InitializeCollection()
		{
			if(this.Count ==0)
			{
				GetMembers();
				return true;
			}	//if
			return false;
		}
		private void  GetMembers()
		{
			try
			{
				// The parent's identification is upper-cased before the lookup, so rows are
				// matched on the upper-case form of the Guid string.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
				VisualFrameworkHistory TempObj;

				foreach(DataRow dr in dt.Rows)
				{
					// A row for which the factory returns null is skipped and not added.
					TempObj  = this.CreateMember(dr);	
					if(TempObj !=null)
					{
						this.AddMemberToCollection(TempObj);
					}
				}
			}
			catch(Exception err)
			{
				throw err;
			}
		}
		internal void AddMemberToCollection(VisualFrameworkHistory Obj)
		{
		    // Two histories with the same StampVersion make Add throw, because the dictionary key
		    // must be unique.
		    m_diction.Add(Obj.StampVersion,Obj);
		}

		/// <summary>Returns the member at the given position of the enumeration</summary>
		public VisualFrameworkHistory this[int index]
		{
			get
			{
				// The position follows the dictionary's enumeration order, not version or time
				// order. An index that is negative or past the end gives null.
				int i=-1;
				VisualFrameworkHistory  tmpobj = null;
				VisualFrameworkHistoriesEnumerator objEnum = this.GetEnumerator();
				while (objEnum.MoveNext())
				{
					i++;
					tmpobj = objEnum.Current;
					if(i==index)
						return tmpobj;
				}
				return null;
				
			}//get
		}
		private VisualFrameworkHistoriesEnumerator GetEnumerator()
		{
			return new VisualFrameworkHistoriesEnumerator( base.GetEnumerator());
		}
		
		/// <summary>Searches Collection by Timestamp</summary>
		public VisualFrameworkHistory this[DateTime Index]
		{
			get{return this.TimeStamp(Index);}
		}

		/// <summary>
		/// The first member whose StampTime equals the argument exactly is returned, so a DateTime
		/// that differs only by ticks finds nothing.
		/// </summary>
		private VisualFrameworkHistory TimeStamp(DateTime TimeStamp)
		{
			VisualFrameworkHistory tmp = null;
			VisualFrameworkHistoriesEnumerator objEnum = this.GetEnumerator();
				while (objEnum.MoveNext())
				{
					tmp = objEnum.Current;
					if(tmp !=null)
					{
					    if(tmp.StampTime.Equals(TimeStamp))
							return tmp;
					}//if(tmp !=null)
				}//while
				return null;			
		}	

		/// <summary>Searches Collection by StampVersion</summary>
		public VisualFrameworkHistory GetHistoryByVersion(int Version)
		{
			VisualFrameworkHistory tmp = null;
			VisualFrameworkHistoriesEnumerator objEnum = this.GetEnumerator();
			while (objEnum.MoveNext())
			{
				tmp = objEnum.Current;
				// Unlike the timestamp search, there is no null check here, so a null value in the
				// dictionary would throw.
				if(tmp.StampVersion == Version)
					return tmp;
			}
			return null;			
		}		
		
	
		public class VisualFrameworkHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			public VisualFrameworkHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator=baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			public VisualFrameworkHistory Current
			{
				get{
					object TempObj;
					TempObj  = baseEnumerator.Current;
					// Every entry of the base dictionary enumeration is a DictionaryEntry whose
					// Value is cast to VisualFrameworkHistory.
					return (VisualFrameworkHistory)((DictionaryEntry)TempObj).Value;
				}
				
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
		//Intrinsic classMembers
		//Required Overrides
		protected internal VisualFrameworkHistory CreateMember(DataRow dr)
		{
			VisualFrameworkHistory tmp = m_Root.Factory.CreateVisualFrameworkHistory(m_Root,m_Parent);
			//Dictionary key is now added at each  "AddMemberToCollection" 
			if(tmp != null)
			{
				tmp.RefreshStamp(dr);
			}
			return tmp;
		}

		//Vars
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		//End Class;
	}
}
