/*
 * Loads and holds the preferred-role history records of one parent, stored in the inner hashtable
 * under each record's StampVersion. Init records root and parent and triggers a load only when
 * nothing is held yet. The load asks the data layer for history rows matching the parent's
 * ObjectType and upper-cased identification, then builds one member per row through the factory.
 * Every lookup is a linear walk over the entries.
 */
using System;
using System.Collections;
using System.Data;


namespace AlnoLix.Tree
{
	//Clase coleccion de ApplicationBookingStorePreferredRoleHistory
	public class ApplicationBookingStorePreferredRoleHistories: System.Collections.DictionaryBase
	{
		#region propiedades Basicas
		/// <summary>
		/// The same object as an IDictionary, so Add and Contains reach DictionaryBase's explicit
		/// interface members.
		/// </summary>
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		#endregion

		#region Constructores
		internal ApplicationBookingStorePreferredRoleHistories()
		{
			m_diction = this;
		}
		#endregion

		#region Metodos
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		public void Clear()
		{
		}

		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root=root;
			// A null Parent leaves m_Parent as it was, and the load dereferences it, so the first
			// Init needs a real parent.
			if (Parent!=null)
				m_Parent=Parent;
			InitializeCollection();
		}
		#endregion

		#region Inicializadores

		protected virtual bool InitializeCollection()
		{
			// Count above zero means a load already ran, so nothing is reread and false is
			// returned.
			if (Count==0)
			{
				GetMembers();
				return true;
			}
			else
				return false;
		}
		
		private void GetMembers()
		{
				try{

					DataTable dt=m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
					
					ApplicationBookingStorePreferredRoleHistory objectMember;
					foreach (DataRow dr in dt.Rows)
					{
						objectMember= CreateMember(dr);
						if (objectMember!=null)
							AddMemberToCollection(objectMember);
					}
				}
				catch(Exception ex)
				{
					throw ex;
				}
			
			}

		internal void AddMemberToCollection(ApplicationBookingStorePreferredRoleHistory Obj)
		{
			// A duplicate StampVersion makes the hashtable's Add throw, which GetMembers rethrows.
			m_diction.Add(Obj.StampVersion,Obj);
		}

		#endregion
		#region Prpiedades

		public ApplicationBookingStorePreferredRoleHistory this[int index] 
		{
			get 
			{
					// Counts entries as they are enumerated. For index 1 the second entry visited
					// is returned; if the walk ends first, the result is null.
					int i=-1;
					ApplicationBookingStorePreferredRoleHistory Obj=null;
					ApplicationBookingStorePreferredRoleHistoriesEnumerator ObjEnumerator=GetEnumerator();

					while(ObjEnumerator.MoveNext())
					{
						i+=1;
						Obj=ObjEnumerator.Current;
						if (i==index)
							return Obj;
					}
					return null;
				}			
		}

		private ApplicationBookingStorePreferredRoleHistoriesEnumerator GetEnumerator()
		{
			return new ApplicationBookingStorePreferredRoleHistoriesEnumerator(base.GetEnumerator());
		}
			
		public class ApplicationBookingStorePreferredRoleHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public ApplicationBookingStorePreferredRoleHistoriesEnumerator(IEnumerator baseEnum) 
			{
				this.baseEnumerator = baseEnum;
			}
			
			public bool MoveNext() 
			{
				return (baseEnumerator.MoveNext());
			}

			public ApplicationBookingStorePreferredRoleHistory Current 
			{
				get 
				{
					object obj=baseEnumerator.Current;
					return (ApplicationBookingStorePreferredRoleHistory)((System.Collections.DictionaryEntry)obj).Value;
				}
			}
			
			public void Reset()
			{
				baseEnumerator.Reset();					
			}
		}
		
		public ApplicationBookingStorePreferredRoleHistory this[DateTime Index] 
		{
			get 
			{
				return TimeStamp(Index);
			}
		}

		private ApplicationBookingStorePreferredRoleHistory TimeStamp(DateTime TimeStamp) 
		{
			ApplicationBookingStorePreferredRoleHistory action=null;
			ApplicationBookingStorePreferredRoleHistoriesEnumerator ObjEnumerator=GetEnumerator();
			while(ObjEnumerator.MoveNext())
			{
				action = ObjEnumerator.Current;
				// Needs StampTime to equal the argument exactly, ticks included. The first match
				// in enumeration order wins, and null means none matched.
				if (action!=null)
					if (action.StampTime.Equals(TimeStamp))
						return action;
			}
			return null;
		}

		public ApplicationBookingStorePreferredRoleHistory GetHistoryByVersion(int Version)
		{
			ApplicationBookingStorePreferredRoleHistory action=null;
			ApplicationBookingStorePreferredRoleHistoriesEnumerator ObjEnumerator=GetEnumerator();
			while(ObjEnumerator.MoveNext())
			{
				action = ObjEnumerator.Current;
				if (action.StampVersion==Version)
					return action;
			}
			return null;
		}
		#endregion

		#region metodos Heredados
		protected internal ApplicationBookingStorePreferredRoleHistory CreateMember(DataRow dr)
		{
			// The factory builds the member from root and parent, then RefreshStamp gets the row.
			// AddMemberToCollection reads StampVersion only after this, and a null from the
			// factory skips the row.
			ApplicationBookingStorePreferredRoleHistory m=m_Root.Factory.CreateApplicationBookingStorePreferredRoleHistory(m_Root,m_Parent);
			if (m!=null)
				m.RefreshStamp(dr);
			return m;
		}
		#endregion
	}
}
