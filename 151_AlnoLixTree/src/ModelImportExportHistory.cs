/*
 * Holds read-only history records for a model import or export, and the collection that loads them
 * for one parent object. ModelImportExportHistories.Init stores the root and the parent. While the
 * collection is empty, Init asks the root's data layer for that parent's history rows. Each row
 * becomes a record through the root factory, gets its stamp from RefreshStamp and is stored under
 * its StampVersion. Lookups by position, time stamp or version all walk the same enumerator.
 * RefreshMember reads a record's own fields from a row, and every getter first calls the inherited
 * GetMembers while Loaded is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Diese Klasse stellt ein Model-Import-Datensatz da.
    /// Die Klasse enthällt Funktionen, um Meta-Daten in der Datenbank zu speichern, 
    /// Daten zu prüfen und zu löschen udn abzurufen.
    /// <para>Die Klasse enthällt Klassenmember und ihre Eigenschaften. wie Name, ID, Beschreibung, IstRootObjekt, .. etc..</para>
    /// <para>Die Klasse enthällt die Parentcollection (<see cref="ModelImportExportHistories"/>).</para>
    /// </summary>
    [Serializable()]
    public class ModelImportExportHistory : HistoryBase
    {
        #region used membernames
        #endregion
        #region fields

        /// <summary>
        /// Backing fields for the getters below; they stay Guid.Empty or null until RefreshMember
        /// sets them.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDModelTable;
        private string m_Name;
        private string m_Description;
        #endregion

        #region constructor/destructor
        /// <summary>
        /// Konstruktor für die Klasse ModelImportExportHistory
        /// </summary>
        /// <param name="Parent"></param>
        internal ModelImportExportHistory(DataObjectBase Parent)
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
            // Maps one history row by column name. The Guid columns go through DWConvertion.ToGuid
            // and Name is cast directly, so a DBNull Name throws InvalidCastException, while a
            // DBNull Description becomes null.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDModelTable = DWConvertion.ToGuid(dr["IDModelTable"]);
            m_Name = (string)dr["Name"];
            if (!(dr["Description"] is System.DBNull))
            {
                m_Description = (string)dr["Description"];
            }
            else
            {
                m_Description = null;
            }


        }


        #region properties

        /// <summary>
        /// Liefert das Guid
        /// </summary>
        public Guid ID
        {
            get
            {
                // Each getter checks Loaded first, so a record that only has its stamp calls the
                // inherited GetMembers before the field is returned.
                if (!Loaded)
                    GetMembers();
                return m_ID;
            }
        }
        public Guid IDModelTable
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDModelTable;
            }
        }

        public String Name
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_Name;
            }
        }
        public String Description
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                return m_Description;
            }
        }



        #endregion //properties


    }
    /// <summary>
    /// portals.ModelImportExportHistories
    /// </summary>
    [Serializable()]
    public class ModelImportExportHistories : DictionaryBase
    {
        /// <summary>
        /// m_diction is this same object seen as IDictionary, so Add and Contains go through
        /// DictionaryBase's explicit interface members and its inner Hashtable.
        /// </summary>
        private IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent; //Table, ModelTable ist hier gemeint!

        /// <summary>
        /// Konstruktor für die Klasse ModelImportExportHistories.
        /// </summary>
        internal ModelImportExportHistories()
        {
            m_diction = this;
        }

        /// <summary>
        /// Checks for an entry by key; the keys are the StampVersion values added in
        /// AddMemberToCollection.
        /// </summary>
        public bool Contains(long key)
        {
            return (m_diction.Contains(key));
        }

        public void Clear()
        {
        }

        /// <summary>
        /// A null Parent keeps any parent stored earlier. GetMembers dereferences m_Parent, so the
        /// first call needs a non-null Parent or loading fails with a NullReferenceException.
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
        /// Loads only while the collection is empty and returns true when it tried. A second Init
        /// on a filled collection returns false and keeps the old entries without reloading.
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
                // The query is keyed by the parent's ObjectType and by its ID as an upper-case
                // Guid string. Rows for which the factory returns null are skipped.
                System.Data.DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in dt.Rows)
                {
                    ModelImportExportHistory _ModelImportExportHistory = CreateMember(dr);
                    if (_ModelImportExportHistory != null)
                    {
                        AddMemberToCollection(_ModelImportExportHistory);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Hashtable.Add rejects a second entry with the same StampVersion with an
        /// ArgumentException, leaving the earlier rows of that load in place. A null Obj fails on
        /// StampVersion before anything is stored, so stored values are never null.
        /// </summary>
        internal void AddMemberToCollection(ModelImportExportHistory Obj)
        {
            m_diction.Add(Obj.StampVersion, Obj);
        }

        /// <summary>
        /// Counts entries in enumeration order, which for the underlying Hashtable is not sorted by
        /// version or time. A negative index or one at or past Count returns null: index 2 with two
        /// entries walks both and returns null.
        /// </summary>
        public ModelImportExportHistory this[int index]
        {
            get
            {
                int i = -1;
                ModelImportExportHistory _ModelImportExportHistory = null;
                ModelImportExportHistoriesEnumerator enumerator = GetEnumerator();
                while (enumerator.MoveNext())
                {
                    i++;
                    _ModelImportExportHistory = enumerator.Current;
                    if (i == index)
                    {
                        return _ModelImportExportHistory;
                    }
                }
                return null;
            }
        }

        private ModelImportExportHistoriesEnumerator GetEnumerator()
        {
            return new ModelImportExportHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Wraps the DictionaryBase enumerator and unwraps each DictionaryEntry value to the record
        /// type.
        /// </summary>
        public class ModelImportExportHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;
            public ModelImportExportHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public ModelImportExportHistory Current
            {
                get
                {
                    object _o = baseEnumerator.Current;
                    return (ModelImportExportHistory)(((DictionaryEntry)_o).Value);
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }

        public ModelImportExportHistory this[DateTime Index]
        {
            get
            {
                return TimeStamp(Index);
            }
        }
        /// <summary>
        /// Linear scan for a record whose StampTime equals the argument exactly, tick for tick;
        /// returns null when none matches.
        /// </summary>
        private ModelImportExportHistory TimeStamp(DateTime TimeStamp)
        {
            ModelImportExportHistory _ModelImportExportHistory = null;
            ModelImportExportHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                _ModelImportExportHistory = enumerator.Current;
                if (_ModelImportExportHistory != null)
                {
                    if (_ModelImportExportHistory.StampTime.Equals(TimeStamp))
                    {
                        return _ModelImportExportHistory;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Liefert ein ModelImportExportHistory zu einer bestimmte Version
        /// </summary>
        /// <param name="Version"></param>
        /// <returns></returns>
        public ModelImportExportHistory GetHistoryByVersion(int Version)
        {
            // Walks all entries and returns the one whose StampVersion equals Version, or null
            // when no version matches.
            ModelImportExportHistory _ModelImportExportHistory = null;
            ModelImportExportHistoriesEnumerator enumerator = GetEnumerator();
            while (enumerator.MoveNext())
            {
                _ModelImportExportHistory = enumerator.Current;
                if (_ModelImportExportHistory.StampVersion == Version)
                {
                    return _ModelImportExportHistory;
                }
            }
            return null;
        }

        /// <summary>
        /// Erzeugt eine ModelImportExportHistory, abhängig ob eine RootHandler-Objekt vorhanden ist.
        /// </summary>
        /// <param name="dr">Datenzeile</param>
        /// <returns>das erzeugte DataObjectBase-Objekt</returns>
        protected internal ModelImportExportHistory CreateMember(DataRow dr)
        {
            // The factory may return null; then no stamp is read and GetMembers skips the row.
            // Only RefreshStamp runs here, so the record's other fields wait for its own lazy
            // load.
            ModelImportExportHistory Member = m_Root.Factory.CreateModelImportExportHistory(m_Root, m_Parent);
            if (Member != null)
            {
                Member.RefreshStamp(dr);
            }
            return Member;
        }
    }
}
