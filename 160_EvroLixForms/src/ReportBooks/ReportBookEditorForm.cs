using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using EvroLix.Application;

namespace EvroLix.Forms.ReportBooks
{
    /// <summary>
    /// The report book editor in a dialog; the edited book is saved by the editor on OK.
    /// </summary>
    public class ReportBookEditorForm : EditorForm
    {
        public ReportBookEditorForm(IApplicationConnection connection, ISpreadsheetCallback spreadsheetCallback, ReportBookEditorMode mode)
            : base(connection.Parent)
        {
            Editor = new ReportBookEditor(connection, spreadsheetCallback, mode, false);
            ShowOkCancelButton = true;
        }

        public IBookDefinition ReportBook
        {
            get { return Editor.Object.Value<IBookDefinition>(); }
            set { Editor.Load(EditorObjectFactory.Create(value), null); }
        }

        protected override HelpIDs HelpContext
        {
            get { return HelpIDs.IDDlgEditReportBookEditorPage; }
        }
    }
}
