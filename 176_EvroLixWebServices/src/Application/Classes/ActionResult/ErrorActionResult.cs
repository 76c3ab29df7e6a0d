/*
 * Reads error messages from the Error element of a result document and returns them as a single
 * response string prefixed with "Error?".
 */
using System;
using System.Text;

using System.Web;
using EvroLix.WebServices.Application.Classes;
using System.Collections.Generic;
using EvroLix.WebServices.Application.Classes.Document;

namespace EvroLix.WebServices.Application.Classes.ActionResult
{
  class ErrorMessageItem
  {
    private string _msg;

    public string Message { get { return _msg; } }

    internal ErrorMessageItem(string msg)
    {
      _msg = msg;
    }
  }

  internal class ActionResultError : ActionResult
  {
    #region Ctors
    IList<ErrorMessageItem> _items = new List<ErrorMessageItem>();

    /// <summary>
    /// Clears earlier messages first, so loading twice does not accumulate them. It then adds the
    /// msg value of each entry in the errors array; an empty array leaves no messages.
    /// </summary>
    internal override void LoadFrom(EvroLix.WebServices.Application.Classes.Document.Element parentElement)
    {
      Element elem = GetChildElement(parentElement, ELEM_ERROR);

      // 0.load ErrorItems
      _items.Clear();

      EvroLix.WebServices.Application.Classes.Document.Array array = elem.GetArray(ELEM_ERRORS);
      if (array.IsEmpty)
        return;

      string msg = string.Empty;
      foreach (Element element in array)
      {
        msg = element.GetValue(ELEM_MSG).GetString();
        _items.Add(new ErrorMessageItem(msg));
      }
    }

    #endregion

    #region Output
    /// <summary>
    /// Messages are joined with no separator, so "a" and "b" give "Error?ab", and no messages give
    /// just "Error?".
    /// </summary>
    internal override string GetResponse(TORVODEXConnector connector, 
      System.Web.UI.Page webPage, string ButtonName, string range)
    {
      // 0.combine all error messages
      StringBuilder msgBuilder = new StringBuilder();

      foreach (ErrorMessageItem item in _items)
        msgBuilder.Append(item.Message);

      // 1.<Error?TheErrorMessage>
      StringBuilder sb = new StringBuilder();
      sb.Append("Error?");
      sb.Append(msgBuilder.ToString());
      return sb.ToString();
    }

    #endregion
    private static readonly string ELEM_ERROR = "Error";
    private static readonly string ELEM_ERRORS = "errors";
    private static readonly string ELEM_ITEM = "Item";
    private static readonly string ELEM_MSG = "msg";
  }
}
