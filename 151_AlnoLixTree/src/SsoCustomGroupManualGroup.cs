using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
  /// <summary>Das Element der Kollektion AlnoLix.Tree.SsoCustomGroupManualGroups und represäntiert eine einzelne Zeile in der Datenbanktabelle "SsoCustomGroupManualGroup".</summary>
	public class SsoCustomGroupManualGroup : DataObjectBase
	{
	  /// <summary>
	  /// These column names are used by DataMembers, RefreshMember and UpdateMember, and must match
	  /// the columns of the table.
	  /// </summary>
	  internal const string CLASSNAME = "SsoCustomGroupManualGroup";
	  internal const string OBJECT_TYPE = "SsoCustomGroupManualGroup";
	  internal const bool OBJECTGROUP_SSO = true;
	
	  internal const string MEMBER_ID = "ID";
	  internal const string MEMBER_IDCUSTOMGROUP = "IDCustomGroup";
	  internal const string MEMBER_IDMANUALGROUP = "IDManualGroup";
	
	  private Guid m_ID;
	  private Guid m_IDCustomGroup; 
	  private Guid m_IDManualGroup;
	
	  /// <summary>Der Name des Attributs ID, wie es in der Datenbank gespeichert wird.</summary>
	  public static string Property_ID
	  {
	    get { return MEMBER_ID; }
	  }
	  /// <summary>Der Name des Attributs IDCustomGroup, wie es in der Datenbank gespeichert wird.</summary>
	  public static string Property_IDCustomGroup
	  {
	    get { return MEMBER_IDCUSTOMGROUP; }
	  }
	  /// <summary>Der Name des Attributs IDManualGroup, wie es in der Datenbank gespeichert wird.</summary>
	  public static string Property_IDManualGroup
	  {
	    get { return MEMBER_IDMANUALGROUP; }
	  }
	
		/// <summary>
		/// A new column has to be added here and in both RefreshMember and UpdateMember.
		/// </summary>
		internal override StringCollection DataMembers()
		{
		  StringCollection ms = new StringCollection();
		  ms.Add( MEMBER_ID );
		  ms.Add( MEMBER_IDCUSTOMGROUP );
		  ms.Add( MEMBER_IDMANUALGROUP );
		  return ms;
		}
		
		/// <summary>Klassenkontruktor der Klasse.</summary>
	  /// <param name="Parent">Das Elternelement der Klasse.</param>  
	  /// <param name="ReadOnly">Gibt an, ob dieses Elenment nur gelesen wird oder bearbeitet werden kann.</param>
		protected internal SsoCustomGroupManualGroup( DataCollectionBase Parent, bool ReadOnly ) : base( Parent, ReadOnly )
		{
		}
		/// <summary>Der eindeutige Schlüssel eines Objektes dieser Kollektion.</summary>	  
		/// <returns>Als Guid den eindeutigen Sclüssel des Elements. Wenn es für dieses Element keinen eindeutigen Schlüssel gibt wird Guid.EMPTY zurück gegeben.</returns>	  
		public override Guid Identification()
		{
			return m_ID;
		}
		
		/// <summary>Der eindeutige Schlüssel eines Objektes dieser Kollektion wird gesetzt.</summary>
		internal override void Identification( Guid ID )
		{
			m_ID = ID;
		}
		/// <summary>Der Spaltenname des eindeutigen Schlüssels in der Datenbank.</summary>
	  /// <returns>Als System.String der Spaltenname des eindeutigen Schlüssels in der Datenbank.</returns>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}
		
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}
		
		/// <summary>Retourniert true oder false, je nachdem, ob es erlaubt ist, daß das Elternelement dieses Elements in verschiedene Typen von Elternklassen zulässig ist.</summary>
		internal override bool MultipleParentType()
		{
			return true;
		}
		
		/// <summary>Retourniert den Namen der Spalte, in welcher der Identifikationswert dieser Klasse gespeichert ist.</summary>
	  /// <returns>Als System.String den Namen der Spalte, in welcher der Identifikationswert dieser Klasse gespeichert ist.</returns>	  
		public override string IdentificationName()
		{
			// There is no name column, which matches MakeNameUnique returning false.
			return string.Empty;
		}
		/// <summary>Retournert den Namen dieser Datenbanktabelle.</summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		
	  /// <summary>Retournert den Namen der Datenbanktabelle.</summary>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		
		/// <summary>Updatet die Liste der Elemente dieses Elements</summary>
		protected override void RefreshCollections()
		{
			// There are no child collections, so there is nothing to reload.
			if( ID == Guid.Empty )
				return;
		}
		/// <summary>Sorgt dafür, daß der Name des Elements in der Datenbank eindeutig ist. Dies wird aber nie verwendet, da es in der Klasse kein Attribut gibt, welches als Name verwendet wird.</summary>
		protected override bool MakeNameUnique()
		{
		  return false;
		}
		/// <summary>Inaktiviert das Element in der Klasse.</summary>
		protected internal override void Clear()
		{
			base.Clear();
		  // Guid.Empty marks a reference as unset; the getters then throw
		  // EmptyMemberPropertyException.
		  m_IDCustomGroup = Guid.Empty;
		  m_IDManualGroup = Guid.Empty;
		}
		
		/// <summary>Retourniert true, wenn das Objekt Lazy-Loading unterstützt.</summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		/// <summary>Lädt das Element aus einer Datenbankzeile.</summary>
	  /// <param name="dr">Die Datenbankzeile.</param>
		internal override void RefreshMember( DataRow dr )
		{
		  m_ID = DWConvertion.ToGuid( dr[ MEMBER_ID ].ToString() );
		  m_IDCustomGroup = DWConvertion.ToGuid( dr[ MEMBER_IDCUSTOMGROUP ].ToString() );
		  m_IDManualGroup = DWConvertion.ToGuid( dr[ MEMBER_IDMANUALGROUP ].ToString() );
		}
		/// <summary>Updatet die Spalten dieses Elements in der Tabelle der Kollektion.</summary>
		protected override void UpdateMember( DataTable dt, ref object[] arr )
		{
		  // If a column is missing, IndexOf gives -1 and the array access throws
		  // IndexOutOfRangeException.
		  arr[ dt.Columns.IndexOf( MEMBER_ID ) ] = m_ID;
			arr[ dt.Columns.IndexOf( MEMBER_IDCUSTOMGROUP ) ] = m_IDCustomGroup;
			arr[ dt.Columns.IndexOf( MEMBER_IDMANUALGROUP ) ] = m_IDManualGroup;
		}
		protected override void UpdateMemberFinished( )
		{}
		
		protected override void LoadLazy ( DataRow dr, bool refresh )
		{}
		
		protected override void FreeUnchangedLazyProperties( bool recursive )
		{}
		
		internal override bool UpdateWithChildCollections( bool recursive, bool throwException )
		{
		  // Only a valid object that is checked out or new is written. Otherwise true is returned
		  // without saving, and a failed Update returns false.
		  if( IsValid && ( IsCheckedout || IsNew ) )
		  {
				if( !Update( throwException ) )
			    return false;
		  }
		  return true;
		}
		
		/// <summary>Der eindeutige Schlüssel des Elements.</summary>	  
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		/// <summary>Das Elternelement der Kollektion, in welcher das Element gespeichert ist. Open-Access.</summary>
		public SsoCustomGroupManualGroups Parent
		{
			get
			{
				OnAccess( );
				return ( SsoCustomGroupManualGroups ) m_Parent;
			}
		}
	  /// <summary>Dieses Membervariable retourniert die Kollektion der Versionen für das Element.</summary>
	  public AlnoLix.Tree.SsoCustomGroupManualGroupHistories History
	  { 
	    get
	    {
	      // Each access creates a new history collection; nothing is cached.
	      AlnoLix.Tree.SsoCustomGroupManualGroupHistories r = Root().Factory.CreateSsoCustomGroupManualGroupHistories( Root(), this );
	      return r;
	    }
	  }
		/// <summary>Die GUID des Wertes aus der Klasse AlnoLix.Tree.SsoCustomGroup. Open-Access und Validated-Property</summary>
		public Guid SsoCustomGroupID
		{
		  get { 
		    return m_IDCustomGroup;
		  }
		  // The internal setter skips CanChange and SetChanged, so the object is not marked as
		  // changed.
		  internal set
		  {
		    m_IDCustomGroup = value;
		  }
		}
		/// <summary>Der Wert aus der Klasse AlnoLix.Tree.SsoCustomGroup. Open-Access und Validated-Property</summary>
		public SsoCustomGroup SsoCustomGroup
		{
		  get
		  {
		    if( m_IDCustomGroup != Guid.Empty )
		    {
		      // The root cache is checked first. Otherwise a collection is loaded, filtered on the
		      // upper-case ID. The indexer may return null or throw, depending on
		      // IndexerThrowsException.
		      ITreeBase o = Root().Cache.GetObject( m_IDCustomGroup );
		      if( o is SsoCustomGroup )
		        return ( SsoCustomGroup ) o;
	        SsoCustomGroups r = Root().Factory.CreateSsoCustomGroups( null, IsReadOnly );
	        r.Init( WC_PREFIX + "ID='" + m_IDCustomGroup.ToString().ToUpper() + "'" );
	        return r[ m_IDCustomGroup ];
		    }
		    throw new EmptyMemberPropertyException( ObjectType(), Identification(), "SsoCustomGroup" );
		  }
		  set
		  {
				// Reloading before the change lets CanChange and the assignment work on current
				// data.
				if( Root().AllowSetterToRefreshMember ) // We need to autorefresh to provide data consistency
					OnAccess();
		    // If CanChange returns false, nothing is assigned and nothing is flagged.
		    if( CanChange( true ) )
		    {
		      if( value != null )
		      {
		        // The referenced object must belong to the same root, otherwise an exception
		        // carrying both CosIDs is thrown. A null value throws
		        // DWCoreEmptyArgumentException.
		        if( ReferenceEquals( this.Root(), value.Root() ) )
		          m_IDCustomGroup = value.Identification();
		        else
		          throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID );
		      }
		      else
		        throw new AlnoLix.Tools.DWCoreEmptyArgumentException( "SsoCustomGroup"  );
		      // The object is marked as changed only after a successful assignment.
		      SetChanged();
		    }
		  }
		}
		/// <summary>Die GUID des Wertes aus der Klasse AlnoLix.Tree.SsoManualGroup. Open-Access und Validated-Property</summary>
		public Guid SsoManualGroupID
		{
		  get { 
		    return m_IDManualGroup;
		  }
		  internal set
		  {
		    m_IDManualGroup = value;
		  }
		}
		/// <summary>Der Wert aus der Klasse AlnoLix.Tree.SsoManualGroup. Open-Access und Validated-Property</summary>
		public SsoManualGroup SsoManualGroup
		{
		  get
		  {
		    if( m_IDManualGroup != Guid.Empty )
		    {
		      // The same lookup as for SsoCustomGroup applies: cache first, then a filtered load
		      // by ID.
		      ITreeBase o = Root().Cache.GetObject( m_IDManualGroup );
		      if( o is SsoManualGroup )
		        return ( SsoManualGroup ) o;
	        SsoManualGroups r = Root().Factory.CreateSsoManualGroups( null, IsReadOnly );
	        r.Init( WC_PREFIX + "ID='" + m_IDManualGroup.ToString().ToUpper() + "'" );
	        return r[ m_IDManualGroup ];
		    }
		    throw new EmptyMemberPropertyException( ObjectType(), Identification(), "SsoManualGroup" );
		  }
		  set
		  {
				if( Root().AllowSetterToRefreshMember ) // We need to autorefresh to provide data consistency
					OnAccess();
		    // The same rules as the SsoCustomGroup setter apply: same root, no null, and the
		    // object is flagged only after assignment.
		    if( CanChange( true ) )
		    {
		      if( value != null )
		      {
		        if( ReferenceEquals( this.Root(), value.Root() ) )
		          m_IDManualGroup = value.Identification();
		        else
		          throw new InconsistentMemberPropertyException( InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID );
		      }
		      else
		        throw new AlnoLix.Tools.DWCoreEmptyArgumentException( "SsoManualGroup"  );
		      SetChanged();
		    }
		  }
		}	
	  
	}
}
