/*
 * Holds history records of a model attribute value, and the collection that loads them for one
 * parent object. Each record keeps ids for the attribute, the member and a dimension attribute
 * table, plus a string value. RefreshMember fills these from a data row, and every getter first
 * calls the inherited GetMembers while Loaded is false. ModelMemberAttributeValueHistories.Init
 * takes the root and the parent. If no entries exist yet, it loads the parent's history rows,
 * turns each into a record through the root factory, stamps it with RefreshStamp and stores it
 * under its StampVersion. Records can then be found by enumeration position, exact time stamp or
 * version.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Diese Klasse stellt ein Model-Attributwert-Datensatz da.
    /// Die Klasse enthällt Funktionen, um Meta-Daten in der Datenbank zu speichern, 
    /// Daten zu prüfen und zu löschen udn abzurufen.
    /// <para>Die Klasse enthällt Klassenmember und ihre Eigenschaften. wie Name, ID, Beschreibung, IstRootObjekt, .. etc..</para>
    /// </summary>
    [Serializable()]
    public class ModelMemberAttributeValueHistory : HistoryBase
    {
        #region used membernames
        #endregion
        #region fields

        /// <summary>
        /// Backing fields; they hold Guid.Empty and null until RefreshMember sets them.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDModelAttribute;
        private Guid m_IDModelMember;
        private Guid m_IDModelDimensionAttributTable;
        private string m_Value;


        #endregion

        #region constructor/destructor
        /// <summary>
        /// Konstruktor für die Klasse ModelMemberAttributeValueHistory
        /// </summary>
        /// <param name="Parent"></param>
        internal ModelMemberAttributeValueHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }
        #endregion

        /// <summary>
        /// veranlußt Memberobjektengefüllt zu werden
        /// </summary>
        /// <param name="dr">Datenzeile</param>
        internal override void RefreshMember(DataRow dr)
        {
            // All four ids go through DWConvertion.ToGuid by column name. Each named column must
            // exist in the row, or the DataRow indexer throws.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDModelAttribute = DWConvertion.ToGuid(dr["IDModelAttribute"]);
            m_IDModelMember = DWConvertion.ToGuid(dr["IDModelMember"]);
            m_IDModelDimensionAttributTable = DWConvertion.ToGuid(dr["IDModelDimensionAttributTable"]);

            // Value is the only column here with a DBNull branch: DBNull maps to null, and any
            // other content must be a string for the cast to succeed.
            if (!(dr["Value"] is System.DBNull))
            {
                m_Value = (string)dr["Value"];
            }
            else
            {
                m_Value = null;
            }

        }

        #region properties
        public Guid ID
        {
            get
            {
                // The same lazy guard as the other getters: the inherited GetMembers runs while
                // Loaded is false, then the field is returned.
                if (!Loaded)
                    GetMembers();
                return m_ID;
            }
        }

        public Guid IDModelAttribute
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDModelAttribute;
            }
        }

        public Guid IDModelMember
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDModelMember;
            }
        }

        public Guid IDModelDimensionAttributTable
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDModelDimensionAttributTable;
            }
        }

        public String Value
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_Value;
            }
        }



        #endregion //properties


    }
    /// <summary>
    /// portals.ModelMemberAttributeValueHistories
    /// </summary>
    [Serializable()]
    public class ModelMemberAttributeValueHistories : DictionaryBase
    {
        /// <summary>
        /// The dictionary is the collection itself viewed as IDictionary, so entries land in
        /// DictionaryBase's inner Hashtable, keyed by StampVersion.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent; //Table, ModelTable ist hier gemeint!

        internal ModelMemberAttributeValueHistories()
        {
            m_diction = this;
        }

        public bool Contains(long key)
        {
            return (m_diction.Contains(key));
        }

        public void Clear()
        {
        }

        /// <summary>
        /// A null Parent leaves m_Parent unchanged. Loading reads m_Parent.ObjectType and
        /// Identification, so a parent must be set before the first load.
        /// </summary>
        public void Init(Root root, DataObjectBase Parent)
        {
            m_Root = root;
            if (Parent != null)
            {
                m_Parent = Parent;
            }
            InitializeCollection();
        }

        protected virtual bool InitializeCollection()
        {
            // Count comes from DictionaryBase. Init never reloads a non-empty collection, and the
            // return value tells whether a load was attempted.
            if (Count == 0)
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
                // Rows are selected by the parent's ObjectType and its Guid in upper case, since
                // Guid.ToString yields lower-case hex. An exception from the query, the factory or
                // Add leaves the rows added so far in place.
                System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in dt.Rows)
                {
                    ModelMemberAttributeValueHistory _ModelMemberAttributeValueHistory = CreateMember(dr);
                    if (_ModelMemberAttributeValueHistory != null)
                    {
                        AddMemberToCollection(_ModelMemberAttributeValueHistory);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        internal void AddMemberToCollection(ModelMemberAttributeValueHistory Obj)
        {
            // Two rows with the same StampVersion make Hashtable.Add throw ArgumentException.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Returns the entry at the given zero-based position in enumeration order, or null when
        /// the index is negative or not below Count. Each call walks from the start.
        /// </summary>
        public ModelMemberAttributeValueHistory this[int index]
        {
            get
            {
                int i = -1;
                ModelMemberAttributeValueHistory _ModelMemberAttributeValueHistory = null;
                ModelMemberAttributeValueHistoriesEnumerator enumerator = GetEnumerator();
                while (enumerator.MoveNext())
                {
                    i++;
                    _ModelMemberAttributeValueHistory = enumerator.Current;
                    if (i == index)
                    {
                        return _ModelMemberAttributeValueHistory;
                    }
                }
                return null;
            }
        }

        private ModelMemberAttributeValueHistoriesEnumerator GetEnumerator()
        {
            return new ModelMemberAttributeValueHistoriesEnumerator(base.GetEnumerator());
        }
        /// <summary>
        /// Yields the record values by casting each DictionaryEntry.Value; Reset forwards to the
        /// inner enumerator.
        /// </summary>
        [Serializable()]
        public class ModelMemberAttributeValueHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;
            public ModelMemberAttributeValueHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public ModelMemberAttributeValueHistory Current
            {
                get
                {
                    object _o = baseEnumerator.Current;
                    return (ModelMemberAttributeValueHistory)(((DictionaryEntry)_o).Value);
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }

        public ModelMemberAttributeValueHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }
        /// <summary>
        /// DateTime.Equals compares ticks, so a time stamp that differs by a single tick finds
        /// nothing and null is returned.
        /// </summary>
        private ModelMemberAttributeValueHistory TimeStamp(DateTime TimeStamp)
        {
            ModelMemberAttributeValueHistory _ModelMemberAttributeValueHistory = null;
            ModelMemberAttributeValueHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                _ModelMemberAttributeValueHistory = enumerator.Current;
                if (_ModelMemberAttributeValueHistory != null)
                {
                    if (_ModelMemberAttributeValueHistory.StampTime.Equals(TimeStamp))
                    {
                        return _ModelMemberAttributeValueHistory;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Liefert ein ModelMemberAttributeValueHistory zu einer bestimmte Version
        /// </summary>
        /// <param name="Version"></param>
        /// <returns></returns>
        public ModelMemberAttributeValueHistory GetHistoryByVersion(int Version)
        {
            // Returns the first record with a matching StampVersion, found by walking the entries,
            // or null when no version matches.
            ModelMemberAttributeValueHistory _ModelMemberAttributeValueHistory = null;
            ModelMemberAttributeValueHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                _ModelMemberAttributeValueHistory = enumerator.Current;
                if (_ModelMemberAttributeValueHistory.StampVersion == Version)
                {
                    return _ModelMemberAttributeValueHistory;
                }
            }
            return null;
        }

        /// <summary>
        /// Erzeugt eine ModelMemberAttributeValueHistory, abhängig ob eine RootHandler-Objekt vorhanden ist.
        /// </summary>
        /// <param name="dr">Datenzeile</param>
        /// <returns>das erzeugte DataObjectBase-Objekt</returns>
        protected internal ModelMemberAttributeValueHistory CreateMember(DataRow dr)
        {
            // The record is created with the collection's root and parent. A null result skips the
            // stamp and is dropped by GetMembers.
            ModelMemberAttributeValueHistory Member = m_Root.Factory.CreateModelMemberAttributeValueHistory(m_Root, m_Parent);
            if (Member != null)
            {
                Member.RefreshStamp(dr);
            }
            return Member;
        }
    }
}
