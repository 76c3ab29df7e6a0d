/*
 * A report-pane tree node over a report catalog that plays one of three roles, chosen by its type.
 * The root scheduled-tasks role yields two child nodes of this same class, one for the user's own
 * tasks and one for all tasks. Those two yield one ScheduledTask node per catalog task, split by
 * IsMine. Adding, pasting and importing are enabled only on the own-tasks node, and only when the
 * catalog's task collection grants Insert. After a task is added, the parent's second child is
 * rebuilt, and RemoveOtherNode drops a task's node from the sibling group.
 */
using System;
using System.Collections.Generic;
using EvroLix.Utilities;
using EvroLix.Forms.Reporting;
using AlnoLix.ObjectModel;
using EvroLix.Application;
using EvroLix.Panes.Resources;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Panes;

using System.Windows.Forms;
using System.Linq;
using QuaneRaControls;
using EvroLix.Forms;

namespace EvroLix.Panes.ReportPane.Nodes
{
	internal class ScheduledTasks : ReportPaneObject<IReportCatalog>
	{
		/// <summary>
		/// Fixed at construction; it decides the node's text, tooltip, children, sort order and
		/// which commands are enabled.
		/// </summary>
		private ReportPaneObjectType type;

		public ScheduledTasks(IReportCatalog catalog, ReportPaneObjectType nodeType)
			: base(catalog)
		{
			type = nodeType;
		}

		protected override Enum PaneObjectType
		{
			get
			{
				return type;
			}
		}

		protected override string GetNodeText()
		{
			return GetScheduledTasksName(type);
		}

		protected override string GetNodeTooltip()
		{
			switch (type)
			{
				case ReportPaneObjectType.ScheduledTasks:
					return Strings.ScheduledTasks_Description;
				case ReportPaneObjectType.AllScheduledTasks:
					return Strings.ScheduledTasks_All_Description;
				case ReportPaneObjectType.MineScheduledTasks:
					return Strings.ScheduledTasks_Mine_Description;
				default:
					return "<error>";
			}
		}

		protected override Images GetNodeIcon(IconType icon)
		{
			return Images.img_col_RPT_SchedTasks;
		}

		/// <summary>
		/// Any type other than the three handled yields no children. ToList copies the filtered
		/// tasks before the first yield, so yielding does not walk the live collection lazily.
		/// </summary>
		protected override IEnumerator<ITreeItemData> GetChildren()
		{
			if (type == ReportPaneObjectType.ScheduledTasks)
			{
				yield return new ScheduledTasks(inner, ReportPaneObjectType.MineScheduledTasks);
				yield return new ScheduledTasks(inner, ReportPaneObjectType.AllScheduledTasks);
			}
			else if (type == ReportPaneObjectType.AllScheduledTasks)
			{
				foreach (var scheduledTask in inner.ScheduledTasks.Where(task => !task.IsMine).ToList())
				{
					yield return new ScheduledTask(scheduledTask);
				}
			}
			else if (type == ReportPaneObjectType.MineScheduledTasks)
			{
				foreach (var scheduledTask in inner.ScheduledTasks.Where(task => task.IsMine).ToList())
				{
					yield return new ScheduledTask(scheduledTask);
				}
			}
		}

		/// <summary>
		/// Two group nodes order by their enum values; against a Folder or BookFolder this returns
		/// 1, and against any other node 0.
		/// </summary>
		protected override int Compare(PaneObject<ReportPaneDocument, ReportPaneCommands> other)
		{
			ScheduledTasks scheduledTasks = other as ScheduledTasks;

			if (scheduledTasks != null)
				return type.CompareTo(scheduledTasks.type);
			else if (other is Folder)
				return 1;
			else if (other is BookFolder)
				return 1;

			return 0;
		}

		protected override bool CanAddNode(ref bool showMessage)
		{
			showMessage = false;
			return CanAddTask();
		}

		/// <summary>
		/// AddNodeAndEdit is set before the task is created, and the new node is handed back
		/// through data. The run-as user and authentication are copied from the catalog's
		/// grandparent.
		/// </summary>
		protected override bool DoAddNode(ref ITreeItemData data, ref ITreeNodeExt2 parent, ref bool showMessage)
		{
			Document.AddNodeAndEdit = true;

			IScheduledTask task = inner.ScheduledTasks.Add(Strings.NewScheduledTask);
			task.RunAsUserName = inner.Parent.Parent.ConnectedUser;
			task.RunAsUserAuthentication = inner.Parent.Parent.Authentication;
			data = new ScheduledTask(task);

			return true;
		}

		protected override bool OnRefreshNode()
		{
			inner.ScheduledTasks.Refresh();
			return true;
		}

		protected override bool CanCopy()
		{
			return false;
		}

		protected override bool CanPaste(IDataObject data)
		{
			if (!CanAddTask())
				return false;

			return data.GetDataPresent(ScheduledTaskFormatName);
		}

		/// <summary>
		/// A missing or empty clipboard string returns false without importing. The node is
		/// refreshed only when the import reports OK.
		/// </summary>
		protected override bool DoPaste(IDataObject data)
		{
			string packagedTask = null;

			if (data.GetDataPresent(ScheduledTaskFormatName))
				packagedTask = (string)data.GetData(ScheduledTaskFormatName);

			if (string.IsNullOrEmpty(packagedTask))
				return false;

			var importer = new ScheduledTaskPackageImporter(Document.Session, inner.ScheduledTasks, null, true);
			if (importer.ImportPackage(packagedTask) == ActionResult.OK)
			{
				Refresh(true);
				return true;
			}

			return false;
		}

