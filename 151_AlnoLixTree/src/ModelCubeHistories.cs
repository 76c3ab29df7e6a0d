/*
 * Holds the history entries of one model cube object, keyed by their stamp version, and loads them
 * from the database on demand. Init stores the root and the parent, then fills the collection once
 * through InitializeCollection and GetMembers. GetMembers reads the history IDs for the parent and
 * turns each row into a history through the root's factory. Lookups by position, timestamp or
 * version all walk the nested enumerator, which unwraps the dictionary entries into typed
 * histories.
 */
using System;
using System.Data;
using System.Collections;
using System.Xml.Serialization;

namespace AlnoLix.Tree
{
    /// <summary>Enthält die von <see cref="ModelCubeHistory"/> abgeleiteten Objekte</summary>
	public class ModelCubeHistories : DictionaryBase
    {
        /// <summary>
        /// Refers to this instance as IDictionary, because DictionaryBase implements Add and
        /// Contains only explicitly through that interface.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root = null;
        private DataObjectBase m_Parent = null;

        internal ModelCubeHistories() :
            base() { m_diction = this; }

        /// <summary>Prüft,ob die Objektinstanz die Histories mit der Version enthält</summary>
        /// <param name="key">Die Version der gesuchten History</param>
        /// <returns>True,wenn die Version in den Histories vorhanden ist</returns>
        public bool Contains(long key)
        {
            return (m_diction.Contains(key));
        }
        /// <summary>Bereinigt die Objektinstanz</summary>
        public new void Clear()
        {
        }
        /// <summary>Initialisiert die Histories</summary>
        /// <param name="root">Die Rootklasse der Datenbank</param>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            // A null Parent keeps the parent from an earlier call. On the first call a non-null
            // Parent is therefore required, since the load reads it.
            if (Parent != null)
                m_Parent = Parent;
            InitializeCollection();
        }
        /// <summary>Lädt die Histories vom Server, die sich auf die Objektinstanz beziehen</summary>
        protected virtual bool InitializeCollection()
        {
            // Loading happens only while the collection is empty, so a repeated Init returns false
            // and keeps the loaded entries. If the query found no rows, the next Init queries
            // again.
            if ((Count == 0))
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
                // The parent's identification is passed as an upper-case string, so a value whose
                // ToString gives ab12 is sent as AB12.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                ModelCubeHistory MyMember;
                foreach (DataRow dr in dt.Rows)
                {
                    MyMember = CreateMember(dr);
                    // If the factory returns null for a row, that row is skipped rather than
                    // stored.
                    if (MyMember != null)
                        AddMemberToCollection(MyMember);
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>Fügt das Elementobjekt der Objektinstanz hinzu</summary>
        internal void AddMemberToCollection(ModelCubeHistory Obj)
        {
            // Two rows with the same StampVersion make the underlying hashtable throw on the
            // second Add, and GetMembers passes that exception on to the caller.
            m_diction.Add(Obj.StampVersion, Obj);
        }
        /// <summary>Gibt das Elementobjekt mit dem angegebenen Index zurück</summary>
        /// <param name="index">Gibt den Index des gesuchten Objekts an</param>
        public ModelCubeHistory this[int index]
        {
            get
            {
                // Counting starts at -1 so that the first element reaches 0. For example, index 2
                // returns the third entry, and any index below 0 or at least Count returns null.
                // The order comes from the hashtable and is not tied to version or insertion
                // order.
                int count = -1;
                ModelCubeHistory mem = null;
                ModelCubeHistoriesEnumerator enm = GetEnumerator();
                while (enm.MoveNext())
                {
                    count = count + 1;
                    mem = enm.Current;
                    if (count == index)
                        return mem;
                }
                return null;
            }
        }
        private ModelCubeHistoriesEnumerator GetEnumerator()
        {
            return new ModelCubeHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>Gibt die History mit dem angegebenen TimeStamp zurück</summary>
        /// <param name="Index">Enthält den gesuchten TimeStamp</param>
        public ModelCubeHistory this[DateTime Index]
        {
            get
            {
                return this.TimeStamp(Index);
            }
        }
        private ModelCubeHistory TimeStamp(DateTime TimeStamp)
        {
            // Returns the first history whose StampTime equals the argument exactly, down to the
            // tick. A time that differs by any fraction gives null.
            ModelCubeHistory History = null;
            ModelCubeHistoriesEnumerator enm = GetEnumerator();
            while (enm.MoveNext())
            {
                History = enm.Current;
                if ((History != null))
                    if (History.StampTime.Equals(TimeStamp))
                        return History;
            }
            return null;
        }
        /// <summary>Gibt die History mit der angegebenen Version zurück</summary>
        /// <param name="Version">Enthält die gesuchte Version</param>
        public ModelCubeHistory GetHistoryByVersion(int Version)
        {
            ModelCubeHistory History = null;
            ModelCubeHistoriesEnumerator enm = GetEnumerator();
            while (enm.MoveNext())
            {
                History = enm.Current;
                if (History.StampVersion == Version)
                    return History;
            }
            return null;
        }
        /// <summary>
        /// Erstellt eine History aus dem angegebenen Datensatz
        /// </summary>
        protected internal ModelCubeHistory CreateMember(DataRow dr)
        {
            // Requires Init to have set m_Root. The history is built for the stored root and
            // parent and then takes its stamp from the row.
            ModelCubeHistory MyMember = m_Root.Factory.CreateModelCubeHistory(m_Root, m_Parent);
            if (MyMember != null)
                MyMember.RefreshStamp(dr);
            return MyMember;
        }

        #region Nested classes
        /// <summary>
        /// Enumeratorklasse von ModelCubeHistories
        /// </summary>
        public class ModelCubeHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;

            /// <summary>
            /// Konstruktor der Enumeratorklasse
            /// </summary>
            public ModelCubeHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            /// <summary>
            /// Rückt zum nächsten Element in der ModelCubeHistories-Collection vor
            /// </summary>
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            /// <summary>
            /// Gibt das aktuelle Element in der ModelCubeHistories-Collection zurück
            /// </summary>
            public ModelCubeHistory Current
            {
                get
                {
                    object obj = baseEnumerator.Current;
                    // Each base entry is a DictionaryEntry whose Value is the history, and the key
                    // (the stamp version) is dropped here.
                    return (ModelCubeHistory)((DictionaryEntry)obj).Value;
                }
            }

            /// <summary>
            /// Setzt den Enumerator auf die Anfangsposition zurück
            /// </summary>
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
        #endregion
	}
}
