using System;
using System.Data;
using System.Collections.Generic;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection of ApplicationActivityLog
	/// Implements INotifyCollectionChanged, ICollection
	///			   INotifyPropertyChanged,IList,ICloneable
	/// </summary>
	/// <seealso cref="ApplicationActivityLog"/>
	/// <seealso cref="ObjectCollectionBase"/>
	/// <seealso cref="System.Collections.IList"/>
	/// <seealso cref="System.ICloneable"/>
	/// <seealso cref="System.Collections.ICollection"/>
	/// <seealso cref="System.Collections.Specialized.INotifyCollectionChanged"/>
	/// <seealso cref="System.ComponentModel.INotifyPropertyChanged"/>
public class ApplicationActivityLogs : DataCollectionBase<ApplicationActivityLog>
{
	/// <summary>
	/// Constructeur of ApplicationActivityLogs
	/// </summary>
		protected internal ApplicationActivityLogs(DataObjectBase Parent,bool ReadOnly)
		:base(Parent,ReadOnly)
		{
		}

	#region SpecificMethods
	#region RummageTrashcan
	/// <summary>
	/// Returns null rather than an empty collection when nothing is found. The result is read-only
	/// and flagged as trash.
	/// </summary>
	public ApplicationActivityLogs RummageTrashcan()
	{
		// The timestamp is checked before reading TrashCan, so the contents match the current
		// state of the collection.
		CheckTimeStamp();
		OnAccess();
		ApplicationActivityLogs objects = new ApplicationActivityLogs(null,true);
		objects.IsTrash = true;
		objects.Root(this.Root());
		// The parent's where clause is reused so that a refresh returns deleted rows for the same
		// scope.
		objects.WhereClause = WhereClause;
		foreach(KeyValuePair<Guid,ApplicationActivityLog> member in this.TrashCan)
		{
			if(member.Value!=null)
			{
				// Null trash entries are skipped. A duplicate GUID would make Add throw.
				objects.InnerDictionary.Add(member.Value.Identification(),member.Value);
			}
		}
		// The database is queried only when the in-memory trash is empty. The rows it returns are
		// cached back into TrashCan.
		if(objects.Count==0)
		{
			try
			{
				objects.Refresh(true);
				foreach(ApplicationActivityLog itemObject in objects)
				{
					TrashCan[itemObject.Identification()] = itemObject;
				}
			}
			catch(Exception ex)
			{
				// A refresh failure is logged and swallowed, and the caller then gets null.
				ApplicationContext.Log.Error(this.GetType(), ex);
			}
		}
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
			return "ApplicationActivityLog";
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
	/// <summary>
	/// Activity logs cannot be checked out.
	/// </summary>
	internal override bool CheckoutEnabled()
	{
		return false;
	} 
	#endregion //VirtualMethods
	/// <summary>
	/// Return the Parent object
	/// </summary>	
	internal ApplicationBookingStore Parent
	{
		get 
		{ 
			return (ApplicationBookingStore )this.ParentObject;	
		}
	}
	#region CreateMember
		/// <summary>
		/// Create a new ApplicationActivityLog object in the collection
		/// </summary>
	  	/// <remarks>
	  	/// This method is for internal use only. Do not use it.
	  	/// </remarks>
	protected internal override ApplicationActivityLog CreateMember(DataRow dr)
	{
		// The ID column must hold a GUID string, otherwise the Guid constructor throws.
		Guid id = new Guid(dr[IdentificationColumn()].ToString());
		ApplicationActivityLog obj = this.Root().Factory.CreateApplicationActivityLog(id, this, this.IsReadOnly );
	        // Only an invalid object that is not checked out is refreshed from the row, so local
	        // edits on checked-out objects survive.
	        if ( obj != null && !obj.IsValid && !obj.IsCheckedout )
		{
		   obj.Refresh(dr);
		}
		
		try
		{
			// Status is always Normal here. Unlike the other collections, it is not read from a
			// StampStatus column.
			EObjectStatus objStatus = EObjectStatus.Normal;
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
	/// Create a new ApplicationActivityLog object in the collection
	/// </summary>
		/// <returns>New object</returns>
	public new ApplicationActivityLog Add()
	{
		return Add(Guid.NewGuid());
	}
	/// <summary>
	/// Create a new ApplicationActivityLog object in the collection and give it the value of id
	/// </summary>
		/// <param name="id">Identifier of the object</param>
		/// <returns>New object</returns>
	public ApplicationActivityLog Add(Guid id)
	{
		OnAccess();
		ApplicationActivityLog obj = null;
		if(this.IsReadOnly==false)
		{
			obj = this.Root().Factory.CreateApplicationActivityLog(id,this,this.IsReadOnly);
			if(obj!=null)
			{
				obj.InitStatus(EObjectStatus.Inserted,true);
				// The parent's identifier becomes the foreign key. ParentObject must not be null.
				obj.IDApplicationBookingStore = ParentObject.Identification();
				obj.PostInitialize();
				AddMemberToCollection(obj);
			}
			
		}
		else
		{
			// Adding to a read-only collection throws. There is no silent failure.
			throw new CollectionIsReadOnlyException(ObjectType () );
		}
		return obj;
	}
	#endregion //AddNewObject
}
}
