/*
 * Holds the history entries of one parent object, keyed by StampVersion. Init stores the Root and
 * the parent. If the collection is empty, GetMembers reads the parent's rows through
 * Root.Data.SelectHistoryIDs, creates each entry with Root.Factory, fills its stamp and adds it.
 * Lookups by position, by exact StampTime or by version all walk one enumerator that unwraps the
 * DictionaryEntry values.
 */
using System;
using System.Data;
using System.Collections;
using AlnoLix.Resource;
using AlnoLix.LogAPI;
using AlnoLix.ServerConnect;
namespace AlnoLix.Tree
{
	#region ModelStoredProcedureParameterHistories
	public class ModelStoredProcedureParameterHistories : DictionaryBase 
	{
		/// <summary>
		/// Points at this object as IDictionary, so Add and Contains go through DictionaryBase's
		/// IDictionary members on its inner table.
		/// </summary>
		private IDictionary m_diction;
	    private Root m_Root;
	    private DataObjectBase m_Parent;
	    internal ModelStoredProcedureParameterHistories() 
		{
			m_diction = this;
		}

		public bool Contains(long key) 
		{
			return m_diction.Contains(key);
		}

		public void Clear() 
		{
		}
		/// <summary>
		/// Must be called before any lookup. A null Parent keeps the earlier m_Parent, and loading
		/// then dereferences it, so the first call needs a parent.
		/// </summary>
		public void Init(Root root,DataObjectBase Parent)
		{
			m_Root = root;
			if(Parent!=null)
			{
                m_Parent = Parent;
			}
		    InitializeCollection();		    
		}

		/// <summary>
		/// Loads only into an empty collection, so calling Init again does not reload; returns true
		/// when a load was run.
		/// </summary>
		protected virtual bool InitializeCollection()
		{	    
			if(Count==0)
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
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
				ModelStoredProcedureParameterHistory Obj;
				foreach(DataRow dr in dt.Rows)
				{
					Obj = CreateMember(dr);
					if(Obj!=null)
						AddMemberToCollection(Obj);
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			
		}
		
		#region Funciones de coleccion (Agregar, Eliminar y obtener item)
        /// <summary>
		///  Metodo para agregar un elemento a la colección
		/// </summary>		
		internal void AddMemberToCollection(ModelStoredProcedureParameterHistory Obj)
		{
            // A second entry with the same StampVersion makes Add throw ArgumentException, which
            // stops the load and keeps the entries already added.
            m_diction.Add(Obj.StampVersion,Obj);
		}
		
		
		/// <summary>
		/// Metodo para obtener el objeto deseado a partir de su indice
		///  en la colección
		/// </summary>		
		public ModelStoredProcedureParameterHistory this[int index]
		{
			// Walks entries in the dictionary's enumeration order, not load order: index 0 returns
			// the first entry met, and an index below 0, or at or past Count, returns null.
			get
			{	
				int i=-1;
				ModelStoredProcedureParameterHistory RetObj =null;
                ModelStoredProcedureParameterHistoriesEnumerator enumerator = GetEnumerator();
				while(enumerator.MoveNext())
				{
					i++;
					RetObj = enumerator.Current;
					if(i==index)
					{
						return RetObj;
					}
				}
				//Si llega a este punto no encontro nada(retorna null)
				return null;
			}

		}
        private ModelStoredProcedureParameterHistoriesEnumerator GetEnumerator()
        {
            return new ModelStoredProcedureParameterHistoriesEnumerator(base.GetEnumerator());
        }
		public class ModelStoredProcedureParameterHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public ModelStoredProcedureParameterHistoriesEnumerator(IEnumerator baseEnum)
			{
                baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
                return baseEnumerator.MoveNext();
			}
            public ModelStoredProcedureParameterHistory Current
			{
				get
				{
					object obj = baseEnumerator.Current;
                    return (ModelStoredProcedureParameterHistory)((DictionaryEntry)obj).Value;
				}
			}
			public void Reset()
			{
                baseEnumerator.Reset();
			}
		}
		/// <summary>
		/// Metodo para obtener el objeto deseado a partir de la fecha
		///  en la colección
		/// </summary>		
		public ModelStoredProcedureParameterHistory this[DateTime Index]
		{
			get
			{	
				return TimeStamp(Index);
			}

		}
		private ModelStoredProcedureParameterHistory TimeStamp(DateTime TimeStamp)
		{
			ModelStoredProcedureParameterHistory RetObj =null;
            ModelStoredProcedureParameterHistoriesEnumerator enumerator = GetEnumerator();
			while(enumerator.MoveNext())
			{
				RetObj = enumerator.Current;
				if(RetObj!=null)
				{
					// DateTime.Equals compares ticks, so the stamp must match exactly.
					if(RetObj.StampTime.Equals(TimeStamp))
					{
						return RetObj;
					}
				}
			}
			//Si llega a este punto no encontro nada(retorna null)
			return null;
		}
        /// <summary>
        /// Scans every entry instead of doing a key lookup; returns null when no StampVersion
        /// equals Version.
        /// </summary>
        public ModelStoredProcedureParameterHistory GetHistoryByVersion(int Version)
		{
			ModelStoredProcedureParameterHistory RetObj =null;
            ModelStoredProcedureParameterHistoriesEnumerator enumerator = GetEnumerator();
			while(enumerator.MoveNext())
			{
				RetObj = enumerator.Current;
				if(RetObj.StampVersion==Version)
				{
					return RetObj;
				}
			}
			//Si llega a este punto no encontro nada(retorna null)
			return null;
		}
		#endregion


		/// <summary>
        /// Metodo Interno : para crear un objeto ModelStoredProcedureParameterHistory a partir de Datarow
		/// </summary>		
		/// <param name="dr"></param>
		/// <returns></returns>
		protected internal ModelStoredProcedureParameterHistory CreateMember(DataRow dr)
		{
            ModelStoredProcedureParameterHistory  Obj=m_Root.Factory.CreateModelStoredProcedureParameterHistory(m_Root,m_Parent);
			if (Obj!=null)
			{
				// The stamp is filled before the entry is returned, because AddMemberToCollection
				// keys the entry by its StampVersion.
				Obj.RefreshStamp(dr);
			}
			return Obj;
		}	
	}
	#endregion   
}
