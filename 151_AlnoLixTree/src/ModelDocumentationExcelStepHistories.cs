using System;
using System.Collections;
using System.Data;

namespace AlnoLix.Tree
{

	/// <summary>
	/// Coleccion de historicos de ModelDocumentationExcelStep
	/// </summary>
    public class ModelDocumentationExcelStepHistories : DictionaryBase
	{

        /// <summary>
        /// The collection itself viewed as IDictionary, so Add and Contains go to the typed
        /// key/value storage of DictionaryBase.
        /// </summary>
        private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

        /// <summary>
        /// Empty until Init is called; the indexers and lookups return null before that.
        /// </summary>
        internal ModelDocumentationExcelStepHistories()
		{
			m_diction = this;
		}

		#region miembros de Icollection

		/// <summary>
		/// Regresa si la Coleccion contiene un objeto
		/// </summary>
		/// <param name="key">Id del elemento a buscar</param>
		/// <returns>True si el elemento existe, False si no existe</returns>
		public bool Contains(long key)
		{
			// Keys are the StampVersion values added in AddMemberToCollection, so the key must box
			// to the same type as StampVersion or it never matches.
			return m_diction.Contains(key);
		}

		/// <summary>
		/// No realiza ninguna accion
		/// </summary>
		public void Clear()
		{
		}

		#endregion

		#region miembros de IMemberCollection

		/// <summary>
		/// inicializa los valores de la coleccion de historicos
		/// </summary>
		/// <param name="root"></param>
		/// <param name="Parent"></param>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;

			// A null Parent keeps any previous parent, and with none set GetMembers fails on
			// m_Parent.
			if (Parent != null)
			{
				m_Parent= Parent;
			}
			InitializeCollection();

		}


		/// <summary>
		/// Loads only while the collection is empty, so a second Init never reloads or duplicates
		/// rows; returns true only when a load was attempted.
		/// </summary>
		protected virtual bool InitializeCollection()
		{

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
				// Every row from the data store becomes one history member; the parent
				// identification is upper-cased before the query.
				DataTable tabla = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());

                ModelDocumentationExcelStepHistory member;

				foreach (DataRow dr in tabla.Rows)
				{
					member = CreateMember(dr);
					if (member != null)
					{
						// Members the factory returns as null are skipped rather than stored.
						AddMemberToCollection(member);
					}
				}
			}
			catch (Exception ex)
			{
				// Rethrowing this way resets the stack trace to this method.
				throw ex;
			}
		}


        /// <summary>
        /// Two members with the same StampVersion make Add throw ArgumentException, which aborts
        /// the rest of the load.
        /// </summary>
        internal void AddMemberToCollection(ModelDocumentationExcelStepHistory Obj)
		{
			//---se inserta en el Diccionario con StampVersion como llave
			m_diction.Add(Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Regresa el objeto en la posicion de la coleccion
		/// </summary>
		/// <param name="index">Posicion de la coleccion</param>
		/// <returns>	El Objeto en la posicion requerida</returns>
        public ModelDocumentationExcelStepHistory this[int index] //Indexador
		{
			// Position follows the enumeration order of the underlying Hashtable, not version or
			// load order, so an index is only stable while the contents stay the same.
			get
			{
				int numcont =-1;

                ModelDocumentationExcelStepHistory oModelDocumentationExcelStepHistory = null;
				//---se hace una enumeracion completa hasta encontrar el indice

                ModelDocumentationExcelStepHistoriesEnumerator enumerator = this.GetEnumerator();

				while (enumerator.MoveNext())
				{
					numcont++;
					oModelDocumentationExcelStepHistory = enumerator.Current;
					if (numcont == index)
						return oModelDocumentationExcelStepHistory;
				}

				// An index below zero or past the last member yields null, not an exception.
				return null;
			}
		}



		/// <summary>
		/// Regresa un enumerador de los elementos de la coleccion
		/// </summary>
		/// <returns>	El enumerador de la coleccion</returns>
        private ModelDocumentationExcelStepHistoriesEnumerator GetEnumerator()
		{
			// Llamar al enumerador de la clase base
            return new ModelDocumentationExcelStepHistoriesEnumerator(base.GetEnumerator());
		}

        /// <summary>
        /// Unwraps each DictionaryEntry so callers see the typed history value instead of the
        /// key/value pair.
        /// </summary>
        public class ModelDocumentationExcelStepHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

            public ModelDocumentationExcelStepHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

            public ModelDocumentationExcelStepHistory Current
			{
				get
				{
					object Elemento =  baseEnumerator.Current ;
                    return (ModelDocumentationExcelStepHistory)((DictionaryEntry)Elemento).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}


		/// <summary>
		/// Regresa el objeto historico por su fecha de registro
		/// </summary>
		/// <param name="Index">Fecha de registro</param>
		/// <returns>	El Objeto con la fecha requerida</returns>
        public ModelDocumentationExcelStepHistory this[DateTime Index]
		{
			get
			{
				return this.TimeStamp(Index);
			}
		}


		/// <summary>
		/// Buscar un objeto historico por su fecha de registro
		/// </summary>
		/// <param name="TimeStamp">Fecha de registro</param>
        /// <returns>El objeto historico</returns>
        private ModelDocumentationExcelStepHistory TimeStamp(DateTime TimeStamp)
		{
			//---se hace una enumeracion completa hasta encontrar el elemento
            ModelDocumentationExcelStepHistory oModelDocumentationExcelStepHistory = null;

            ModelDocumentationExcelStepHistoriesEnumerator enumerator = this.GetEnumerator();

			while (enumerator.MoveNext())
			{
                oModelDocumentationExcelStepHistory = enumerator.Current;
                if (oModelDocumentationExcelStepHistory != null)
				{
                    // DateTime.Equals compares ticks only, so the stamp must match to the tick;
                    // Kind is ignored.
                    if (oModelDocumentationExcelStepHistory.StampTime.Equals(TimeStamp))
                        return oModelDocumentationExcelStepHistory;
				}
			}
			return null;
		}


		/// <summary>
		/// Regresa el objeto histórico de la coleccion por medio de la versión
		/// </summary>
		/// <param name="Version">Version del historico</param>
		/// <returns>	El Objeto con la version requerida</returns>
        public ModelDocumentationExcelStepHistory GetHistoryByVersion(int Version)
		{

			//---se hace una enumeracion completa hasta encontrar el elemento
            ModelDocumentationExcelStepHistory oModelDocumentationExcelStepHistory = null;

            ModelDocumentationExcelStepHistoriesEnumerator enumerator = this.GetEnumerator();

			while (enumerator.MoveNext())
			{
                oModelDocumentationExcelStepHistory = enumerator.Current;
                // Linear scan over all members; the first match is returned and null when none
                // matches.
                if (oModelDocumentationExcelStepHistory.StampVersion == Version)
					return oModelDocumentationExcelStepHistory;
			}

			return null;
		}
		#endregion miembros de IMemberCollection

		#region miembros de CreateMember
		/// <summary>
        /// Crea un objeto ModelDocumentationExcelStepHistory y lo retorna
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
        protected internal ModelDocumentationExcelStepHistory CreateMember(DataRow dr)
		{
            // The factory may return null, which the caller treats as "no member for this row".
            ModelDocumentationExcelStepHistory Member = m_Root.Factory.CreateModelDocumentationExcelStepHistory(m_Root, m_Parent);  
			if (Member != null)
			{
				// Only the stamp data is read here; RefreshStamp sets the StampVersion used as the
				// dictionary key.
				Member.RefreshStamp(dr);
			}
			return Member ;
		}
		

		
		
		#endregion miembros de CreateMember
	}

}
