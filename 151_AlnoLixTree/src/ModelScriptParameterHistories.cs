using System;
using System.Data;
using System.Collections;
using AlnoLix.Resource;
using AlnoLix.LogAPI;
using AlnoLix.ServerConnect;
namespace AlnoLix.Tree
{
	#region ModelScriptParameterHistories
	/// <summary>
	/// Keyed by StampVersion, one entry per version; enumeration follows hash order, so positions
	/// are not sorted by version.
	/// </summary>
	public class ModelScriptParameterHistories : DictionaryBase 
	{
		private IDictionary m_diction;
	    private Root m_Root;
	    private DataObjectBase m_Parent;
	    internal ModelScriptParameterHistories() 
		{
			// Calls go through the explicit IDictionary members so DictionaryBase's hooks and
			// checks run.
			m_diction = this;
		}

		public bool Contains(long key) 
		{
			return m_diction.Contains(key);
		}

		/// <summary>
		/// This hides the base Clear and removes nothing.
		/// </summary>
		public void Clear() 
		{
		}
		public void Init(Root root,DataObjectBase Parent)
		{
			m_Root = root;
			if(Parent!=null)
			{
                m_Parent = Parent;
			}
		    InitializeCollection();		    
		}

		protected virtual bool InitializeCollection()
		{	    
			// An already filled collection is left as is, so Init can run again without
			// duplicates.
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
				// The parent must be set before this runs; Init only assigns it when it is not
				// null.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
				ModelScriptParameterHistory Obj;
				foreach(DataRow dr in dt.Rows)
				{
					Obj = CreateMember(dr);
					if(Obj!=null)
						AddMemberToCollection(Obj);
				}
			}
			catch(Exception ex)
			{
				// "throw ex" discards the original stack trace.
				throw ex;
			}
			
		}
		
		#region Funciones de coleccion (Agregar, Eliminar y obtener item)
        /// <summary>
		///  Metodo para agregar un elemento a la colección
		/// </summary>		
		internal void AddMemberToCollection(ModelScriptParameterHistory Obj)
		{
            // A repeated StampVersion throws ArgumentException and stops loading the remaining
            // rows.
            m_diction.Add(Obj.StampVersion,Obj);
		}
		
		
		/// <summary>
		/// Metodo para obtener el objeto deseado a partir de su indice
		///  en la colección
		/// </summary>		
		public ModelScriptParameterHistory this[int index]
		{
			get
			{	
				// Position is counted from 0 in enumeration order; out of range returns null.
				int i=-1;
				ModelScriptParameterHistory RetObj =null;
                ModelScriptParameterHistoriesEnumerator enumerator = GetEnumerator();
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
        private ModelScriptParameterHistoriesEnumerator GetEnumerator()
        {
            return new ModelScriptParameterHistoriesEnumerator(base.GetEnumerator());
        }
		public class ModelScriptParameterHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public ModelScriptParameterHistoriesEnumerator(IEnumerator baseEnum)
			{
                baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
                return baseEnumerator.MoveNext();
			}
            public ModelScriptParameterHistory Current
			{
				get
				{
					object obj = baseEnumerator.Current;
                    return (ModelScriptParameterHistory)((DictionaryEntry)obj).Value;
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
		public ModelScriptParameterHistory this[DateTime Index]
		{
			get
			{	
				return TimeStamp(Index);
			}

		}
		/// <summary>
		/// Matching needs an exact DateTime, including ticks and Kind.
		/// </summary>
		private ModelScriptParameterHistory TimeStamp(DateTime TimeStamp)
		{
			ModelScriptParameterHistory RetObj =null;
            ModelScriptParameterHistoriesEnumerator enumerator = GetEnumerator();
			while(enumerator.MoveNext())
			{
				RetObj = enumerator.Current;
				if(RetObj!=null)
				{
					if(RetObj.StampTime.Equals(TimeStamp))
					{
						return RetObj;
					}
				}
			}
			//Si llega a este punto no encontro nada(retorna null)
			return null;
		}
        public ModelScriptParameterHistory GetHistoryByVersion(int Version)
		{
			ModelScriptParameterHistory RetObj =null;
            ModelScriptParameterHistoriesEnumerator enumerator = GetEnumerator();
			while(enumerator.MoveNext())
			{
				RetObj = enumerator.Current;
				// Unlike TimeStamp, there is no null check here, yet nulls are never added, so
				// every value is an object.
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
        /// Metodo Interno : para crear un objeto ModelScriptParameterHistory a partir de Datarow
		/// </summary>		
		/// <param name="dr"></param>
		/// <returns></returns>
		protected internal ModelScriptParameterHistory CreateMember(DataRow dr)
		{
            // A null from the factory is returned as is and the caller drops it.
            ModelScriptParameterHistory  Obj=m_Root.Factory.CreateModelScriptParameterHistory(m_Root,m_Parent);
			if (Obj!=null)
			{
				Obj.RefreshStamp(dr);
			}
			return Obj;
		}	
	}
	#endregion   
}
