using System.Linq;
using System.Windows.Forms;

namespace QuaneRaControls.DataObject
{
  /// <summary>
  /// Drag-and-drop data object that gives the nodes of a collection as text, built on demand from
  /// the document.
  /// </summary>
  internal class StringDataObject : IDataObject
  {
    public StringDataObject(ListDocBase document, TreeNodeCollection collection)
    {
      this.document = document;
      this.collection = collection;
    }

    #region IDataObject Interface

    #region Get Methods
    /// <summary>
    /// Retrieves the data associated with the specified data format, using an automatic conversion parameter to 
    /// determine whether to convert the data to the format. 
    /// </summary>
    /// <param name="autoConvert">
    /// True to allow the data to be converted to the specified format; otherwise, false.
    /// </param>
    public object GetData(string format, bool autoConvert)
    {
      // autoConvert is ignored; only the listed formats are ever given.
      return GetData(format);
    }

    /// <summary>
    /// Retrieves the data associated with the specified data format. 
    /// </summary>
    public object GetData(string format)
    {
      object  data = null;
      // The data is built from the document on each call, and only for a supported format;
      // otherwise null is returned.
      if (GetDataPresent(format))
        data = document.GetDefaultDropData(collection);
      return data;
    }

    /// <summary>
    /// Retrieves the data associated with the specified class type format. 
    /// </summary>
    public object GetData(System.Type format)
    {
      object  data = null;
      if (GetDataPresent(format))
        data = document.GetDefaultDropData(collection);

      return data;
    }
    #endregion

    #region GetDataPresent Methods
    /// <summary>
    /// Determines whether data stored in this instance is associated with, or can be converted to, the specified format 
    /// using an automatic convert parameter to determine whether to convert the data to the format.
    /// </summary>
    /// <param name="autoConvert">
    /// True to determine whether the data can be converted to the format; false to check if the data is in the format.
    /// </param>
    public bool GetDataPresent(string format, bool autoConvert)
    {
      return GetDataPresent(format);
    }

    /// <summary>
    /// Determines whether data stored in this instance is associated with the specified format. 
    /// </summary>
    public bool GetDataPresent(string format)
    {
      // The comparison is exact and case-sensitive, so "text" does not match "Text".
      return SupportedFormats.Any(f => string.Compare(f, format) == 0);
    }

    /// <summary>
    /// Determines whether data stored in this instance is associated with or can be converted to the specified format. 
    /// </summary>
    /// <returns>True if the data is associated with or can be converted to the format; otherwise, false.</returns>
    public bool GetDataPresent(System.Type format)
    {
      // Only the exact string type matches; base or derived types do not.
      return SupportedTypes.Any(f => Equals(f, format));
    }
    #endregion

    #region GetFormats Methods
    /// <summary>
    /// Returns a list of all formats that data stored in this instance is associated with or can be converted to 
    /// using an automatic convert parameter to determine whether to retrieve formats that the data could be converted
    /// to. 
    /// </summary>
    /// <param name="autoConvert">
    /// True to retrieve all formats that data stored in this instance is associated with or can be converted to; otherwise,
    /// false to retrieve only formats that data stored in this instance is associated with.
    /// </param>
    public string[] GetFormats(bool autoConvert)
    {
      // The array field itself is returned, so changes made by a caller are kept.
      return SupportedFormats;
    }

    /// <summary>
    /// Returns a list of all formats that data stored in this instance is associated with or can be converted to. 
    /// </summary>
    public string[] GetFormats()
    {
      return SupportedFormats;
    }
    #endregion
    #region SetData Methods
    /// <summary>
    /// Stores the specified data, indicating its format and whether it may be converted to another format, in this instance. 
    /// </summary>
    /// <param name="format">The name or class type of the specified data. 
    /// If you pass a class type for the format parameter, you only must ensure that the assembly in which the class type
    /// is defined is loaded in the root AppDomain.
    /// </param>
    /// <param name="autoConvert">True if the data may be converted to another format; otherwise, false.</param>
    /// <param name="data">The data to store.</param>
    public void SetData(string format, bool autoConvert, object data)
    {
    }

    /// <summary>
    /// Stores the specified data and its associated format in this instance. 
    /// </summary>
    /// <param name="format">The name or class type of the data.</param>
    /// <param name="data">The data to store.</param>
    public void SetData(string format, object data)
    {
    }

    /// <summary>
    /// Stores the specified data and its associated class type in this instance.
    /// </summary>
    /// <param name="format">The System.Type associated with the data.</param>
    /// <param name="data">The data to store.</param>
    public void SetData(System.Type format, object data)
    {
    }

    /// <summary>
    /// Stores the specified data in this instance, using its actual type as the format. 
    /// </summary>
    /// <param name="data">The data to store.</param>
    public void SetData(object data)
    {
    }
    #endregion
    #endregion

    #region Data

    private readonly ListDocBase document;
    private readonly TreeNodeCollection collection;
    private readonly string[] SupportedFormats = new []{"Text", "UnicodeText"};
    private readonly System.Type[] SupportedTypes = new[]{typeof(string)};
    #endregion
  }
}