		protected override void RegisterMenuCommands(ICommandRegistrator<ReportPaneCommands> register)
		{
			register.BeginSubMenu(Strings.Command_New);
			register.AddItem(ReportPaneCommands.AddScheduledTask);
			register.EndSubMenu();

			register.BeginSubMenu(Strings.Command_ExportImport);
			register.AddItem(ReportPaneCommands.Import);
			register.AddItem(ReportPaneCommands.ImportREMPackage);
			register.EndSubMenu();

			register.AddSeparator();

			register.AddItem(ListViewCommands.Paste);
			base.RegisterMenuCommands(register);
		}

		/// <summary>
		/// Non-designer users get no toolbar items at all, not even the base ones, because this
		/// returns before calling the base.
		/// </summary>
		protected override void RegisterToolbarCommands(ICommandRegistrator<ReportPaneCommands> register)
		{
			if (!Document.Session.IsDesignerUser)
				return;

			register.AddItem(ReportPaneCommands.AddScheduledTask);
			register.AddSeparator();

			base.RegisterToolbarCommands(register);
		}

		/// <summary>
		/// All three task-creating commands share the same gate, so they are enabled only on the
		/// own-tasks node with Insert permission.
		/// </summary>
		protected override bool UpdateCommand(ReportPaneCommands command)
		{
			switch (command)
			{
				case ReportPaneCommands.AddScheduledTask:
					return CanAddTask();
				case ReportPaneCommands.Import:
					return CanAddTask();
				case ReportPaneCommands.ImportREMPackage:
					return CanAddTask();
				default:
					return base.UpdateCommand(command);
			}
		}

		/// <summary>
		/// Each guard returns silently, so only a second child of the parent that already has
		/// children is rebuilt. Document.Update is off while that node is closed and emptied, and
		/// the finally block restores it even if removal throws. The node reopens only if this node
		/// is open.
		/// </summary>
		private void RefreshAllScheduledTasks()
		{
			if (!treeNode.Parent.HasChildren)
				return;

			var childs = treeNode.Parent.GetChilds(false);

			if (childs == null)
				return;

			if (childs.Count < 2)
				return;

			var node = childs[1] as ITreeNodeExt2;

			if (node == null)
				return;

			if (!node.HasChildren)
				return;

			bool needsToBeOpen = treeNode.Opened;
			var old = Document.Update;
			try
			{
				Document.Update = false;
				node.Opened = false;
				node.RemoveChilds(true);

			}
			finally
			{
				Document.Update = old;
			}

			if (CanHaveChildren())
			{
				node.IsParent = true;
			}

			node.Opened = needsToBeOpen;
			node.Refresh();
		}

		/// <summary>
		/// Import commands return true whether or not the import succeeded; only the refresh
		/// depends on the result.
		/// </summary>
		protected override bool ExecuteCommand(ReportPaneCommands command)
		{
			switch (command)
			{
				case ReportPaneCommands.AddScheduledTask:
					base.ExecuteCommand(ListViewCommands.NewLow);
					RefreshAllScheduledTasks();
					return true;
				case ReportPaneCommands.Import:
					if (Document.ImportPackage(inner.ScheduledTasks) == ActionResult.OK)
						Refresh(true);
					return true;
				case ReportPaneCommands.ImportREMPackage:
					if (Document.ImportREMPackage(inner.ScheduledTasks) == ActionResult.OK)
						Refresh(true);
					return true;
				default:
					return base.ExecuteCommand(command);
			}
		}

		internal static string GetScheduledTasksName(ReportPaneObjectType type)
		{
			switch (type)
			{
				case ReportPaneObjectType.ScheduledTasks:
					return Strings.ScheduledTasks_Name;
				case ReportPaneObjectType.AllScheduledTasks:
					return Strings.ScheduledTasks_All_Name;
				case ReportPaneObjectType.MineScheduledTasks:
					return Strings.ScheduledTasks_Mine_Name;
				default:
					return "<error>";
			}
		}

		/// <summary>
		/// The flag test passes whenever the Insert bit is set. For example, Insert combined with
		/// Delete passes, while Delete alone fails.
		/// </summary>
		internal bool CanAddTask()
		{
			if (type != ReportPaneObjectType.MineScheduledTasks)
				return false;

			return (inner.ScheduledTasks.Permission & CollectionPermissionAccess.Insert) == CollectionPermissionAccess.Insert;
		}

		/// <summary>
		/// This acts only when the parent is itself a ScheduledTasks node. The sibling is the first
		/// child of the parent that is not this node, and its matching child is found by comparing
		/// the task reference.
		/// </summary>
		internal void RemoveOtherNode(IScheduledTask task)
		{
			// remove this task from the other node
			if (this.Parent is ScheduledTasks)
			{
				ITreeNode other = treeNode.Parent.GetChild(n => n != treeNode) as ITreeNode;

				if (other != null)
				{
					ScheduledTasks otherNode = other.Provider as ScheduledTasks;

					if (otherNode != null)
					{
						var childs = otherNode.treeNode.GetChilds(false);
						var child = childs.FirstOrDefault(n => ((n as ITreeNode).Provider as ScheduledTask).InnerObject == task);

						if (child != null)
						{
							other.RemoveChild(child.ID, false, false);
						}
					}
				}
			}
		}
	}
}
