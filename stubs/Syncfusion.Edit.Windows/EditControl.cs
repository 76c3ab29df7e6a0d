// Stands in for Syncfusion's EditControl (Syncfusion.Edit.Windows), the code editor control, which is paid
// and not served: a plain control with the members the client's controls (182) call (its constructor).
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Edit
{
    public class EditControl : Control
    {
    }
}
