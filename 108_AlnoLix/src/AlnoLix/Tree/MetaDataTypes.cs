using System;
using System.Collections.Generic;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;


namespace AlnoLix.Tree {
    /// <summary>
		///   Abstraction of the DataCollection MetaDataTypeCollection to acces Tables of the database.
    /// </summary>
    public class MetaDataTypes : DataCollectionBase<MetaDataType>
    {
	/// <summary>
	/// Constructor : Only for Datafactory.
	/// </summary>
    protected internal MetaDataTypes(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
    {
    }

    /// <summary>
    /// Get the collection of deleted members. This option is only available for sites that have the versioning of master data activated. This function should be used before Refresh().
    /// </summary>
    /// <returns>collection of deleted members, if not available null</returns>
    public MetaDataTypes RummageTrashcan()
    {
      CheckTimeStamp();
      OnAccess();
      MetaDataTypes coll = new MetaDataTypes(null, true);
      coll.IsTrash = true;
      coll.Root(Root());
      coll.WhereClause = WhereClause;
      foreach (System.Collections.Generic.KeyValuePair<System.Guid, MetaDataType> p in TrashCan)
      {
        // Add throws on a duplicate key; TrashCan is keyed by identification, which keeps keys
        // unique.
        if (p.Value != null) coll.InnerDictionary.Add(p.Value.Identification(), p.Value);
      }
      if (coll.Count == 0)
      {
        try
        {
          // The database is read only if the cache is empty, and any failure is logged and then
          // reported as null.
          coll.Refresh(true);
          foreach (MetaDataType obj in coll)
          {
            TrashCan[obj.Identification()] = obj;
          }
        }
        catch (Exception e)
        {
          ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), e, null);
        }
      }
      // Callers receive null instead of an empty collection.
      if (coll.Count == 0) return null;
      return coll;
    }

    /// <summary>
    ///  Returns the MetaDataType to the regarding membername, if not exist exception.
    /// </summary>
    /// <param name="memberName">name of the member object</param>
    /// <returns>A reference to the indexed member, can be null.</returns>
    public MetaDataType this[string memberName]
    {
      get
      {
        CheckTimeStamp();
        OnAccess();
        MetaDataType obj = Name(memberName);
        // A missing name returns null unless the root is set to have indexers throw.
        if (obj == null && Root().IndexerThrowsException)
        {
          throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
        }
        return obj;
      }
    }
    /// <summary>
    /// Test if metadatatype with a given name exists.
    /// </summary>
    /// <param name="name">name to test</param>
    /// <returns>true if exist</returns>
    public bool ContainsName(string name)
    {
      // This never throws, because it skips the indexer's exception setting.
      if (Name(name) != null) return true;
      return false;
    }

    private MetaDataType Name(string membername)
    {
        if (membername == null) return null;
        foreach (MetaDataType item in this)
        {
            if (item != null)
            {
                // Upper-casing both sides makes the comparison case-insensitive in the current
                // culture. The search is linear and returns the first match, so if names are
                // duplicated the earlier one wins.
                if (item.Name != null)
                    if (item.Name.ToUpper().Equals(membername.ToUpper())) return item;
            }
        }
        return null;
    }
    
    /// <summary>
    ///  Returns the  MetaDataType to the regarding enumkey, if not exist exception.
    ///  <br />Read this property only to get already existent MetaDataTypes. Identify the Objects either via string name or via enumkey. Please be aware, that enumkeys are internal keys which cannot be changed. But the name of the metadatatypes can be changed while being used by users or administrators.
    /// </summary>
    /// <param name="enumKey">id of the member object</param>
    /// <returns>A reference to the indexed member, if not exist null</returns>
    public MetaDataType this[EMetaDataType enumKey] => base[MetaDataType.GetEnumID(enumKey)];
    #region ServerAPI Old



	/// <summary>
	/// Interface Function to get ObjectType.
	/// </summary>
	/// <returns>ObjectType</returns>
    public override string ObjectType()
    {
        return "MetaDataType";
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
        return false;
    }
	
	/// <summary>
	/// Abstraction of CreateMember.
	/// </summary>
	/// <param name="dr">Aditional DataColumns of Index DataColumn</param>
	/// <returns>Returns the new Created Object</returns>
    protected internal override MetaDataType CreateMember(DataRow dr)
    {
        var id = new System.Guid(dr[IdentificationColumn()].ToString());
        MetaDataType obj = Root().Factory.CreateMetaDataType(id, this, IsReadOnly);
        if (obj != null && !obj.IsValid && !obj.IsCheckedout)
        {
            obj.Refresh(dr);
        }
        try
        {
          // Status is always Normal here; unlike cube steps, no StampStatus column is read.
          EObjectStatus status = EObjectStatus.Normal;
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
    public MetaDataType Add() 
    {
        return Add(System.Guid.NewGuid());
		}


    /// <summary>
    /// Creates a new Member with the specified id
    /// </summary>
    /// <param name="id">specifies the identifier of the new member</param>
    /// <returns>new member</returns>
    public MetaDataType Add(System.Guid id) 
    {
      OnAccess();
      MetaDataType member = null;
      if(!IsReadOnly)
      {
        MetaDataType obj = Root().Factory.CreateMetaDataType(id, this, IsReadOnly);
        if(obj != null)
        {
        // The status is marked Inserted before PostInitialize, so the object is saved as a new
        // row.
        obj.InitStatus(EObjectStatus.Inserted, true);

        obj.PostInitialize();
        AddMemberToCollection(obj);			

        member = obj; 
        }
      }
      else
      {
        throw new CollectionIsReadOnlyException(ObjectType());
      }	
		
			
      return member;
	  }
  }
}
