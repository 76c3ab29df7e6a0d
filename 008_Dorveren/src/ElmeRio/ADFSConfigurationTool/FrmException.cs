using System;
using System.Linq;
using System.Windows.Forms;
using Dorveren.ElmeRio.ADFSConfigurationTool.Utils;

namespace Dorveren.ElmeRio.ADFSConfigurationTool
{
    /// <summary>
    /// The exception dialog of DorverenException: the message for the user, and below it the exception's
    /// message, detail and call stack.
    /// </summary>
    public partial class FrmException : Form
    {
        public FrmException(string message, string stackTrace)
            : this(message, string.Empty, stackTrace, string.Empty)
        {
        }

        public FrmException(string message, string stackTrace, string userMessage)
            : this(message, string.Empty, stackTrace, userMessage)
        {
        }

        public FrmException(string message, string detail, string stackTrace, string userMessage)
        {
            InitializeComponent();
            Text = Externalization.GetExternalizedData("frmExceptionHeader", "Exception Raised");
            lblUserMessage.Text = userMessage;
            txtDetails.Text = string.Join(Environment.NewLine + Environment.NewLine,
                new[] { message, detail, stackTrace }.Where(s => !string.IsNullOrEmpty(s)));
        }
    }
}
