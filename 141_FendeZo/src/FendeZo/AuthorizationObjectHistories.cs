using System;
using System.Reflection;
using System.Collections;
using System.Data;
using System.Runtime.InteropServices;

namespace FendeZo
{
    /// <summary>
    /// The history collection object for data type <see cref="FendeZo.AuthorizationObject"/>
    /// </summary>
    [System.ComponentModel.Description("The history collection object for data type AuthorizationObject")]
    [ComVisible(true)]
    [Guid("e5e134b1-e6d2-4b8e-a81c-0fa1bbfaa2a6")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class AuthorizationObjectHistories : System.Collections.DictionaryBase
    {

        private System.Collections.IDictionary m_diction;
        private Root m_Root;
        private DataObjectBase m_Parent;
        /// <summary>
        /// Creates an empty history collection for the given root.
        /// </summary>
        /// <param name="root"></param>
        internal AuthorizationObjectHistories(Root root)
        {
            // Dictionary calls go through the IDictionary view of the base class, so Add and
            // Contains use its inner hashtable and its OnValidate and OnInsert hooks.
            m_diction = this;
            m_Root = root;
        }
        /// <summary>
        /// Tests if the member with the long/Key key is contained in this collection.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        [System.ComponentModel.Description("Tests if the member with the long/Key key is contained in this collection.")]
        [DispId(50000)]
        public bool Contains(long key)
        {
            return m_diction.Contains(key);
        }
        /// <summary>
        /// This method is empty and does nothing. It prevents from being executed.
        /// </summary>
        [DispId(50001)]
        [System.ComponentModel.Description("This method is empty and does nothing. It prevents from being executed.")]
        public void Clear()
        {
        }
        /// <summary>
        /// Init the collection with the object related to the parent only
        /// </summary>
        /// <param name="Parent"></param>
        [DispId(50002)]
        [System.ComponentModel.Description("Init the collection with the object related to the parent only")]
        public void Init(DataObjectBase Parent)
        {
            try
            {
                // A null Parent keeps the earlier parent. If no parent was ever set, loading fails
                // on the null parent and the error is wrapped.
                if (Parent != null) m_Parent = Parent;
                this.InitializeCollection();
            }
            catch (Exception exc)
            {
                throw new COMTreeException(exc);
            }
        }
        protected virtual bool InitializeCollection()
        {
            // Members load only while the collection is empty. Because Clear does nothing, a
            // second Init never reloads, even when it is given a different parent.
            if (this.Count == 0) { this.GetMembers(); return true; }
            return false;
        }

        private void GetMembers()
        {
            try
            {
                // The parent's identification is compared as upper-case text, so it matches no
                // matter how the caller cased it.
                DataTable tab = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
                AuthorizationObjectHistory da;
                foreach (DataRow dr in tab.Rows)
                {
                    da = this.CreateMember(dr);
                    if (da != null) this.AddMemberToCollection(da);
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        internal void AddMemberToCollection(AuthorizationObjectHistory Obj)
        {
            // The key is the version number, so a repeated version from the store throws, which
            // stops loading partway and reaches COM clients through Init as a COMTreeException.
            m_diction.Add(Obj.StampVersion, Obj);
        }
        /// <summary>
        /// Returns a AuthorizationObjectHistory by index. Returns null if no AuthorizationObjectHistory with the given index was found.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>

        [DispId(50010)]
        [System.ComponentModel.Description("Returns a AuthorizationObjectHistory by index. Returns null if no AuthorizationObjectHistory with the given index was found.")]
        public AuthorizationObjectHistory Item(int index)
        {
            // The index is a position in hashtable enumeration order, not insertion or version
            // order. With three members, index 0 to 2 returns one, and -1 or 3 returns null. Each
            // call walks the entries from the start.
            int i = -1;
            AuthorizationObjectHistory member = null;
            AuthorizationObjectHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                i++;
                member = enumerator.Current;
                if (i == index) return member;
            }
            return null;

        }

        private AuthorizationObjectHistoriesEnumerator GetEnumerator()
        {
            return new AuthorizationObjectHistoriesEnumerator(base.GetEnumerator());
        }

        /// <summary>
        ///  Returns a AuthorizationObjectHistory by time stamp.Returns null if no AuthorizationObjectHistory with the correct timestamp was found.
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>

        [DispId(50011)]
        [System.ComponentModel.Description("Returns a AuthorizationObjectHistory by time stamp.Returns null if no AuthorizationObjectHistory with the correct timestamp was found.")]
        public AuthorizationObjectHistory ItemByTime(DateTime Index)
        {
            return TimeStamp(Index);
        }
        private AuthorizationObjectHistory TimeStamp(DateTime TimeStamp)
        {
            AuthorizationObjectHistory evHist = null;
            AuthorizationObjectHistoriesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                evHist = enumerator.Current;
                if (evHist != null)
                {
                    // DateTime.Equals compares ticks only, so the time must match to the tick, and
                    // a Local and a Utc value with the same ticks count as equal.
                    if (evHist.StampTime.Equals(TimeStamp)) return evHist;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns a AuthorizationObjectHistory by version. Returns null if no AuthorizationObjectHistory with the given version was found.
        /// </summary>
        /// <param name="Version"></param>
        /// <returns></returns>
        [DispId(50012)]
        [System.ComponentModel.Description("Returns a AuthorizationObjectHistory by version. Returns null if no AuthorizationObjectHistory with the given version was found.")]
        public AuthorizationObjectHistory GetHistoryByVersion(Int32 Version)
        {
            AuthorizationObjectHistory obj = null;
            AuthorizationObjectHistoriesEnumerator enumerator = this.GetEnumerator();

            while (enumerator.MoveNext())
            {
                obj = enumerator.Current;
                // Versions are unique keys, so at most one member can match.
                if (obj.StampVersion == Version) return obj;
            }
            return null;
        }
        protected internal AuthorizationObjectHistory CreateMember(DataRow dr)
        {
            AuthorizationObjectHistory sto = new AuthorizationObjectHistory(m_Root, m_Parent);
            // The stamp fields must be filled from the row before the member is added, because the
            // dictionary key is read from StampVersion.
            if (sto != null) sto.RefreshStamp(dr);
            return sto;
        }
        public class AuthorizationObjectHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;
            public AuthorizationObjectHistoriesEnumerator(IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public AuthorizationObjectHistory Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    // Each base entry is a DictionaryEntry whose Value is the history. Reading
                    // Current before MoveNext or after the end throws.
                    return (AuthorizationObjectHistory)((DictionaryEntry)o).Value;
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }

}
