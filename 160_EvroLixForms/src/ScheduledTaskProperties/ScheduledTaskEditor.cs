/*
 * Builds a tabbed editor for a scheduled task. The constructor adds six settings pages, and
 * loading passes the same IScheduledTask to the pages. Save, discard and clear then act on that
 * task object.
 */
using System;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Forms.ScheduledTaskProperties
{
	public class ScheduledTaskEditor : Editor
	{
		public ScheduledTaskEditor(IApplicationConnection connection, Application.ISpreadsheetCallback spreadsheetCallback, Action<IReportBase, IBookReportLayout> getLayout)
			: base(connection.Parent, true, true)
		{
			Connection = connection;

			AddPage(new GeneralControl(connection, spreadsheetCallback, getLayout));
			AddPage(new TimeControl(connection));
			AddPage(new NotificationControl(connection));
            AddPage(new FileSettingsControl(connection));
            AddPage(new MailSettingsControl(connection));
            // On the printer page, the printer properties and printing-to-file options are
            // switched off.
            AddPage(new PrinterSettingsControl(connection) { PrinterPropertiesEnabled = false, PrintingToFileEnabled = false });
		}

		public IApplicationConnection Connection { get; private set; }

		protected override bool LoadInternal(IEditorObject editorObject)
		{
			// The lambda sets each page's ScheduledTask to the loaded task, and loading then
			// reports success unconditionally.
			AssignObject<IScheduledTask, BaseControl>(editorObject, (page, o) => page.ScheduledTask = o);
			return true;
		}

		protected override bool SaveInternal()
		{
			return Object.Value<IScheduledTask>().Update();
		}

		protected override void ClearInternal()
		{
			Object = null;
		}

		protected override void DiscardInternal()
		{
			Object.Value<IScheduledTask>().Refresh();
		}

		internal bool HasDynamicBook
		{
			get
			{
				var book = Object.Value<IScheduledTask>().Book;
				// True only for a global book whose definition is an IBook with a bursting report
				// that can be used for bursting. Every other case returns false.
				if (book.Definition != null && book.Type == ScheduledTaskBookType.GlobalBook)
				{
					var def = book.Definition as IBook;
					if (def != null && def.BurstingReport != null && def.CanUseForBursting)
						return true;
				}

				return false;
			}
		}
	}
}
