namespace AlnoLix.Tree 
{
	using System;
	using System.Data;
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.Tools;

	/// <summary>Reporting pov area background collection object.
	/// <p class="header">Description</p>
	/// Current collection object represents a list of the ReportingPOVAreaBackground objects.
	/// Collection refreshing methods allow to specify query conditions that determine the objects to be uploaded into the collection on this and only this occasion.
	/// <p class="header">Use example</p>
	/// <b>JavaScript</b>
	/// <br><pre><code>
    /// // create a new collection
    /// var oReportingPOVAreaBackgrounds = ...Factory.CreateReportingPOVAreaBackgrounds();
    /// // using cursor iterator
    /// var oIteratorByName = oReportingPOVAreaBackgrounds.Iterator();
    /// while(!oIteratorByName.EOF())
    /// { var oReportingPOVAreaBackground = oIteratorByName.Next();
    ///   return(oReportingPOVAreaBackground.Name);}
    /// </code></pre>
	/// </summary>
	public class ReportingPOVAreaBackgrounds : DataCollectionBase<ReportingPOVAreaBackground>
	{
        ///	<summary>
		///	Constructs a new instance of this object.
		///	</summary>
		///	<param name="parent">Parent object.</param>
		///	<param name="readOnly">Read only collection flag</param>
		protected internal ReportingPOVAreaBackgrounds(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		/// <summary>
		/// Returns a TrashCan objects.
		/// </summary>
		public ReportingPOVAreaBackgrounds RummageTrashcan()
		{
			// Deleted objects are served from the in-memory TrashCan when it has entries; only an
			// empty TrashCan leads to a database query.
			CheckTimeStamp();
			OnAccess();
			// The result is a new read-only collection flagged as trash that shares this root and
			// where clause, so the query returns deleted rows under the same filter.
			ReportingPOVAreaBackgrounds colObj = new ReportingPOVAreaBackgrounds(null, true);
			colObj.IsTrash = true;
			colObj.Root(this.Root());
			colObj.WhereClause = WhereClause;
			foreach (System.Collections.Generic.KeyValuePair<System.Guid, ReportingPOVAreaBackground> de in TrashCan)
			{
				if (de.Value != null)
					colObj.InnerDictionary.Add(de.Value.Identification(), de.Value);  // Add is OK because this is a new created collection
			}
			// Fills TrashCan from the database so that the next call is answered from memory.
			if(colObj.Count == 0)
			{
				try
				{
					colObj.Refresh(true);
					foreach(ReportingPOVAreaBackground deletedObj in colObj)
						TrashCan[deletedObj.Identification()] = deletedObj;
				}
				catch(System.Exception ex)
				{
					ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), ex);
				}
			}
			// Null, not an empty collection, signals that there are no deleted objects.
			if(colObj.Count == 0)
				return(null);
			return(colObj);
		}

