using System.Windows.Forms;

namespace QuateTo.Controls
{
    /// <summary>
    /// The rich text box of the message box's exception details.
    /// </summary>
    public class ExtendedRichTextBox : RichTextBox
    {
    }
}
