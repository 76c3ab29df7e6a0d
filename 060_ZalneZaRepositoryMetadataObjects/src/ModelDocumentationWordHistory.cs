#pragma warning disable 1591

using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects {
/// <summary>
/// Read-only snapshot of a Word export's values at one point in its change history; the descriptors
/// mirror those of ModelDocumentationWord and must keep the same indexes.
/// </summary>
public class ModelDocumentationWordHistory : HistoryBase {
	internal ModelDocumentationWordHistory(DataObjectBase parent) 
		:base (parent) {
	}
	/// <summary>
	/// Name property.
	/// </summary>
  public string Name {
    get {
      // OnAccess runs before every read so the snapshot data can be prepared before RawData is
      // used.
      OnAccess();
      return RawData.GetValue<string>(NameProperty);
    }
  }

	/// <summary>
	/// Description property.
	/// </summary>
  public string Description {
    get {
      OnAccess();
      return RawData.GetValue<string>(DescriptionProperty);
    }
  }

	/// <summary>
	/// DestinationFilename property.
	/// </summary>
  public string DestinationFilename {
    get {
      OnAccess();
      return RawData.GetValue<string>(DestinationFilenameProperty);
    }
  }

	/// <summary>
	/// Templatename property.
	/// </summary>
  public string Templatename {
    get {
      OnAccess();
      return RawData.GetValue<string>(TemplatenameProperty);
    }
  }

	/// <summary>
	/// Columnsize property.
	/// </summary>
  public string Columnsize {
    get {
      OnAccess();
      return RawData.GetValue<string>(ColumnsizeProperty);
    }
  }

	/// <summary>
	/// Header property.
	/// </summary>
  public string Header {
    get {
      OnAccess();
      return RawData.GetValue<string>(HeaderProperty);
    }
  }

	/// <summary>
	/// IDModel property.
	/// </summary>
  public ObjectId IDModel {
    get {
      OnAccess();
      return RawData.GetValue<ObjectId>(IDModelProperty);
    }
  }

	/// <summary>
	/// IDProjectCommand property.
	/// </summary>
  public ObjectId IDProjectCommand {
    get {
      OnAccess();
      return RawData.GetValue<ObjectId>(IDProjectCommandProperty);
    }
  }

	/// <summary>
	/// IDModelSQLList property.
	/// </summary>
  public ObjectId IDModelSQLList {
    get {
      OnAccess();
      return RawData.GetValue<ObjectId>(IDModelSQLListProperty);
    }
  }
    #region Property Descriptors
   
   /// <summary>
   /// Property descriptor for the Name property.
   /// </summary>
      private static readonly PropertyDescriptor  NameProperty = new PropertyDescriptor("Name", 1, false, 50);

   /// <summary>
   /// Property descriptor for the Description property.
   /// </summary>
      private static readonly PropertyDescriptor  DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);

   /// <summary>
   /// Property descriptor for the DestinationFilename property.
   /// </summary>
      private static readonly PropertyDescriptor  DestinationFilenameProperty = new PropertyDescriptor("DestinationFilename", 3, true, 255);

   /// <summary>
   /// Property descriptor for the Templatename property.
   /// </summary>
      private static readonly PropertyDescriptor  TemplatenameProperty = new PropertyDescriptor("Templatename", 4, true, 255);

   /// <summary>
   /// Property descriptor for the Columnsize property.
   /// </summary>
      private static readonly PropertyDescriptor  ColumnsizeProperty = new PropertyDescriptor("Columnsize", 5, true, 255);

   /// <summary>
   /// Property descriptor for the Header property.
   /// </summary>
      private static readonly PropertyDescriptor  HeaderProperty = new PropertyDescriptor("Header", 6, true, 255);

   /// <summary>
   /// Property descriptor for the IDModel property.
   /// </summary>
      private static readonly PropertyDescriptor  IDModelProperty = new PropertyDescriptor("IDModel", 7, false);

   /// <summary>
   /// Property descriptor for the IDProjectCommand property.
   /// </summary>
      private static readonly PropertyDescriptor  IDProjectCommandProperty = new PropertyDescriptor("IDProjectCommand", 8, true);

   /// <summary>
   /// Property descriptor for the IDModelSQLList property.
   /// </summary>
      private static readonly PropertyDescriptor  IDModelSQLListProperty = new PropertyDescriptor("IDModelSQLList", 9, true);

    #endregion
}
}
#pragma warning restore 1591