		/// <summary>Returns a ReportingPOVAreaBackground object which is the first occurrence in collection with specified value of Name attribute of ReportingPOVAreaBackground object.
		///	</summary>
		/// <SEEALSO topic="Name"/></summary>
		public ReportingPOVAreaBackground this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				ReportingPOVAreaBackground obj = Name(memberName);
				// A missing name returns null unless the root is set to throw from indexers.
				if(obj == null && this.Root().IndexerThrowsException == true)
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				return(obj);
			}
		}
		
		///	<summary>
		///	Checks whether specified item name is already exists in application database using collection mechanism or not.
		///	</summary>
		///	<param name="name">Checked ReportingPOVAreaBackground object's name.</param>
		///	<returns>True - specified item is exists. False - doesn't exists.</returns>
		///	<remarks>
		///	Method checks database about specified item exists.
		///	</remarks>
		public bool ContainsName(string name)
		{
			return(Name(name) != null);
		}

		/////	<summary>
		/////	Returns the first occurrence in collection of ReportingPOVAreaBackground object with specified value of Name attribute.
		/////	</summary>
		/////	<param name="membername">Name attribute of ReportingPOVAreaBackground object to return its value from an object.</param>
		/////	<value>Name property value type is String.</value>
		/////	<SEEALSO topic="Name" />
		private ReportingPOVAreaBackground Name(string membername)
		{
			// Matching is case-insensitive by ToUpper and linear over the loaded items; a null
			// name never matches.
			if (membername == null) return(null);

			foreach (ReportingPOVAreaBackground obj in this)
				if (obj != null && obj.Name != null && obj.Name.ToUpper().Equals(membername.ToUpper()))
					return(obj);
			return(null);
		}

		public override string ObjectType()
		{
			return ReportingPOVAreaBackground.OBJECT_TYPE;
		}

		internal override string IdentificationColumn()
		{
			return ReportingPOVAreaBackground.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return ReportingPOVAreaBackground.OBJECTGROUP_SSO;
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
		/// Assumes the parent is a Reporting; the cast throws for any other parent type.
		/// </summary>
		internal Tree.Reporting Parent
		{
			get
			{
				return (Tree.Reporting)ParentObject;
			}
		}


		/// <summary>
		/// The factory may return an existing instance, so the row is applied only when that
		/// instance is not valid and not checked out, keeping local edits.
		/// </summary>
		protected internal override ReportingPOVAreaBackground CreateMember(DataRow dr)
		{
			System.Guid newID = new System.Guid(dr[IdentificationColumn()].ToString());
			ReportingPOVAreaBackground newObj = this.Root().Factory.CreateReportingPOVAreaBackground(newID, this, IsReadOnly);
			if(newObj != null)
			{
				// refreshing only non unique members
				if(newObj.IsValid == false && newObj.IsCheckedout == false)
					newObj.Refresh(dr);
				// Errors reading StampStatus are ignored, leaving the object with its default
				// status and no PostInitialize.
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
		/// Creates a new ReportingPOVAreaBackground object.
		/// This new object is not Valid because all its data members are set to their default values or null.
		/// If you updates object in collection before its persistency, an exception would be generate.
		/// The object becomes valid after Checkout() is performed.
		/// </summary>
		/// <returns>Object's ReportingPOVAreaBackground instance.</returns>
		public ReportingPOVAreaBackground Add()
		{
			// A fresh Guid makes the ID unique without a database check.
			return Add(System.Guid.NewGuid());
		}
		/// <summary>
		/// Creates a new ReportingPOVAreaBackground object with defined ID.
		/// This new object is not Valid because all its data members are set to their default values or null.
		/// If you updates object in collection before its persistency, an exception would be generate.
		/// The object becomes valid after Checkout() is performed.
		/// </summary>
		/// <returns>Object's ReportingPOVAreaBackground instance.</returns>
		/// <remarks>
		/// If the ID, that is given, is present by another object a MemberPropertyIsNotUniqueException exception would be generate.
		/// </remarks>
		/// <param name="id">
		/// New object ID.
		/// </param>
		public ReportingPOVAreaBackground Add(System.Guid id)
		{
			OnAccess();
			ReportingPOVAreaBackground newReportingPOVAreaBackground = null;
			// Read-only collections throw; a null from the factory makes Add return null without
			// adding anything.
			if (IsReadOnly == false)
			{
				ReportingPOVAreaBackground obj = this.Root().Factory.CreateReportingPOVAreaBackground(id, this, IsReadOnly);
				if (obj != null)
				{
					obj.InitStatus(EObjectStatus.Inserted, true);
					// The new object is linked to the parent's ID before PostInitialize and before
					// it joins the collection.
					obj.IDReporting = ParentObject.Identification();
					obj.PostInitialize();
					AddMemberToCollection(obj);
					newReportingPOVAreaBackground = obj;
				}
			}
			else
				throw new CollectionIsReadOnlyException(ObjectType());
			return(newReportingPOVAreaBackground);
		}
	}
}
