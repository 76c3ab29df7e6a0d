/*
 * Small helpers. DebugUtils turns drawing structs into short text for diagnostics and can create a
 * CursorMonitor for a control. ErrorDescription is a record that ties an error text and an
 * optional icon to a column ID.
 */
#region Using directives

using System.Drawing;
using QuaneRaControls.Common;

#endregion

namespace QuaneRaControls
{
  public static class DebugUtils
  {
    public static string Format(Rectangle rect)
    {
      // The "00" format pads each number to at least two digits. A rectangle at (5,12) sized 100
      // by 8 prints (05,12) => (100,08).
      return string.Format("({0},{1}) => ({2},{3})", rect.Left.ToString("00"), rect.Top.ToString("00"), 
        rect.Width.ToString("00"), rect.Height.ToString("00"));
    }
    public static string Format(Rectangle rect, bool fmtAsPoints)
    {
      // Whatever the flag's value, this overload prints the corners: Left, Top, Right and Bottom.
      return string.Format("({0},{1}) => ({2},{3})", 
        rect.Left.ToString("00"),
        rect.Top.ToString("00"), 
        rect.Right.ToString("00"), 
        rect.Bottom.ToString("00"));
    }
    public static string Format(Point pt)
    {
      return string.Format("({0},{1})", pt.X.ToString("00"), pt.Y.ToString("00"));
    }
    public static string Format(Size size)
    {
      return string.Format("({0},{1})", size.Width.ToString("00"), size.Height.ToString("00"));
    }
    public static string Format(Color clr)
    {
      // The components print as plain decimal numbers in A, R, G, B order.
      return string.Format("(A{0}-{1}-{2}-{3})", clr.A, clr.R, clr.G, clr.B);
    }

    public static CursorMonitor ShowMousePosition(System.Windows.Forms.Control parent)
    {
      var  monitor = new CursorMonitor(parent);

      return monitor;
    }
  }

  /// <summary>
  /// Represents a record with error information related to some items in the editor.
  /// </summary>
  internal class  ErrorDescription
  {
    public ErrorDescription(int columnID, string errorText, Icon icon = null)
    {
      // ColumnID has a private setter, so it is fixed once the record is built. Text and Icon stay
      // writable.
      ColumnID = columnID;
      Text = errorText;
      Icon = icon;
    }

    public int ColumnID { get; private set; }
    public string Text { get; set; }
    public Icon Icon { get; set; }
  }

}
