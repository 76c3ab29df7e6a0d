/*
 * Holds booking store role objects built from data rows, with case-insensitive name lookup, a
 * read-only trash view and creation of new roles. Rows become members through CreateMember. It
 * takes each instance from the root's factory and refreshes from the row only an instance that is
 * invalid and not checked out, before setting its status. Add marks a new role as Inserted and
 * links it to the owning booking store when the parent is one.
 */
using System;
using System.Collections.Generic;

using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;


namespace AlnoLix.Tree
{
	public class ApplicationBookingStoreRoles : DataCollectionBase<ApplicationBookingStoreRole>
	{
		#region constructor
		
		protected internal ApplicationBookingStoreRoles( DataObjectBase Parent, bool ReadOnly ) 
			: base( Parent, ReadOnly )
		{
		}
		#endregion constructor

		#region method
		/// <summary>
		/// 回收站中查找数据
		/// </summary>
		/// <returns></returns>
		public ApplicationBookingStoreRoles RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash view has no parent and is read-only, but it shares this collection's root
			// and where clause, so a server refresh uses the same filter.
			ApplicationBookingStoreRoles trashCollection = new ApplicationBookingStoreRoles( null, true );
			trashCollection.IsTrash = true;
			trashCollection.Root( this.Root() );
			trashCollection.WhereClause = WhereClause;
			foreach( KeyValuePair<Guid, ApplicationBookingStoreRole> kvpair in TrashCan )
			{
				if ( kvpair.Value != null )
				{
					trashCollection.InnerDictionary.Add( kvpair.Value.Identification(), kvpair.Value );
				}
			}
			// The server is asked only when the local trash has nothing. Fetched items are stored
			// in TrashCan, so the next call is served locally. A failure is logged and treated
			// like an empty result.
			if ( trashCollection.Count == 0 )
			{
				//retrieve from server
				try
				{
					trashCollection.Refresh( true );

					foreach( ApplicationBookingStoreRole item in trashCollection )
					{
						TrashCan[item.Identification()] = item;
					}
				}
				catch( Exception ex )
				{
					ApplicationContext.Log.Error( GetType(), ex, null );
				}
			}
			// An empty trash yields null rather than an empty collection, so callers must test for
			// null.
			if ( trashCollection.Count == 0 )
			{
				return null;
			}
			else
			{
				return trashCollection;
			}
		}


		#endregion method

		#region indexers

		public ApplicationBookingStoreRole this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				ApplicationBookingStoreRole retItem = Name( memberName );
				// A name that is not found returns null unless the root is set to make indexers
				// throw.
				if ( retItem == null && this.Root().IndexerThrowsException )
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException( ObjectType(), memberName );
				}
				return retItem;
			}
		}

		public bool ContainsName( string name )
		{
			return Name( name ) != null;
		}

		/// <summary>
		/// 根据名称查找
		/// </summary>
		/// <param name="membername"></param>
		/// <returns></returns>
		private ApplicationBookingStoreRole Name( string membername )
		{
			if ( membername == null )
			{
				return null;
			}
			foreach( ApplicationBookingStoreRole item in this )
			{
				// Both sides are upper-cased before comparing, so "admin" finds "Admin". The first
				// match in enumeration order wins, and a null argument returns null.
				if ( item != null && item.Name != null && item.Name.ToUpper().Equals( membername.ToUpper() ) )
				{
					return item;
				}
			}
			return null;
		}
		#endregion
		
		#region abstracts
		public override string ObjectType()
		{
			return "ProjectOrModelRole";
		}
		#endregion

		#region internal members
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
		#endregion internal members
		#region protected members
		/// <summary>
		/// 重新实现TreeCollectionBase.CreateMember，保证树中每个正在操作的子节点都是唯一实例化的，每次init会在cache中先查询。
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		protected internal override ApplicationBookingStoreRole CreateMember( DataRow dr )
		{
			//从一个查询语句中获得其当前版本的实例，检查缓存
			Guid id = new Guid( dr[IdentificationColumn()].ToString() );
			ApplicationBookingStoreRole member = Root().Factory.CreateApplicationBookingStoreRole( id, this, IsReadOnly );
			// The factory may return an instance that already exists for this id. Only one that is
			// invalid and not checked out is refreshed from the row, so the local edits of a
			// checked-out object are kept.
			if ( member != null && ( ( !member.IsValid ) && ( !member.IsCheckedout ) ) )
			{
				member.Refresh( dr );
			}
			try
			{
				// If the row has no StampStatus column or its value does not convert, the
				// exception is swallowed and both status setup and PostInitialize are skipped.
				EObjectStatus status = ( EObjectStatus ) Convert.ToInt32( dr["StampStatus"] );
				member.InitStatus( status, false );
				member.PostInitialize();
			}
			catch
			{ // property does not exist
			}
			return member;
		}
		#endregion protected members

		#region public method

		public ApplicationBookingStoreRole Add()
		{
			return Add( Guid.NewGuid() );
		}

		/// <summary>
		/// Adds a new booking store role with the given identification to the collection
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public ApplicationBookingStoreRole Add( Guid id )

		{
			OnAccess();
			ApplicationBookingStoreRole objectToReturn = null;
			// A read-only collection throws instead of adding. A null result from the factory
			// returns null and adds nothing.
			if ( !IsReadOnly )
			{
				ApplicationBookingStoreRole obj = Root().Factory.CreateApplicationBookingStoreRole( id, this, IsReadOnly );
				if ( obj != null )
				{
					obj.InitStatus( EObjectStatus.Inserted, true );
					// The back link is set only when the parent is a booking store; otherwise the
					// new role is left without a store.
					if( ParentObject is ApplicationBookingStore)
					{
						obj.ApplicationBookingStore=(ApplicationBookingStore)ParentObject;
					}
					obj.PostInitialize();
					AddMemberToCollection( obj );
					objectToReturn = obj;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException( ObjectType() );
			}
			return objectToReturn;
		}


		#endregion public method
	}
}
