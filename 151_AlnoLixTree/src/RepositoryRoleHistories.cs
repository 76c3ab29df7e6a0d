using System.Collections;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Version history of a repository role, keyed by StampVersion and filled from the database
    /// when Init is called on an empty collection.
    /// </summary>
    public class RepositoryRoleHistories : DictionaryBase
    {

        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal RepositoryRoleHistories()
        {
            m_diction = this;
        }

        /// <summary>
        /// Method contains
        /// </summary>
        /// <param name="key">Chiave di ricerca</param>
        /// <returns>Restituisce true se la chiave di ricerca è contenuta all’interno della Collezzione</returns>
        public bool Contains(long key)
        {
            // Keys are added as StampVersion values, so the boxed key must have the same type as
            // StampVersion to be found.
            return m_diction.Contains(key);
        }

        /// <summary>
        /// Method Clear
        /// </summary>
        /// <remarks>Esegue il Clear all’ interno della Collection</remarks>
        public void Clear()
        {
            // Does nothing, so the loaded entries remain and InitializeCollection will not reload
            // them.
            return;
        }

        /// <summary>
        /// Method Init
        /// </summary>
        /// <param name="root">istanza root</param>
        /// <param name="Parent">riferimento collezione</param>
        /// <remarks>Inizializza la Collection</remarks>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            // A null Parent keeps any earlier parent; if there was none, GetMembers fails on
            // m_Parent.
            if (Parent != null)
            {
                m_Parent = Parent;
            }
            InitializeCollection();
        }

        #region Internal Methods

        /// <summary>
        /// Method InitializeCollection
        /// </summary>
        /// <returns>True se non trova oggetto nella Collection</returns>
        /// <remarks>Inizializza tutto e su esso…</remarks>
        protected virtual bool InitializeCollection()
        {
            // Loads only when the collection is empty, so repeated Init calls do not add entries
            // twice.
            if (this.Count == 0)
            {
                GetMembers();
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Method GetMemebers
        /// </summary>
        /// <remarks>Prende tutti gli elementi della Collection</remarks>
        private void GetMembers()
        {
            try
            {
                // History rows are selected by the parent's object type and its ID in upper case.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                //poi carica gli elementi che trova nella collection
                foreach (DataRow dr in dt.Rows)
                {
                    RepositoryRoleHistory Obj = CreateMember(dr);
                    if (Obj != null)
                    {
                        AddMemberToCollection(Obj);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // "throw ex" replaces the original stack trace with this location.
                throw ex;
            }

        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Method AddMemberToCollection
        /// </summary>
        /// <param name="Obj">dati di un Object</param>
        /// <remarks>Aggiunge un Object dentro la Collection</remarks>
        internal void AddMemberToCollection(RepositoryRoleHistory Obj)
        {
            // A duplicate StampVersion throws ArgumentException and stops the load part way
            // through.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Proprieties this
        /// </summary>
        /// <param name="index">indice di ricerca</param>
        /// <returns>Restituisce un oggetto passato tramite l’indice</returns>
        public RepositoryRoleHistory this[int index]
        {
            // Position follows the Hashtable's internal order, not version order; the walk is
            // linear and an index out of range returns null.
            get
            {
                int i = -1;
                RepositoryRoleHistory Obj = null;
                RepositoryRoleHistoriesEnumerator enumerator = GetEnumerator();
                while (enumerator.MoveNext())
                {
                    i = i + 1;
                    Obj = enumerator.Current;
                    if (i == index)
                    {
                        return Obj;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Method GetEnumerator
        /// </summary>
        /// <returns>Restituisce un Enumeratore custom specifico per l’object</returns>
        private RepositoryRoleHistoriesEnumerator GetEnumerator()
        {
            return new RepositoryRoleHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Proprieties this
        /// </summary>
        /// <param name="Index">indice di ricerca</param>
        /// <returns>Restituisce un oggetto passato tramite l’indice</returns>
        public RepositoryRoleHistory this[System.DateTime Index]
        {
            get { return TimeStamp(Index); }
        }

        /// <summary>
        /// Method Timestamp
        /// </summary>
        /// <param name="TimeStamp">dato di ricerca</param>
        /// <returns>Restituisce un elemento mediante il timestamp cercato.</returns>
        private RepositoryRoleHistory TimeStamp(System.DateTime TimeStamp)
        {
            RepositoryRoleHistory Ris = null;
            RepositoryRoleHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                Ris = enumerator.Current;
                if (Ris != null)
                {
                    // Only an exact DateTime match, ticks included, is found.
                    if (Ris.StampTime.Equals(TimeStamp))
                    {
                        return Ris;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Method GetHistoryByVersion
        /// </summary>
        /// <param name="Version">Dato di ricerca</param>
        /// <returns>Restituisce un elemento mediante l’indice cercato.</returns>
        public RepositoryRoleHistory GetHistoryByVersion(int Version)
        {
            RepositoryRoleHistory Ris = null;
            RepositoryRoleHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                Ris = enumerator.Current;
                // No null check here, unlike TimeStamp.
                if (Ris.StampVersion == Version)
                {
                    return Ris;
                }
            }
            return null;
        }

        #endregion

        #region Protected And Internal Methods

        /// <summary>
        /// Method CreateMember
        /// </summary>
        /// <param name="dr">dati Object</param>
        /// <returns>restituisce dentro il RepositoryRoleHistory, l’elemento creato</returns>
        /// <remarks>Crea dei dati all’intero della Collection</remarks>
        protected internal RepositoryRoleHistory CreateMember(DataRow dr)
        {
            // A null item from the factory is returned as is and skipped by the caller.
            RepositoryRoleHistory item = m_Root.Factory.CreateRepositoryRoleHistory(m_Root, m_Parent);
            if ((item != null))
            {
                item.RefreshStamp(dr);
            }
            return item;
        }

        #endregion

        #region RepositoryRoleHistoriesEnumerator

        public class RepositoryRoleHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public RepositoryRoleHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            /// <summary>
            /// Method MoveNext
            /// </summary>
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            /// <summary>
            /// Proprieties Current
            /// </summary>
            public RepositoryRoleHistory Current
            {
                get
                {
                    object item = baseEnumerator.Current;
                    // Hashtable entries are DictionaryEntry values; the history object is in
                    // Value.
                    return ((RepositoryRoleHistory)((DictionaryEntry)item).Value);
                }
            }

            /// <summary>
            /// Method Reset
            /// </summary>
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
        #endregion

    }
}
