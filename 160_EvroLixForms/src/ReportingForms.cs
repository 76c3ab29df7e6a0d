/*
 * Opens modal dialogs owned by the session's main window and returns their results.
 * StringTableForm writes the chosen string's ID into the ref argument only when the dialog ends
 * with OK. LanguagesForm returns -1 on Cancel and otherwise returns the LCID of the connection's
 * current language, read after the dialog closes.
 */
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EvroLix.Application;
using EvroLix.Forms;

namespace EvroLix.Forms
{
	public class ReportingForms
	{
		private OVSession session;

		public RefreshCustomHierarchiesDelegate RefreshCustomHierarchies;

		internal ReportingForms(OVSession _session)
		{
			this.session = _session;
		}

        /// <summary>
        /// On any result other than OK, guidSelectedString keeps its incoming value and the method
        /// returns false.
        /// </summary>
        public bool StringTableForm(ref string guidSelectedString, StringTableMode mode)
		{
			StringTableForm stringTableForm = new StringTableForm(session.Connection.Connection, mode);
			if (stringTableForm.ShowDialog(session.Application.Context.MainWindow) == System.Windows.Forms.DialogResult.OK)
			{
				guidSelectedString = stringTableForm.SelectedString.ID.ToString();
				return true;
			}
			else
				return false;

		}

		public int LanguagesForm()
		{
			LanguagesForm languages = new LanguagesForm(session.Application.Context, session.Connection);
			languages.ShowDialog(session.Application.Context.MainWindow);
			// Any result other than Cancel returns the language as it stands after the dialog has
			// closed.
			if (languages.DialogResult == System.Windows.Forms.DialogResult.Cancel)
				return -1;
			else
				return session.Connection.Connection.CommonSubSystem.Language.LCID;
		}
	}

}
