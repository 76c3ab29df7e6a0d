/*
 * Holds the saved history versions of one SsoPropertyDefinitionSet as a COM-visible collection,
 * keyed by each history's StampVersion. Init records the parent object and, only when the
 * collection is still empty, loads it: GetMembers asks m_Root.Data for the parent's history rows,
 * and CreateMember turns each row into a history object. Callers then find entries by position,
 * exact timestamp or version. Each lookup walks the wrapped dictionary enumerator from the start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Data.SqlClient;

namespace FendeZo
{
    #region History
    [Guid("cd218309-9a6c-41fc-8b57-4cd33a8cbd4a")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
    [Description("The history collection object for data type SsoPropertyDefinitionSet")]
    public class SsoPropertyDefinitionSetHistories: DictionaryBase
    {
        /// <summary>
        /// DictionaryBase implements IDictionary explicitly, so this interface view of the same
        /// instance is what exposes Add and Contains.
        /// </summary>
        private IDictionary m_diction;
        private Root	 m_Root;
        private DataObjectBase m_Parent;

        internal SsoPropertyDefinitionSetHistories(Root root)
        {
			m_diction = this;
            m_Root = root;
        }
        [Description("Tests if the member with the long/Key key is contained in this collection.")]
        [DispId(50000)]
        public bool Contains(long key)
		{
			return  m_diction.Contains(key);
		}
        [DispId(50001)]
        [Description("This method is empty and does nothing. It prevents from being executed.")]
        public void Clear()
		{
			return;
		}
        [Description("Init the collection with the object related to the parent only")]
        [DispId(50002)]
        public void Init(DataObjectBase Parent)
        {
            try
            {
                if (Parent != null)
                {
                    m_Parent = Parent;
                }
                InitializeCollection();
            }
            catch (Exception exc)
            {
                throw new COMTreeException(exc);
            }
        }
        protected virtual bool InitializeCollection()
        {
            // Loading happens only into an empty collection, so repeated Init calls don't add the
            // same rows twice. The return value tells whether a load ran.
            if (Count == 0)
            {
                GetMembers();
                return true;
            }
            return false;
        }

        private void GetMembers()
        {
            SsoPropertyDefinitionSetHistory obj;
            //select all histories
            try
            {
                // The parent's identification is upper-cased before the query.
                DataTable t = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                foreach (DataRow dr in t.Rows)
                {
                    obj = CreateMember(dr);
                    if (obj != null)
                    {
                        // A second row with the same StampVersion makes Add throw. The error
                        // passes through GetMembers and is wrapped by Init.
                        AddMemberToCollection(obj);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        internal void AddMemberToCollection(SsoPropertyDefinitionSetHistory Obj)
        {
            m_diction.Add(Obj.StampVersion, Obj);
        }

        [DispId(50010)]
        [Description("Returns a SsoPropertyDefinitionSetHistory by index. Returns null if no SsoPropertyDefinitionSetHistory with the given index was found.")]
        public SsoPropertyDefinitionSetHistory Item(int index)
        {
            // Position follows the dictionary's enumeration order, not the row order of the query.
            // For example, index 2 returns the third entry enumerated. A negative index or one at
            // or past Count gives null.
            int Count = -1;
            SsoPropertyDefinitionSetHistory m_Obj =null;
            SsoPropertyDefinitionSetHistoriesEnumerator myEnum  = this.GetEnumerator();
            while (myEnum.MoveNext())
            {
                Count = Count + 1;
                m_Obj = myEnum.Current;
                if (Count == index)
                    return m_Obj;
            }
            return null;
        }

        private SsoPropertyDefinitionSetHistoriesEnumerator GetEnumerator()
        {
            return new SsoPropertyDefinitionSetHistoriesEnumerator(base.GetEnumerator());
        }

        public class SsoPropertyDefinitionSetHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;
            public SsoPropertyDefinitionSetHistoriesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public SsoPropertyDefinitionSetHistory Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    // Each underlying item is a DictionaryEntry keyed by version, and only its
                    // Value is handed out.
                    return (SsoPropertyDefinitionSetHistory)((DictionaryEntry)o).Value;
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }

        [Description("Returns a SsoPropertyDefinitionSetHistory by time stamp." +
        "Returns null if no SsoPropertyDefinitionSetHistory with the correct timestamp was found.")]
        [DispId(50011)]
        public SsoPropertyDefinitionSetHistory ItemByTime(System.DateTime Index)
        {
            return (TimeStamp(Index));

        }
        private SsoPropertyDefinitionSetHistory TimeStamp(System.DateTime TimeStamp)
        {
            SsoPropertyDefinitionSetHistory t = null;
            SsoPropertyDefinitionSetHistoriesEnumerator myEnum  = this.GetEnumerator();
            while (myEnum.MoveNext())
            {
                t = myEnum.Current;
                // This check has no braces, so it guards the time comparison below and skips null
                // entries.
                if (t != null)

                if (t.StampTime.Equals(TimeStamp))
                    return t;
            }
            return null;
        }
        [DispId(50012)]
        [Description("Returns a SsoPropertyDefinitionSetHistory by version. Returns null if no SsoPropertyDefinitionSetHistory with the given version was found.")]
        public SsoPropertyDefinitionSetHistory GetHistoryByVersion(int Version)
        {
            SsoPropertyDefinitionSetHistory obj =null;
            SsoPropertyDefinitionSetHistoriesEnumerator myEnum  = this.GetEnumerator();
            while (myEnum.MoveNext())
            {
                obj = myEnum.Current;
                // Returns the first entry whose version equals the argument, in enumeration order.
                if (obj.StampVersion == Version)
                {
					return obj;
				}
			}
			return null;
		}
        protected internal SsoPropertyDefinitionSetHistory CreateMember(DataRow dr)
        {
            // The object is created with new, so it is never null here. RefreshStamp fills its
            // stamp fields from the row.
            SsoPropertyDefinitionSetHistory retObj = new SsoPropertyDefinitionSetHistory(m_Root, m_Parent);
            if (retObj != null)
            {
                retObj.RefreshStamp(dr);
            }
            return retObj;
		}
	}
	#endregion
}
