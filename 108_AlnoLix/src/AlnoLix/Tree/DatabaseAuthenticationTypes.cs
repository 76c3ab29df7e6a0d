/*
 * Collects database authentication type records, reachable by name, by an enum value mapped to a
 * Guid, or by Guid through the base indexer. Members come from data rows through CreateMember. It
 * always sets Normal status, because it reads no stamp column. Check-out is disabled for this
 * collection. New types get an Inserted status and no parent key.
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
	public class DatabaseAuthenticationTypes : DataCollectionBase<DatabaseAuthenticationType>
	{
		#region constructor

		protected internal DatabaseAuthenticationTypes ( DataObjectBase Parent, bool ReadOnly )
			: base ( Parent, ReadOnly )
		{
		}
		#endregion constructor

		#region method
		/// <summary>
		/// 回收站中查找数据
		/// </summary>
		/// <returns></returns>
		public DatabaseAuthenticationTypes RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash view is read-only and parentless but keeps this collection's root and
			// where clause for a server refresh.
			DatabaseAuthenticationTypes trashCollection = new DatabaseAuthenticationTypes( null, true );
			trashCollection.IsTrash = true;
			trashCollection.Root( this.Root() );
			trashCollection.WhereClause = WhereClause;
			foreach( KeyValuePair<Guid, DatabaseAuthenticationType> kvpair in TrashCan )
			{
				if ( kvpair.Value != null )
				{
					trashCollection.InnerDictionary.Add( kvpair.Value.Identification(), kvpair.Value );
				}
			}
			// The server is queried only if the local trash is empty. Results are cached in
			// TrashCan, and a failure is logged rather than thrown.
			if ( trashCollection.Count == 0 )
			{
				//retrieve from server
				try
				{
					trashCollection.Refresh( true );

					foreach( DatabaseAuthenticationType item in trashCollection )
					{
						TrashCan[item.Identification()] = item;
					}
				}
				catch( Exception ex )
				{
					ApplicationContext.Log.Error( GetType(), ex, null );
				}
			}
			// Nothing in the trash returns null instead of an empty collection.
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

		public DatabaseAuthenticationType this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				DatabaseAuthenticationType retItem = Name( memberName );
				// A missing name yields null unless the root makes indexers throw.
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
		private DatabaseAuthenticationType Name( string membername )
		{
			if ( membername == null )
			{
				return null;
			}
			foreach( DatabaseAuthenticationType item in this )
			{
				// The name comparison upper-cases both strings, so "Windows" matches "WINDOWS".
				// The first hit wins.
				if ( item != null && item.Name != null && item.Name.ToUpper().Equals( membername.ToUpper() ) )
				{
					return item;
				}
			}
			return null;
		}
		#endregion

		#region overloaded indexers
		public DatabaseAuthenticationType this[EDatabaseAuthenticationType enumKey]
		{
			get
			{
				// The enum value is turned into its Guid by DatabaseAuthenticationType.GetEnumID
				// and looked up through the base Guid indexer, without any name search.
				Guid guid = DatabaseAuthenticationType.GetEnumID( enumKey );
				return base[guid];
			}
		}
		#endregion
		#region abstracts

		public override string ObjectType()
		{
			return "DatabaseAuthenticationType";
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
			// Members of this collection are not checked out.
			return false;
		}
		#endregion internal members

		#region protected members

		/// <summary>
		/// 重新实现TreeCollectionBase.CreateMember，保证树中每个正在操作的子节点都是唯一实例化的，每次init会在cache中先查询。
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		protected internal override DatabaseAuthenticationType CreateMember( DataRow dr )
		{
			//从一个查询语句中获得其当前版本的实例，检查缓存
			Guid id = new Guid( dr[IdentificationColumn()].ToString() );
			DatabaseAuthenticationType member = Root().Factory.CreateDatabaseAuthenticationType( id, this, IsReadOnly );
			// A factory instance that is already valid or checked out is not refreshed, so its
			// current state is kept.
			if ( member != null && ( ( !member.IsValid ) && ( !member.IsCheckedout ) ) )
			{
				member.Refresh( dr );
			}
			try
			{
				// The status is fixed to Normal instead of being read from a StampStatus column.
				EObjectStatus status = EObjectStatus.Normal;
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

		public DatabaseAuthenticationType Add()
		{
			return Add( Guid.NewGuid() );
		}

		/// <summary>
		/// Adds a new database authentication type with the given identification to the collection
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public DatabaseAuthenticationType Add( Guid id )

		{
			OnAccess();
			DatabaseAuthenticationType objectToReturn = null;
			// A read-only collection throws; a null from the factory returns null without adding.
			if ( !IsReadOnly )
			{
				DatabaseAuthenticationType obj = Root().Factory.CreateDatabaseAuthenticationType( id, this, IsReadOnly );
				if ( obj != null )
				{
					// No parent key is assigned. The new type is only marked Inserted,
					// post-initialized and added.
					obj.InitStatus( EObjectStatus.Inserted, true );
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
