using System;
using System.Data;
using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;


namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection class for unqualified_model_application_view.
	/// </summary>
	public class ModelApplicationViews : DataCollectionBase<ModelApplicationView>
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="Parent">The Parent object.</param>
		/// <param name="ReadOnly">Indicates a read-only list.</param>
		protected internal ModelApplicationViews(DataObjectBase Parent, bool ReadOnly)
			: base (Parent, ReadOnly)
		{
		}


		/// <summary>
		/// Loads the objects that are presently in the Trash Can.
		/// </summary>
		/// <returns>A list populated with the objects from the Trash Can if any; null otherwise.</returns>
		public ModelApplicationViews RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();

			// Initialize a shallow copy of this list. 
			ModelApplicationViews lp = new ModelApplicationViews(null, true);
			lp.IsTrash = true;
			lp.Root(this.Root());
			lp.WhereClause = this.WhereClause;
			
			// Add any objects that are presently in the trash can.
			foreach (System.Collections.Generic.KeyValuePair<Guid, ModelApplicationView> kvp in this.TrashCan)
			{
				if (null != kvp.Value)
				{
					// Dictionary.Add throws on a duplicate key; TrashCan is itself keyed by ID, so
					// that matches only when an entry's key differs from its object's
					// Identification().
					lp.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
				}
			}

			// Retrieve objects from the repository if necessary.
			if (lp.Count == 0)
				try
				{
					lp.Refresh(true);

					// Populate Trash Can with retrieved objects for future loads.
					foreach (var kfp in lp)
					{
						// The indexer overwrites entries, so a repeated load replaces cached trash
						// and does not throw on an ID already present.
						TrashCan[kfp.Identification()] = kfp;
					}
				}
				catch (Exception ex)
				{
					// Problems while attempting LoadAllInTrash
					ApplicationContext.Log.Error(this.GetType(), ex, null);
				}

			if (lp.Count == 0)
			{
				// The result is null, not an empty list, whenever no trashed objects exist.
				return null;
			}

			return lp;
		}



		public ModelApplicationView this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();

				ModelApplicationView obj = this.Name(memberName);
				// A missing name returns null unless the root's IndexerThrowsException is set.
				if((obj == null) && (this.Root().IndexerThrowsException == true))
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
				}
				return obj;
			}
		}

		/// <summary>
		/// Does a member with this name exist in the collection?
		/// </summary>
		/// <param name="name">Name of member in collection.</param>
		public bool ContainsName(string name)
		{
			return (this.Name(name) != null);
		}

		/// <summary>
		/// Searches this collection for a member with specified name; returns null if it does not exist.
		/// </summary>
		private ModelApplicationView Name(string membername)
		{
			if(membername == null)
			{
				return null;
			}
			foreach(ModelApplicationView m in this)
			{
				// The match ignores case through upper-casing, and the first match wins if two
				// members share a name.
				if((m != null) && (m.Name != null) && (m.Name.ToUpper().Equals(membername.ToUpper())))
				{
					return m;
				}
			}
			return null;
		}

		public override string ObjectType()
		{
			return "ModelApplicationView";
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
		/// Retrieves the parent object as a part of a TreeBase hierarchy.
		/// </summary>
		internal Model Parent
		{
			get { return (Model)ParentObject; }
		}

		protected internal override ModelApplicationView CreateMember(DataRow dr)
		{
			// Get ID of new object.
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
	
			// Create new object and check if object needed to be created as new because not created already.
			ModelApplicationView obj = this.Root().Factory.CreateModelApplicationView(id, this, this.IsReadOnly);
			
			// Refresh new object.
			if((obj != null) && (!obj.IsValid) && (!obj.IsCheckedout))
			{
				obj.Refresh(dr);
			}

			// Initialize status.
			try
			{
	
				/// The try|catch is to support temporary creation of Model objects from dbo.ModelApplicationView
				/// when creating a single Model. The temporary Model objects are then removed because the queried
				/// Model object is the outermost object of these temporary objects. In other words when a Model
				/// object is requested only this Model object is returned - not its children.
				EObjectStatus status = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
				obj.InitStatus(status, false);
	
				// Call postinitialize.
				obj.PostInitialize();
			}
			catch (Exception)
			{
			}

			return obj;
		}

		/// <summary>
		/// Add a new object to the collection.
		/// </summary>
		public ModelApplicationView Add()
		{
			return Add(Guid.NewGuid());
		}

		/// <summary>
		/// Add a new object for the collection accepting a ID as default ID.
		/// </summary>
		/// <param name="id">Uniqueue ID used for identification.</param>
		public ModelApplicationView Add(Guid id)
		{
			OnAccess();

			ModelApplicationView newobj = null;
			if(false == IsReadOnly)
			{
				// Create brand new object and set its status.
				ModelApplicationView obj = this.Root().Factory.CreateModelApplicationView(id, this, this.IsReadOnly);
				if(obj != null)
				{
					obj.InitStatus(EObjectStatus.Inserted, true);
					// The new view takes its parent's ID as IDModel, so Add needs a collection
					// that has a parent object.
					obj.IDModel = this.ParentObject.Identification();

					// Call postinitialize.
					obj.PostInitialize();

					// Add new object to the list.
					this.AddMemberToCollection(obj);
					newobj = obj;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return newobj;
		}
	}
}
