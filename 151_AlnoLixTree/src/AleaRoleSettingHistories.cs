/*
 * Loads and holds the history records of one parent object, keyed by each record's StampVersion.
 * Init stores the root and the parent, then fills the collection from the root's data layer only
 * while it is empty. Each returned row becomes a member through the root's factory. Lookups by
 * position, by stamp time and by version all walk the entries through the nested enumerator, which
 * unwraps each DictionaryEntry to its history value.
 */
using System;
using System.Collections;
using System.Data;


namespace AlnoLix.Tree
{
	//Clase coleccion de AleaRoleSettingHistory
	public class AleaRoleSettingHistories: System.Collections.DictionaryBase
	{
		#region propiedades Basicas
		/// <summary>
		/// Points at this same instance typed as IDictionary, so Add and Contains go through
		/// DictionaryBase's explicit interface members into its inner hashtable.
		/// </summary>
		private System.Collections.IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;
		#endregion

		#region Constructores
		internal AleaRoleSettingHistories()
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
			// A null Parent keeps the earlier parent; GetMembers reads m_Parent, so the first call
			// needs a non-null one.
			if (Parent!=null)
				m_Parent=Parent;
			InitializeCollection();
		}
		#endregion

		#region Inicializadores

		protected virtual bool InitializeCollection()
		{
			// Loads only into an empty collection, so a repeated Init does not add the rows twice;
			// true means a load happened.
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
					
					AleaRoleSettingHistory objectMember;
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

		internal void AddMemberToCollection(AleaRoleSettingHistory Obj)
		{
			// Hashtable keys must be unique: a second member with the same StampVersion makes Add
			// throw and stops the load.
			m_diction.Add(Obj.StampVersion,Obj);
		}

		#endregion
		#region Prpiedades

		public AleaRoleSettingHistory this[int index] 
		{
			get 
			{
					// Walks entries in hashtable order, which is not load order. i starts at -1,
					// so index 0 returns the first entry visited, and a negative or too-large
					// index returns null.
					int i=-1;
					AleaRoleSettingHistory Obj=null;
					AleaRoleSettingHistoriesEnumerator ObjEnumerator=GetEnumerator();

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

		private AleaRoleSettingHistoriesEnumerator GetEnumerator()
		{
			return new AleaRoleSettingHistoriesEnumerator(base.GetEnumerator());
		}
			
		public class AleaRoleSettingHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public AleaRoleSettingHistoriesEnumerator(IEnumerator baseEnum) 
			{
				this.baseEnumerator = baseEnum;
			}
			
			public bool MoveNext() 
			{
				return (baseEnumerator.MoveNext());
			}

			public AleaRoleSettingHistory Current 
			{
				get 
				{
					object obj=baseEnumerator.Current;
					return (AleaRoleSettingHistory)((System.Collections.DictionaryEntry)obj).Value;
				}
			}
			
			public void Reset()
			{
				baseEnumerator.Reset();					
			}
		}
		
		public AleaRoleSettingHistory this[DateTime Index] 
		{
			get 
			{
				return TimeStamp(Index);
			}
		}

		private AleaRoleSettingHistory TimeStamp(DateTime TimeStamp) 
		{
			AleaRoleSettingHistory action=null;
			AleaRoleSettingHistoriesEnumerator ObjEnumerator=GetEnumerator();
			while(ObjEnumerator.MoveNext())
			{
				action = ObjEnumerator.Current;
				if (action!=null)
					if (action.StampTime.Equals(TimeStamp))
						return action;
			}
			return null;
		}

		public AleaRoleSettingHistory GetHistoryByVersion(int Version)
		{
			AleaRoleSettingHistory action=null;
			AleaRoleSettingHistoriesEnumerator ObjEnumerator=GetEnumerator();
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
		protected internal AleaRoleSettingHistory CreateMember(DataRow dr)
		{
			AleaRoleSettingHistory m=m_Root.Factory.CreateAleaRoleSettingHistory(m_Root,m_Parent);
			if (m!=null)
				m.RefreshStamp(dr);
			return m;
		}
		#endregion
	}
}
