/*
 * Holds history records of a parent-child relation between model members, with a weight and an
 * ordinal, and the collection that loads them per parent object. The collection's Init stores the
 * root and the parent. Only while the collection is empty does it fetch the parent's history rows,
 * build a record per row through the root factory, apply RefreshStamp and file the record under
 * its StampVersion. A record's relation fields come from RefreshMember. The getters that return
 * them first call the inherited GetMembers while Loaded is false. Lookups by position, exact stamp
 * time and version scan the entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Diese Klasse stellt ein Model-Memberbeziehungs-Datensatz da.
    /// Die Klasse enthällt Funktionen, um Meta-Daten in der Datenbank zu speichern, 
    /// Daten zu prüfen und zu löschen udn abzurufen.
    /// <para>Die Klasse enthällt Klassenmember und ihre Eigenschaften. wie Name, ID, Beschreibung, IstRootObjekt, .. etc..</para>
    /// <para>Die Klasse enthällt die Parentcollection (<see cref="ModelMemberRelationHistories"/>).</para>
    /// </summary>
    [Serializable()]
    public class ModelMemberRelationHistory : HistoryBase
    {
        #region used membernames
        #endregion
        #region fields

        /// <summary>
        /// Fields default to Guid.Empty, 0.0 and 0 until a row is mapped.
        /// </summary>
        private Guid m_ID;
        private Guid m_ParentMember;
        private Guid m_ChildMember;
        private double m_Weight;
        private int m_Ordinal;

        #endregion

        #region constructor/destructor
        /// <summary>
        /// Konstruktor für die Klasse ModelMemberRelationHistory
        /// </summary>
        /// <param name="Parent"></param>
        internal ModelMemberRelationHistory(DataObjectBase Parent)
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
            // ParentMember and ChildMember are read as Guids. Weight and Ordinal go through
            // Convert, which throws InvalidCastException when the column holds DBNull.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_ParentMember = DWConvertion.ToGuid(dr["ParentMember"]);
            m_ChildMember = DWConvertion.ToGuid(dr["ChildMember"]);
            m_Weight = Convert.ToDouble(dr["Weight"]);
            m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
        }

        #region properties
        /// <summary>
        /// Liefert das Guid
        /// </summary>
        public Guid ID
        {
            get
            {
                // Lazy guard: the base class's GetMembers runs first while Loaded is false.
                if (!Loaded)
                    GetMembers();
                return m_ID;
            }
        }       

        public Guid ParentMember
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_ParentMember;
            }
        }

        public Guid ChildMember
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_ChildMember;
            }
        }

        public double Weight
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_Weight;
            }
        }

        public int Ordinal
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_Ordinal;
            }
        }



        #endregion //properties


    }
    /// <summary>
    /// portals.ModelMemberRelationHistories
    /// </summary>
    [Serializable()]
    public class ModelMemberRelationHistories : DictionaryBase
    {
        /// <summary>
        /// m_diction aliases this object; its Add and Contains are DictionaryBase's IDictionary
        /// members over the inner Hashtable.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent; //Table, ModelTable ist hier gemeint!

        internal ModelMemberRelationHistories()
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
        /// The root is always replaced, but the parent only when Parent is non-null; the load that
        /// follows needs m_Parent to be set.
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

        /// <summary>
        /// Returns true only when the collection was empty and a load was run.
        /// </summary>
        protected virtual bool InitializeCollection()
        {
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
                // One query per load, by the parent's object type and its upper-case Guid text.
                // Each returned row becomes one record unless the factory gives null.
                System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in dt.Rows)
                {
                    ModelMemberRelationHistory _ModelMemberRelationHistory = CreateMember(dr);
                    if (_ModelMemberRelationHistory != null)
                    {
                        AddMemberToCollection(_ModelMemberRelationHistory);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        internal void AddMemberToCollection(ModelMemberRelationHistory Obj)
        {
            // StampVersion is the key, so a duplicate throws ArgumentException, and a null record
            // throws before anything is stored.
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// The position is counted in Hashtable enumeration order, not by version. A negative or
        /// out-of-range position gives null after a full walk.
        /// </summary>
        public ModelMemberRelationHistory this[int index]
        {
            get
            {
                int i = -1;
                ModelMemberRelationHistory _ModelMemberRelationHistory = null;
                ModelMemberRelationHistoriesEnumerator enumerator = GetEnumerator();
                while (enumerator.MoveNext())
                {
                    i++;
                    _ModelMemberRelationHistory = enumerator.Current;
                    if (i == index)
                    {
                        return _ModelMemberRelationHistory;
                    }
                }
                return null;
            }
        }

        private ModelMemberRelationHistoriesEnumerator GetEnumerator()
        {
            return new ModelMemberRelationHistoriesEnumerator(base.GetEnumerator());
        }
        /// <summary>
        /// Typed wrapper over the DictionaryBase enumerator that returns each entry's value as a
        /// relation history record.
        /// </summary>
        [Serializable()]
        public class ModelMemberRelationHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;
            public ModelMemberRelationHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public ModelMemberRelationHistory Current
            {
                get
                {
                    object _o = baseEnumerator.Current;
                    return (ModelMemberRelationHistory)(((DictionaryEntry)_o).Value);
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }

        public ModelMemberRelationHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }
        /// <summary>
        /// Finds an exact StampTime match with DateTime.Equals over all entries; returns null when
        /// no entry matches.
        /// </summary>
        private ModelMemberRelationHistory TimeStamp(DateTime TimeStamp)
        {
            ModelMemberRelationHistory _ModelMemberRelationHistory = null;
            ModelMemberRelationHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                _ModelMemberRelationHistory = enumerator.Current;
                if (_ModelMemberRelationHistory != null)
                {
                    if (_ModelMemberRelationHistory.StampTime.Equals(TimeStamp))
                    {
                        return _ModelMemberRelationHistory;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Liefert ein ModelMemberRelationHistory zu einer bestimmte Version
        /// </summary>
        /// <param name="Version"></param>
        /// <returns></returns>
        public ModelMemberRelationHistory GetHistoryByVersion(int Version)
        {
            // Walks the entries and returns the one whose StampVersion equals Version. No null
            // check is needed, because null records cannot be added.
            ModelMemberRelationHistory _ModelMemberRelationHistory = null;
            ModelMemberRelationHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                _ModelMemberRelationHistory = enumerator.Current;
                if (_ModelMemberRelationHistory.StampVersion == Version)
                {
                    return _ModelMemberRelationHistory;
                }
            }
            return null;
        }

        /// <summary>
        /// Erzeugt eine ModelMemberRelationHistory, abhängig ob eine RootHandler-Objekt vorhanden ist.
        /// </summary>
        /// <param name="dr">Datenzeile</param>
        /// <returns>das erzeugte DataObjectBase-Objekt</returns>
        protected internal ModelMemberRelationHistory CreateMember(DataRow dr)
        {
            // The factory result may be null; only non-null records get their stamp from the row.
            ModelMemberRelationHistory Member = m_Root.Factory.CreateModelMemberRelationHistory(m_Root, m_Parent);
            if (Member != null)
            {
                Member.RefreshStamp(dr);
            }
            return Member;
        }
    }
}
