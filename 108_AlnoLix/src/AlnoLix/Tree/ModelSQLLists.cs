using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using ZalneZa.Common.Application;

using AlnoLix;
using AlnoLix.ServerAPI.Database;



namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of SQL lists under a Model. It allows checkout, and name lookup ignores case.
	/// </summary>
	public class ModelSQLLists: DataCollectionBase<ModelSQLList>
	{

	
		#region Constructor


		///<summary>
		/// Internal Constructor with DataObjectBase as parent.
		///</summary>
		///<param name="Parent">Object's parent.</param>
		///<param name="ReadOnly">True to load all object reaad only, otherwise false.</param>
		protected internal ModelSQLLists(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		

		#endregion







		#region Object Methods


		/// <summary>
		///Returns the arciv or trashcan for the object type. First it checks in the cache the trashcan. If everything has been timed out,
		///it will create new objects and read them from the database.
		/// </summary>
		/// <returns>List of ID/Name of the Objects.</returns>
		public ModelSQLLists RummageTrashcan()
		{
		    // The timestamp check and OnAccess run before the trash can is read, so the cached
		    // entries are current.
		    CheckTimeStamp();

		    OnAccess();

            // The new collection has no parent and is read-only; its root and where clause are
            // copied, so the database query uses this collection's filter.
            ModelSQLLists coll = new ModelSQLLists(null, true);
		    coll.IsTrash = true;
		    coll.Root(this.Root());
		    coll.WhereClause = this.WhereClause;

			foreach (KeyValuePair<System.Guid, ModelSQLList> item in this.TrashCan)
			{
				if (item.Value != null)
				{
					// Add throws on a duplicate key, so the trash can must not hold two entries
					// with the same ID.
					coll.InnerDictionary.Add(item.Value.Identification(), item.Value);
				}
			}

			// The database is read only when the cache gave nothing. Its results are then put back
			// into this collection's trash can for later calls.
			if (coll.Count == 0)
			{
				try
				{					
					coll.Refresh(true);
					
					foreach(ModelSQLList obj in coll)
					{
						this.TrashCan[obj.Identification()] = obj;
					}
				}
				catch(Exception e)
				{
					// A load failure is logged and not rethrown, so the caller gets null exactly
					// as for an empty trash can.
					ApplicationContext.Log.Error(this.GetType(), e);
				}

			}

			if (coll.Count == 0)
			{
				return null;
			}
			else
			{
				return coll;
			}

		}


		///<summary>
		///Returns a child object based on the passed member name.
		///</summary>
		///<parameter name="memberName">The name of the object?</parameter>
		public ModelSQLList this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();

				ModelSQLList instance = Name(memberName);
					
				// A missing name gives null unless the root's IndexerThrowsException is set.
				if (instance == null && this.Root().IndexerThrowsException)
				{                     
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
				}

				return instance;
			}
		}

				
		/// <summary>
		///Indicates whether the collection contains an element with the given name.
		/// </summary>
		/// <param name="name">The value to locate in the collection.</param>
		public bool ContainsName(string name)
		{
			return (this.Name(name) != null);
		}




		#endregion





		#region Private Methods


		/// <summary>
		/// Linear search comparing names with ToUpper, so "abc" matches "ABC". The first match wins
		/// when names differ only in case.
		/// </summary>
		private ModelSQLList Name(string membername)
		{
			if (membername == null)
			{
				return null;
			}
			else
			{
				foreach (ModelSQLList item in this)
				{
					if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
					{ 
						return item; 
					}
				}
			}
			return null;
		}

		#endregion








		#region ModelSQLLists abstract implementation


		///<summary>
		///Returns the ObjectType.
		///</summary>
		public override string ObjectType()
		{
			return "ModelSQLList";
		}


		/// <summary>
		///Name of the identification column in the database.
		/// </summary>
		/// <returns>Name of the column.</returns>
		internal override string IdentificationColumn()
		{
			return "ID";
		}



		/// <summary>
		///Flag if object belongs to SSO (is saved in the meta database).
		/// </summary>
		/// <returns></returns>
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


		#endregion






	


					


		#region Token-Code for CTI automatically re-generated Code


		internal Model Parent
		{ 
		    get		    
			{ 
				return (Model)this.ParentObject; 
			}
		}
		

		// Create a new ModelSQLList object from data row.
		/// <summary>
		///Creates a sub collection element and inits it from a data row.
		/// </summary>
		/// <param name="dr">The data row.</param>
		/// <returns>The new instance.</returns>
		protected internal override ModelSQLList CreateMember(DataRow dr)
		{
			// The ID column is parsed through ToString; a DBNull or malformed value throws
			// FormatException before any object is made.
			System.Guid newId = new Guid(dr[this.IdentificationColumn()].ToString());
			ModelSQLList instance = this.Root().Factory.CreateModelSQLList(newId, this, this.IsReadOnly);
			// An object that is already valid or checked out keeps its current state and is not
			// overwritten by the row.
			if(instance != null && !instance.IsValid && !instance.IsCheckedout)
			{                
				instance.Refresh(dr);
			}

			// A missing or bad StampStatus column is swallowed, and then InitStatus and
			// PostInitialize are both skipped for that object.
			try
			{
				EObjectStatus objectstatus = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
				instance.InitStatus(objectstatus, false);
				instance.PostInitialize();
			}
			catch(Exception) {}

			return instance;
		}

		///<summary>
		/// Creates a new ModelSQLList object and adds it to the collection.
		///</summary>
		///<returns>Created object.</returns>
		public ModelSQLList Add()
		{
			return this.Add(System.Guid.NewGuid());
		}


		///<summary>
		/// Creates a new ModelSQLList object and adds it to the collection.
		///</summary>
		///<param name="id">ID to be used for the creation</param>
		///<returns>Created object.</returns>
		public ModelSQLList Add(System.Guid id)
		{
			this.OnAccess();

			ModelSQLList instance = null;

			// A read-only collection throws; it never returns null for that case. Null comes back
			// only when the factory returns null.
			if (this.IsReadOnly == false)
			{
				ModelSQLList obj = this.Root().Factory.CreateModelSQLList(id, this, this.IsReadOnly);
				
				if (obj != null)
				{
					obj.InitStatus(EObjectStatus.Inserted, true);
					
					// The foreign key is set from the parent's identification before
					// PostInitialize, so that initialization already sees the model ID.
					obj.IDModel = this.ParentObject.Identification();
					
					obj.PostInitialize();
					
					this.AddMemberToCollection(obj);

					instance = obj;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}

			return instance;
		}


		#endregion		 
   }
}
