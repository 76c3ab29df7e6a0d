/*
 * Holds the cubes of a model, built from data rows, with case-insensitive lookup by name, a
 * read-only trash view and creation of new cubes. CreateMember takes each cube from the root's
 * factory, refreshes only invalid and not-checked-out ones, then applies the row's StampStatus.
 * Add marks a new cube as Inserted and sets its IDModel to the owning model's id before
 * PostInitialize and insertion.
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
	public class ModelCubes : DataCollectionBase<ModelCube>
	{
		#region constructor
		
		protected internal ModelCubes ( DataObjectBase Parent, bool ReadOnly ) 
			: base ( Parent, ReadOnly )
		{
		}
		#endregion constructor

		#region method
		/// <summary>
		/// 回收站中查找数据
		/// </summary>
		/// <returns></returns>
		public ModelCubes RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The trash collection has no parent and is read-only, yet it uses this root and where
			// clause for its server query.
			ModelCubes trashCollection = new ModelCubes( null, true );
			trashCollection.IsTrash = true;
			trashCollection.Root( this.Root() );
			trashCollection.WhereClause = WhereClause;
			foreach( KeyValuePair<Guid, ModelCube> kvpair in TrashCan )
			{
				if ( kvpair.Value != null )
				{
					trashCollection.InnerDictionary.Add( kvpair.Value.Identification(), kvpair.Value );
				}
			}
			// Only an empty local trash triggers a server refresh. The refreshed cubes are cached
			// in TrashCan, and errors are only logged.
			if ( trashCollection.Count == 0 )
			{
				//retrieve from server
				try
				{
					trashCollection.Refresh( true );

					foreach( ModelCube item in trashCollection )
					{
						TrashCan[item.Identification()] = item;
					}
				}
				catch( Exception ex )
				{
					ApplicationContext.Log.Error( GetType(), ex, null );
				}
			}
			// Returns null when no trashed cubes are found.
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

		public ModelCube this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				ModelCube retItem = Name( memberName );
				// A miss returns null unless the root's IndexerThrowsException is set.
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
		private ModelCube Name( string membername )
		{
			if ( membername == null )
			{
				return null;
			}
			foreach( ModelCube item in this )
			{
				// Names match regardless of case because both sides are upper-cased. Items with a
				// null name are skipped.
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
			return "ModelCube";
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

		internal Model Parent
		{
			// The cast yields null without a parent and throws InvalidCastException if the parent
			// is not a Model.
			get { return ( Model ) ParentObject; }
		}

		#endregion internal members

		#region protected members
		/// <summary>
		/// 重新实现TreeCollectionBase.CreateMember，保证树中每个正在操作的子节点都是唯一实例化的，每次init会在cache中先查询。
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		protected internal override ModelCube CreateMember( DataRow dr )
		{
			//从一个查询语句中获得其当前版本的实例，检查缓存
			Guid id = new Guid( dr[IdentificationColumn()].ToString() );
			ModelCube member = Root().Factory.CreateModelCube( id, this, IsReadOnly );
			// Only an instance that is invalid and not checked out is refreshed from the row,
			// which protects pending checked-out edits.
			if ( member != null && ( ( !member.IsValid ) && ( !member.IsCheckedout ) ) )
			{
				member.Refresh( dr );
			}
			try
			{
				// A missing or unconvertible StampStatus is swallowed, skipping status setup and
				// PostInitialize for that cube.
				EObjectStatus status = ( EObjectStatus ) Convert.ToInt32( dr["StampStatus"] );
				member.InitStatus( status, false );
				member.PostInitialize();
			}
			catch
			{ // property does not exist
			}
			return member;
		}

		#endregion

		#region public method

		public ModelCube Add()
		{
			return Add( Guid.NewGuid() );
		}

		/// <summary>
		/// Adds a new model cube with the given identification to the collection
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public ModelCube Add( Guid id )

		{
			OnAccess();
			ModelCube objectToReturn = null;
			// Read-only collections throw CollectionIsReadOnlyException, and a null factory result
			// is returned as null.
			if ( !IsReadOnly )
			{
				ModelCube obj = Root().Factory.CreateModelCube( id, this, IsReadOnly );
				if ( obj != null )
				{
					obj.InitStatus( EObjectStatus.Inserted, true );
					// The owning model's id becomes the cube's IDModel. A trash view is read-only,
					// so it never reaches this line with its null parent.
					obj.IDModel = ParentObject.Identification();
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
