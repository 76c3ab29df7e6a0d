using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using EvroLix.Panes.ReportPane;

namespace EvroLix.Panes.ContentPane
{
    /// <summary>
    /// One task of a task pane: its text and the command it runs. Hidden tasks are not shown.
    /// </summary>
    internal class TaskItem
    {
        public TaskItem(string text, int command)
        {
            Text = text;
            Command = command;
            visible = true;
        }

        private bool visible;

        public string Text { get; private set; }
        public int Command { get; private set; }
        internal TaskPane Owner { get; set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (Owner != null)
                    Owner.ShowTasks();
            }
        }
    }

    internal class TaskExecutedEventArgs : EventArgs
    {
        public TaskExecutedEventArgs(TaskItem clickedItem)
        {
            ClickedItem = clickedItem;
        }

        public TaskItem ClickedItem { get; private set; }
    }

    /// <summary>
    /// The tasks of a task pane, in the order they were added.
    /// </summary>
    internal class TaskItemCollection : IEnumerable<TaskItem>
    {
        private readonly List<TaskItem> items = new List<TaskItem>();
        private readonly TaskPane owner;

        public TaskItemCollection(TaskPane owner)
        {
            this.owner = owner;
        }

        public void AddTask(TaskItem item)
        {
            items.Add(item);
            item.Owner = owner;
            owner.ShowTasks();
        }

        public IEnumerator<TaskItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    /// <summary>
    /// A pane with a caption and a list of task links below it; a click on a visible task runs it
    /// through OnTaskExecuted.
    /// </summary>
    internal class TaskPane : Panel
    {
        private readonly FlowLayoutPanel links = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
        private readonly Label caption = new Label { Dock = DockStyle.Top, Height = 24, Font = new Font(Control.DefaultFont, FontStyle.Bold), Padding = new Padding(8, 4, 0, 0) };

        /// <summary>
        /// The commands a task item runs; each names the report pane command it stands for.
        /// </summary>
        protected enum Images
        {
            Print = ReportPaneCommands.Print,
            Export = ReportPaneCommands.Export,
            Import = ReportPaneCommands.Import,
            ExportContent = ReportPaneCommands.ExportContent,
            ImportContent = ReportPaneCommands.ImportContent,
            History = ReportPaneCommands.History,
            PointOfView = ReportPaneCommands.EditPointOfViews,
            Permissions = ReportPaneCommands.Permissions
        }

        public TaskPane()
        {
            Tasks = new TaskItemCollection(this);
            Controls.Add(links);
            Controls.Add(caption);
        }

        public TaskItemCollection Tasks { get; private set; }

        public string Label
        {
            get { return caption.Text; }
            set { caption.Text = value; }
        }

        /// <summary>
        /// Shows the visible tasks as links.
        /// </summary>
        internal void ShowTasks()
        {
            links.Controls.Clear();
            foreach (TaskItem item in Tasks)
            {
                if (!item.Visible)
                    continue;
                TaskItem task = item;
                LinkLabel link = new LinkLabel { Text = item.Text, AutoSize = true };
                link.LinkClicked += (sender, args) => OnTaskExecuted(new TaskExecutedEventArgs(task));
                links.Controls.Add(link);
            }
        }

        protected virtual void OnTaskExecuted(TaskExecutedEventArgs e)
        {
        }
    }
}
