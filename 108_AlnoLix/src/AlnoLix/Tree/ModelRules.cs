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
	/// Collection of model rules. Its parent may be a Model or another ModelRule, so Parent is
	/// typed as DataObjectBase.
	/// </summary>
	public class ModelRules: DataCollectionBase<ModelRule>
	{

	
		#region Constructor


		///<summary>
		/// Internal Constructor with DataObjectBase as parent.
		///</summary>
		///<param name="Parent">Object's parent.</param>
		///<param name="ReadOnly">True to load all object reaad only, otherwise false.</param>
		protected internal ModelRules(DataObjectBase Parent, bool ReadOnly)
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
		public ModelRules RummageTrashcan()
		{
		    CheckTimeStamp();

		    OnAccess();

            // The new collection has no parent and is read-only; its root and where clause are
            // copied for the database query.
            ModelRules coll = new ModelRules(null, true);
		    coll.IsTrash = true;
		    coll.Root(this.Root());
		    coll.WhereClause = this.WhereClause;

			foreach (KeyValuePair<System.Guid, ModelRule> item in this.TrashCan)
			{
				if (item.Value != null)
				{
					// Add throws on a duplicate key, so trash can entries must have distinct IDs.
					coll.InnerDictionary.Add(item.Value.Identification(), item.Value);
				}
			}

			// The database is read only when the cache is empty, and the results are added to the
			// trash can.
			if (coll.Count == 0)
			{
				try
				{					
					coll.Refresh(true);
					
					foreach(ModelRule obj in coll)
					{
						this.TrashCan[obj.Identification()] = obj;
					}
				}
				catch(Exception e)
				{
					// A failure is logged and swallowed, so the caller sees null just as for an
					// empty trash.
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
		public ModelRule this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();

				ModelRule instance = Name(memberName);
					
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
		/// Linear search comparing names with ToUpper; the first match wins.
		/// </summary>
		private ModelRule Name(string membername)
		{
			if (membername == null)
			{
				return null;
			}
			else
			{
				foreach (ModelRule item in this)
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








		#region ModelRules abstract implementation


		///<summary>
		///Returns the ObjectType.
		///</summary>
		public override string ObjectType()
		{
			return "ModelRule";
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


		internal DataObjectBase Parent
		{ 
		    get		    
			{ 
				return this.ParentObject;
			}
		}
		

		// Create a new ModelRule object from data row.
		/// <summary>
		///Creates a sub collection element and inits it from a data row.
		/// </summary>
		/// <param name="dr">The data row.</param>
		/// <returns>The new instance.</returns>
		protected internal override ModelRule CreateMember(DataRow dr)
		{
			System.Guid newId = new Guid(dr[this.IdentificationColumn()].ToString());
			ModelRule instance = this.Root().Factory.CreateModelRule(newId, this, this.IsReadOnly);
			// An object that is already valid or checked out keeps its state and is not
			// overwritten by the row.
			if(instance != null && !instance.IsValid && !instance.IsCheckedout)
			{                
				instance.Refresh(dr);
			}

			// A missing or bad StampStatus is swallowed, and InitStatus and PostInitialize are
			// then skipped.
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
		/// Creates a new ModelRule object and adds it to the collection.
		///</summary>
		///<returns>Created object.</returns>
		public ModelRule Add()
		{
			return this.Add(System.Guid.NewGuid());
		}


		///<summary>
		/// Creates a new ModelRule object and adds it to the collection.
		///</summary>
		///<param name="id">ID to be used for the creation</param>
		///<returns>Created object.</returns>
		public ModelRule Add(System.Guid id)
		{
			this.OnAccess();

			ModelRule instance = null;

			if (this.IsReadOnly == false)
			{
				ModelRule obj = this.Root().Factory.CreateModelRule(id, this, this.IsReadOnly);
				
				if (obj != null)
				{
					obj.InitStatus(EObjectStatus.Inserted, true);
					
					// A nested rule takes its IDModel from the parent rule. Under any other
					// parent, the parent's own ID is used as the model ID.
					if (obj.GetType() == ParentObject.GetType())
						   obj.IDModel = ((ModelRule)ParentObject).IDModel;
						else
						   obj.IDModel = this.ParentObject.Identification();
					
					// The same split applies here: a nested rule copies the parent's rule group,
					// otherwise the parent's ID becomes the group ID. For a non-rule parent, both
					// keys end up holding the same parent ID.
					if (obj.GetType() == ParentObject.GetType())
						   obj.IDModelRuleGroup = ((ModelRule)ParentObject).IDModelRuleGroup;
						else
						   obj.IDModelRuleGroup = this.ParentObject.Identification();
					
					// PostInitialize runs only after both foreign keys are set.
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
