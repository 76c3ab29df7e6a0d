/*
 * Holds the toolbars of a visual framework, keyed by Guid, on top of DataCollectionBase. Members
 * come from database rows through CreateMember, or are created by Add, which stamps each new
 * toolbar with the owning framework's ID. Besides access by Guid, members can be found by name
 * through a case-insensitive scan. RummageTrashcan returns a separate read-only view of deleted
 * toolbars from TrashCan. When TrashCan is empty, it loads them from the database and caches them
 * there.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This class represents a collection of <see cref="VisualFrameworkToolBar"/>.
	/// </summary>
	public  class VisualFrameworkToolBars : DataCollectionBase<VisualFrameworkToolBar>
	{

		/// <summary>
		/// This constructor prevents public creation of an 
		/// <see cref="VisualFrameworkToolBars" /> object.
		/// </summary>
		/// <param name="Parent">
		/// Parent of this Collection.
		/// </param>
		/// <param name="ReadOnly">
		/// Set to <see langword="true" /> if collection is read-only.
		/// </param>
		protected internal VisualFrameworkToolBars( AlnoLix.Tree.DataObjectBase Parent, bool ReadOnly ) : base( Parent, ReadOnly )
		{
			
		}

		public   AlnoLix.Tree.VisualFrameworkToolBars RummageTrashcan()
		{
			
			CheckTimeStamp();
			
			//--- IsValid?
			
			this.OnAccess();
			
			//--- create collection
			
			VisualFrameworkToolBars coll = new VisualFrameworkToolBars( null, true );
			// The view has no parent and is read-only, so it cannot take new members. Root and
			// where clause are shared so that a refresh reads the same scope.
			coll.IsTrash = true;
			coll.Root( this.Root() );
			coll.WhereClause = this.WhereClause;
			
			//--- fill collection
			
			foreach( KeyValuePair<System.Guid,VisualFrameworkToolBar> kvp in this.TrashCan )
			{
				if( kvp.Value != null )
				{
					coll.InnerDictionary.Add( kvp.Value.Identification(), kvp.Value );
				}
			}
			
			
			// The database fallback runs only for an empty cache. Loaded members are stored in
			// TrashCan for later calls, and failures are logged and lead to a null result.
			if( coll.Count == 0 )
			{
				try
				{
					coll.Refresh( true );
					
					foreach( VisualFrameworkToolBar member in coll )
					{
						this.TrashCan[ member.Identification() ] = member;
					}
				}
				catch( Exception ex )
				{
					global::ZalneZa.Common.Application.ApplicationContext.Log.Error( this.GetType(), ex, null );
				}
			}
			
			// Null, not an empty collection, signals an empty trash.
			if( coll.Count == 0 )
			{
				return null;
			}
			else
			{
				return coll;
			}
		}
		public VisualFrameworkToolBar this[ string memberName ]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				VisualFrameworkToolBar member = this.Name( memberName );
				// A missing name gives null, unless the root is set to make indexers throw
				// MemberDoesNotExistOrIsNotAccessibleException.
				if ( ( member == null ) && this.Root().IndexerThrowsException )
				{
					throw new AlnoLix.Tree.MemberDoesNotExistOrIsNotAccessibleException( ObjectType(), memberName );
				}
				return member;
			}
		}
		#region Methods
		/// <summary>
		/// Unlike the indexer, this skips the timestamp and access checks.
		/// </summary>
		public bool ContainsName(string name)
		{
			return this.Name( name ) != null;
		}

		#endregion

		#region Private Methods
		private VisualFrameworkToolBar Name(string membername)
		{
			if ( membername == null )
			{
				return null;
			}

			foreach ( VisualFrameworkToolBar obj in this )
			{
				// Members with no name are skipped. The first match on upper-cased names wins, so
				// "Main" finds "MAIN".
				if ( obj != null && obj.Name != null &&
					obj.Name.ToUpper().Equals( membername.ToUpper() ) )
				{
					return obj;
				}
			}
			return null;
		}

		#endregion

		#region Overraded Protected Methods
		public override string ObjectType()
		{
			return "VisualFrameworkToolBar";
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
            return true;
		}
		
		internal override bool CheckoutEnabled()
		{
			return true;
		}

		/// <summary>
		/// This property allows strongly typed access to the parent collection.
		/// </summary>
		internal VisualFramework Parent
		{
			get
			{
				// Casts ParentObject, which throws InvalidCastException when the parent is another
				// type and gives null when there is no parent.
				return (VisualFramework)ParentObject;
			}
		}


		protected internal override VisualFrameworkToolBar CreateMember( System.Data.DataRow dr )
		{
			VisualFrameworkToolBar obj;
			System.Guid objID = new System.Guid( dr[this.IdentificationColumn()].ToString() );
			
			
			obj = this.Root().Factory.CreateVisualFrameworkToolBar( objID, this, this.IsReadOnly );
			if ( obj != null )
			{
				// A member is refreshed from the row only when it is neither valid nor checked
				// out, which keeps checked-out edits.
				if ( !obj.IsValid && !obj.IsCheckedout )
				{
					obj.Refresh( dr );
                }
			}
			try
			{
				// Failures while reading StampStatus are ignored, and PostInitialize is skipped
				// along with them.
				AlnoLix.ServerAPI.Database.EObjectStatus status = ( AlnoLix.ServerAPI.Database.EObjectStatus )( System.Convert.ToInt32( dr["StampStatus"] ) );
				obj.InitStatus( status, false );
				obj.PostInitialize();
			}
			catch( System.Exception )
			{
			}
			return obj;
        }

        #endregion


        #region void Add()
        public VisualFrameworkToolBar Add()
		{
			return this.Add( System.Guid.NewGuid() );
		}

		/// <summary>
		/// Adds a new member to the collection with the specified ID. This guid must be unique, or an exception is thrown.
		/// </summary>
		public VisualFrameworkToolBar Add( System.Guid id )
		{
			this.OnAccess();
			VisualFrameworkToolBar obj = null;
			if ( !this.IsReadOnly )
			{
				obj = this.Root().Factory.CreateVisualFrameworkToolBar( id, this, this.IsReadOnly );
				if ( obj != null )
				{
					obj.InitStatus( AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true );
					// Set unconditionally before PostInitialize, so ParentObject must be non-null
					// at this point.
					obj.IDVisualFramework = this.ParentObject.Identification();
					obj.PostInitialize();
					this.AddMemberToCollection( obj );
					return obj;
				}
				

			}
			else
			{
				throw new AlnoLix.Tree.CollectionIsReadOnlyException(this.ObjectType());
			}
			// Reached only when the factory returns null.
			return null;
		}

		#endregion

	}
}
