/*
 * Builds and indexes the history entries of one parent object, using each entry's StampVersion as
 * the dictionary key. Loading happens from Init when the collection is empty: SelectHistoryIDs
 * returns the rows for the parent's object type and upper-cased identification, CreateMember
 * builds an entry per row through the root's factory and fills it with RefreshStamp, and entries
 * the factory returns as null are skipped. The position, timestamp and version lookups each scan
 * the entries through the nested enumerator.
 */
#region Using Directives
using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using System.Collections.Generic;
using DConvertion = AlnoLix.Tools.DWConvertion;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using AlnoLix.Replication;
using AlnoLix.Resource;
using AlnoLix.ServerConnect;
#endregion


namespace AlnoLix.Tree
{
 public class ReportingPOVAreaBackgroundHistories:System.Collections.DictionaryBase
 {
  #region Declarations
  #region Variables
  System.Collections.IDictionary m_diction;
  Root m_Root;
  DataObjectBase m_Parent;
  #endregion
  #endregion

  #region Constructors
  internal ReportingPOVAreaBackgroundHistories()
  {
   // Self-reference used as the IDictionary view for Add and Contains.
   m_diction = this;
  }
  #endregion
  #region Methods

  public bool Contains(long key )
  {
   return m_diction.Contains(key);
  }
  public void Clear()
  {
  }

  public void Init(Root root, DataObjectBase Parent)
  {
   m_Root = root;
   if(Parent != null)
   {
    m_Parent = Parent;
   }
   InitializeCollection();
  }

  protected virtual bool InitializeCollection()
  {
   if(this.Count == 0)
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
    // GetMembers needs m_Root and m_Parent set, which Init does first.
    DataTable tableIDS = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType() ,  m_Parent.Identification().ToString().ToUpper());
    ReportingPOVAreaBackgroundHistory member;
    foreach(DataRow dr in tableIDS.Rows)
    {
     member = CreateMember(dr);
     if(member != null) 
     {
      AddMemberToCollection(member);
     }
    }
   }
   catch(Exception ex)
   {
    throw ex;
   }
  }

  internal void AddMemberToCollection(ReportingPOVAreaBackgroundHistory Obj)
  {
   m_diction.Add(Obj.StampVersion , Obj);
  }

  #endregion

  #region Properties
  public ReportingPOVAreaBackgroundHistory this[int index]
  {
   get 
   { 
    // Index 0 is the first entry visited; for example index 2 returns the third, and an index
    // above Count-1 returns null. Hashtable order does not follow StampVersion.
    int CIndex=-1;
    ReportingPOVAreaBackgroundHistory ST;
    ReportingPOVAreaBackgroundHistoriesEnumerator ENM = GetEnumerator();
    while(ENM.MoveNext())
    {
     CIndex++;
     ST=ENM.Current;
     if(CIndex==index)
     {
      return ST;
     }
    }  
    return null;
   }
  }

  ReportingPOVAreaBackgroundHistoriesEnumerator GetEnumerator()
  {
   // Wraps DictionaryBase's enumerator so the lookups get typed entries.
   return new ReportingPOVAreaBackgroundHistoriesEnumerator(base.GetEnumerator());
  }

  public ReportingPOVAreaBackgroundHistory this[System.DateTime Index]
  {
   get 
   { 
    return TimeStamp(Index);
   }
  }

  ReportingPOVAreaBackgroundHistory TimeStamp(System.DateTime TimeStamp)
  {
   ReportingPOVAreaBackgroundHistory ST;
   ReportingPOVAreaBackgroundHistoriesEnumerator ENM = GetEnumerator();
   while(ENM.MoveNext())
   {
    ST=ENM.Current;
    if(ST!=null)
    {
     // StampTime must equal the argument exactly for a hit.
     if(ST.StampTime.Equals(TimeStamp))
     {
      return ST;
     }
    }
   }
   return null;
  }

  public ReportingPOVAreaBackgroundHistory GetHistoryByVersion(int Version)
  {
   ReportingPOVAreaBackgroundHistory ST;
   ReportingPOVAreaBackgroundHistoriesEnumerator ENM = GetEnumerator();
   while(ENM.MoveNext())
   {
    ST=ENM.Current;
    if(ST.StampVersion==Version)
    {
     return ST;
    }
   }
   return null;
  }

  public class ReportingPOVAreaBackgroundHistoriesEnumerator 
  {
   System.Collections.IEnumerator baseEnumerator;

   public ReportingPOVAreaBackgroundHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
   {
    baseEnumerator=baseEnum;
   }

   public bool MoveNext() 
   {
    return baseEnumerator.MoveNext();
   }

   public ReportingPOVAreaBackgroundHistory Current
   {
    get 
    { 
     // Entries are DictionaryEntry pairs; Current returns the Value part, cast to the entry type.
     DictionaryEntry DE=(DictionaryEntry)baseEnumerator.Current;
     return (ReportingPOVAreaBackgroundHistory)DE.Value;
    }
   }

   public void Reset() 
   {
    baseEnumerator.Reset();
   }
  }

  #region Members
  protected internal ReportingPOVAreaBackgroundHistory CreateMember(DataRow dr)
  {
   ReportingPOVAreaBackgroundHistory member;
   // The factory receives root and parent; the DataRow is passed to RefreshStamp only when a
   // member was created.
   member =  m_Root.Factory.CreateReportingPOVAreaBackgroundHistory( m_Root, m_Parent );
   if(member != null)
   {
    member.RefreshStamp(dr);
   }
   return member;
  }
  #endregion
  #endregion
 }
}
