using System;
using System.Data;
using System.Collections;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Saved versions of one parent object, keyed by StampVersion. Entries are loaded once from the
	/// history IDs of the parent and never removed, because Clear is a no-op.
	/// </summary>
	public class AuthorizationObjectHistories : DictionaryBase
	{

        #region 🝤EssentialMembers 
        // aquesta secció conté totes les funcions i membres que extenen la funcionalitat del .net
        // es a dir com els mètodes de la DataCollectionBase
        private System.Collections.IDictionary m_diction;

        private Root m_Root;             // access to the Root object to which the tree below belongs

        private DataObjectBase m_Parent; // the Parent tree


        internal AuthorizationObjectHistories()
        {
            // Casting to IDictionary here lets the members below call Contains and Add on the base
            // storage without repeating the cast.
            m_diction = this; //in numerables cases in this class we will need a reference to its internal DictionaryBase instance (similar to the .Net ArrayList type) - to shorten some code, we do it here in the constructor once for all
        }

        /// <summary>
        /// The key must be a long to match a boxed long StampVersion. A boxed int of the same
        /// number does not compare equal as a hashtable key.
        /// </summary>
        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }

        /// <summary>
        /// This hides DictionaryBase.Clear and does nothing, so callers using this type cannot
        /// empty the collection. A reference typed as DictionaryBase still reaches the base Clear.
        /// </summary>
        public new void Clear()
        {
        }

        ///<summary> 
        /// Inicialitza la referència a l'arrel i a l'objecte Pare
        /// Carrega sempre a les llistes derivades
        ///</summary> 
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;

            // A null Parent keeps the earlier parent. The first Init therefore needs a non-null
            // Parent, or GetMembers fails when it dereferences m_Parent.
            if (Parent != null)
            {
                m_Parent = Parent;
            }
            // Loading only happens while the collection is empty. A second Init on a filled
            // collection changes the root but keeps the versions already loaded.
            InitializeCollection();    // replaces any previous query basis with the new query basis and (re-)loads values accordingly
        }

        ///<summary> 
        /// Carrega (la primera vegada)  o Activa les dades de la colecció
        ///</summary> 
        protected virtual bool InitializeCollection()
        {
            if (this.Count == 0)
            {
                GetMembers();
                return true;
            }

            return false;
        }

        ///<summary> 
        /// Obté tots els membres i els afegeix a a la llista corresponent
        ///</summary> 
        private void GetMembers()
        {
            // gets the data of the object ID's which are to be accessed

            try
            {
                // The parent identification is upper-cased before the lookup, so the stored
                // history IDs are matched in upper case.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());

                //afegeix les objectes filles
                foreach (DataRow dr in dt.Rows)
                {
                    AuthorizationObjectHistory child = CreateMember(dr);

                    // The factory may return null. Rows that give no object are skipped, not
                    // added.
                    if (child != null)
                    {
                        AddMemberToCollection(child);
                    }

                }
            }
            catch (Exception err)
            {
                // This rethrow with "throw err" resets the stack trace to this line.
                throw err;
            }
        }


        ///<summary> 
        /// Afegeix l'objecte a la coleccio
        ///</summary> 
        internal void AddMemberToCollection(AuthorizationObjectHistory Obj)
        {
            // Hashtable.Add throws on a duplicate key. Two rows with the same StampVersion abort
            // the whole load.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Position follows hashtable enumeration order, not version order. An index that is
        /// negative or past the end returns null.
        /// </summary>
        public AuthorizationObjectHistory this[int index]
        {
            get
            {
                int cnt = -1;
                AuthorizationObjectHistory rv = null;

                // parse the Enumerator to the requested item index...

                AuthorizationObjectHistoriesEnumerator enu = this.GetEnumerator();
                while ((enu.MoveNext()))
                {
                    cnt++;
                    rv = enu.Current;

                    if (cnt == index)
                    {
                        return rv;
                    }
                }

                return null;
            }
        }

        private AuthorizationObjectHistoriesEnumerator GetEnumerator()
        {
            return new AuthorizationObjectHistoriesEnumerator(base.GetEnumerator());
        }


        /// <summary>
        /// Returns the AuthorizationObjectHistory corresponding to the specified TimeStamp
        /// </summary>
        /// <param name="Index">TimeStamp of the AuthorizationObjectHistory to find</param>
        /// <returns>AuthorizationObjectHistory at requested TimeStamp, can return nothing</returns>
        public AuthorizationObjectHistory this[System.DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }


        /// <summary>
        /// Search the AuthorizationObjectHistory corresponding to the specified TimeStamp
        /// </summary>
        /// <param name="TimeStamp">TimeStamp of the AuthorizationObjectHistory to find</param>
        /// <returns>AuthorizationObjectHistory at requested TimeStamp, can return nothing</returns>
        private AuthorizationObjectHistory TimeStamp(DateTime TimeStamp)
        {
            AuthorizationObjectHistory rv = null;

            // parse the Enumerator to the requested item index...

            AuthorizationObjectHistoriesEnumerator enu = this.GetEnumerator();
            while ((enu.MoveNext()))
            {
                rv = enu.Current;

                if (rv != null)
                {
                    // StampTime must equal the argument exactly, including ticks and Kind, for the
                    // lookup to match.
                    if (rv.StampTime.Equals(TimeStamp))
                    {
                        return rv;
                    }
                }
            }

            return null;
        }
        
        /// <summary>
        /// This scans every entry linearly. It does not look up the version by key.
        /// </summary>
        public AuthorizationObjectHistory GetHistoryByVersion(int Version)
        {
            AuthorizationObjectHistory rv = null;

            // parse the Enumerator to the requested item index...

            AuthorizationObjectHistoriesEnumerator enu = this.GetEnumerator();
            while ((enu.MoveNext()))
            {
                rv = enu.Current;
                // Unlike TimeStamp, this lookup does not null-check, but AddMemberToCollection
                // never stores null.
                if (rv.StampVersion == Version)
                {
                    return rv;
                }
            }

            return null;
        
        }


        #endregion

        #region EnumeratorSubClass

        /// <summary>
        /// A typed wrapper over the base enumerator. Each item is a DictionaryEntry whose Value is
        /// the history object.
        /// </summary>
        public class AuthorizationObjectHistoriesEnumerator
        {

            private System.Collections.IEnumerator baseEnumerator;


            public AuthorizationObjectHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }

            public AuthorizationObjectHistory Current
            {
                get
                {
                    object item = this.baseEnumerator.Current;
                    return (AuthorizationObjectHistory)(((System.Collections.DictionaryEntry)(item)).Value);
                }
            }

            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }

        #endregion

        #region 🝤Create
        /// <summary>
        /// Crea i carrega els membres  de la collecció
        /// </summary>
        protected internal AuthorizationObjectHistory CreateMember(DataRow dr)
        {
            AuthorizationObjectHistory TempAuthorizationObjectHistory = this.m_Root.Factory.CreateAuthorizationObjectHistory(m_Root, m_Parent);
            if (TempAuthorizationObjectHistory != null)
            {
                // RefreshStamp fills StampVersion from the row. It has to run before
                // AddMemberToCollection, which keys on that value.
                TempAuthorizationObjectHistory.RefreshStamp(dr);
            }
            return TempAuthorizationObjectHistory;
        }



        #endregion
    }
}
