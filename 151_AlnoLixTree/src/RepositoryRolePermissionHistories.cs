using System.Collections;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Version history of a repository role permission, keyed by StampVersion and filled from the
    /// database when Init is called on an empty collection.
    /// </summary>
    public class RepositoryRolePermissionHistories : DictionaryBase
    {
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal RepositoryRolePermissionHistories()
        {
            // The typed methods reach the dictionary through its IDictionary view, which is this
            // same instance.
            m_diction = this;
        }

        /// <summary>
        /// Method Contains
        /// </summary>
        /// <param name="key">chiave di ricerca</param>
        /// <remarks>Verifica l’esistenza dell’elemento nella collezzione</remarks>
        public bool Contains(long key)
        {
            // Keys are added as the StampVersion value, so a long key matches only if StampVersion
            // is itself a long; a boxed int key never equals a boxed long.
            return m_diction.Contains(key);
        }

        /// <summary>
        /// Method Clear
        /// </summary>
        /// <remarks>Esegue il Clear all’ interno della Collection</remarks>
        public void Clear()
        {
            // Does nothing: the entries stay, and because InitializeCollection loads only when
            // Count is 0, a later Init does not reload.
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
            this.m_Root = root;
            // A null Parent leaves the previous parent in place; on a fresh instance m_Parent
            // stays null and GetMembers then throws NullReferenceException.
            if (Parent != null)
            {
                m_Parent = Parent;
            }

            this.InitializeCollection();
        }
        
        #region Internal Methods

        /// <summary>
        /// Method InitializeCollection
        /// </summary>
        /// <returns>True se non trova oggetto nella Collection</returns>
        /// <remarks>Inizializza tutto e su esso…</remarks>
        protected virtual bool InitializeCollection()
        {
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
                // History rows are selected by the parent's object type and by its ID written in
                // upper case.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                //poi carica gli elementi che trova nella collection
                foreach (DataRow dr in dt.Rows)
                {
                    RepositoryRolePermissionHistory Obj = CreateMember(dr);
                    if (Obj != null)
                    {
                        AddMemberToCollection(Obj);
                    }
                }

            }
            catch (System.Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this line.
                throw ex;
            }

        }

        #endregion

        #region internal Methods

        /// <summary>
        /// Method AddMemberToCollection
        /// </summary>
        /// <param name="Obj">dati di un Object</param>
        /// <remarks>Aggiunge un Object dentro la Collection</remarks>
        internal void AddMemberToCollection(RepositoryRolePermissionHistory Obj)
        {
            // Adding a second entry with the same StampVersion throws ArgumentException, which
            // aborts the rest of the load.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Proprieties this
        /// </summary>
        /// <param name="index">indice di ricerca</param>
        /// <returns>Restituisce un oggetto passato tramite l’indice</returns>
        public RepositoryRolePermissionHistory this[int index]
        {
            // Position is the order of the underlying Hashtable, which is not sorted by version;
            // each call walks from the start, and an index out of range gives null.
            get
            {
                int i = -1;
                RepositoryRolePermissionHistory Obj = null;
                RepositoryRolePermissionHistoriesEnumerator enumerator = GetEnumerator();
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
        private RepositoryRolePermissionHistoriesEnumerator GetEnumerator()
        {
            return new RepositoryRolePermissionHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Proprieties this
        /// </summary>
        /// <param name="Index">indice di ricerca</param>
        /// <returns>Restituisce un oggetto passato tramite l’indice</returns>
        public RepositoryRolePermissionHistory this[System.DateTime Index]
        {
            get { return TimeStamp(Index); }
        }

        /// <summary>
        /// Method Timestamp
        /// </summary>
        /// <param name="TimeStamp">dato di ricerca</param>
        /// <returns>Restituisce un elemento dall’elenco dei Timestamp</returns>
        private RepositoryRolePermissionHistory TimeStamp(System.DateTime TimeStamp)
        {
            RepositoryRolePermissionHistory Ris = null;
            RepositoryRolePermissionHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                Ris = enumerator.Current;
                if (Ris != null)
                {
                    // Needs an exact DateTime match, including ticks.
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
        public RepositoryRolePermissionHistory GetHistoryByVersion(int Version)
        {
            RepositoryRolePermissionHistory Ris = null;
            RepositoryRolePermissionHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                Ris = enumerator.Current;
                // If StampVersion is a long, comparing it to the int parameter widens the int;
                // unlike the null check in TimeStamp, a null entry here would throw.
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
        /// <returns>restituisce dentro il RepositoryRolePermissionHistory, l’elemento creato</returns>
        /// <remarks>Crea dei dati all’intero della Collection</remarks>
        protected internal RepositoryRolePermissionHistory CreateMember(DataRow dr)
        {
            // The factory may return null; such rows are skipped in GetMembers.
            RepositoryRolePermissionHistory item = m_Root.Factory.CreateRepositoryRolePermissionHistory(m_Root, m_Parent);
            if ((item != null))
            {
                item.RefreshStamp(dr);
            }
            return item;
        }

        #endregion

        #region RepositoryRolePermissionHistoriesEnumerator

        /// <summary>
        /// Public Classes of RepositoryRolePermissionHistoriesEnumerator
        /// </summary>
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

            /// <summary>
            /// Proprieties Current
            /// </summary>
            public RepositoryRolePermissionHistory Current
            {
                get
                {
                    object item = baseEnumerator.Current;
                    // Each Hashtable entry is a DictionaryEntry whose Value is the history object.
                    return ((RepositoryRolePermissionHistory) ((DictionaryEntry) item).Value);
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
