/*
 * Holds the authorization-object members of a dashboard catalog role, keyed by Guid, on top of
 * DataCollectionBase. CreateMember turns a database row into a member through the root's factory,
 * and Add creates new inserted members linked to the parent role. RummageTrashcan builds a
 * separate read-only view of deleted members from this collection's TrashCan. When TrashCan holds
 * nothing, it falls back to a database refresh and caches what it loads back into TrashCan. The
 * overrides supply the type name, ID column and flags that the base class works with.
 */
using System;
using System.Collections.Generic;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This class represents a collection of <see cref="DashboardCatalogRoleAuthorizationObject"/>.
	/// </summary>
	public  class DashboardCatalogRoleAuthorizationObjects : DataCollectionBase<DashboardCatalogRoleAuthorizationObject>
	{
		/// <summary>
		/// This constructor prevents public creation of an 
		/// <see cref="DashboardCatalogRoleAuthorizationObjects" /> object.
		/// </summary>
		/// <param name="Parent">
		/// Parent of this Collection.
		/// </param>
		/// <param name="ReadOnly">
		/// Set to <see langword="true" /> if collection is read-only.
		/// </param>
		protected internal DashboardCatalogRoleAuthorizationObjects( AlnoLix.Tree.DataObjectBase Parent, bool ReadOnly ) : base( Parent, ReadOnly )
		{
			
		}

		public   AlnoLix.Tree.DashboardCatalogRoleAuthorizationObjects RummageTrashcan()
		{
			
			CheckTimeStamp();
			
			//--- IsValid?
			
			this.OnAccess();
			
			//--- create collection
			
			DashboardCatalogRoleAuthorizationObjects coll = new DashboardCatalogRoleAuthorizationObjects( null, true );
			// The trash view has no parent and is read-only, so Add on it throws
			// CollectionIsReadOnlyException. It shares this collection's root and where clause so
			// that a refresh reads the same scope.
			coll.IsTrash = true;
			coll.Root( this.Root() );
			coll.WhereClause = this.WhereClause;
			
			//--- fill collection
			
			foreach( KeyValuePair<System.Guid,DashboardCatalogRoleAuthorizationObject> kvp in this.TrashCan )
			{
				// Null entries in TrashCan are skipped, and each entry is re-keyed by the member's
				// own Identification.
				if( kvp.Value != null )
				{
					coll.InnerDictionary.Add( kvp.Value.Identification(), kvp.Value );
				}
			}
			
			
			// The database is queried only when the cache gave nothing. Whatever Refresh(true)
			// loads is written back into TrashCan, so the next call is served from memory.
			if( coll.Count == 0 )
			{
				try
				{
					coll.Refresh( true );
					
					foreach( DashboardCatalogRoleAuthorizationObject member in coll )
					{
						this.TrashCan[ member.Identification() ] = member;
					}
				}
				catch( Exception ex )
				{
					// A failed refresh is logged and swallowed, so the caller gets the same null
					// result as for an empty trash.
					global::ZalneZa.Common.Application.ApplicationContext.Log.Error( this.GetType(), ex, null );
				}
			}
			
			// An empty trash yields null, not an empty collection, so callers must test for null.
			if( coll.Count == 0 )
			{
				return null;
			}
			else
			{
				return coll;
			}
		}
		#region Overraded Protected Methods
		public override string ObjectType()
		{
			return "ModelRoleAuthorizationObject";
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

		protected internal override DashboardCatalogRoleAuthorizationObject CreateMember( System.Data.DataRow dr )
		{
			DashboardCatalogRoleAuthorizationObject obj;
			// The ID column text must parse as a Guid, otherwise the Guid constructor throws out
			// of CreateMember.
			System.Guid objID = new System.Guid( dr[this.IdentificationColumn()].ToString() );
			
			
			obj = this.Root().Factory.CreateDashboardCatalogRoleAuthorizationObject( objID, this, this.IsReadOnly );
			if ( obj != null )
			{
				// A member is refreshed from the row only when it is neither valid nor checked
				// out, so a checked-out member's local edits are not overwritten by row data.
				if ( !obj.IsValid && !obj.IsCheckedout )
				{
					obj.Refresh( dr );
                }
			}
			// Status from the StampStatus column is applied with the second argument false. Any
			// failure here, such as a missing or non-numeric column, is ignored and also skips
			// PostInitialize.
			try
			{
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
        public DashboardCatalogRoleAuthorizationObject Add()
		{
			return this.Add( System.Guid.NewGuid() );
		}

		/// <summary>
		/// Adds a new member to the collection with the specified ID. This guid must be unique, or an exception is thrown.
		/// </summary>
		public DashboardCatalogRoleAuthorizationObject Add( System.Guid id )
		{
			this.OnAccess();
			DashboardCatalogRoleAuthorizationObject obj = null;
			if ( !this.IsReadOnly )
			{
				obj = this.Root().Factory.CreateDashboardCatalogRoleAuthorizationObject( id, this, this.IsReadOnly );
				if ( obj != null )
				{
					// The member is marked Inserted, and the parent role link is set only when the
					// collection's parent is a DashboardCatalogRole. PostInitialize runs after the
					// link, and only then is the member added to the collection.
					obj.InitStatus( AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true );
					if (this.ParentObject is AlnoLix.Tree.DashboardCatalogRole)
					{
								obj.DashboardCatalogRole = (AlnoLix.Tree.DashboardCatalogRole)this.ParentObject;
					}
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
