using System;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using System.Collections.Generic;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a collection of ReportingFolderType objects. This collection has 0..N ReportingFolderType objects.
	/// </summary>
	public class ReportingFolderTypes : DataCollectionBase
	{
		/// <summary>
		/// Standard constructor.
		/// </summary>
		protected internal ReportingFolderTypes( DataObjectBase Parent, bool ReadOnly ) : base( Parent, ReadOnly )
		{
		}

		/// <summary>
		/// Returns the ReportingFolderType object from the collection with the specified GUID. If no such member exists, a MemberDoesNotExistOrIsNotAccessibleException will be raised (if such an exception behavior is set).
		/// </summary>
		public ReportingFolderType this[Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				// A missing key yields null here; the root's IndexerThrowsException decides
				// whether that becomes an exception.
				object o = m_diction[key];
				if( o == null && Root().IndexerThrowsException )
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException( ObjectType(), key );
				}
				return (ReportingFolderType)o;
			}
		}

		/// <summary>
		/// Returns the ReportingFolderType object from the collection at the specified index position. The index can be a number from 0 to N-1, where N is the number of ReportingFolderType objects in this collection. 
		/// </summary>
		public ReportingFolderType this[int Index]
		{
			get
			{
				int i = -1;
				ReportingFolderType retObject = null;
				if( m_orderlist == null )
				{
					// Without an order list, position is the dictionary's enumeration order, and
					// each call walks from the start, so reading all N positions costs about N*N/2
					// steps.
					ReportingFolderTypesEnumerator lEnumerator = GetEnumerator();
					while( lEnumerator.MoveNext() )
					{
						i++;
						retObject = lEnumerator.Current;
						if( i == Index )
						{
							return retObject;
						}
					}
				}
				else
				{
					// Members added after the order list was built are appended to it in
					// dictionary order, keyed by the current count. Example: 3 ordered entries and
					// 5 members give the 2 others positions 3 and 4, so index 4 resolves on this
					// call.
					if( Index >= m_orderlist.Count ) // < 0 triggers exception automatically
					{
						foreach( System.Collections.DictionaryEntry de in m_diction )
						{
							DataObjectBase db = (DataObjectBase)de.Value;
							Guid id = db.Identification();
							if( !m_orderlist.ContainsValue( id ) )
							{
								m_orderlist.Add( m_orderlist.Count, db.Identification() );
							}
						}
					}
					if( Index < m_orderlist.Count )
					{
						Guid id = m_orderlist[ Index ];
						// This goes through the GUID indexer, so a listed ID whose member is gone
						// yields null or throws, depending on IndexerThrowsException.
						return this[id];
					}
				}
				// An index past the end returns null, whatever IndexerThrowsException says.
				return null;
			}
		}

		/// <summary>
		/// Implements the IEnumerable interface.
		/// </summary>
		public ReportingFolderTypesEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ReportingFolderTypesEnumerator( base.GetEnumerator() );
		}
		/// <summary>
		///  Get from the trashcan
		/// </summary>
		public ReportingFolderTypes RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// NO SORTING OF THE TRASHCAN COLLECTION
			ReportingFolderTypes coll = new ReportingFolderTypes( null, true );
			// The copy is flagged as trash and given this collection's where clause before
			// Refresh, so its query uses the same filter as this collection.
			coll.m_isTrash = true;
			coll.Root( Root() );
			coll.m_WhereClause = m_WhereClause;
			foreach( System.Collections.DictionaryEntry de in m_trashcan )
			{
				ReportingFolderType obj = (ReportingFolderType)de.Value;
				if( obj != null )
				{
					coll.m_diction.Add( obj.Identification(), obj );
				}
			}
			// The database is queried only when the cached trashcan is empty; whatever it returns
			// is cached in m_trashcan, so the next call is served from memory.
			if( coll.Count == 0 )
			{
				try
				{
					coll.Refresh( true ); // this will fill its trashcan
					foreach( DataObjectBase dbase in coll )
					{
						m_trashcan[ dbase.Identification() ] = dbase;
					}
				}
				catch( Exception e ) 
				{
					LOG.WriteError( e );
				}
			}
			// No trashed members gives null, not an empty collection, so callers must check for
			// null.
			if( coll.Count == 0 )
			{
				return null;
			}
			return coll;
		}

        /// <summary>
        /// Returns the ReportingFolderType object from the collection with the specified name. If no such member exists, a MemberDoesNotExistOrIsNotAccessibleException will be raised (if such an exception behavior is set).
        /// </summary>
        public ReportingFolderType this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                ReportingFolderType fld = Name( memberName );
                if( fld == null && Root().IndexerThrowsException )
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException( ObjectType(), memberName );
                }
                return fld;
            }
        }

        /// <summary>
        /// Returns true if there is a ReportingFolderType object with that name in this collection.
        /// </summary>
        public bool ContainsName( string name )
        {
            return Name(name) != null;
        }

        private ReportingFolderType Name(string membername)
        {
            // A null name never matches, so ContainsName(null) is false.
            if( membername == null )
            {
                return null;
            }
            ReportingFolderType obj = null;
            ReportingFolderTypesEnumerator lEnumerator = GetEnumerator();
            while( lEnumerator.MoveNext() )
            {
                obj = lEnumerator.Current;
                if( obj != null )
                {
                    // Matching ignores case using the current culture's upper-casing. Members with
                    // a null name never match, and with duplicate names the first in enumeration
                    // order wins.
                    if( obj.Name != null && obj.Name.ToUpper().Equals( membername.ToUpper() ) )
                    {
                        return obj;
                    }
                }
            }
            return null;
        }

		/// <summary>
		/// Returns the ReportingFolderType object from the collection with the specified enum key. If no such member exists, a MemberDoesNotExistOrIsNotAccessibleException will be raised (if such an exception behavior is set).
		/// </summary>
		public ReportingFolderType this[EReportingFolderType enumKey] 
		{ 
			get 
			{
				// The enum value is mapped to a fixed GUID, then looked up like any GUID key, with
				// the same null-or-throw rule.
				Guid id = ReportingFolderType.GetEnumID(enumKey);
				return this[id]; 
			}
		} 

		/// <summary>
		/// Returns the DataType of this object.
		/// </summary>
		public override string ObjectType()
		{
			return "ReportingFolderType";
		}

		internal override string IdentificationColumn() 
		{
			return "ID";
		}
	
		internal override bool IsSsoMember() 
		{
			return false;
		}

		internal override bool MultipleParentType() 
		{
			return true; //Not like "TreeModels", which has a single parent type
		}

		internal override bool CheckoutEnabled() 
		{
			return false; //Not like "TreeModels", which has a "Checkout enabled" flag
		}

		/// <summary>
		/// The handler for the DataCollectionBase architecture.
		/// </summary>
		protected internal override DataObjectBase CreateMember( DataRow dr )
		{
            // The ID column must hold GUID text; a DBNull or malformed value throws
            // FormatException before any member is created.
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ReportingFolderType retObject = Root().Factory.CreateReportingFolderType(id, this, IsReadOnly);
			// Only an object that is not yet valid and not checked out is filled from this row, so
			// a valid or checked-out object keeps its current values.
			if( retObject != null && retObject.IsValid == false && !retObject.IsCheckedout )
			{
				retObject.Refresh( dr ); 
			}
			// Any exception from InitStatus or PostInitialize is dropped, and the member is still
			// returned.
			try
			{
				// No status is read from the row: every loaded folder type starts with the enum's
				// default value, unlike ProjectTasks, which reads StampStatus.
				EObjectStatus status = default( EObjectStatus );
				retObject.InitStatus( status, false );
				retObject.PostInitialize();
			}
			catch( Exception )
			{
			}
			return retObject;
		}

		/// <summary>
		/// Standard method. Adds a new member to this collection. The new member, once it has been committed by the Update() method, can be located with the this[key] or with the this[index] indexer. GUID generated automatically.
		/// The member is filled with NULL (and empty arrays instead of NULL arrays). Some of the non-NULLable fields have been explicitely set to default values.
		/// When refreshed, this member's Validate() method is called, which can be overriden in the daughter class.
		/// </summary>
        public ReportingFolderType Add()
        {
            return Add(Guid.NewGuid());
        }

		/// <summary>
		/// Standard method. Adds a new member to this collection. The new member, once it has been committed by the Update() method, can be located with the this[key] or with the this[index] indexer.
		/// The member is filled with NULL (and empty arrays instead of NULL arrays). Some of the non-NULLable fields have been explicitely set to default values.
		/// When refreshed, this member's Validate() method is called, which can be overriden in the daughter class.
		/// </summary>
        public ReportingFolderType Add(Guid id)
		{
			OnAccess();
			ReportingFolderType retObject = null;
			// A read-only collection throws instead of returning null; null comes back only when
			// the factory creates nothing.
			if( !IsReadOnly )
			{
				ReportingFolderType obj = Root().Factory.CreateReportingFolderType(id, this, IsReadOnly);
				if( obj != null )
				{
					// The new member exists only in memory until Update() commits it.
					obj.InitStatus( EObjectStatus.Inserted, true );
                    obj.PostInitialize();
					AddMemberToCollection( obj );
					retObject = obj;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException( ObjectType() );
			}
			return retObject;
		}

		//enumerator startX---------------------------------------------------------
		/// <summary>
		/// Implements the iteration over a ReportingFolderTypes collection object. This class has direct method calls.
		/// </summary>
		public class ReportingFolderTypesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator = null;

			/// <summary>
			/// Standard constructor.
			/// </summary>
			public ReportingFolderTypesEnumerator( System.Collections.IEnumerator baseEnum )
			{
				baseEnumerator = baseEnum;
			}

			/// <summary>
			/// Moves the enumerator to the next member. Returns false if at the end of the collection, and true if there is at least one more member.
			/// </summary>
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			/// <summary>
			/// Returns the item in the collection that the enumerator is currently pointing to. One element before the current element is returned the first time this method is called.
			/// </summary>
			public ReportingFolderType Current
			{ 
				get
				{
					object o = baseEnumerator.Current;
					// Each item of the base enumerator is a DictionaryEntry whose value is the
					// member.
					System.Collections.DictionaryEntry de = (System.Collections.DictionaryEntry)o;
					return (ReportingFolderType)de.Value;
				}
			}

			/// <summary>
			/// Resets the enumerator. Does not reset it to complete, but simply to the state before the start of the enumeration.
			/// </summary>
			public void Reset()
			{
				baseEnumerator.Reset();
			}

		}
		//enumerator end---------------------------------------------------------

	}
}
