using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;


namespace AlnoLix.Tree {
  /// <summary>
  ///   Abstraction of the DataCollection ModelCubeStepCollection to acces Tables of the database.
  /// </summary>
  public class ModelCubeSteps : DataCollectionBase<ModelCubeStep>
  {
	/// <summary>
	/// Constructor : Only for Datafactory.
	/// </summary>
    protected internal ModelCubeSteps(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
    {
    }

    /// <summary>
    /// Get the collection of deleted members. This option is only available for sites that have the versioning of master data activated. This function should be used before Refresh().
    /// </summary>
    /// <returns>collection of deleted members, if not available null</returns>
    public ModelCubeSteps RummageTrashcan()
    {
      // The timestamp is checked and the object loaded before the trash is read, so entries come
      // from the current state.
      CheckTimeStamp();
      OnAccess();
      // The trash view is a read-only collection with no parent that shares the root and the where
      // clause, so the same filter applies to deleted items.
      ModelCubeSteps coll = new ModelCubeSteps(null, true);
      coll.IsTrash = true;
      coll.Root(Root());
      coll.WhereClause = WhereClause;
      foreach (System.Collections.Generic.KeyValuePair<System.Guid, ModelCubeStep> p in TrashCan)
      {
        // Add throws on a duplicate key; TrashCan is keyed by the same identification, which
        // prevents duplicates.
        if (p.Value != null) coll.InnerDictionary.Add(p.Value.Identification(), p.Value);
      }
      if (coll.Count == 0)
      {
        try
        {
          // The database is queried only when the cached trash is empty, and the results are
          // cached in TrashCan for later calls.
          coll.Refresh(true);
          foreach (ModelCubeStep obj in coll)
          {
            TrashCan[obj.Identification()] = obj;
          }
        }
        catch (Exception e)
        {
          // A failed query is logged and not rethrown, so a failure gives the same null result as
          // an empty trash.
          ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), e, null);
        }
      }
      // An empty result is returned as null, never as an empty collection.
      if (coll.Count == 0) return null;
      return coll;
    }

	#region ServerAPI Old

	/// <summary>
	/// Interface Function to get ObjectType.
	/// </summary>
	/// <returns>ObjectType</returns>
    public override string ObjectType()
    {
        return "ModelCubeStep";
    }

	/// <summary>
	/// Interface Function to get Object
	/// </summary>
	/// <returns>return "ID"</returns>
	internal override string IdentificationColumn()
    {
        return "ID";
    }

	/// <summary>
	/// Interface Function to get object.
	/// </summary>
	/// <returns>false</returns>
    internal override bool IsSsoMember()
    {
        return false;
    }

	/// <summary>
	/// Interface Function to get object.
	/// </summary>
	/// <returns>true</returns>
    internal override bool MultipleParentType()
    {
        return true;
    }

    /// <summary>
    /// boolean function to check, whether this collection contains checkout items
    /// </summary>
    /// <returns>true, if collection contains checked out members</returns>
    internal override bool CheckoutEnabled()
    {
        return true;
    }

    /// <summary>
    ///   returns the Parent Object (ModelCube) of the Steps
    /// </summary>
    internal ModelCube Parent
    {
        get
        {
            return (ModelCube)ParentObject;
        }
    }
    /// <summary>
    /// Abstraction of CreateMember.
    /// </summary>
    /// <param name="dr">Aditional DataColumns of Index DataColumn</param>
    /// <returns>Returns the new Created Object</returns>
    protected internal override ModelCubeStep CreateMember(DataRow dr)
    {
      var id = new System.Guid(dr[IdentificationColumn()].ToString());
      ModelCubeStep obj = Root().Factory.CreateModelCubeStep(id, this, IsReadOnly);

      // Objects already valid or checked out keep their state, so local edits are not overwritten
      // by the row.
      if (obj != null &&!obj.IsValid && !obj.IsCheckedout )
      {
        obj.Refresh(dr);
      }
      try
      {
        // If the StampStatus column is missing or not convertible, the exception is swallowed and
        // the object skips InitStatus and PostInitialize.
        EObjectStatus status = (EObjectStatus) Convert.ToInt32(dr["StampStatus"]);
        obj.InitStatus(status, false);
        obj.PostInitialize();
      }
      catch (Exception) {
        
      }
      
      return obj;
    }



    #endregion
    /// <summary>
    /// Creates a new Member
    /// </summary>
    public ModelCubeStep Add() 
    {
      return Add(System.Guid.NewGuid());
		}


    /// <summary>
    /// Creates a new Member with the specified id
    /// </summary>
    /// <param name="id">specifies the identifier of the new member</param>
    /// <returns>new member</returns>
    public ModelCubeStep Add(System.Guid id) 
    {
      OnAccess();
      ModelCubeStep member = null;
      if(!IsReadOnly)
      {
        ModelCubeStep obj = Root().Factory.CreateModelCubeStep(id, this, IsReadOnly);
        if(obj != null)
        {
        obj.InitStatus(EObjectStatus.Inserted, true);

        // The new step is linked to the owning cube before PostInitialize and before it is added
        // to the collection.
        obj.IDModelCube = ParentObject.Identification();

        obj.PostInitialize();
        AddMemberToCollection(obj);			

        member = obj; 
        }
      }
      else
      {
        // A read-only collection throws, whereas a null from the factory returns null.
        throw new CollectionIsReadOnlyException(ObjectType());
      }	
		
			
      return member;
	  }
  }
}
