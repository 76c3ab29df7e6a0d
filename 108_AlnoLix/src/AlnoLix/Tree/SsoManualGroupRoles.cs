/*
 * A GUID-keyed collection of manual group roles built on DataCollectionBase. CreateMember turns a
 * DataRow into a member through the root's factory and then applies the row's StampStatus. Add
 * creates a member marked Inserted, links it to the owning SsoManualGroup or SsoRole and adds it
 * to the collection. RummageTrashcan returns a read-only view of trashed members, taken from the
 * in-memory trash can or, when that is empty, loaded by a refresh.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
  //Summary:
  //Represents a Management Studio SsoManualGroupRoles collection object. Do not use the constructor.
  /// <include file='..\..\include_server_api.xml' path='SsoManualGroupRoles/Doc[@for="SsoManualGroupRoles"]/*' />
  public class SsoManualGroupRoles : DataCollectionBase<SsoManualGroupRole>
  {
    //Summary:
    //Create an isntance of class SsoManualGroupRoles. Do not use this constructor.
    /// <include file='..\..\include_server_api.xml' path='SsoManualGroupRoles/Doc[@for="SsoManualGroupRoles.#ctor"]/*' />
    protected internal SsoManualGroupRoles(DataObjectBase Parent, Boolean ReadOnly) : base(Parent, ReadOnly)
    {
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualGroupRoles/Doc[@for="RummageTrashcan"]/*' />
    public SsoManualGroupRoles RummageTrashcan()
    {
      // The timestamp is checked before anything is read.
      CheckTimeStamp();

      OnAccess();
      // The result has no parent and is read-only; it takes this collection's root and where
      // clause before Refresh is called on it.
      SsoManualGroupRoles Result = new SsoManualGroupRoles(null, true);
      Result.IsTrash = true;
      Result.Root(this.Root());

      Result.WhereClause = this.WhereClause;
      foreach (KeyValuePair<System.Guid, SsoManualGroupRole> Kv in this.TrashCan)
      {
        // Keys come from each member's Identification(), so null entries are skipped.
        if (Kv.Value != null) Result.InnerDictionary.Add(Kv.Value.Identification(), Kv.Value);
      }
      if (Result.Count == 0)
      {
        try
        {
          // Only when the trash can yields nothing is the trash loaded with Refresh(true). Each
          // loaded element is stored back in TrashCan under its ID, so the next call can fill the
          // result without a refresh.
          Result.Refresh(true);
          foreach (SsoManualGroupRole elem in Result)
          {
            this.TrashCan[elem.Identification()] = elem;
          }
        }
        catch (Exception e)
        {
          // The exception is logged and not rethrown, and the method goes on to the count check.
          global::ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), e);
        }

      }
      // Callers get null, not an empty collection, when no trashed members are found.
      if (Result.Count == 0)
        return null;
      return Result;
    }

    #region TreeBase
    //Summary:
    //Gets the name of the type of the object. For extention object the name is not the same in all clients.
    /// <include file='..\..\include_server_api.xml' path='SsoManualGroupRoles/Doc[@for="ObjectType"]/*' />
    public override String ObjectType()
    {
      return "SsoRoleAuthenticationObj";
    }

    internal override String IdentificationColumn()
    {
      return "ID";
    }

    internal override bool IsSsoMember()
    {
      return true;
    }

    internal override bool MultipleParentType()
    {
      return true;
    }
    #endregion

    #region DataObjectBase
    internal override bool CheckoutEnabled()
    {
      return true;
    }

    internal DataObjectBase Parent
    {
      get
      {
        return this.ParentObject;
      }
    }

    /// <include file='..\..\include_server_api.xml' path='SsoManualGroupRoles/Doc[@for="CreateMember"]/*' />
    protected internal override SsoManualGroupRole CreateMember(System.Data.DataRow dr)
    {
      // The ID column is parsed with the Guid constructor, which throws FormatException for text
      // that is not a GUID.
      System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
      SsoManualGroupRole CurrentMember = this.Root().Factory.CreateSsoManualGroupRole(id, this, this.IsReadOnly);
      // A member that is already valid or checked out keeps its in-memory data instead of being
      // overwritten from the row.
      if ((CurrentMember != null) && (!CurrentMember.IsValid) && (!CurrentMember.IsCheckedout))
      {
        CurrentMember.Refresh(dr);
      }
      try
      {
        // StampStatus is read as an integer and cast to EObjectStatus. Any exception in this
        // block, including a missing column or a null CurrentMember, is discarded, and the member
        // is then returned without InitStatus or PostInitialize having run.
        EObjectStatus stamp_status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
        CurrentMember.InitStatus(stamp_status, false);
        CurrentMember.PostInitialize();
      }
      catch (Exception)
      {
        
      }

      return CurrentMember;
    }
	#endregion

	#region base class methods list

	/// <include file='..\..\include_server_api.xml' path='SsoManualGroupRoles/Doc[@for="SsoCollectionBase.Add"]/*' />
	public SsoManualGroupRole Add()
	{
      // Guid.NewGuid supplies the new member's identity.
      return this.Add(System.Guid.NewGuid());
	}
	
	/// <include file='..\..\include_server_api.xml' path='SsoManualGroupRoles/Doc[@for="SsoCollectionBase.Add"]/*' />
	public SsoManualGroupRole Add(System.Guid id)
	{
      OnAccess();
      SsoManualGroupRole NewMember = null;
      // A read-only collection throws CollectionIsReadOnlyException; if the factory returns null,
      // the method returns null without an exception.
      if (!IsReadOnly)
      {
        SsoManualGroupRole CreatedMember = this.Root().Factory.CreateSsoManualGroupRole(id, this, this.IsReadOnly);
        if (CreatedMember != null)
        {
          // InitStatus(Inserted) runs before the parent links are set, and PostInitialize runs
          // after them, so the member is fully set up before AddMemberToCollection.
          CreatedMember.InitStatus(EObjectStatus.Inserted, true);
          // The two type checks are independent, so the parent is linked as group or as role by
          // its runtime type, and neither link is set for any other parent type.
          if (this.ParentObject is SsoManualGroup)
          {
            CreatedMember.SsoManualGroup = (SsoManualGroup)this.ParentObject;
          }
          if (this.ParentObject is SsoRole)
          {
            CreatedMember.SsoRole = (SsoRole)this.ParentObject;
          }
          CreatedMember.PostInitialize();
          this.AddMemberToCollection(CreatedMember);
          NewMember = CreatedMember;
        }
      }
      else
      {
        throw new CollectionIsReadOnlyException(this.ObjectType());
      }
      return NewMember;
    }
	#endregion
  }

}
