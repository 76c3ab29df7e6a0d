/*
 * Creates a new Syncfusion EditControl with default settings; the class holds no state.
 */
using System.Windows.Forms;

using Syncfusion.Windows.Forms.Edit;

namespace EltaNor.Common
{
  public class ControlFactory
  {
    public static EditControl CreateEditor()
    {
      EditControl textBoxAdv = new EditControl();

      return textBoxAdv;
    }
  }
}
