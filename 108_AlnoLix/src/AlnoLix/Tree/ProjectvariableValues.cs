namespace AlnoLix.Tree 
{
	using System;
	using System.Data;
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.Tools;

	/// <summary>ProjectVariableValues object collection.
	/// <p class="header">Description</p>
	/// Current collection object represents a list of the ProjectVariableValue objects.
	/// Collection refreshing methods allow to specify query conditions that determine the objects to be uploaded into the collection on this and only this occasion.
	/// <p class="header">Use example</p>
	/// <b>JavaScript</b>
	/// <br><pre><code>
    /// // create a new collection
    /// var oProjectVariableValues = ...Factory.CreateProjectVariableValues();
    /// // using cursor iterator
    /// var oIteratorByName = oProjectVariableValues.Iterator();
    /// while(!oIteratorByName.EOF())
    /// { var oProjectVariableValue = oIteratorByName.Next();
    ///   return(oProjectVariableValue.Value);}
    /// </code></pre>
	/// </summary>
	public class ProjectVariableValues : DataCollectionBase<ProjectVariableValue>
	{
        ///	<summary>
		///	Constructs a new instance of this object.
		///	</summary>
		///	<param name="parent">Parent object.</param>
		///	<param name="readOnly">Read only collection flag</param>
		protected internal ProjectVariableValues(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		/// <summary>
		/// Returns a TrashCan objects.
		/// </summary>
		public ProjectVariableValues RummageTrashcan()
		{
			// Serves deleted values from TrashCan, querying the database only when it is empty.
			CheckTimeStamp();
			OnAccess();
			ProjectVariableValues colObj = new ProjectVariableValues(null, true);
			colObj.IsTrash = true;
			colObj.Root(this.Root());
			colObj.WhereClause = WhereClause;
			foreach (System.Collections.Generic.KeyValuePair<System.Guid, ProjectVariableValue> de in TrashCan)
			{
				if (de.Value != null)
					colObj.InnerDictionary.Add(de.Value.Identification(), de.Value);  // Add is OK because this is a new created collection
			}
			if(colObj.Count == 0)
			{
				try
				{
					// A successful query also fills TrashCan, so later calls need no database
					// access.
					colObj.Refresh(true);
					foreach(ProjectVariableValue deletedObj in colObj)
						TrashCan[deletedObj.Identification()] = deletedObj;
				}
				catch(System.Exception ex)
				{
					ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), ex);
				}
			}
			// Returns null rather than an empty collection when nothing has been deleted or the
			// query failed.
			if(colObj.Count == 0)
				return(null);
			return(colObj);
		}
		
		public override string ObjectType()
		{
			return ProjectVariableValue.OBJECT_TYPE;
		}

		internal override string IdentificationColumn()
		{
			return ProjectVariableValue.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return ProjectVariableValue.OBJECTGROUP_SSO;
		}
		internal override bool MultipleParentType()
		{
			return true;
		}
		internal override bool CheckoutEnabled()
		{
			return true;
		}

		protected internal override ProjectVariableValue CreateMember(DataRow dr)
		{
			// Requires the ID column to hold a Guid string; otherwise the Guid constructor throws
			// before any object is created.
			System.Guid newID = new System.Guid(dr[IdentificationColumn()].ToString());
			ProjectVariableValue newObj = this.Root().Factory.CreateProjectVariableValue(newID, this, IsReadOnly);
			if(newObj != null)
			{
				// refreshing only non unique members
				if(newObj.IsValid == false && newObj.IsCheckedout == false)
					newObj.Refresh(dr);
				try
				{
					EObjectStatus objStatus = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
					newObj.InitStatus(objStatus, false);
					newObj.PostInitialize();
				}
				catch(Exception){}
			}
			return(newObj);		}


		/// <summary>
		/// Creates a new ProjectVariableValue object.
		/// This new object is not Valid because all its data members are set to their default values or null.
		/// If you updates object in collection before its persistency, an exception would be generate.
		/// The object becomes valid after Checkout() is performed.
		/// </summary>
		/// <returns>Object's ProjectVariableValue instance.</returns>
		public ProjectVariableValue Add()
		{
			return Add(System.Guid.NewGuid());
		}
		/// <summary>
		/// Creates a new ProjectVariableValue object with defined ID.
		/// This new object is not Valid because all its data members are set to their default values or null.
		/// If you updates object in collection before its persistency, an exception would be generate.
		/// The object becomes valid after Checkout() is performed.
		/// </summary>
		/// <returns>Object's ProjectVariableValue instance.</returns>
		/// <remarks>
		/// If the ID, that is given, is present by another object a MemberPropertyIsNotUniqueException exception would be generate.
		/// </remarks>
		/// <param name="id">
		/// New object ID.
		/// </param>
		public ProjectVariableValue Add(System.Guid id)
		{
			OnAccess();
			ProjectVariableValue newProjectVariableValue = null;
			if (IsReadOnly == false)
			{
				ProjectVariableValue obj = this.Root().Factory.CreateProjectVariableValue(id, this, IsReadOnly);
				if (obj != null)
				{
					obj.InitStatus(EObjectStatus.Inserted, true);
					// The ProjectVariable link is set only under a ProjectVariable parent; other
					// parents leave it unset.
					if(ParentObject is Tree.ProjectVariable)
					{obj.ProjectVariable = (Tree.ProjectVariable)ParentObject;}
					obj.PostInitialize();
					AddMemberToCollection(obj);
					newProjectVariableValue = obj;
				}
			}
			else
				throw new CollectionIsReadOnlyException(ObjectType());
			return(newProjectVariableValue);
		}
	}
}
