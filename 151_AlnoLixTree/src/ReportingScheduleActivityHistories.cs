using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;

namespace AlnoLix.Tree {
	/// <summary>
	/// Histórico dos ReportingActivitySchedule
	/// </summary>
	
	public class ReportingScheduleActivityHistories: DictionaryBase {
		
		#region Members
		private IDictionary m_diction; 
		private Root m_Root;
		private DataObjectBase m_Parent;
		#endregion

        #region Indexers
		/// <summary>
		/// Retorna a lista de histórcios a partir do indice definido
		/// </summary>
		/// <param name="index"></param>
		/// <returns>ReportingScheduleActivityHistory</returns>
        public ReportingScheduleActivityHistory this[int index]
		{
			// Lookup by position walks the dictionary each time, so it costs O(n). Hashtable order
			// is not version order, so index 0 is not necessarily the oldest entry. An index out
			// of range returns null.
			get
			{
				int intIdx = -1;
				ReportingScheduleActivityHistory obj = null;
				ReportingScheduleActivityHistoriesEnumerator itemEnum = GetEnumerator();
				while (itemEnum.MoveNext())
				{
					intIdx++;
					obj = itemEnum.Current;
					if (intIdx == index) { return obj; }
				}
				return null;
			}
		}
		#endregion

        #region Members
        internal ReportingScheduleActivityHistories()
        {
            // The collection stores its items in its own inner dictionary, through the IDictionary
            // view of itself.
            m_diction = this;
        }
		/// <summary>
		/// Verifica se a Coleção contém a chave GUID
		/// </summary>
		/// <param name="key"></param>
		/// <returns>whether key entry is included:true or false</returns>
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		/// <summary>
		/// This hides DictionaryBase.Clear and removes nothing, so entries already loaded stay in
		/// place and InitializeCollection does not reload them.
		/// </summary>
		public void Clear()
		{
		}
		/// <summary>
		/// Carrega as propriedades da classe
		/// </summary>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			
			// A null Parent keeps the previous parent. On a first Init with null, GetMembers fails
			// on m_Parent.
			if (Parent != null)
				m_Parent = Parent;
			
			InitializeCollection();
		}
		/// <summary>
		/// Carrega a coleção com os itens da Banco de dados
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			//Monta a lista caso nao esteja carregada
			if (this.Count == 0)
			{
				GetMembers();
				return true;
			}
			return false;
		}
		/// <summary>
		/// Pega os Membros do Banco de dados e colocas no dictionary
		/// </summary>
		private void GetMembers()
		{
			try{
				// History is selected by the parent's object type and its ID as upper-case text.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				ReportingScheduleActivityHistory obj;
				foreach (DataRow dr in dt.Rows){

					obj = CreateMember(dr);
					
					// The factory may return null for a row, and such rows are skipped.
					if (obj != null){
						AddMemberToCollection(obj);
					}
				}
			}
			catch (Exception ex) {
				// Rethrowing with "throw ex" resets the stack trace to this method.
				throw ex;
			}
		}
        /// <summary>
        /// Adiciona o membro na Dictionary
        /// </summary>
        /// <param name="Obj"></param>
        internal void AddMemberToCollection(ReportingScheduleActivityHistory Obj)
        {
            m_diction.Add(Obj.StampVersion, Obj);
        }
        #endregion

        #region Enumerator, Item, [] ... 
        /// <summary>
		/// Retorna um enumerator -Foreach
		/// </summary>
		/// <returns>ReportingScheduleActivityHistoriesEnumerator</returns>
        private ReportingScheduleActivityHistoriesEnumerator GetEnumerator()
        {
            return new ReportingScheduleActivityHistoriesEnumerator(base.GetEnumerator());
        }
        
		/// <summary>
        /// Encontra o ReportingScheduleActivityHistory a partir do Timestamp
        /// </summary>
        /// <param name="TimeStamp"></param>
        /// <returns>ReportingScheduleActivityHistory</returns>
        public ReportingScheduleActivityHistory this[DateTime Index]
        {
            get
            {
				return TimeStamp(Index);
            }
        }
        /// <summary>
        /// Retorna o ReportingScheduleActivityHistory a partir do StampTime
        /// </summary>
        /// <param name="TimeStamp"></param>
        /// <returns>ReportingScheduleActivityHistory</returns>
        private ReportingScheduleActivityHistory TimeStamp(DateTime TimeStamp)
        {
            ReportingScheduleActivityHistory obj = null;
            ReportingScheduleActivityHistoriesEnumerator itemEnum = GetEnumerator();
            while (itemEnum.MoveNext())
            {
                obj = itemEnum.Current;
                if(obj != null)
					if (obj.StampTime.Equals(TimeStamp))
					{
						return obj;
					}
			}
            return null;
        }
        /// <summary>
        /// Retorna o histórico a partir da versão
        /// </summary>
        /// <param name="Version">Número da Versão</param>
        /// <returns>AlnoLix.Tree.ReportingScheduleActivityHistory</returns>
        public ReportingScheduleActivityHistory GetHistoryByVersion(Int32 Version)
        {
            ReportingScheduleActivityHistory obj=null;
            ReportingScheduleActivityHistoriesEnumerator myEnum = GetEnumerator();
            while (myEnum.MoveNext())
            {   
                obj = myEnum.Current;
                // The dictionary is keyed by version, yet this looks up the version with a linear
                // scan.
                if (obj.StampVersion == Version)
                    return obj; 
            }
            return null;
        }
        #endregion

		#region Functions
		protected internal ReportingScheduleActivityHistory CreateMember(DataRow dr)
        {
            ReportingScheduleActivityHistory item = m_Root.Factory.CreateReportingScheduleActivityHistory(m_Root, m_Parent);
			if (item!= null)
				item.RefreshStamp(dr);
			return item;
		}
		#endregion
		
		#region My Enumerator class...
		/// <summary>
        /// Enumerador do Histórico
        /// </summary>
        public class ReportingScheduleActivityHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;
            /// <summary>
            /// Enumerador do Histórico
            /// </summary>
            /// <param name="baseEnum">Enumerador</param>
            public ReportingScheduleActivityHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
            /// <summary>
            /// Move a posição do histórico para o próximo item.
            /// </summary>
            /// <returns>Verdadeiro se o cursor se movimentou, falso se chegou ao final.</returns>
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            /// <summary>
            /// Itens do histórico
            /// </summary>
            public ReportingScheduleActivityHistory Current
            {
                get
                {
					Object oEnum = baseEnumerator.Current;
					// The base enumerator yields DictionaryEntry items, so Current is only valid
					// after MoveNext has returned true.
					DictionaryEntry myDE = (DictionaryEntry)oEnum;
						
					return (ReportingScheduleActivityHistory)myDE.Value;
				}
            }
            /// <summary>
            /// Retorna a posição do cursor a partir do início.
            /// </summary>
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
		#endregion
	}
	
	
}
