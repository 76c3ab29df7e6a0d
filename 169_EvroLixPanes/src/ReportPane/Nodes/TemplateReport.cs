/*
 * Gives template reports their own icon and commands on top of ReportBase. Designer users see the
 * icon change with the checkout status. The load action, parameters and style sheet commands are
 * enabled only with load permission while the template is checked out by this user, shown in the
 * content pane and in definition view. Execution goes through Document or a parameters dialog, and
 * anything else falls back to the base class.
 */
using RO=EltaNor.ObjectModel.bridaLor;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.Panes;
using EvroLix.Panes.Resources;
using EvroLix.Forms;
using QuateTo.Controls;
using QuaneRaControls;
using Permission = AlnoLix.ObjectModel.ObjectPermissionAccess;

namespace EvroLix.Panes.ReportPane.Nodes
{
	internal sealed class TemplateReport:ReportBase
	{
		public TemplateReport(RO.IReportBase report)
			:base(report)
		{
		}

		protected override Images GetNodeIcon(IconType icon)
		{
			if(Document.Session.IsDesignerUser)
			{
				// Non-designer users, and every other checkout status, get the plain template
				// icon.
				switch (inner.CheckStatus)
				{
					case CheckStatus.CheckedInByUser:
						return Images.CheckedOutTemplate;
					case CheckStatus.CheckedInOther:
						return Images.CheckedOutOtherTemplate;
				}
			}
			return Images.Template;
		}

		protected override bool  RegisterSpecialCommands(ICommandRegistrator<ReportPaneCommands> register)
		{
			register.AddItem(ReportPaneCommands.ReportLoadAction);
			register.AddItem(ReportPaneCommands.ReportParameters);
			register.BeginSubMenu(Strings.Command_StyleSheet);
			register.AddItem(ReportPaneCommands.CopyStylesFromStyle);
			register.AddItem(ReportPaneCommands.MergeWithStyle);
			register.EndSubMenu();
			return true;
		}

		protected override bool  UpdateCommand(ReportPaneCommands command)
		{
			// True only when the Load bit is set in the permission flags.
			bool haveAcess = (inner.Permission & Permission.Load) == Permission.Load;
			bool viewMode = inner.CheckStatus==CheckStatus.CheckedInByUser 
			                && Document.ViewMode==ViewMode.DefinitionView 
			                && Document.IsOpenedInContentPane<RO.IReportBase>(this);
			switch(command)
			{
				case ReportPaneCommands.ReportLoadAction: return haveAcess && viewMode;
				case ReportPaneCommands.ReportParameters: return haveAcess && viewMode;
				case ReportPaneCommands.MergeWithStyle:
				// Both style sheet commands also need the template to have a style assigned.
				case ReportPaneCommands.CopyStylesFromStyle: return haveAcess && viewMode && (inner as RO.IReportTemplate).Style!=null;
			}

			return base.UpdateCommand(command);
		}

		protected override bool ExecuteCommand(ReportPaneCommands command)
		{
			switch(command)
			{
			case ReportPaneCommands.ReportLoadAction:
			case ReportPaneCommands.MergeWithStyle:
			case ReportPaneCommands.CopyStylesFromStyle:
				if(Document.ExecuteCommand(command))
				{
					// Only a merge changes the template itself, so only it raises
					// ActiveObjectChanged.
					if(command==ReportPaneCommands.MergeWithStyle)
					{
						ActiveObjectChanged();
					}
					return true;
				}
				// If Document does not handle the command, the base class gets a chance.
				break;

			case ReportPaneCommands.ReportParameters:
				// Unsaved edits in the content pane are saved before the parameters dialog opens.
				Document.Panes.ContentPane.Save();
				using(var form=new ReportParametersForm(Document.Session, Document.EngineContext, inner))
				{
					form.ShowDialog(Document.Session.Application.Context.MainWindow);
				}
				return true;
			}
			return base.ExecuteCommand(command);
		}
	}
}
