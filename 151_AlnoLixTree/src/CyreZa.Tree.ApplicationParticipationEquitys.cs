/*
 * Holds ApplicationParticipationEquity objects under an ApplicationParticipationChange parent,
 * keyed by Guid and reachable by key, by position or by enumeration after CheckTimeStamp and
 * OnAccess. CreateMember turns data rows into members through the root's factory and applies their
 * StampStatus, while Add creates a new Inserted member that records the parent's identification as
 * its IDPartChange. RummageTrashcan collects trashed members into a parentless read-only
 * collection sharing this one's root and where clause.
 */
using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
  public class ApplicationParticipationEquitys : DataCollectionBase
  {
    #region Construction Destruction
    internal protected ApplicationParticipationEquitys ( DataObjectBase Parent , bool ReadOnly ) : base ( Parent , ReadOnly ) { }
    #endregion // Construction Destruction

    #region Indexers
    /// <summary>
    /// An unknown key gives null, or throws MemberDoesNotExistOrIsNotAccessibleException when the
    /// root's IndexerThrowsException is set.
    /// </summary>
    public ApplicationParticipationEquity this[ Guid key ]
    {
      get
      {
        CheckTimeStamp( );
        OnAccess( );
        ApplicationParticipationEquity o = (ApplicationParticipationEquity) m_diction[ key ];
        if( o == null && Root().IndexerThrowsException )
          throw new MemberDoesNotExistOrIsNotAccessibleException( ObjectType( ), key );

        return o;
      }
    }

    /// <summary>
    /// Positions follow enumeration order when there is no order list. With one, a request past its
    /// end first lists each dictionary member still missing under consecutive positions; e.g. a
    /// list of 3 and 5 members means Index 4 adds the two missing IDs as positions 3 and 4, then
    /// returns the one at position 4.
    /// </summary>
    public ApplicationParticipationEquity this[ Int32 Index ]
    {
      get
      {
        Int32 iCount = -1;
        ApplicationParticipationEquity o = null;

        if( m_orderlist == null )
        {
          ApplicationParticipationEquitysEnumerator numarator = GetEnumerator( );
          while( numarator.MoveNext( ) )
          {
            iCount++;
            o = numarator.Current;
            if( iCount == Index )
              return o;
          }
        }
        else
        {
          if( Index >= m_orderlist.Count )
          {
            foreach( DictionaryEntry de in m_diction )
            {
              DataObjectBase ao = (DataObjectBase) de.Value;
              Guid g = ao.Identification( );
              if( m_orderlist.ContainsValue( g ) == false )
                m_orderlist.Add( m_orderlist.Count, ao.Identification( ) );
            }
          }

          if( Index < m_orderlist.Count )
          {
            Guid g = m_orderlist[ Index ];
            return this[g];
          }
        }
        return null;
      }
    }

    public ApplicationParticipationEquitysEnumerator GetEnumerator( )
    {
      CheckTimeStamp( );
      OnAccess();
      return new ApplicationParticipationEquitysEnumerator( base.GetEnumerator( ) );
    }

    #endregion // Indexers

    #region Public Methods
    /// <summary>
    /// Trash entries already held are copied into the result; only when there are none does it
    /// query the trash via Refresh(true) and remember the results in this collection's trashcan.
    /// Failures are logged, and an empty outcome yields null.
    /// </summary>
    public ApplicationParticipationEquitys RummageTrashcan( )
    {
      CheckTimeStamp( );
      OnAccess();
      ApplicationParticipationEquitys ApplicationParticipationEquitys = new ApplicationParticipationEquitys( null , true );
      ApplicationParticipationEquitys.m_isTrash = true;
      ApplicationParticipationEquitys.Root( this.Root( ) );
      ApplicationParticipationEquitys.m_WhereClause = this.m_WhereClause;

      foreach( DictionaryEntry de in m_trashcan )
      {
        ApplicationParticipationEquity pp = (ApplicationParticipationEquity) de.Value;
        if( pp != null )
          ApplicationParticipationEquitys.m_diction.Add( pp.Identification( ) , pp );
      }

      if( ApplicationParticipationEquitys.Count == 0 )
      {
        try
        {
          ApplicationParticipationEquitys.Refresh( true );
          foreach( DataObjectBase ao in ApplicationParticipationEquitys )
            m_trashcan[ ao.Identification( ) ] = ao;
        }
        catch( Exception x )
        {
          LOG.WriteError( x );
        }
      }
      if( ApplicationParticipationEquitys.Count == 0 )return null;

      return ApplicationParticipationEquitys;
    }
    #endregion //Public Methods

    /// <summary>
    /// Items from the base enumerator are DictionaryEntry pairs; Current returns the value as an
    /// ApplicationParticipationEquity.
    /// </summary>
    public class ApplicationParticipationEquitysEnumerator
    {
      System.Collections.IEnumerator baseEnumerator;
      public ApplicationParticipationEquitysEnumerator( System.Collections.IEnumerator baseEnum )
      {
        baseEnumerator = baseEnum;
      }

      public bool MoveNext( )
      {
        return baseEnumerator.MoveNext( );
      }

      public ApplicationParticipationEquity Current
      {
        get
        {
          Object e = baseEnumerator.Current;
          DictionaryEntry de = (DictionaryEntry) e;
          return (ApplicationParticipationEquity) de.Value;
        }
      }
      public void Reset( )
      {
        baseEnumerator.Reset( );
      }
    }

    #region Self-dependent
    public override string ObjectType ( ) { return "ApplicationParticipationEquity"; }

    internal override string IdentificationColumn ( ) { return "ID"; }
    internal override bool IsSsoMember ( ) { return false; }
    internal override bool MultipleParentType ( ) { return true; }
    internal override bool CheckoutEnabled ( ) { return true; }

    /// <summary>
    /// Casts without checking, so a parent of another type throws InvalidCastException and a
    /// parentless collection gives null.
    /// </summary>
    internal ApplicationParticipationChange Parent { get { return (ApplicationParticipationChange) m_Parent; } }

    /// <summary>
    /// Refreshes from the row only an object that is neither valid nor checked out; status then
    /// comes from the row's StampStatus, and any exception there is swallowed, so a null from the
    /// factory is returned as null.
    /// </summary>
    protected internal override DataObjectBase CreateMember ( DataRow dr )
    {
      Guid g = new Guid ( dr[IdentificationColumn ( )].ToString ( ) );
      ApplicationParticipationEquity obj = Root().Factory.CreateApplicationParticipationEquity(g, this, this.IsReadOnly);
      if (obj != null && !obj.IsValid && !obj.IsCheckedout)
        obj.Refresh(dr);
      try
      {
        EObjectStatus status = (EObjectStatus) Convert.ToInt32 (dr["StampStatus"]);
        obj.InitStatus (status, false);
        obj.PostInitialize ( );
      }
      catch( Exception){}

      return obj;
    }
    #endregion // SelfDependent

    #region Collection-Specific
    
    public ApplicationParticipationEquity Add ( )
    {
      return Add ( Guid.NewGuid () );
    }

    /// <summary>
    /// Throws CollectionIsReadOnlyException on a read-only collection, trash collections included,
    /// so their null m_Parent is never read here. IDPartChange is set before PostInitialize and
    /// before the member joins the collection.
    /// </summary>
    public ApplicationParticipationEquity Add ( Guid id )
    {
      OnAccess ( );
      ApplicationParticipationEquity rApplicationParticipationEquity = null;

      if ( !IsReadOnly )
      {
        ApplicationParticipationEquity nMem = Root().Factory.CreateApplicationParticipationEquity (id, this, this.IsReadOnly);

        if ( nMem != null )
        {
          nMem.InitStatus ( EObjectStatus.Inserted , true );
          nMem.IDPartChange = this.m_Parent.Identification ( );
          nMem.PostInitialize ( );
          AddMemberToCollection ( nMem );
          rApplicationParticipationEquity = nMem;
        }
      }
      else
      {
        throw new CollectionIsReadOnlyException ( ObjectType () );
      }

      return rApplicationParticipationEquity;
    }
    #endregion // Collection-Specific
 
  }
}
