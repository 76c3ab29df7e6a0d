/*
 * Shows a scheduled task's activity log as a dialog, with one root-level row per activity whose
 * node text is its start time. The constructor registers the document's data columns and the
 * visible columns, then fills the rows while updates are suspended. Recipients and target columns
 * appear only for scheduler tasks whose export sends email or has a delivery target. Each row
 * keeps its activity as user data. The button handler reads it to open a details dialog, and the
 * comparer reads it to order rows by start time.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuaneRaControls;
using EvroLix.Panes.Resources;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Panes.ContentPane
{
   /// <summary>
   /// The tree level a log entry is added at: the top one.
   /// </summary>
   internal static class ImageID
   {
      public const int Default = 0;
   }

   internal partial class ScheduledTaskLogForm : Form
   {
      /// <summary>
      /// These values serve as column IDs in both the document and the list view. Time is 0 and is
      /// the existing first column, which shows the node text, so it gets no data column. Duration
      /// through Reports are 1 to 6.
      /// </summary>
      private enum ColumnIDs
      {
         Time,
         Duration,
         Result,
         Message,
         Recipients,
         Target,
         Reports
      }

      public ScheduledTaskLogForm(IScheduledTask task)
      {
         InitializeComponent();
         Text = string.Format(Strings.TaskLog_Title, task.LocalizedName);

         // Inhalte generieren
         ldLogs.AddDataColumn((int)ColumnIDs.Duration);
         ldLogs.AddDataColumn((int)ColumnIDs.Result);
         ldLogs.AddDataColumn((int)ColumnIDs.Message);
         ldLogs.AddDataColumn((int)ColumnIDs.Recipients);
         ldLogs.AddDataColumn((int)ColumnIDs.Target);
         ldLogs.AddDataColumn((int)ColumnIDs.Reports);
         lvLogs.UsedDocument = ldLogs; 
         lvLogs.CaptionText = Strings.TaskLog_Label;
         lvLogs.TreeLinesForRootItem = false;
         lvLogs.InitialIndent = 5;
         ldLogs.SortingComparer = new TaskComparer();
         ldLogs.SortingMode = SortMode.Ascending;

         // Spaltenüberschriften setzen
         IColumnNode time = lvLogs.Columns[0];
         time.HeaderText = Strings.TaskLog_Column_Time;
         time.Width = 150;
         time.IsSortable = true;

         AddColumn(ColumnIDs.Duration, Strings.TaskLog_Column_Duration, 100, false);
         AddColumn(ColumnIDs.Result, Strings.TaskLog_Column_Result, 80, true);
         AddColumn(ColumnIDs.Message, Strings.TaskLog_Column_Message, 200, false);

         //Bei Scheduler 
         if (task.Type == ScheduleType.Scheduler)
         {
            // Slots 3 and 4 are still filled for every row below, even when these columns are not
            // added.
            IScheduledTaskExport export = task.Definition as IScheduledTaskExport;
            if (export.SendEmail)
               AddColumn(ColumnIDs.Recipients, Strings.TaskLog_Column_Recipients, 150, false);
            if (export.DeliveryTarget != FileDeliveryTarget.None)
               AddColumn(ColumnIDs.Target, Strings.TaskLog_Column_Target, 200, false);
         }
         AddColumn(ColumnIDs.Reports, Strings.TaskLog_Column_Reports, 100, false);
         
         lvLogs.ButtonSubControlClick += new EventHandler<ListControlTreeEventArgs>(lvLogs_ButtonSubControlClick);

         // The finally block turns updates back on even if reading an activity throws partway
         // through the loop.
         try
         {
            // Aktualisierung unterdrücken
            ldLogs.Update = false;
            // Slot i describes data column i+1, from Duration to Reports. Slots 0, 1 and 4 stay
            // IMG, so only Message, Recipients and Reports can ever show a button.
            ColumnType[] columns = new ColumnType[] {ColumnType.IMG, 
               ColumnType.IMG, ColumnType.IMG, ColumnType.IMG, ColumnType.IMG, ColumnType.IMG};
            string[] items = new string[6];

            // Alle Log-Einträge durchgehen und in die Tabelle eintragen
            foreach (IScheduledTaskActivity entry in task.Activities)
            {
               // Duration is in milliseconds and is scaled to ticks. For example, 1500 ms becomes
               // 15,000,000 ticks, which the "g" format renders as "0:00:01.5".
               TimeSpan duration = new TimeSpan((long)entry.Duration * TimeSpan.TicksPerMillisecond);
               items[0] = duration.ToString("g");
               items[1] = entry.Status.Caption();
               items[2] = entry.Message != null ? entry.Message : "";
               // The columns array is reused for every entry, so each entry must set slots 2, 3 and 5
               // again. Otherwise a Button flag from an earlier row would carry over. A button
               // appears only when there is text to show.
               columns[2] = string.IsNullOrEmpty(entry.Message) ? ColumnType.IMG : ColumnType.Button;
               // An empty value shows "-" and, through the next line, gets no button.
               items[3] = string.IsNullOrEmpty(entry.ExtendedInformation.Recipients) ? "-" : entry.ExtendedInformation.Recipients;
               columns[3] = string.IsNullOrEmpty(entry.ExtendedInformation.Recipients) ? ColumnType.IMG : ColumnType.Button;
               items[4] = string.IsNullOrEmpty(entry.ExtendedInformation.TargetDirectory) ? "-" : entry.ExtendedInformation.TargetDirectory;
               // Only the first report name is shown in the cell. The button opens the full list
               // instead.
               items[5] = entry.ExtendedInformation.Reports.Count > 0 ? entry.ExtendedInformation.Reports[0] : "";
               columns[5] = entry.ExtendedInformation.Reports.Count > 0 ? ColumnType.Button : ColumnType.IMG;

               (ldLogs.RootNode as ITreeNodeExt2).AddChild(entry.StartedAt.ToString(), items, columns, false, ImageID.Default, entry);
            }
         }
         finally
         {
            // Aktualisierung wieder einschalten
            ldLogs.Update = true;
         }

      }

      /// <summary>
      /// Binds a visible column to the document data column with the same ID, and makes it sortable
      /// and resizable.
      /// </summary>
      private void AddColumn(ColumnIDs id, string name, int width, bool center)
      {
         IColumnNode column = lvLogs.Columns.AddColumn((int)id, name, width);
         column.IsSortable = true;
         column.IsSizable = true;
         if (center)
            column.ItemAlignment = HorizontalAlignment.Center;
      }

      /// <summary>
      /// The clicked node's activity supplies the text for the dialog, and the clicked column's
      /// header becomes its title. The dialog is disposed once it closes.
      /// </summary>
      void lvLogs_ButtonSubControlClick(object sender, ListControlTreeEventArgs e)
      {
         //Details anzeigen
         DetailsForm details = null;
         IScheduledTaskActivity activity = e.Node.UserData as IScheduledTaskActivity;
         switch ((ColumnIDs)e.CurrentColumnID)
         {
            case ColumnIDs.Message:
               details = new DetailsForm(activity.Message);
               break;
            case ColumnIDs.Recipients:
               details = new DetailsForm(activity.ExtendedInformation.Recipients);
               break;
            case ColumnIDs.Reports:
               details = new DetailsForm(activity.ExtendedInformation.Reports);
               break;
         }
         details.Text = lvLogs.Columns.GetColumn(e.CurrentColumnID).HeaderText;
         details.ShowDialog();
         details.Dispose();
      }

      /// <summary>
      /// Only the time column keeps ascending sorting. A header click on any other column turns
      /// sorting off instead of ordering by that column.
      /// </summary>
      private void lvLogs_ColumnSorting(object sender, ListControlBoxCancelEventArgs e)
      {
         if (e.CurrentColumnID == (int)ColumnIDs.Time)
            ldLogs.SortingMode = SortMode.Ascending;
         else
            ldLogs.SortingMode = SortMode.Disabled;
      }

      private class TaskComparer : System.Collections.IComparer
      {
         #region IComparer Members

         /// <summary>
         /// Orders rows by their activities' StartedAt, but only while the document's sort column
         /// is Time. Otherwise every pair compares equal. For example, a node started at 08:00
         /// against one started at 09:00 returns a negative value, so ascending mode lists the
         /// earlier run first. Arguments that are not tree nodes raise ArgumentException.
         /// </summary>
         public int Compare(object x, object y)
         {
            //Wir vergleichen nur Zeit-Nodes und zwar die Rootnodes im ListDoc
            ITreeNode node1 = x as ITreeNode;
            ITreeNode node2 = y as ITreeNode;
            if (node1 == null || node2 == null)
               throw new ArgumentException();

            IListBoxDocument doc = node1.Document as IListBoxDocument;
            if (doc != null && doc.SortColumnID == (int)ColumnIDs.Time)
            {
               IScheduledTaskActivity activity1 = node1.UserData as IScheduledTaskActivity;
               IScheduledTaskActivity activity2 = node2.UserData as IScheduledTaskActivity;
               return activity1.StartedAt.CompareTo(activity2.StartedAt);
            }
            else
               return 0;
         }
         #endregion
      }
   }
}
