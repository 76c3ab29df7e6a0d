using System;
using System.Text;

namespace EvroLix.WebServices.Commands
{
  /// <summary>
  /// PickListExpandElementByNameCommand implementation.
  /// </summary>
  public class PickListExpandElementByNameCommand : PickListCommand
  {
    private readonly string m_strButtonName = string.Empty;
    private readonly string m_strElementName = string.Empty;

    /// <summary>
    /// Initializing constructor.
    /// </summary>
    /// <param name="buttonName">Name of History button.</param>
    /// <param name="elementName">Name of selected PickList element to expand.</param>
    public PickListExpandElementByNameCommand(
        string buttonName,
        string elementName)
    {
      m_strButtonName = buttonName;

      // Pick list names may contain characters that must be escaped for XML.
      m_strElementName = (elementName.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;"));

      m_sCommandId = "PickListExpandElementByName";
    }

    /// <summary>
    /// OnWriteParametersNodeChildren implementation.
    /// </summary>
    /// <param name="buffer">Request buffer, a StringBuilder.</param>
    protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
    {
      base.OnWriteParametersNodeChildren(ref buffer);

      buffer.Append("<button_name>");
      // The button name is written without escaping, unlike the element name.
      buffer.Append(m_strButtonName);
      buffer.Append("</button_name>");

      buffer.Append("<element_name>");
      buffer.Append(m_strElementName);
      buffer.Append("</element_name>");
    }

    /// <summary>
    /// Executes the command.
    /// </summary>
    /// <param name="elements">PickList text</param>
    /// <returns></returns>
    public CommandStatus Execute(out string elements)
    {
      elements = string.Empty;

      try
      {
        string strElements = string.Empty;
        // Exceptions do not reach the caller; they are recorded in Result, and elements stays
        // empty on failure.
        base.Execute(out strElements);
        elements = strElements;
      }
      catch (Exception e)
      {
        Result.AddError(e);
      }

      return Status;
    }
  }
}
