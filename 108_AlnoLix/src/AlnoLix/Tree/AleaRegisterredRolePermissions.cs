using System;
using System.Data;
using System.Collections.Generic;
using AlnoLix.Client;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of AleaRegisterredRolePermission
	/// Implements INotifyCollectionChanged, ICollection
	///			   INotifyPropertyChanged,IList,ICloneable
	/// </summary>
	/// <seealso cref="AleaRegisterredRolePermission"/>
	/// <seealso cref="ObjectCollectionBase"/>
	/// <seealso cref="System.Collections.IList"/>
	/// <seealso cref="System.ICloneable"/>
	/// <seealso cref="System.Collections.ICollection"/>
	/// <seealso cref="System.Collections.Specialized.INotifyCollectionChanged"/>
	/// <seealso cref="System.ComponentModel.INotifyPropertyChanged"/>
public class AleaRegisterredRolePermissions : DataCollectionBase<AleaRegisterredRolePermission>
{
	/// <summary>
	/// Constructeur of AleaRegisterredRolePermissions
	/// </summary>
		protected internal AleaRegisterredRolePermissions(DataObjectBase Parent,bool ReadOnly)
		:base(Parent,ReadOnly)
		{
		}

	#region SpecificMethods
	#region RummageTrashcan
	public AleaRegisterredRolePermissions RummageTrashcan()
	{
		// The timestamp is checked before the in-memory trash is read.
		CheckTimeStamp();
		OnAccess();
		AleaRegisterredRolePermissions objects = new AleaRegisterredRolePermissions(null,true);
		objects.IsTrash = true;
		objects.Root(this.Root());
		objects.WhereClause = WhereClause;
		foreach(KeyValuePair<Guid,AleaRegisterredRolePermission> member in this.TrashCan)
		{
			if(member.Value!=null)
			{
				objects.InnerDictionary.Add(member.Value.Identification(),member.Value);
			}
		}
		// The database is queried only if no non-null trash entry exists. Loaded rows are cached
		// back into TrashCan.
		if(objects.Count==0)
		{
			try
			{
				objects.Refresh(true);
				foreach(AleaRegisterredRolePermission itemObject in objects)
				{
					TrashCan[itemObject.Identification()] = itemObject;
				}
			}
			catch(Exception ex)
			{
				ApplicationContext.Log.Error(this.GetType(), ex);
			}
		}
		// An empty result, including one after a failure that was logged, is returned as null.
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
			return "RegisterredModelRolePermission";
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
		// Checkout is allowed, so checked-out members are not refreshed from the row.
		return true;
	} 
	#endregion //VirtualMethods
	#region CreateMember
		/// <summary>
		/// Create a new AleaRegisterredRolePermission object in the collection
		/// </summary>
	  	/// <remarks>
	  	/// This method is for internal use only. Do not use it.
	  	/// </remarks>
	protected internal override AleaRegisterredRolePermission CreateMember(DataRow dr)
	{
		Guid id = new Guid(dr[IdentificationColumn()].ToString());
		AleaRegisterredRolePermission obj = this.Root().Factory.CreateAleaRegisterredRolePermission(id, this, this.IsReadOnly );
	        if ( obj != null && !obj.IsValid && !obj.IsCheckedout )
		{
		   obj.Refresh(dr);
		}
		
		try
		{
		  // StampStatus is cast to EObjectStatus. Any conversion error is swallowed, and the
		  // object is still returned.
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
	/// Create a new AleaRegisterredRolePermission object in the collection
	/// </summary>
		/// <returns>New object</returns>
	public new AleaRegisterredRolePermission Add()
	{
		return Add(Guid.NewGuid());
	}
	/// <summary>
	/// Create a new AleaRegisterredRolePermission object in the collection and give it the value of id
	/// </summary>
		/// <param name="id">Identifier of the object</param>
		/// <returns>New object</returns>
	public AleaRegisterredRolePermission Add(Guid id)
	{
		OnAccess();
		AleaRegisterredRolePermission obj = null;
		if(this.IsReadOnly==false)
		{
			obj = this.Root().Factory.CreateAleaRegisterredRolePermission(id,this,this.IsReadOnly);
			if(obj!=null)
			{
				obj.InitStatus(EObjectStatus.Inserted,true);
				// The permission parent is assigned only when the owning object is an
				// AleaRolePermission. Otherwise its key stays empty.
				if(this.ParentObject is AlnoLix.Tree.AleaRolePermission)
				{
					obj.AleaRolePermission = (AlnoLix.Tree.AleaRolePermission) this.ParentObject;
				}
				obj.PostInitialize();
				AddMemberToCollection(obj);
			}
			
		}
		else
		{
			// A read-only collection refuses Add with an exception.
			throw new CollectionIsReadOnlyException(ObjectType () );
		}
		return obj;
	}
	#endregion //AddNewObject
}
}
