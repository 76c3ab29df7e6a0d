/*
 * Shows a report as a node in the content pane tree and decides which commands it offers and how
 * they run. The icon depends on the report's check-out status, but only for designer users.
 * Commands go into New, export and style-sheet submenus. Each command is enabled from the write
 * permission, the check-out state, the view mode and whether this report is open in the content
 * pane. Commands run through the parent Folder, the Document or a modal dialog, and any command
 * not handled here goes to the base class.
 */
using EvroLix.Panes.Resources;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Panes;
using EltaNor.Common;
using EltaNor.Forms;
using EvroLix.Forms;
using EltaNor.ObjectModel;
using System.Windows.Forms;
using EltaNor.ObjectProperties;
using EvroLix.ScriptingEditor;
using QuaneRaControls;
using EltaNor.CommonObjectModel;
using EltaNor.Controls;
using IReport = EltaNor.ObjectModel.bridaLor.IReport;

namespace EvroLix.Panes.ReportPane.Nodes
{
    /// <summary>
    /// Represents a report inside a Persistent Content Pane.
    /// </summary>
    internal sealed class StandardReport : ReportBase
    {
        public StandardReport(IReportBase report)
            : base(report)
        {
        }

        protected override Images GetNodeIcon(IconType icon)
        {
            // Only designer users see the check-out variants of the icon. The switch has no
            // default, so any other status, and every non-designer user, falls through to the
            // plain report icon.
            if (Document.Session.IsDesignerUser)
                switch (inner.CheckStatus)
                {
                    case AlnoLix.ObjectModel.CheckStatus.CheckedOut:
                        return Images.Report_yellow;
                    case AlnoLix.ObjectModel.CheckStatus.CheckedOutIndirect:
                        return Images.Report_yellow_down;
                }

            return Images.Report;
        }

        protected override void RegisterAddObjectCommands(ICommandRegistrator<ReportPaneCommands> register)
        {
            // Link and snapshot are grouped under a New submenu, so each BeginSubMenu must be
            // matched by the EndSubMenu below.
            register.BeginSubMenu(Strings.Command_New);
            register.AddItem(ReportPaneCommands.AddLink);
            register.AddItem(ReportPaneCommands.AddSnapshot);
            register.EndSubMenu();
        }

        protected override bool RegisterExportCommands(ICommandRegistrator<ReportPaneCommands> register)
        {
            register.AddItem(ReportPaneCommands.ExportPdf);
            register.AddItem(ReportPaneCommands.ExportXls);
            register.AddItem(ReportPaneCommands.ExportHtml);
            register.AddItem(ReportPaneCommands.ExportOther);
            register.AddItem(ReportPaneCommands.ExportWizard);

            return true;
        }

        protected override bool RegisterSpecialCommands(ICommandRegistrator<ReportPaneCommands> register)
        {
            register.AddItem(ReportPaneCommands.ReportLoadAction);
            register.AddItem(ReportPaneCommands.ReportParameters);
            register.AddItem(ReportPaneCommands.EditPointOfViews);
            register.BeginSubMenu(Strings.Command_StyleSheet);
            register.AddItem(ReportPaneCommands.CopyStylesFromStyle);
            register.AddItem(ReportPaneCommands.MergeWithStyle);
            register.EndSubMenu();

            return true;
        }

