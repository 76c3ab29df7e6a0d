using System.Security;
using System.Text;

namespace EvroLix.WebServices.Commands
{
  /// <summary>
  /// ExportToExcelCommand implementation.
  /// </summary>
  public class ExportToExcelCommand : InstanceDependantCommand
  {
    /// <summary>
    /// Default onstructor.
    /// </summary>
    public ExportToExcelCommand()
    {
      m_sCommandId = "ExportToExcel";
    }
  }

  /// <summary>
  /// ButtonClickCommand implementation.  Clicking a button simulates
  /// pressing a portal button by window, button_name, and button_mode.  Mouse buttons
  /// indicate left or right clicking.  LastCell prepares a range for action.
  /// </summary>
  public class ButtonClickCommand : InstanceDependantCommand
  {
    /// <summary>
    /// The first constructor leaves m_sLastCell empty, so an empty LastCell element is always sent.
    /// </summary>
    private readonly int m_buttonMode;
    private readonly string m_sButtonName = string.Empty;
    private readonly string m_sMouseButton = string.Empty;
    private readonly string m_sLastCell = string.Empty;

    /// <summary>
    /// Initializing constructor.
    /// </summary>
    /// <param name="buttonName">Name of button.</param>
    /// <param name="mouseButton">Left or right mouse button.</param>
    /// <param name="buttonMode">Button mode.</param>
    public ButtonClickCommand(
        string buttonName,
        string mouseButton,
        int buttonMode)
    {
      m_sCommandId = "ButtonClick";
      m_sButtonName = buttonName;
      m_sMouseButton = mouseButton;
      m_buttonMode = buttonMode;
    }

    /// <summary>
    /// Initializing constructor.
    /// </summary>
    /// <param name="buttonName">Name of button.</param>
    /// <param name="mouseButton">Left or right mouse button.</param>
    /// <param name="buttonMode">Button mode.</param>
    /// <param name="lastCell">Last cell clicked.</param>
    public ButtonClickCommand(
        string buttonName,
        string mouseButton,
        int buttonMode,
        string lastCell)
    {
      m_sCommandId = "ButtonClick";
      m_sButtonName = buttonName;
      m_sMouseButton = mouseButton;
      m_buttonMode = buttonMode;
      m_sLastCell = lastCell;
    }

    /// <summary>
    /// OnWriteParametersNodeChildren implementation.
    /// </summary>
    /// <param name="buffer">Request buffer, a StringBuilder.</param>
    protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
    {
      base.OnWriteParametersNodeChildren(ref buffer);

      buffer.Append("<button_name>");
      buffer.Append(SecurityElement.Escape(m_sButtonName));
      buffer.Append("</button_name>");

      buffer.Append("<mousebutton>");
      buffer.Append(SecurityElement.Escape(m_sMouseButton));
      buffer.Append("</mousebutton>");

      buffer.Append("<button_mode>");
      // Written as its decimal integer text.
      buffer.Append(m_buttonMode);
      buffer.Append("</button_mode>");

      buffer.Append("<LastCell>");
      buffer.Append(SecurityElement.Escape(m_sLastCell));
      buffer.Append("</LastCell>");
    }
  }
}
