/*
 * Keeps the recorded versions of one parent data object's role data as a COM-visible dictionary
 * keyed by each member's StampVersion. Init stores the parent, then, only if nothing is loaded
 * yet, asks the root's data layer for history rows matching the parent's object type and
 * upper-cased identification and builds one member per row. Position, timestamp and version
 * lookups each enumerate the whole dictionary in Hashtable order, which has no relation to version
 * order.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;


#pragma warning disable 1591

#endregion

namespace FendeZo
{
   
    /// <summary>
    /// The history collection object for data type RepositoryRole
    /// </summary>
    [Guid("f98e961e-7bb6-4ff2-8eaa-b49dd1542122")]
    [Description("The history collection object for data type RepositoryRole")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class RepositoryRoleHistories : DictionaryBase
    {
        //Global Variables
        private IDictionary m_diction;
        /// <summary>
        /// Source of the data layer used for the history query; passed on to each created member.
        /// </summary>
        private Root m_Root;
        /// <summary>
        /// Parent whose histories are listed; assigned only by Init, and only from a non-null
        /// argument.
        /// </summary>
        private DataObjectBase m_Parent;

        internal RepositoryRoleHistories(Root root)
        {
            // The IDictionary view routes Add and Contains to DictionaryBase's inner Hashtable.
            m_diction = this;
            m_Root = root;
        }

        /// <summary>
        /// The long key is passed to the lookup as given, boxed as a long, without conversion.
        /// </summary>
        [Description("Tests if the member with the long/Key key is contained in this collection.")]
        [DispId(50000)]
        public bool Contains(long key) { return m_diction.Contains(key); }

        /// <summary>
        /// Hides the inherited Clear, so members loaded once stay in place when Clear is called on
        /// this type, and InitializeCollection keeps skipping the reload.
        /// </summary>
        [DispId(50001)]
        [Description("This method is empty and does nothing. It prevents from being executed.")]
        public void Clear() { }

        [Description("Init the collection with the object related to the parent only")]
        [DispId(50002)]
        public void Init(DataObjectBase Parent)
        {
            try 
            {   
                // A null Parent leaves the previous parent in place; with no previous parent,
                // GetMembers fails and the error is rethrown as COMTreeException.
                if (Parent!=null)
                    m_Parent=Parent;
                
                this.InitializeCollection();
            }
            catch (Exception ex) 
            { 
				throw new FendeZo.COMTreeException(ex);
            }
        }

        
        protected virtual bool InitializeCollection()
        {        
            // Returns true only when a load was attempted; any existing member makes later Init
            // calls no-ops apart from the parent assignment.
            if (this.Count == 0)
            {               
                this.GetMembers();               
                return true;
            }
            return false;
        }

        private void GetMembers()
        {
            try 
            {				
                // The identification is turned into a string and upper-cased before it is sent
                // with the object type to SelectHistoryIDs.
                DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
                
                RepositoryRoleHistory tp;
                foreach (DataRow dr in dt.Rows)
                {
                    tp = this.CreateMember(dr);
                    if (tp!=null)
                        this.AddMemberToCollection(tp);
                }                            				
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        internal void AddMemberToCollection(RepositoryRoleHistory Obj)
        {                  
            // Key is the member's StampVersion; a duplicate version in the rows throws here and
            // ends the load partway, leaving the members added so far.
            m_diction.Add(Obj.StampVersion, Obj);           
        }


        [DispId(50010)]
        [Description("Returns a RepositoryRoleHistory by index. Returns null if no RepositoryRoleHistory with the given index was found.")]
        public RepositoryRoleHistory Item(int index)
        {  
            // The counter reaches 0 on the first member, so index 2 returns the third enumerated
            // member; indexes outside 0 to Count minus 1 fall through to null.
            int counter = -1;
            RepositoryRoleHistory item = null;
            RepositoryRoleHistoriesEnumerator enu = GetEnumerator();
            while (enu.MoveNext())
            {
                counter++;
                item = enu.Current;				
                if (counter==index) return item;
            }
            return null;
        }

        private RepositoryRoleHistoriesEnumerator GetEnumerator()
        {
            return new RepositoryRoleHistoriesEnumerator(base.GetEnumerator());
        } 

        public class RepositoryRoleHistoriesEnumerator
        {
            private IEnumerator baseEnumerator;
            public RepositoryRoleHistoriesEnumerator(IEnumerator baseEnum) { baseEnumerator = baseEnum; }
            public bool MoveNext() { return baseEnumerator.MoveNext(); }

            /// <summary>
            /// Unwraps the Hashtable's DictionaryEntry and casts its Value to the history type.
            /// </summary>
            public RepositoryRoleHistory Current
            { get { DictionaryEntry item = (DictionaryEntry)baseEnumerator.Current; return (RepositoryRoleHistory)item.Value; } }
            public void Reset() { baseEnumerator.Reset(); }
        }

        [DispId(50011)]
        [Description("Returns a RepositoryRoleHistory by time stamp.Returns null if no RepositoryRoleHistory with the correct timestamp was found.")]
        public RepositoryRoleHistory ItemByTime(DateTime Index)
        {
            return this.TimeStamp(Index);
        }

        private RepositoryRoleHistory TimeStamp(DateTime TimeStamp)
        {
            RepositoryRoleHistory item = null;
            RepositoryRoleHistoriesEnumerator enu = GetEnumerator();
            while (enu.MoveNext())
            {                
                item = enu.Current;
                // Members are compared with DateTime.Equals, so only a tick-for-tick identical
                // StampTime is returned.
                if (item!=null)
                    if (item.StampTime.Equals(TimeStamp))
                        return item;
            }
            return null;
        }

        [DispId(50012)]
        [Description("Returns a RepositoryRoleHistory by version. Returns null if no RepositoryRoleHistory with the given version was found.")]
        public RepositoryRoleHistory GetHistoryByVersion(int Version)
        {
            RepositoryRoleHistory item = null;
            RepositoryRoleHistoriesEnumerator enu = GetEnumerator();
            while (enu.MoveNext())
            {
                item = enu.Current;    
                // Returns the first enumerated member whose StampVersion equals Version, or null
                // after a full pass.
                if (item.StampVersion.Equals(Version))
                    return item;
            }
            return null;
        }

        protected internal RepositoryRoleHistory CreateMember(DataRow dr)
        {
            // The new member is bound to this collection's root and parent, then filled from the
            // row by RefreshStamp.
            RepositoryRoleHistory tp = new RepositoryRoleHistory(m_Root,m_Parent);
            if (tp!=null)
                tp.RefreshStamp(dr);            
            return tp;
            
        } 
    }
}
