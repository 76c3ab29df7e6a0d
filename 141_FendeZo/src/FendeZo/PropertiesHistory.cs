/*
 * Loads the stored value of each extended property of one data object at a given version and
 * exposes those values by position or by name, including to COM clients. Init records the parent
 * and version, and then InitializeCollection calls GetMembers only while the collection is empty.
 * GetMembers turns the first row of the history query into one PropertyHistory per column, keyed
 * by column name. Clear does nothing, so once members are loaded they stay for the life of the
 * object. Every lookup walks the typed enumerator over the underlying Hashtable.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections;
using AlnoLix.Tools;

namespace FendeZo
{
	/// <summary>
	/// The property history collection object.
	/// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("9B6D846B-BD15-499f-A2AA-1222D23CA9C5"), Description("The property history collection object"), ComVisible(true)]

    public sealed class PropertiesHistory : System.Collections.DictionaryBase
    {
        #region privates
        /// <summary>
        /// Points at this same object through IDictionary, so Add goes through DictionaryBase's
        /// interface path, which runs its validation and insert hooks before storing into the inner
        /// Hashtable.
        /// </summary>
        private System.Collections.IDictionary m_diction;
        private Root m_Root;
        /// <summary>
        /// The data object whose history is read. Init overwrites it only with a non-null argument,
        /// so a null argument keeps the earlier parent.
        /// </summary>
        private DataObjectBase m_Parent;
        /// <summary>
        /// The version passed to the history query. It is replaced on every Init, but it only takes
        /// effect when the collection is still empty.
        /// </summary>
        private int m_Version;
        #endregion 'privates
        #region Construction

        /// <summary>
        /// Only the root is stored here, so Init must be called with a parent before any members
        /// exist.
        /// </summary>
        internal PropertiesHistory(Root root)
        {
            m_diction = this;
            m_Root = root;

        }

        /// <summary>
        /// Contains checks a position range rather than a key. For example, with Count 3,
        /// Contains(2) is true and Contains(3) is false.
        /// </summary>
        [DispId(300000), Description("Tests if the member with the long/Key is contained in this collection.")]
        public new bool Contains(long key)
        {
            // Keys are property name strings, so the long key is taken as the position used by Item.
            return key >= 0 && key < Count;
        }
        #endregion

 
        #region Collection methods

        /// <summary>
        /// Because the collection is never emptied, InitializeCollection sees Count &gt; 0 after
        /// the first successful load. Later Init calls with another version therefore return the
        /// members that were already loaded.
        /// </summary>
        [DispId(300001), Description("This method is empty and does nothing. It prevents the base DictionaryBase.Clear() from being executed.")]
        public new void Clear()
        {
        }

        /// <summary>
        /// Init the collection with the object related to the parent only
        /// </summary>
        [DispId(300002), Description("Init the collection with the object related to the parent only")]
        public void Init(DataObjectBase Parent, int Version)
        {
            // Any failure, including a missing parent on the first call, reaches the caller as a
            // COMTreeException.
            try
            {
                m_Version = Version;
                if (Parent != null)
                {

                    m_Parent = Parent;
                }
                InitializeCollection();
            }
            catch (Exception e)
            {
                throw new COMTreeException(e);
            }
        }
        /// <summary>
        /// Initialize the collection if no members were found so far
        /// </summary>
        private bool InitializeCollection()
        {
            // Count stays 0 after a load that returned no row or hit a missing history table, so
            // the next Init queries again.
            if (Count == 0)
            {
                GetMembers();
                return true;
            }

            return false;
        }


        /// <summary>
        /// Get the members from the data base
        /// </summary>

        private void GetMembers()
        {
            try
            {
                // The query uses the parent's object type, its identification upper-cased, and
                // m_Version.
                DataTable dt = m_Root.Data.SelectExtendedPropertyHistory(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper(), m_Version);
                if (dt != null)
                {
                    // Only row 0 is read. Each column becomes one member named after the column,
                    // with that row's cell value as a string. For example, columns "Name" and
                    // "Size" with row "a", "3" give two members keyed "Name" and "Size".
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {

                            PropertyHistory history = CreateMember(dt.Columns[i].ColumnName, dt.Rows[0][i].ToString());
                            if (history != null)
                                AddMemberToCollection(history);
                        }
                    }


                }

            }
            catch (DWCoreDatabaseException e)
            {
                // A missing history table is not an error here; the collection simply stays empty.
                // All other database errors propagate to Init.
                if (e.ErrorType != DWCoreDatabaseExceptionType.HistoryTableMissing)
                    throw  e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// Add a member to the collection
        /// </summary>
        internal void AddMemberToCollection(PropertyHistory Obj)
        {
            // Members are keyed by PropertyName. A second member with the same name makes the
            // Hashtable throw ArgumentException, which Init wraps.
            m_diction.Add(Obj.PropertyName, Obj);
        }

        /// <summary>
        /// Wraps the base dictionary enumerator so the lookup methods get PropertyHistory values
        /// directly instead of DictionaryEntry pairs.
        /// </summary>
        private PropertiesHistoryEnumerator GetEnumerator()
        {
            return new PropertiesHistoryEnumerator(base.GetEnumerator());
        }

        /// <summary>
        /// Returns a PropertyHistory object by index. Returns null if no PropertyHistory with the given index was found.
        /// </summary>
        [DispId(300003), Description("Returns a PropertyHistory by numeric Version. Returns null if no UserHistory with the given index was found.")]
        public PropertyHistory Item(int Index)
        {
            try
            {
                // The counter starts at -1 so the first entry has index 0. The index follows the
                // Hashtable's enumeration order, which need not match column order. A negative
                // index, or one at or beyond Count, ends the loop and returns null.
                int i = -1;
                PropertyHistory retVal = null;
                PropertiesHistoryEnumerator enm = GetEnumerator();
                while (enm.MoveNext())
                {
                    i++;
                    retVal = enm.Current;
                    if (i == Index)
                    {
                        return retVal;
                    }
                }

                return null;

            }
            catch (Exception e)
            {
                throw new COMTreeException(e);
            }
        }

        /// <summary>
        /// Returns a PropertyHistory object by property name. Returns null if no PropertyHistory with the correct name was found.
        /// </summary>
        [DispId(300004), Description("Returns a PropertyHistory by name (timestamp). Returns null if no PropertyHistory with the correct property name was found.")]
        public PropertyHistory ItemByName(string PropertyName)
        {
            try
            {
                
                // A null name returns null before any comparison is made.
                if (PropertyName == null)
                    return null;

                PropertyHistory retVal = null;
                PropertiesHistoryEnumerator enm = GetEnumerator();
                while (enm.MoveNext())
                {
                    retVal = enm.Current;
                    if (retVal != null)
                    {
                        // Both sides are upper-cased, so the match ignores case. For example,
                        // "size" finds the member stored as "Size".
                        if (retVal.PropertyName.ToUpper().Equals(PropertyName.ToUpper()))
                        {
                            return retVal;
                        }
                    }
                }

                return null;

            }
            catch (Exception e)
            {
                throw new COMTreeException(e);
            }
        }


        /// <summary>
        /// Creation of the specific collection object
        /// </summary>
        internal PropertyHistory CreateMember(string ColumnName, string Value)
        {
            // Each member is built only from its column name and text value; it gets no reference
            // to the root or the parent.
            return new PropertyHistory(ColumnName, Value);
        }



        #endregion



        /// <summary>
        /// A read-only cursor over the dictionary entries that exposes each value as a
        /// PropertyHistory.
        /// </summary>
        public class PropertiesHistoryEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            public PropertiesHistoryEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public PropertyHistory Current
            {
                get
                {
                    object obj = baseEnumerator.Current;
                    // The cast holds as long as every entry was added through
                    // AddMemberToCollection with a PropertyHistory value.
                    DictionaryEntry entr = (DictionaryEntry)obj;
                    return (PropertyHistory)entr.Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
