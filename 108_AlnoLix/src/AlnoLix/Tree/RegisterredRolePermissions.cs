namespace AlnoLix.Tree 
{
	using System;
	using System.Data;
	using AlnoLix.ServerAPI.Database;
	using AlnoLix.Tools;

	/// <summary>RegisterredRolePermissions object collection.
	/// <p class="header">Description</p>
	/// Current collection object represents a list of the RegisterredRolePermission objects.
	/// Collection refreshing methods allow to specify query conditions that determine the objects to be uploaded into the collection on this and only this occasion.
	/// <p class="header">Use example</p>
	/// <b>JavaScript</b>
	/// <br><pre><code>
    /// // create a new collection
    /// var oRegisterredRolePermissions = ...Factory.CreateRegisterredRolePermissions();
    /// // using cursor iterator
    /// var oIteratorByName = oRegisterredRolePermissions.Iterator();
    /// while(!oIteratorByName.EOF())
    /// { var oRegisterredRolePermission = oIteratorByName.Next();
    ///   return(oRegisterredRolePermission.RolePermission);}
    /// </code></pre>
	/// </summary>
	public class RegisterredRolePermissions : DataCollectionBase<RegisterredRolePermission>
	{
        ///	<summary>
		///	Constructs a new instance of this object.
		///	</summary>
		///	<param name="parent">Parent object.</param>
		///	<param name="readOnly">Read only collection flag</param>
		protected internal RegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		/// <summary>
		/// Returns a TrashCan objects.
		/// </summary>
		public RegisterredRolePermissions RummageTrashcan()
		{
			// Same trash lookup as in other collections: memory first, then one database query
			// that also fills TrashCan.
			CheckTimeStamp();
			OnAccess();
			RegisterredRolePermissions colObj = new RegisterredRolePermissions(null, true);
			colObj.IsTrash = true;
			colObj.Root(this.Root());
			colObj.WhereClause = WhereClause;
			foreach (System.Collections.Generic.KeyValuePair<System.Guid, RegisterredRolePermission> de in TrashCan)
			{
				if (de.Value != null)
					colObj.InnerDictionary.Add(de.Value.Identification(), de.Value);  // Add is OK because this is a new created collection
			}
			// Queries the database only when nothing is cached in memory; the results are stored
			// in TrashCan.
			if(colObj.Count == 0)
			{
				try
				{
					colObj.Refresh(true);
					foreach(RegisterredRolePermission deletedObj in colObj)
						TrashCan[deletedObj.Identification()] = deletedObj;
				}
				catch(System.Exception ex)
				{
					ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), ex);
				}
			}
			if(colObj.Count == 0)
				return(null);
			return(colObj);
		}
		
		public override string ObjectType()
		{
			return RegisterredRolePermission.OBJECT_TYPE;
		}

		internal override string IdentificationColumn()
		{
			return RegisterredRolePermission.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return RegisterredRolePermission.OBJECTGROUP_SSO;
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
		/// An instance already valid or checked out keeps its state; the row is applied only to a
		/// fresh one.
		/// </summary>
		protected internal override RegisterredRolePermission CreateMember(DataRow dr)
		{
			System.Guid newID = new System.Guid(dr[IdentificationColumn()].ToString());
			RegisterredRolePermission newObj = this.Root().Factory.CreateRegisterredRolePermission(newID, this, IsReadOnly);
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
		/// Creates a new RegisterredRolePermission object.
		/// This new object is not Valid because all its data members are set to their default values or null.
		/// If you updates object in collection before its persistency, an exception would be generate.
		/// The object becomes valid after Checkout() is performed.
		/// </summary>
		/// <returns>Object's RegisterredRolePermission instance.</returns>
		public RegisterredRolePermission Add()
		{
			return Add(System.Guid.NewGuid());
		}
		/// <summary>
		/// Creates a new RegisterredRolePermission object with defined ID.
		/// This new object is not Valid because all its data members are set to their default values or null.
		/// If you updates object in collection before its persistency, an exception would be generate.
		/// The object becomes valid after Checkout() is performed.
		/// </summary>
		/// <returns>Object's RegisterredRolePermission instance.</returns>
		/// <remarks>
		/// If the ID, that is given, is present by another object a MemberPropertyIsNotUniqueException exception would be generate.
		/// </remarks>
		/// <param name="id">
		/// New object ID.
		/// </param>
		public RegisterredRolePermission Add(System.Guid id)
		{
			OnAccess();
			RegisterredRolePermission newRegisterredRolePermission = null;
			if (IsReadOnly == false)
			{
				RegisterredRolePermission obj = this.Root().Factory.CreateRegisterredRolePermission(id, this, IsReadOnly);
				if (obj != null)
				{
					obj.InitStatus(EObjectStatus.Inserted, true);
					// The parent link is set only when the parent is a RepositoryRolePermission;
					// for other parents it stays unset.
					if(ParentObject is Tree.RepositoryRolePermission)
					{obj.RepositoryRolePermission = (Tree.RepositoryRolePermission)ParentObject;}
					obj.PostInitialize();
					AddMemberToCollection(obj);
					newRegisterredRolePermission = obj;
				}
			}
			else
				throw new CollectionIsReadOnlyException(ObjectType());
			return(newRegisterredRolePermission);
		}
	}
}
