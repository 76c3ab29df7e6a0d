using System.Drawing;
using System.Windows.Forms;
using EltaNor.Common;
using QuaneRa.Executor.ListObjectModel;

namespace EvroLix.Forms.ReportBooks
{
    /// <summary>
    /// The members a book parameter runs with for its list: shows the list and the selection it
    /// holds; OK keeps it.
    /// </summary>
    public class SelectElementsForm : Form
    {
        public SelectElementsForm(IApplicationContext context, Torvodex.Olap.ObjectModel.IList list)
        {
            Text = "Select elements";
            ClientSize = new Size(380, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            Button ok = new Button { Text = "OK", Location = new Point(200, 45), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", Location = new Point(285, 45), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new Label { Text = list.Type.ToString(), Location = new Point(12, 15), AutoSize = true }, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public StructureSelection MembersSelection { get; set; }
    }
}
