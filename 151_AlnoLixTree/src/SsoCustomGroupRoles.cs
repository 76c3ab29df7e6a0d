using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
	/// <summary>Die Kollektionklasse der Klasse AlnoLix.Tree.SsoCustomGroupRole representiert die Datenbanktabelle "SsoRoleAuthenticationObj" und enthält die Methoden um auf Klassenelemente der Datenbanktabelle zu zugreifen und diese zu bearbeiten.
	/// </summary>
	public class SsoCustomGroupRoles : AlnoLix.Tree.DataCollectionBase
	{
	  /// <summary>Klassenkonstruktor der Klasse.</summary>
	  /// <param name="Parent">Das Elternelement der Klasse als AlnoLix.Tree.DataObjectBase</param>
	  /// <param name="ReadOnly">Gibt an, ob die Kollektion nur gelesen wird oder auch bearbeitet werden kann.</param>
		protected internal SsoCustomGroupRoles( DataObjectBase Parent, bool ReadOnly ) : base( Parent, ReadOnly )
		{
		}
	  /// <summary>Der Indexer der Kollektion. Der Indexer kann entweder über den Primärschlüssel der Klasse oder über den 0-basierten Index der Klasse aufgerufen werden.</summary>
		public SsoCustomGroupRole this[ Guid key ]
		{
			// The key lookup first checks the timestamp and registers access. It then returns null
			// for an unknown key, unless the root is set to throw.
			get
			{
				CheckTimeStamp();
				OnAccess();
				System.Object o = m_diction[ key ];
				if( o == null && Root().IndexerThrowsException )
				  throw new MemberDoesNotExistOrIsNotAccessibleException( ObjectType(), key );
				return ( SsoCustomGroupRole ) o;
			}
		}
		public SsoCustomGroupRole this[ int Index ]
		{
			get
			{
				// A negative or too large Index falls through and returns null.
				int i = -1;

				// baut Ersatzindex auf, da Bidirektionale Hashtable nicht verfügbar ist
				if( m_orderlist == null )
				{
					// With no order list, position follows the enumeration order of the
					// dictionary, found by a linear walk on each call.
					foreach( SsoCustomGroupRole o in this )
					{
						i++;
						if( i == Index )
							return o;
					}
				} else
				{

					// If the position is beyond the order list, every member not yet listed is
					// appended under the next free index, so earlier positions keep their members.
					// ContainsValue scans the list once for each member.
					if( Index >= m_orderlist.Count )
					{
						foreach( System.Collections.DictionaryEntry de in this.m_diction )
						{
							DataObjectBase o = ( DataObjectBase ) de.Value;
							Guid ID = o.Identification();
							if( !m_orderlist.ContainsValue( ID ) )
								m_orderlist.Add( m_orderlist.Count, o.Identification() );
						}
					}
					
					if( Index < m_orderlist.Count )
					{
						// This goes through the key indexer, so its timestamp check and
						// missing-key rule apply here too.
						Guid key = m_orderlist[ Index ];
						return this[ key ];
					}
				}
				return null;
			}
		}

		/// <summary>Retourniert eine typisierte Enumeration mit allen Elementen dieser Kollektion.</summary>
		public SsoCustomGroupRoles.SsoCustomGroupRolesEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new SsoCustomGroupRoles.SsoCustomGroupRolesEnumerator( base.GetEnumerator() );
		}
		/// <summary>Der Klassenenumerator ermöglicht ein typsierte Enumeration der Elemente der Kollektion.</summary>
		public class SsoCustomGroupRolesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

      /// <summary>Klassenkonstruktor des Enumerators.</summary>
			public SsoCustomGroupRolesEnumerator( System.Collections.IEnumerator baseEnum )
			{
				baseEnumerator = baseEnum;
			}
      /// <summary>Geht in der Enumeration ein Element weiter. Gibt false zurück, wenn es keine weiteren Elemente gibt.</summary>
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

      /// <summary>Retourniert das aktuelle Element des Enumerators.</summary>
			public SsoCustomGroupRole Current
			{
				get
				{
					System.Object o = baseEnumerator.Current;
					// The base enumerator yields dictionary entries, and the member is their
					// Value.
					return ( SsoCustomGroupRole ) ( ( DictionaryEntry ) o ).Value;
				}
			}
      /// <summary>Initialisiert den Enumerator.</summary>
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

		/// <summary>Retourniert den Papierkorb der Kollektion. Der Papierkorb kann nur verwendet werden, wenn Objekte nach dem Laden der Kollektion gelöscht werden. Diese gelöschten Objekte können mit dieser Methode retourniert werden.</summary>
		/// <returns>Als AlnoLix.Tree.SsoCustomGroupRoles retornierte die gelöschten Objekte aus dem Papierkorb. Wenn sich keine gelöschten Objekte vorhanden sind wird null retourniert.</returns>
		public SsoCustomGroupRoles RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash collection has no parent and is read-only. It shares the root and where
			// clause, so a refresh reads the same filter.
			SsoCustomGroupRoles ret = new SsoCustomGroupRoles( null, true );
			ret.m_isTrash = true;
			ret.Root( Root() );
			ret.m_WhereClause = m_WhereClause;

			foreach( DictionaryEntry e in this.m_trashcan )
			{
				SsoCustomGroupRole o = ( SsoCustomGroupRole ) e.Value;
				if( o != null )
				  ret.m_diction.Add( o.Identification(), o );
			}

			// If the in-memory trashcan is empty, Refresh(true) reloads the collection and its
			// members are cached in m_trashcan for later calls. A failure is only logged and
			// counts as empty.
			if( ret.Count == 0 )
			{
				try
				{
					ret.Refresh( true );
					foreach( DataObjectBase d in ret )
					  this.m_trashcan[ d.Identification() ] = d;
				}
				catch( Exception ex )
				{
					LOG.WriteError(ex);
				}
			}

			// Returns null instead of an empty collection.
			if( ret.Count == 0 )
			  return null;
			return ret;
		}

		/// <summary>Retournert den Namen der Datenbanktabelle, in welcher die Elemente der Kollektion gespeichert werden.</summary>
		public override string ObjectType()
		{
			return "SsoRoleAuthenticationObj";
		}
		/// <summary>Retourniert den Namen der Spalte in der genutzt wird um die Daten einzelner Objekte dieser Kollektion zu eindeutig zu differenzieren.</summary>
		internal override string IdentificationColumn()
		{
			return "ID";
		}
		internal override bool IsSsoMember()
		{
		  return true;
		}

		/// <summary>Retourniert true oder false, je nachdem, ob es erlaubt ist, daß das Elternelement dieser Kollektion in der Klasse AlnoLix.Tree.SsoCustomGroupRole in verschiedene Typen von Elternklassen zulässig ist.</summary>
		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}

		/// <summary>Das Eternelemt der Kollektion.</summary>
		internal DataObjectBase Parent
		{
			get
			{
				return m_Parent;
			}
		}

		/// <summary>Erstellen eines Elements dieser Klasse.</summary>
		protected internal override DataObjectBase CreateMember( System.Data.DataRow dr )
		{
			// The ID column must hold a GUID string, otherwise the Guid constructor throws.
			Guid ID = new Guid( dr[ IdentificationColumn() ].ToString() );
			SsoCustomGroupRole ret = Root().Factory.CreateSsoCustomGroupRole( ID, this, IsReadOnly );

			// Only an object that is not yet valid and not checked out is filled from the row, so
			// a checked-out object keeps its own values.
			if( ret != null && !ret.IsValid && !ret.IsCheckedout )
			{
				ret.Refresh( dr );
			}
			// If StampStatus is missing or not numeric, the exception is swallowed and the member
			// is returned without InitStatus and PostInitialize.
			try
			{
				AlnoLix.ServerAPI.Database.EObjectStatus status = ( AlnoLix.ServerAPI.Database.EObjectStatus ) Convert.ToInt32( dr[ "StampStatus" ] );
				ret.InitStatus( status, false );
				ret.PostInitialize();
			}
			catch( Exception )
			{ }
			return ret;
		}
		/// <summary>Das Element wird in der Datenbank erstellt und der Kollektion hinzugefügt.</summary>
		public SsoCustomGroupRole Add()
		{
		  return Add( Guid.NewGuid() );
		}

		/// <summary>Das Element wird in der Datenbank erstellt und der Kollektion hinzugefügt.</summary>
		public SsoCustomGroupRole Add( Guid id )
		{
			OnAccess();
			SsoCustomGroupRole instance = null;

			if( !IsReadOnly )
			{
			  SsoCustomGroupRole ret = Root().Factory.CreateSsoCustomGroupRole( id, this, IsReadOnly );
				if( ret != null )
				{
					// The status is set before the parent reference, and PostInitialize runs once
					// the reference is in place. Only the reference that matches the parent type
					// is filled; the other one stays unset.
					ret.InitStatus( AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true );
					if( m_Parent is SsoCustomGroup )
						ret.SsoCustomGroup = ( SsoCustomGroup ) m_Parent;
					if( m_Parent is SsoRole )
						ret.SsoRole = ( SsoRole ) m_Parent;
					ret.PostInitialize();
					AddMemberToCollection( ret );
					instance = ret;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException( ObjectType() );
			}
			// Null if the factory returned no object.
			return instance;
		}
	}
}
