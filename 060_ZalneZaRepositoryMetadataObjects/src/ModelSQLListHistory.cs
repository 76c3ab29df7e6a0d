/*
 * Gives read-only access to past versions of a ModelSQLList. ModelSQLListHistories asks the
 * repository factory for a ModelSQLListHistory bound to its own parent, and each entry exposes
 * Name, Description, IDModel and IDProjectCommand by reading them from its raw data, with no
 * setters.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Content;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
  public class ModelSQLListHistories : HistoryCollectionBase<ModelSQLListHistory>
  {
    protected override ModelSQLListHistory CreateHistory()
    {
      // The new entry is bound to this collection's Parent, so all entries describe the same
      // object.
      return Repository.Factory.CreateModelSQLListHistory( Repository, Parent );
    }
  }

  public class ModelSQLListHistory : HistoryBase
  {
    internal ModelSQLListHistory( DataObjectBase parent )
      : base( parent )
    {
    }

    /// <summary>
    /// These repeat ModelSQLList's descriptors name for name and number for number, so each value
    /// is read from the same position; change both classes together.
    /// </summary>
    private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor( "Name", 1, false, 50 );
    private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor( "Description", 2, true, 200 );
    private static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor( "IDModel", 3, false );
    private static readonly PropertyDescriptor IDProjectCommandProperty = new PropertyDescriptor( "IDProjectCommand", 4, true );
    
    public String Name
    {
      get
      {
        // Each getter calls OnAccess before reading RawData; a new getter should keep that order.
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

    public ObjectId IDModel
    {
      get
      {
        OnAccess();
        return RawData.GetValue<ObjectId>( IDModelProperty ); 
      }
    }

    public ObjectId IDProjectCommand
    {
      get
      {
        OnAccess();
        return RawData.GetValue<ObjectId>( IDProjectCommandProperty ); 
      }
    }

  }
}
