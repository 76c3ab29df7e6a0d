using System;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using System.Collections.Generic;
using System.Data;
using System.Security;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a collection of ProjectTask objects.
	/// </summary>
	public class ProjectTasks : DataCollectionBase
	{
		/// <summary>
		/// Standard constructor.
		/// </summary>
		protected internal ProjectTasks( DataObjectBase Parent, bool ReadOnly ) : base( Parent, ReadOnly )
		{
		}

		/// <summary>
		/// Returns the ProjectTask object from the collection with the specified GUID. If no such member exists, a MemberDoesNotExistOrIsNotAccessibleException will be raised (if such an exception behavior is set).
		/// </summary>
		public ProjectTask this[Guid key]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				// A missing key yields null; IndexerThrowsException decides whether that becomes
				// an exception.
				object o = m_diction[key];
				if( o == null && Root().IndexerThrowsException )
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException( ObjectType(), key );
				}
				return (ProjectTask)o;
			}
		}

		/// <summary>
		/// Returns the ProjectTask object from the collection at the specified index position. The index can be a number from 0 to N-1, where N is the number of ProjectTask objects in this collection. 
		/// </summary>
		public ProjectTask this[int Index]
		{
			get
			{
				int i = -1;
				ProjectTask retObject = null;
				if( m_orderlist == null )
				{
					// Without an order list, positions follow dictionary enumeration, and each
					// call walks from the start.
					ProjectTasksEnumerator lEnumerator = GetEnumerator();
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
					// Tasks added after the order list was built are appended in dictionary order,
					// keyed by the current count. Example: 4 ordered entries and 6 tasks put the
					// other 2 at positions 4 and 5.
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
						return this[ id ];
					}
				}
				// An index past the end returns null, whatever IndexerThrowsException says.
				return null;
			}
		}

		/// <summary>
		/// Implements the IEnumerable interface.
		/// </summary>
		public ProjectTasksEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ProjectTasksEnumerator( base.GetEnumerator() );
		}
		/// <summary>
		///  Get from the trashcan
		/// </summary>
		public ProjectTasks RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
            // NO SORTING OF THE TRASHCAN COLLECTION
			ProjectTasks coll = new ProjectTasks( null, true );
			coll.m_isTrash = true;
			coll.Root( Root() );
			coll.m_WhereClause = m_WhereClause;
			foreach( System.Collections.DictionaryEntry de in m_trashcan )
			{
				ProjectTask obj = (ProjectTask)de.Value;
				if( obj != null )
				{
					coll.m_diction.Add( obj.Identification(), obj );
				}
			}
			// Only an empty cached trashcan triggers a query. The result is cached in m_trashcan,
			// and a failed query is logged and handled as empty.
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
			// No trashed tasks gives null, not an empty collection.
			if( coll.Count == 0 )
			{
				return null;
			}
			return coll;
		}

        /// <summary>
        /// Returns the ProjectTask object from the collection with the specified name. If no such member exists, a MemberDoesNotExistOrIsNotAccessibleException will be raised (if such an exception behavior is set).
        /// </summary>
        public ProjectTask this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                ProjectTask fld = Name( memberName );
                if( fld == null && Root().IndexerThrowsException )
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException( ObjectType(), memberName );
                }
                return fld;
            }
        }

        /// <summary>
        /// Returns true if there is a ProjectTask object with that name in this collection.
        /// </summary>
        public bool ContainsName( string name )
        {
            return Name(name) != null;
        }

        private ProjectTask Name(string membername)
        {
            if( membername == null )
            {
                return null;
            }
            ProjectTask obj = null;
            ProjectTasksEnumerator lEnumerator = GetEnumerator();
            while( lEnumerator.MoveNext() )
            {
                obj = lEnumerator.Current;
                if( obj != null )
                {
                    // The match ignores case using the current culture. Tasks with a null name
                    // never match, and the first of duplicate names wins.
                    if( obj.Name != null && obj.Name.ToUpper().Equals( membername.ToUpper() ) )
                    {
                        return obj;
                    }
                }
            }
            return null;
        }

		/// <summary>
		/// Returns the DataType of this object.
		/// </summary>
		public override string ObjectType()
		{
			return "ProjectTask";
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
			return true; //Not like "TreeModels", which has a "Checkout enabled" flag
		}

		internal Project Parent 
		{
			get 
			{
				// This throws InvalidCastException if the parent is not a Project, and gives null
				// when the collection has no parent.
				return (Project)m_Parent;
			}
		}


		/// <summary>
		/// The handler for the DataCollectionBase architecture.
		/// </summary>
		protected internal override DataObjectBase CreateMember( DataRow dr )
		{
            // The ID column must hold GUID text; a DBNull or malformed value throws
            // FormatException.
            Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ProjectTask retObject = Root().Factory.CreateProjectTask(id, this, IsReadOnly);
			// As for folder types, a valid or checked-out task keeps its values and is not
			// refreshed from this row.
			if( retObject != null && retObject.IsValid == false && !retObject.IsCheckedout )
			{
				retObject.Refresh( dr ); 
			}
			try
			{
				// Status comes from the row's StampStatus column as an integer. If the column is
				// missing, NULL or not numeric, the exception is dropped, and neither InitStatus
				// nor PostInitialize runs for this task.
				EObjectStatus status = (EObjectStatus) System.Convert.ToInt32(dr["StampStatus"]);
				retObject.InitStatus( status, false );
				retObject.PostInitialize();
			}
			catch( Exception )
			{
			}
			return retObject;
		}

		/// <summary>
		/// Standard method. Adds a new member to this collection. The new member, once it has been committed by the Update() method, can be located with the this[key] or with the this[index] indexer.
		/// GUID generated automatically. The member is filled with NULL (and empty arrays instead of NULL arrays). 
		/// Some of the non-NULLable fields have been explicitely set to default values.
		/// When refreshed, this member's Validate() method is called, which can be overriden in the daughter class.
		/// </summary>
        public ProjectTask Add()
        {
            return Add(Guid.NewGuid());
        }

		/// <summary>
		/// Standard method. Adds a new member to this collection. The new member, once it has been committed by the Update() method, can be located with the this[key] or with the this[index] indexer.
		/// The member is filled with NULL (and empty arrays instead of NULL arrays). 
		/// Some of the non-NULLable fields have been explicitely set to default values.
		/// When refreshed, this member's Validate() method is called, which can be overriden in the daughter class.
		/// </summary>
        public ProjectTask Add(Guid id)
		{
			OnAccess();
			ProjectTask retObject = null;
			// Read-only collections throw; null is returned only when the factory creates nothing.
			if( !IsReadOnly )
			{
				ProjectTask obj = Root().Factory.CreateProjectTask(id, this, IsReadOnly);
				if( obj != null )
				{
					obj.InitStatus( EObjectStatus.Inserted, true );
					// This links the new task to the owning project, so the collection needs a
					// parent. The parentless trash copy never gets here because it is read-only
					// and throws first.
					obj.IDProject = m_Parent.Identification();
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
		/// Implements the iteration over a ProjectTasks collection object. This class has direct method calls.
		/// </summary>
		public class ProjectTasksEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator = null;

			/// <summary>
			/// Standard constructor.
			/// </summary>
			public ProjectTasksEnumerator( System.Collections.IEnumerator baseEnum )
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
			public ProjectTask Current
			{ 
				get
				{
					object o = baseEnumerator.Current;
					System.Collections.DictionaryEntry de = (System.Collections.DictionaryEntry)o;
					// Each base item is a DictionaryEntry whose value is the task.
					return (ProjectTask)de.Value;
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
