using System;
using System.Data;
using System.Collections;

namespace AlnoLix.Tree
{

    /// <summary>
    /// Versions of a manual user-to-group link, keyed by StampVersion; they are loaded from the
    /// server for one parent object when Init is called.
    /// </summary>
    public class SsoManualUserManualGroupHistories : System.Collections.DictionaryBase
    {
        System.Collections.IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;
        internal SsoManualUserManualGroupHistories()
        {
            // The dictionary interface is held so Add and Contains work on the base table without
            // going through the typed members here.
            m_diction = this;
        }
        /// <summary>
        /// The key must be boxed as a long to match. If StampVersion is an int, the boxed int key
        /// will not equal a long, and this returns false.
        /// </summary>
        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }
        /// <summary>
        /// This hides DictionaryBase.Clear and does nothing, so the loaded versions stay in the
        /// collection.
        /// </summary>
        public void Clear()
        {
        }
        /// <summary>
        /// Inicializador da Coleção de SsoManualUserManualGroupHistories
        /// </summary>
        /// <param name="root"></param>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            // A null parent keeps the one set before, so Init can be called again with only a new
            // root.
            if (Parent != null) { m_Parent = Parent; }
            InitializeCollection();
        }
        /// <summary>
        /// Inicialização da Coleção de SsoManualUserManualGroupHistories
        /// Verifica se a coleção já foi carregado, do contrario carrega a coleção
        /// </summary>
        /// <returns></returns>
        protected virtual bool InitializeCollection()
        {
            // The server is read only while the collection is empty; a second Init on a filled
            // collection loads nothing.
            if (Count == 0)
            {
                GetMembers();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Função para Carregar os Membros da Coleção
        /// Cria um objeto da coleção retornada pelo SelectHistoryIDs do Root Data
        /// Chama o Membro CreateMember passando a linha retornada pelo DataTable
        ///		Se o objeto retornado for diferente de Nothing, adiciona este para a coleção
        /// </summary>
        /// <remarks></remarks>
        private void GetMembers()
        {
            try
            {
                    // The parent's identification is upper-cased before the lookup, so the history
                    // is found whatever the case of the stored key.
                    DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                    foreach (DataRow dr in dt.Rows)
                    {
                        SsoManualUserManualGroupHistory m = CreateMember(dr);
                        // A null from the factory is skipped, so Count may be less than the number
                        // of rows returned.
                        if (m != null) { AddMemberToCollection(m); }
                    }
            }
            catch (Exception ex)
            {
                // This throw resets the stack trace to this method.
                throw ex;
            }
        }
        /// <summary>
        /// Adiciona um objeto de SsoManualUserManualGroupHistory na coleção
        /// </summary>
        /// <param name="Obj"></param>
        /// <remarks></remarks>
        internal void AddMemberToCollection(SsoManualUserManualGroupHistory Obj)
        {
            // Two rows with the same StampVersion make Add throw an ArgumentException, which stops
            // the loading part-way through.
            m_diction.Add(Obj.StampVersion, Obj);
        }
        /// <summary>
        /// Obtem o índice da coleção
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public SsoManualUserManualGroupHistory this[int index]
        {
            get
            {
                // The dictionary has no fixed order, so a position is only a count along the
                // current enumeration. An index below 0 or past the end returns null. Each call
                // walks the entries from the start.
                int Indice = -1;
                SsoManualUserManualGroupHistory Sample = null;
                SsoManualUserManualGroupHistoriesEnumerator Enum = GetEnumerator();
                while (Enum.MoveNext())
                {
                    Indice += 1;
                    Sample = Enum.Current;
                    if (Indice == index)
                    {
                        return Sample;
                    }
                }
                return null;
            }
        }

        public class SsoManualUserManualGroupHistoriesEnumerator
        {
            System.Collections.IEnumerator baseEnumerator;

            public SsoManualUserManualGroupHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public SsoManualUserManualGroupHistory Current
            {
                get
                {
                    object value = baseEnumerator.Current;
                    // Each entry of the base enumeration is a DictionaryEntry; the version object
                    // is its Value.
                    return (SsoManualUserManualGroupHistory)(((System.Collections.DictionaryEntry)(value)).Value);
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }

        }

        private SsoManualUserManualGroupHistoriesEnumerator GetEnumerator()
        {
            return new SsoManualUserManualGroupHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Obtem o Objeto pelo TimeStamp na coleção
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public SsoManualUserManualGroupHistory this[System.DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }
        /// <summary>
        /// Função para Obter o objeto de acordo com o TimeStamp passado
        /// </summary>
        /// <param name="TimeStamp"></param>
        /// <returns></returns>
        private SsoManualUserManualGroupHistory TimeStamp(DateTime TimeStamp)
        {
            SsoManualUserManualGroupHistory Sample = default(SsoManualUserManualGroupHistory);
            SsoManualUserManualGroupHistoriesEnumerator Enum = GetEnumerator();
            while (Enum.MoveNext())
            {
                Sample = Enum.Current;
                if (Sample != null)
                {
                    // This is an exact DateTime match, ticks included, and the first version found
                    // in enumeration order is returned.
                    if (Sample.StampTime.Equals(TimeStamp))
                    {
                        return Sample;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Retorna o objeto de acordo com o Version
        /// </summary>
        /// <param name="Version"></param>
        /// <returns></returns>
        public SsoManualUserManualGroupHistory GetHistoryByVersion(int Version)
        {
            SsoManualUserManualGroupHistory Sample = default(SsoManualUserManualGroupHistory);
            SsoManualUserManualGroupHistoriesEnumerator Enum = GetEnumerator();
            while (Enum.MoveNext())
            {
                Sample = Enum.Current;
                // No null check is needed here, because AddMemberToCollection reads StampVersion
                // and so never stores a null member.
                if (Sample.StampVersion == Version)
                {
                    return Sample;
                }
            }
            return null;
        }
        /// <summary>
        /// Cria o Objeto de SsoManualUserManualGroupHistory de acordo com o DataRow
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        protected internal SsoManualUserManualGroupHistory CreateMember(DataRow dr)
        {
            SsoManualUserManualGroupHistory r;
            r = m_Root.Factory.CreateSsoManualUserManualGroupHistory(m_Root, m_Parent);
            // Only the stamp fields are filled from the row here; the version's own fields are
            // left to load later.
            if (r != null) { r.RefreshStamp(dr); }
            return r;
        }

    }
}
