/*
 * Holds AleaPreferredRole objects keyed by Guid and hands them out by key, by position or by
 * enumeration, each access first passing through CheckTimeStamp and OnAccess. Members come either
 * from data rows through CreateMember, which builds them with the root's factory and applies the
 * row's StampStatus, or from Add, which builds a new member marked Inserted and links it to an
 * Alea parent. RummageTrashcan gathers trashed members into a separate read-only collection that
 * shares this collection's root and where clause.
 */
using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
  public class AleaPreferredRoles : DataCollectionBase
  {
    #region Construction Destruction
    internal protected AleaPreferredRoles ( DataObjectBase Parent , bool ReadOnly ) : base ( Parent , ReadOnly ) { }
    #endregion // Construction Destruction

    #region Indexers
    /// <summary>
    /// Returns null for an unknown key unless the root's IndexerThrowsException is set, in which
    /// case it throws instead.
    /// </summary>
    public AleaPreferredRole this[ Guid key ]
    {
      get
      {
        CheckTimeStamp( );
        OnAccess( );
        AleaPreferredRole o = (AleaPreferredRole) m_diction[ key ];
        if( o == null && Root().IndexerThrowsException )
          throw new MemberDoesNotExistOrIsNotAccessibleException( ObjectType( ), key );

        return o;
      }
    }

    /// <summary>
    /// Without an order list, walks the enumerator and returns the member at that position, so a
    /// negative or too large Index gives null. With an order list, asking past its end first
    /// appends each dictionary member not yet listed under the next free position; e.g. with
    /// positions 0 and 1 listed and a third member present, Index 2 adds it at position 2 and
    /// returns it.
    /// </summary>
    public AleaPreferredRole this[ Int32 Index ]
    {
      get
      {
        Int32 iCount = -1;
        AleaPreferredRole o = null;

        if( m_orderlist == null )
        {
          AleaPreferredRolesEnumerator numarator = GetEnumerator( );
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

    public AleaPreferredRolesEnumerator GetEnumerator( )
    {
      CheckTimeStamp( );
      OnAccess();
      return new AleaPreferredRolesEnumerator( base.GetEnumerator( ) );
    }

    #endregion // Indexers

    #region Public Methods
    /// <summary>
    /// Builds a parentless, read-only trash collection from the non-null trash entries held here.
    /// When there are none, it reloads with Refresh(true) and stores what came back in this
    /// collection's trashcan so later calls find them in memory. Load errors are logged, not
    /// thrown, and an empty result gives null rather than an empty collection.
    /// </summary>
    public AleaPreferredRoles RummageTrashcan( )
    {
      CheckTimeStamp( );
      OnAccess();
      AleaPreferredRoles AleaPreferredRoles = new AleaPreferredRoles( null , true );
      AleaPreferredRoles.m_isTrash = true;
      AleaPreferredRoles.Root( this.Root( ) );
      AleaPreferredRoles.m_WhereClause = this.m_WhereClause;

      foreach( DictionaryEntry de in m_trashcan )
      {
        AleaPreferredRole pp = (AleaPreferredRole) de.Value;
        if( pp != null )
          AleaPreferredRoles.m_diction.Add( pp.Identification( ) , pp );
      }

      if( AleaPreferredRoles.Count == 0 )
      {
        try
        {
          AleaPreferredRoles.Refresh( true );
          foreach( DataObjectBase ao in AleaPreferredRoles )
            m_trashcan[ ao.Identification( ) ] = ao;
        }
        catch( Exception x )
        {
          LOG.WriteError( x );
        }
      }
      if( AleaPreferredRoles.Count == 0 )return null;

      return AleaPreferredRoles;
    }
    #endregion //Public Methods

    /// <summary>
    /// The base enumerator yields DictionaryEntry pairs; Current returns each entry's value cast to
    /// AleaPreferredRole.
    /// </summary>
    public class AleaPreferredRolesEnumerator
    {
      System.Collections.IEnumerator baseEnumerator;
      public AleaPreferredRolesEnumerator( System.Collections.IEnumerator baseEnum )
      {
        baseEnumerator = baseEnum;
      }

      public bool MoveNext( )
      {
        return baseEnumerator.MoveNext( );
      }

      public AleaPreferredRole Current
      {
        get
        {
          object e = baseEnumerator.Current;
          DictionaryEntry de = (DictionaryEntry) e;
          return (AleaPreferredRole) de.Value;
        }
      }
      public void Reset( )
      {
        baseEnumerator.Reset( );
      }
    }

    #region Self-dependent
    public override string ObjectType ( ) { return "PreferredModelRoleAuthorizationObject"; }

    internal override string IdentificationColumn ( ) { return "ID"; }
    internal override bool IsSsoMember ( ) { return false; }
    internal override bool MultipleParentType ( ) { return true; }

    internal override bool CheckoutEnabled ( ) { return true; }


    /// <summary>
    /// The ID column must parse as a Guid. Row values are copied in only when the object is neither
    /// valid nor checked out, so checked-out edits are kept. Any exception while reading
    /// StampStatus or initialising is swallowed and the object is returned as it stands.
    /// </summary>
    protected internal override DataObjectBase CreateMember ( DataRow dr )
    {
      Guid g = new Guid ( dr[IdentificationColumn ( )].ToString ( ) );
      AleaPreferredRole obj = Root().Factory.CreateAleaPreferredRole(g, this, this.IsReadOnly);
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

    public AleaPreferredRole Add ( )
    {
      return Add ( Guid.NewGuid () );
    }

    /// <summary>
    /// A read-only collection throws instead of adding. The member is marked Inserted, tied to the
    /// parent when that parent is an Alea, and only then added; a null from the factory leaves the
    /// collection unchanged and returns null.
    /// </summary>
    public AleaPreferredRole Add ( Guid id )
    {
      OnAccess ( );
      AleaPreferredRole rAleaPreferredRole = null;

      if ( !IsReadOnly )
      {
        AleaPreferredRole nMem = Root().Factory.CreateAleaPreferredRole (id, this, this.IsReadOnly);

        if ( nMem != null )
        {
          nMem.InitStatus ( EObjectStatus.Inserted , true );

          if ( m_Parent is Alea)
            nMem.Alea = (Alea) m_Parent;


          nMem.PostInitialize ( );
          AddMemberToCollection ( nMem );
          rAleaPreferredRole = nMem;
        }
      }
      else
      {
        throw new CollectionIsReadOnlyException ( ObjectType () );
      }

      return rAleaPreferredRole;
    }
    #endregion // Collection-Specific
 
  }
}
