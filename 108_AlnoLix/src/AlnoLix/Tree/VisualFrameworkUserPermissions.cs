/*
 * Holds the user-permission records of a visual framework, keyed by Guid, on top of
 * DataCollectionBase. CreateMember builds members from database rows through the root's factory,
 * and Add creates new inserted records linked to the parent framework. RummageTrashcan returns a
 * read-only view of deleted records from TrashCan, with a database fallback that is cached back
 * into TrashCan. The type name, ID column and SSO flag come from VisualFrameworkUserPermission's
 * own members, so both classes report the same values.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This class represents a collection of <see cref="VisualFrameworkUserPermission"/>.
	/// </summary>
	public  class VisualFrameworkUserPermissions : DataCollectionBase<VisualFrameworkUserPermission>
	{

		/// <summary>
		/// This constructor prevents public creation of an 
		/// <see cref="VisualFrameworkUserPermissions" /> object.
		/// </summary>
		/// <param name="Parent">
		/// Parent of this Collection.
		/// </param>
		/// <param name="ReadOnly">
		/// Set to <see langword="true" /> if collection is read-only.
		/// </param>
		protected internal VisualFrameworkUserPermissions( AlnoLix.Tree.DataObjectBase Parent, bool ReadOnly ) : base( Parent, ReadOnly )
		{
			
		}

		public   AlnoLix.Tree.VisualFrameworkUserPermissions RummageTrashcan()
		{
			
			CheckTimeStamp();
			
			//--- IsValid?
			
			this.OnAccess();
			
			//--- create collection
			
			VisualFrameworkUserPermissions coll = new VisualFrameworkUserPermissions( null, true );
			// The view is parentless and read-only, and it shares root and where clause so that a
			// refresh covers the same records.
			coll.IsTrash = true;
			coll.Root( this.Root() );
			coll.WhereClause = this.WhereClause;
			
			//--- fill collection
			
			foreach( KeyValuePair<System.Guid,VisualFrameworkUserPermission> kvp in this.TrashCan )
			{
				if( kvp.Value != null )
				{
					coll.InnerDictionary.Add( kvp.Value.Identification(), kvp.Value );
				}
			}
			
			
			// Only an empty cache triggers the database refresh. Loaded records are kept in
			// TrashCan, and failures are logged and end in null.
			if( coll.Count == 0 )
			{
				try
				{
					coll.Refresh( true );
					
					foreach( VisualFrameworkUserPermission member in coll )
					{
						this.TrashCan[ member.Identification() ] = member;
					}
				}
				catch( Exception ex )
				{
					global::ZalneZa.Common.Application.ApplicationContext.Log.Error( this.GetType(), ex, null );
				}
			}
			
			// An empty trash returns null rather than an empty collection.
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
			return VisualFrameworkUserPermission.ObjectName();
		}

		internal override string IdentificationColumn()
		{
			return VisualFrameworkUserPermission.Property_ID;
		}

		internal override bool IsSsoMember()
		{
			return VisualFrameworkUserPermission.OBJECTGROUP_SSO;
		}
		
		internal override bool MultipleParentType()
		{
            return true;
		}
		
		internal override bool CheckoutEnabled()
		{
			return true;
		}

		protected internal override VisualFrameworkUserPermission CreateMember( System.Data.DataRow dr )
		{
			VisualFrameworkUserPermission obj;
			// The ID column must hold Guid text, otherwise the Guid constructor throws.
			System.Guid objID = new System.Guid( dr[this.IdentificationColumn()].ToString() );
			
			
			obj = this.Root().Factory.CreateVisualFrameworkUserPermission( objID, this, this.IsReadOnly );
			if ( obj != null )
			{
				// Members that are already valid or are checked out keep their state; only the
				// others are refreshed from the row.
				if ( !obj.IsValid && !obj.IsCheckedout )
				{
					obj.Refresh( dr );
                }
			}
			try
			{
				// A missing or non-numeric StampStatus is ignored, and PostInitialize is skipped
				// with it.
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
        public VisualFrameworkUserPermission Add()
		{
			return this.Add( System.Guid.NewGuid() );
		}

		/// <summary>
		/// Adds a new member to the collection with the specified ID. This guid must be unique, or an exception is thrown.
		/// </summary>
		public VisualFrameworkUserPermission Add( System.Guid id )
		{
			this.OnAccess();
			VisualFrameworkUserPermission obj = null;
			if ( !this.IsReadOnly )
			{
				obj = this.Root().Factory.CreateVisualFrameworkUserPermission( id, this, this.IsReadOnly );
				if ( obj != null )
				{
					obj.InitStatus( AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true );
					// The link goes through the VisualFramework setter, so CanChange and the
					// same-root check apply. With any other parent type, the record keeps an empty
					// framework ID.
					if (this.ParentObject is AlnoLix.Tree.VisualFramework)
					{
								obj.VisualFramework = (AlnoLix.Tree.VisualFramework)this.ParentObject;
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
