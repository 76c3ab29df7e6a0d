/*
 * Gives read-only access to past versions of a ModelStoredProcedure. ModelStoredProcedureHistories
 * asks the repository factory for a ModelStoredProcedureHistory bound to its own parent, and each
 * entry exposes IDModel, Name, Description, IDStatement and IDProtocolStatement by reading them
 * from its raw data. There are no setters, and the parameter children are not exposed here.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Content;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
  public class ModelStoredProcedureHistories : HistoryCollectionBase<ModelStoredProcedureHistory>
  {
    protected override ModelStoredProcedureHistory CreateHistory()
    {
      // The new entry is bound to this collection's Parent, so all entries describe the same
      // procedure.
      return Repository.Factory.CreateModelStoredProcedureHistory( Repository, Parent );
    }
  }

  public class ModelStoredProcedureHistory : HistoryBase
  {
    internal ModelStoredProcedureHistory( DataObjectBase parent )
      : base( parent )
    {
    }

    /// <summary>
    /// These repeat ModelStoredProcedure's descriptors, including IDModel as number 1 and Name as
    /// number 2, so values are read from the same positions; change both classes together.
    /// </summary>
    private static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor( "IDModel", 1, false );
    private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor( "Name", 2, false, 50 );
    private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor( "Description", 3, true, 200 );
    private static readonly PropertyDescriptor IDStatementProperty = new PropertyDescriptor( "IDStatement", 4, true );
    private static readonly PropertyDescriptor IDProtocolStatementProperty = new PropertyDescriptor( "IDProtocolStatement", 5, true );
    
    public ObjectId IDModel
    {
      get
      {
        // Each getter calls OnAccess before reading RawData; a new getter should keep that order.
        OnAccess();
        return RawData.GetValue<ObjectId>( IDModelProperty ); 
      }
    }

    public String Name
    {
      get
      {
        OnAccess();
        return RawData.GetValue<String>( NameProperty );
      }
    }

    public String Description
    {
      get
      {
        OnAccess();
        return RawData.GetValue<String>( DescriptionProperty );
      }
    }

    public ObjectId IDStatement
    {
      get
      {
        OnAccess();
        return RawData.GetValue<ObjectId>( IDStatementProperty ); 
      }
    }

    public ObjectId IDProtocolStatement
    {
      get
      {
        OnAccess();
        return RawData.GetValue<ObjectId>( IDProtocolStatementProperty ); 
      }
    }

  }
}
