using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Collections;
using AlnoLix.ServerLibrary;
using System.Data;



namespace FendeZo
{ 
  /// <summary>
  /// The history collection object for data type SsoCustomUserRole
  /// </summary>
  [Description("The history collection object for data type SsoCustomUserRole")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [Guid("3f65c939-e4f4-4dd3-a6af-fd6c693be0ba")]
  [ComVisible(true)]
  public class  SsoCustomUserRoleHistories : DictionaryBase
  {   
    private IDictionary m_diction;
    private Root  m_Root;

    // the parent that created the collection
    private DataObjectBase m_Parent;

    /// <summary>
    /// Overload constructor that runs all basic wrapping logic on the collection
    /// </summary> 
    internal SsoCustomUserRoleHistories(Root root)
    {
      // DictionaryBase implements IDictionary explicitly, so this field gives access to its Add
      // and Contains on the inner Hashtable.
      m_diction = this;
      m_Root = root;
    }

    /// <summary>
    /// This method is empty and does nothing. It prevents from being executed.
    /// </summary>
    [Description("This method is empty and does nothing. It prevents from being executed.")]
    [DispId(50001)]
    public void Clear()
    {
        // Clear is deliberately a no-op, so COM clients cannot empty the loaded history; members
        // can only be added through Init.
        return;
    }   
    /// <summary>
    /// Init the collection with the object related to the parent only
    /// </summary>        
    [Description("Init the collection with the object related to the parent only")]
    [DispId(50002)]
    public void Init(DataObjectBase Parent)
    {
        try
        {
            // A null parent keeps the previously set parent; if none was ever set, GetMembers
            // fails on m_Parent and the error surfaces as a COMTreeException.
            if (Parent != null)
            {
                m_Parent = Parent;
            }
            InitializeCollection();
        }
        catch(Exception ex)
        {
            throw new COMTreeException(ex);
        }
    }   
    #region Members

    ///<summary>
    ///Initializes the collection of the current COM Object based on it's id.
    ///Iterates rows and creates the members from the datarows.
    ///end invokes add to add members to the collection.
    ///</summary>
    protected virtual Boolean InitializeCollection()
    {
        Boolean ret_val = false;
        // Loading happens only on the first Init while the collection is empty; later calls leave
        // the existing members in place, even if a different parent is passed.
        if (this.Count == 0)
        {
          GetMembers();
          return true;
        }
        return ret_val;
    }

    ///<summary>
    ///Gets the ids from the DB for the correct object.
    ///Iterates ids and initializes datarows from which members are created.
    ///Invokes add to add members to the collection.
    ///</summary>
    private void GetMembers()
    {
        try
        {
            SsoCustomUserRoleHistory obj;
            // The parent's identification is upper-cased before the query, so the stored IDs must
            // match in upper case.
            DataTable dt = m_Root.Data.SelectHistoryIDs(this.m_Parent.ObjectType(),this.m_Parent.Identification().ToString().ToUpper());
            foreach (DataRow dr in dt.Rows)
            {
                obj = this.CreateMember( dr);
                if (obj != null)
                {
                    AddMemberToCollection(obj);
                }
            }
       }
        catch (Exception ex)
        {
            // Rethrowing with "throw ex" resets the stack trace to this method.
            throw ex;

        }
    }
    /// <summary>
    /// Adds the object in the collection, based on it's key.
    /// Key = StampVersion
    /// </summary>
    internal void AddMemberToCollection(SsoCustomUserRoleHistory Obj)
    {
        // The key is boxed from StampVersion, so a duplicate version in the loaded rows makes Add
        // throw ArgumentException and aborts the whole load.
        m_diction.Add(Obj.StampVersion, Obj);
    } 

    #endregion
     #region Members

    /// <summary>
    /// Returns a SsoCustomUserRoleHistory by index.  
    /// Returns null if no SsoCustomUserRoleHistory with the given index was found.
    /// </summary>
    [Description(
            "Returns a SsoCustomUserRoleHistory by index. " +
            "Returns null if no SsoCustomUserRoleHistory with the given index was found."
            )]
    [DispId(50010)]
    public SsoCustomUserRoleHistory Item(int index)
    {
        // Position counts entries in the order the underlying Hashtable yields them, which is not
        // guaranteed to follow version or insertion order. Negative or out-of-range indexes walk
        // every entry and return null.
        int ndx = -1;
        SsoCustomUserRoleHistory obj;
        SsoCustomUserRoleHistoriesEnumerator enumerator = this.GetEnumerator();
        while (enumerator.MoveNext())
        {
            ndx++;
            obj = enumerator.Current;
            if (ndx == index)
            {
                return obj; 
            }
        }
        return null;        
    }

    private SsoCustomUserRoleHistoriesEnumerator GetEnumerator() 
    {
        return new SsoCustomUserRoleHistoriesEnumerator(base.GetEnumerator());
    }

    /// <summary>
    /// Returns a SsoCustomUserRoleHistory by time stamp.
    /// Returns null if no SsoCustomUserRoleHistory with the correct timestamp was found. 
    /// </summary>
    [Description(
        "Returns a SsoCustomUserRoleHistory by time stamp." +
        "Returns null if no SsoCustomUserRoleHistory with the correct timestamp was found."
        )]
    [DispId(50011)]
    public SsoCustomUserRoleHistory ItemByTime(DateTime Index)
    {
        return TimeStamp(Index);
    }

    private SsoCustomUserRoleHistory TimeStamp(DateTime TimeStamp)
    {
        SsoCustomUserRoleHistory obj = null;
        SsoCustomUserRoleHistoriesEnumerator enumerator = this.GetEnumerator();
        while (enumerator.MoveNext())
        {
            obj = enumerator.Current;

            if (obj != null)
            {
                // DateTime.Equals compares ticks only, so the lookup needs an exact match down to
                // the tick; Kind is ignored.
                if (obj.StampTime.Equals(TimeStamp))
                {
                    return obj;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns a SsoCustomUserRoleHistory by version.
    /// Returns null if no SsoCustomUserRoleHistory with the given version was found.
    /// </summary> 
    [Description(
        "Returns a SsoCustomUserRoleHistory by version. " +
        "Returns null if no SsoCustomUserRoleHistory with the given version was found.")]
    [DispId(50012)]
    public SsoCustomUserRoleHistory GetHistoryByVersion(int Version)
    {
        SsoCustomUserRoleHistory obj = null;
        SsoCustomUserRoleHistoriesEnumerator enumerator = this.GetEnumerator();
        while (enumerator.MoveNext())
        {
            obj = enumerator.Current;       
            // The first match in enumeration order is returned; versions are unique because they
            // are the dictionary key.
            if (obj.StampVersion == Version)
            {
                return obj;
            }
        }
        return null; 
    }        
   
    #endregion

    /// <summary>
    /// Tests if the member with the long/Key key is contained in this collection.
    /// </summary>
    [Description("Tests if the member with the long/Key key is contained in this collection.")]
    [DispId(50000)]
    public bool Contains(long key)
    {
        // Hashtable compares keys by boxed type as well as value, so this finds a member only if
        // StampVersion boxes to a long; a key of another numeric type with the same number does
        // not match.
        return m_diction.Contains(key);
    }

     /// <summary>
    /// CreateMember creates an object based on it's DataRow
    /// </summary>
    protected internal SsoCustomUserRoleHistory CreateMember(DataRow dr)
    { 
       SsoCustomUserRoleHistory obj = new SsoCustomUserRoleHistory(m_Root,m_Parent);
       if (obj != null)
       {
         obj.RefreshStamp(dr);
       }               

       return obj;
    }
    #region Enumerator

    /// <summary>
    /// Typed wrapper so callers get SsoCustomUserRoleHistory values instead of raw DictionaryEntry
    /// objects.
    /// </summary>
    public class SsoCustomUserRoleHistoriesEnumerator
    {
        private IEnumerator baseEnumerator;

        public SsoCustomUserRoleHistoriesEnumerator(IEnumerator baseEnum)
        {
            this.baseEnumerator = baseEnum;
        }

        public bool MoveNext()
        {
            return this.baseEnumerator.MoveNext();
        }

        public SsoCustomUserRoleHistory Current
        {
            get
            {
                object tmp = this.baseEnumerator.Current;
                // Each entry from the base enumerator is a DictionaryEntry whose Value is the
                // history object stored by AddMemberToCollection.
                return (SsoCustomUserRoleHistory)((DictionaryEntry)tmp).Value;
            }
        }

        public void Reset()
        {
            this.baseEnumerator.Reset();
        }

    }
    #endregion

  }

}  
