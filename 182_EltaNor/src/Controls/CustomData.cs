/*
 * Holds one item of custom data as an ID, a text and a CustomDataType, with plain read-write
 * properties and no validation. Empty builds a Formula item with empty text, and IsEmpty
 * recognises exactly that shape.
 */
using System;
using EltaNor.ObjectModel;

namespace EltaNor.Controls
{
  public class CustomData : ICustomData
  {
    #region private data

    private string iD;
    private string text;
    private CustomDataType type;

    #endregion // private data

    /// <summary>
    /// Factory method
    /// </summary>
    public static ICustomData Empty
    {
      // Each read returns a new object, so callers can change it without affecting anyone else;
      // its ID stays null.
      get
      {
        CustomData data = new CustomData();
        data.Type = CustomDataType.Formula;
        data.Text = "";

        return data;
      }
    }

    #region ICustomData Members

    public bool IsEmpty
    {
      get
      {
        // A Formula with text "x", or any other type even with empty text, counts as not empty.
        return (type == CustomDataType.Formula &&
          string.IsNullOrEmpty(text));
      }
    }

    public string ID
    {
      get
      {
        return iD;
      }
      set
      {
        iD = value;
      }
    }

    public string Text
    {
      get
      {
        return text;
      }
      set
      {
        text = value;
      }
    }

    public CustomDataType Type
    {
      get
      {
        return type;
      }
      set
      {
        type = value;
      }
    }

    #endregion // ICustomData Members

  } // end class CustomData

} // end namespace