        protected override bool UpdateCommand(ReportPaneCommands command)
        {
            // This is a flag test: write access counts if the Write bit is set, whatever other
            // permission bits are also present.
            bool hasWriteRights = ((inner.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Write) == AlnoLix.ObjectModel.ObjectPermissionAccess.Write);
            // "Checked out here" needs three things at once: a direct check-out (an indirect one
            // does not count), definition view, and this very report open in the content pane.
            bool isCheckedOutHere = (inner.CheckStatus == AlnoLix.ObjectModel.CheckStatus.CheckedOut) && (Document.ViewMode == ViewMode.DefinitionView) && (Document.IsOpenedInContentPane<IReportBase>(this));

            switch (command)
            {
                case ReportPaneCommands.AddSnapshot:
                case ReportPaneCommands.AddLink:
                    // Parent is cast to Folder, which assumes a report node always sits under a
                    // Folder. Links and snapshots can be added only when the folder allows a
                    // report and has no points of view.
                    return ((Folder)Parent).CanAddReport() &&
                           ((Folder)Parent).InnerObject.PointOfViews.Count == 0;
                case ReportPaneCommands.EditPointOfViews:
                    // Editing points of view does not need the report to be checked out here. It
                    // is blocked for built-in parents, without write access, or while the
                    // check-out is only indirect.
                    return !inner.Parent.IsBuiltIn && hasWriteRights && inner.CheckStatus != AlnoLix.ObjectModel.CheckStatus.CheckedOutIndirect;
                case ReportPaneCommands.ReportLoadAction:
                    return hasWriteRights &&
                        isCheckedOutHere;
                case ReportPaneCommands.ReportParameters:
                    // Parameters can be edited in two cases, both needing write access. One is
                    // while the report is checked out here in definition view. The other is when
                    // it is open in report view and its settings allow editing parameter values.
                    return (hasWriteRights && (isCheckedOutHere || (Document.IsOpenedInContentPane<IReportBase>(this) && (Document.ViewMode == ViewMode.ReportView) && inner.Settings.EditParameterValues)));
                case ReportPaneCommands.MergeWithStyle:
                case ReportPaneCommands.CopyStylesFromStyle: 
                    // Both style commands need a style on the report. Reading it casts inner to
                    // IReport, so the report must be that type.
                    return hasWriteRights &&
                           isCheckedOutHere &&
                           ((IReport)inner).Style != null;
                default:
                    return base.UpdateCommand(command);
            }
        }

        protected override bool ExecuteCommand(ReportPaneCommands command)
        {
            switch (command)
            {
                case ReportPaneCommands.AddLink:
                    ((Folder)Parent).AddReportLink((IReport)inner);
                    return true;
                case ReportPaneCommands.AddSnapshot:
                    ((Folder)Parent).AddReportSnapshot((IReport)inner);
                    return true;
                case ReportPaneCommands.EditPointOfViews:
                    Document.ShowPOVSettings(null, inner);
                    return true;
                case ReportPaneCommands.ReportParameters:
                    // In definition view the content pane is saved before the parameters dialog
                    // opens. In report view the report wizard opens instead, with Report set
                    // through "as", which gives null if inner is not an IReport.
                    if (Document.ViewMode == ViewMode.DefinitionView)
                    {
                        Document.Panes.ContentPane.Save();

                        using (ReportParametersForm rpDialog = new ReportParametersForm(
                            Document.Session,
                            Document.EngineContext,
                            this.inner))
                        {
                            rpDialog.ShowDialog(Document.Session.Application.Context.MainWindow);
                        }
                    }
                    else
                    {
                        using (Forms.ReportWizard.ReportWizard cwAddReports = new Forms.ReportWizard.ReportWizard(
                            new Forms.ReportWizard.ReportWizardInfo(Document.Session, Document.EngineContext, true)
                            {
                                Report = inner as IReport
                            }, true))
                        {
                            cwAddReports.ShowDialog(Document.Session.Application.Context.MainWindow);
                        }
                    }
                    return true;
                case ReportPaneCommands.ReportLoadAction:
                case ReportPaneCommands.MergeWithStyle:
                case ReportPaneCommands.CopyStylesFromStyle:
                    // These three commands run through the Document first. Only MergeWithStyle
                    // then signals that the active object changed. If the Document does not handle
                    // the command, the base class gets it.
                    if (Document.ExecuteCommand(command))
                    {
                        if (command == ReportPaneCommands.MergeWithStyle)
                        {
                            ActiveObjectChanged();
                        }
                        return true;
                    }
                    else
                    {
                        return base.ExecuteCommand(command);
                    }
                default:
                    return base.ExecuteCommand(command);
            }
        }
    }
}
