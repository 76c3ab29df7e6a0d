using System.Collections;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// One historical version of a reporting user permission. The ID fields are filled by
    /// RefreshMember, and each getter first triggers a load through GetMembers while Loaded is
    /// false.
    /// </summary>
    public class ReportingUserPermissionHistory : HistoryBase
    {
        private System.Guid m_ID;
        private System.Guid m_IDPermission;
        private System.Guid m_IDAuthorizationObject;
        private System.Guid m_IDProjectOrModel;
        internal ReportingUserPermissionHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }
        internal override void RefreshMember(DataRow dr)
        {
            // All four IDs are converted through DWConvertion.ToGuid straight from the row values,
            // with no DBNull check here.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDPermission = DWConvertion.ToGuid(dr["IDPermission"]);
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
            m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);

        }
        public System.Guid ID
        {
            get
            {

                // Checks the Loaded flag on every access, so the values are fetched at most once
                // per load state.
                if (base.Loaded == false)
                {
                    GetMembers();
                }
                return m_ID;
            }
        }

        public System.Guid IDPermission
        {
            get
            {

                if (base.Loaded == false)
                {
                    GetMembers();
                }
                return m_IDPermission;
            }
        }

        public System.Guid IDAuthorizationObject
        {
            get
            {

                if (base.Loaded == false)
                {
                    GetMembers();
                }
                return m_IDAuthorizationObject;
            }
        }

        public System.Guid IDProjectOrModel
        {
            get
            {

                if (base.Loaded == false)
                {
                    GetMembers();
                }
                return m_IDProjectOrModel;
            }
        }

    }

    /// <summary>
    /// Version history of a reporting user permission, keyed by StampVersion and filled when Init
    /// is called on an empty collection.
    /// </summary>
    public class ReportingUserPermissionHistories : DictionaryBase
    {
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;

        internal ReportingUserPermissionHistories()
        {
            m_diction = this;
        }

        /// <summary>
        /// Method Contains
        /// </summary>
        /// <param name="key">chiave di ricerca</param>
        /// <remarks>Verifica l’esistenza dell’elemento nella collezzione</remarks>
        public bool Contains(long key)
        {
            // The key's boxed type must match that of StampVersion for Contains to find it.
            return m_diction.Contains(key);
        }

        /// <summary>
        /// Method Clear
        /// </summary>
        /// <remarks>Esegue il Clear all’ interno della Collection</remarks>
        public void Clear()
        {
            // Does nothing, so entries stay and a later Init does not reload them.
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
            // A null Parent keeps the earlier one; on a fresh instance the later load then fails
            // on a null m_Parent.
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
            // Returns true only when a load was attempted, which happens only on an empty
            // collection.
            if ((this.Count == 0))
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
                // Selected by the parent's object type and its upper-cased ID.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                //poi carica gli elementi che trova nella collection
                foreach (DataRow dr in dt.Rows)
                {
                    ReportingUserPermissionHistory Obj = CreateMember(dr);
                    if (Obj != null)
                    {
                        AddMemberToCollection(Obj);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // "throw ex" resets the stack trace.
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
        internal void AddMemberToCollection(ReportingUserPermissionHistory Obj)
        {
            // A repeated StampVersion throws ArgumentException and stops the load.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Proprieties this
        /// </summary>
        /// <param name="index">indice di ricerca</param>
        /// <returns>Restituisce un oggetto passato tramite l’indice</returns>
        public ReportingUserPermissionHistory this[int index]
        {
            // Positions follow Hashtable order, not version order; an index out of range returns
            // null.
            get
            {
                int i = -1;
                ReportingUserPermissionHistory Obj = null;
                ReportingUserPermissionHistoriesEnumerator enumerator = GetEnumerator();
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
        private ReportingUserPermissionHistoriesEnumerator GetEnumerator()
        {
            return new ReportingUserPermissionHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Proprieties this
        /// </summary>
        /// <param name="Index">indice di ricerca</param>
        /// <returns>Restituisce un oggetto passato tramite l’indice</returns>
        public ReportingUserPermissionHistory this[System.DateTime Index]
        {
            get { return TimeStamp(Index); }
        }

        /// <summary>
        /// Method Timestamp
        /// </summary>
        /// <param name="TimeStamp">dato di ricerca</param>
        /// <returns>Restituisce un elemento mediante il timestamp cercato.</returns>
        private ReportingUserPermissionHistory TimeStamp(System.DateTime TimeStamp)
        {
            ReportingUserPermissionHistory Ris = null;
            ReportingUserPermissionHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                Ris = enumerator.Current;
                if (Ris != null)
                {
                    // Only an exact DateTime equality, ticks included, counts as a match.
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
        public ReportingUserPermissionHistory GetHistoryByVersion(int Version)
        {
            ReportingUserPermissionHistory Ris = null;
            ReportingUserPermissionHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                Ris = enumerator.Current;
                // Throws if an entry is null, because unlike TimeStamp this loop has no null
                // check.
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
        /// <returns>restituisce dentro il ReportingUserPermissionHistory, l’elemento creato</returns>
        /// <remarks>Crea dei dati all’intero della Collection</remarks>
        protected internal ReportingUserPermissionHistory CreateMember(DataRow dr)
        {
            // Null from the factory means the row is skipped.
            ReportingUserPermissionHistory item = m_Root.Factory.CreateReportingUserPermissionHistory(m_Root, m_Parent);
            if ((item != null))
            {
                item.RefreshStamp(dr);
            }
            return item;
        }

        #endregion

        #region ReportingUserPermissionHistoriesEnumerator

        /// <summary>
        /// Public Classes of ReportingUserPermissionHistoriesEnumerator
        /// </summary>
        public class ReportingUserPermissionHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            public ReportingUserPermissionHistoriesEnumerator(IEnumerator baseEnum)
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
            public ReportingUserPermissionHistory Current
            {
                get
                {
                    object item = baseEnumerator.Current;
                    return ((ReportingUserPermissionHistory) ((DictionaryEntry) item).Value);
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
