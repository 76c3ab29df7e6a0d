using System;
using System.Data;
using System.Collections.Generic;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of AleaRoleAuthorizationObject
	/// Implements INotifyCollectionChanged, ICollection
	///			   INotifyPropertyChanged,IList,ICloneable
	/// </summary>
	/// <seealso cref="AleaRoleAuthorizationObject"/>
	/// <seealso cref="ObjectCollectionBase"/>
	/// <seealso cref="System.Collections.IList"/>
	/// <seealso cref="System.ICloneable"/>
	/// <seealso cref="System.Collections.ICollection"/>
	/// <seealso cref="System.Collections.Specialized.INotifyCollectionChanged"/>
	/// <seealso cref="System.ComponentModel.INotifyPropertyChanged"/>
public class AleaRoleAuthorizationObjects : DataCollectionBase<AleaRoleAuthorizationObject>
{
	/// <summary>
	/// Constructeur of AleaRoleAuthorizationObjects
	/// </summary>
		protected internal AleaRoleAuthorizationObjects(DataObjectBase Parent,bool ReadOnly)
		:base(Parent,ReadOnly)
		{
		}

	#region SpecificMethods
	#region RummageTrashcan
	public AleaRoleAuthorizationObjects RummageTrashcan()
	{
		// The timestamp is checked before the in-memory trash is read.
		CheckTimeStamp();
		OnAccess();
		AleaRoleAuthorizationObjects objects = new AleaRoleAuthorizationObjects(null,true);
		objects.IsTrash = true;
		objects.Root(this.Root());
		objects.WhereClause = WhereClause;
		foreach(KeyValuePair<Guid,AleaRoleAuthorizationObject> member in this.TrashCan)
		{
			if(member.Value!=null)
			{
				objects.InnerDictionary.Add(member.Value.Identification(),member.Value);
			}
		}
		// Only an empty in-memory trash triggers a database refresh, and the results are cached
		// back into TrashCan.
		if(objects.Count==0)
		{
			try
			{
				objects.Refresh(true);
				foreach(AleaRoleAuthorizationObject itemObject in objects)
				{
					TrashCan[itemObject.Identification()] = itemObject;
				}
			}
			catch(Exception ex)
			{
				ApplicationContext.Log.Error(this.GetType(), ex);
			}
		}
		// An empty result becomes null, including after a refresh failure that was logged and
		// swallowed.
		if(objects.Count==0)
		 	return null;
		return objects;
	}
	#endregion //RummageTrashcan
	#endregion //SpecificMethods
	#region VirtualMethods
		/// <summary>
		/// Return the collection type
		/// </summary>
		/// <returns></returns>
		public override string ObjectType()
		{
			return "ModelRoleAuthorizationObject";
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
		// Checkout is allowed, so CreateMember leaves checked-out objects unrefreshed.
		return true;
	} 
	#endregion //VirtualMethods
	#region CreateMember
		/// <summary>
		/// Create a new AleaRoleAuthorizationObject object in the collection
		/// </summary>
	  	/// <remarks>
	  	/// This method is for internal use only. Do not use it.
	  	/// </remarks>
	protected internal override AleaRoleAuthorizationObject CreateMember(DataRow dr)
	{
		Guid id = new Guid(dr[IdentificationColumn()].ToString());
		AleaRoleAuthorizationObject obj = this.Root().Factory.CreateAleaRoleAuthorizationObject(id, this, this.IsReadOnly );
	        if ( obj != null && !obj.IsValid && !obj.IsCheckedout )
		{
		   obj.Refresh(dr);
		}
		
		try
		{
		  // StampStatus must convert to an integer matching EObjectStatus. If it is missing or
		  // invalid, the exception is swallowed and the object keeps its default status.
		  EObjectStatus objStatus = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
		  obj.InitStatus(objStatus, false);
		  obj.PostInitialize();
		}
		catch(System.Exception)
		{
		}
		return obj;
	}
	#endregion //CreateMember
	#region AddNewObject
	/// <summary>
	/// Create a new AleaRoleAuthorizationObject object in the collection
	/// </summary>
		/// <returns>New object</returns>
	public new AleaRoleAuthorizationObject Add()
	{
		return Add(Guid.NewGuid());
	}
	/// <summary>
	/// Create a new AleaRoleAuthorizationObject object in the collection and give it the value of id
	/// </summary>
		/// <param name="id">Identifier of the object</param>
		/// <returns>New object</returns>
	public AleaRoleAuthorizationObject Add(Guid id)
	{
		OnAccess();
		AleaRoleAuthorizationObject obj = null;
		if(this.IsReadOnly==false)
		{
			obj = this.Root().Factory.CreateAleaRoleAuthorizationObject(id,this,this.IsReadOnly);
			if(obj!=null)
			{
				obj.InitStatus(EObjectStatus.Inserted,true);
				// The role is set only when the parent is an AleaRole. Under other parents the
				// link starts with an empty role key.
				if(this.ParentObject is AlnoLix.Tree.AleaRole)
				{
					obj.AleaRole = (AlnoLix.Tree.AleaRole) this.ParentObject;
				}
				obj.PostInitialize();
				AddMemberToCollection(obj);
			}
			
		}
		else
		{
			throw new CollectionIsReadOnlyException(ObjectType () );
		}
		return obj;
	}
	#endregion //AddNewObject
}
}
