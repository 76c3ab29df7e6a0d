/*
 * Keeps SsoManualUserManualGroup objects in a dictionary keyed by Guid and adds positional access,
 * creation, trash lookup and construction from data rows. Lookups check the timestamp and call
 * OnAccess first. Position access uses m_orderlist when it exists and otherwise walks the
 * enumerator. Add creates a member through the factory, marks it Inserted and links it to the
 * parent user or group before adding it to the collection.
 */
using System;
using System.Xml.XPath;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
namespace AlnoLix.Tree
{
	public class SsoManualUserManualGroups : DataCollectionBase
	{
		protected internal SsoManualUserManualGroups( DataObjectBase Parent, bool ReadOnly ) : base( Parent, ReadOnly )
		{
		}
		public SsoManualUserManualGroup this[ Guid key ]
		{
			get
			{
				CheckTimeStamp() ;
				OnAccess();
				object item = m_diction[ key ] ;
				// A missing key gives null unless the root sets IndexerThrowsException.
				if ( item == null && Root().IndexerThrowsException )
					throw new MemberDoesNotExistOrIsNotAccessibleException( ObjectType(), key ) ;
				return (SsoManualUserManualGroup) item ;
			}
		}
		/// <summary>
		/// With no order list, items are counted in enumeration order, so Index 2 gives the third
		/// item, and a negative or too-large index gives null. With an order list that is too
		/// short, dictionary items not yet listed are appended. For example, 3 listed and 5 stored
		/// with Index 4 appends two IDs and returns the fifth.
		/// </summary>
		public SsoManualUserManualGroup this[ int Index ]
		{
			get
			{
				int counter = - 1 ;
				SsoManualUserManualGroup memb = null ;
				if ( m_orderlist == null )
				{
					SsoManualUserManualGroupsEnumerator enumi = GetEnumerator() ;
					while ( enumi.MoveNext() )
					{
						counter++ ;
						memb = enumi.Current ;
						if ( counter == Index )
							return memb ;
					}
				}
				else
				{
					if ( Index >= m_orderlist.Count )
					{
						foreach ( DictionaryEntry temp in m_diction )
						{
							DataObjectBase m = ( DataObjectBase ) temp.Value ;
							Guid objID = m.Identification() ;
							if ( ! m_orderlist.ContainsValue( objID ) )
								m_orderlist.Add( m_orderlist.Count, m.Identification() ) ;
						}
					}
					if ( Index < m_orderlist.Count )
					{
						Guid ID = m_orderlist[ Index ] ;
						return this[ ID ] ;
					}
				}
				return null ;
			}
		}
		public SsoManualUserManualGroupsEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new SsoManualUserManualGroups.SsoManualUserManualGroupsEnumerator( base.GetEnumerator() );
		}
		/// <summary>
		/// Builds a read-only trash collection with no parent that shares this root and where
		/// clause. If the in-memory trashcan is empty, it reads from the database and copies the
		/// results back into m_trashcan. Failures are logged, and an empty result gives null.
		/// </summary>
		public SsoManualUserManualGroups RummageTrashcan()
		{
			CheckTimeStamp() ;
			OnAccess();
			SsoManualUserManualGroups trashCol = new SsoManualUserManualGroups( null, true ) ;
			trashCol.m_isTrash = true ;
			trashCol.Root( Root() ) ;
			trashCol.m_WhereClause = this.m_WhereClause ;
			foreach ( object t in m_trashcan )
			{
				SsoManualUserManualGroup tashObj = ( SsoManualUserManualGroup ) ( (DictionaryEntry) t ).Value ;
				if ( tashObj != null ) 
					trashCol.m_diction.Add( tashObj.Identification(), tashObj ) ;
			}
			if ( trashCol.Count == 0 )
			{
				try
				{
					trashCol.Refresh( true ) ;
					foreach ( DataObjectBase col in trashCol )
						m_trashcan[ col.Identification() ] = col ;
				}
				catch ( Exception ex )
				{
					LOG.WriteError( ex ) ;
				}
			}

			return ( trashCol.Count == 0 ? null : trashCol ) ;
		}
		public override string ObjectType()
		{
			return "SsoManualUserManualGroup";
		}
		internal override string IdentificationColumn()
		{
			return "ID";
		}
		internal override bool IsSsoMember()
		{
			return true;
		}
		internal override bool MultipleParentType()
		{
			return true;
		}
		internal override bool CheckoutEnabled()
		{
			return true;
		}
		internal DataObjectBase Parent
		{
			get
			{
				return m_Parent;
			}
		}
		protected internal override DataObjectBase CreateMember( DataRow dr )
		{

			// The ID column must hold Guid text, or the constructor throws.
			Guid id = new Guid( dr[ this.IdentificationColumn() ].ToString() );
			SsoManualUserManualGroup temp =  this.Root().Factory.CreateSsoManualUserManualGroup(id,  this, this.IsReadOnly ) ;
			// A member that is checked out is not refreshed, so its pending edits survive.
			if ( temp != null && ! temp.IsValid && ! temp.IsCheckedout )
				temp.Refresh( dr ) ;
			try
			{
				// If the status column is missing or invalid, the member keeps its previous status
				// and PostInitialize is skipped.
				EObjectStatus es = ( EObjectStatus ) Convert.ToInt32( dr[ "StampStatus" ] ) ;
				temp.InitStatus( es, false ) ;
				temp.PostInitialize() ;
			}
			catch ( System.Exception )
			{
			}


			return temp;
		}
		public SsoManualUserManualGroup Add()
		{
			return Add( Guid.NewGuid() ) ;
		}
		public SsoManualUserManualGroup Add( Guid id )
		{
			OnAccess();
			SsoManualUserManualGroup retObj = null ;
			if ( ! IsReadOnly )
			{
				SsoManualUserManualGroup newMem =  this.Root().Factory.CreateSsoManualUserManualGroup(id,  this, IsReadOnly ) ;
				if ( newMem != null )
				{
					newMem.InitStatus(EObjectStatus.Inserted,  true ) ;
					// Links the new member to its parent only when the parent is an SsoManualUser
					// or an SsoManualGroup.
					if ( m_Parent is SsoManualUser )
						newMem.SsoManualUser = ( SsoManualUser ) m_Parent ;
					if ( m_Parent is SsoManualGroup )
						newMem.SsoManualGroup = ( SsoManualGroup ) m_Parent ;
					newMem.PostInitialize() ;
					AddMemberToCollection( newMem ) ;
					retObj = newMem ;
				}
			}
			else
				throw new CollectionIsReadOnlyException( ObjectType() ) ;
			return retObj ;
		}
		/// <summary>
		/// Unwraps the DictionaryEntry values of the base enumerator, so Current yields members
		/// rather than key/value pairs.
		/// </summary>
		public class SsoManualUserManualGroupsEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			public SsoManualUserManualGroupsEnumerator( System.Collections.IEnumerator baseEnum )
			{
				baseEnumerator = baseEnum;
			}
			public bool MoveNext()
			{
				return  baseEnumerator.MoveNext();
			}
			public SsoManualUserManualGroup Current
			{
				get
				{
					object temp =  baseEnumerator.Current;

					return ( SsoManualUserManualGroup )( ( DictionaryEntry ) temp ).Value;
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

	}
}
