/*
 * Hosts a dialog with OK and Cancel buttons for editing a report book's layout, with two pages:
 * layout settings and header/footer. Setting ReportBook forces the book's layout mode to FromBook,
 * wraps the book as an editor object and loads it. Loading hands the book to the pages through a
 * setter lambda. Reading ReportBook returns the book held by the editor's object.
 */
using System;
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using EvroLix.Application;
using EvroLix.Forms.Resources;

namespace EvroLix.Forms.ReportBooks
{
	public class ReportLayoutEditorForm : EditorForm
	{
		public ReportLayoutEditorForm(IApplicationConnection connection, ISpreadsheetCallback spreadsheetCallback) : base(connection.Parent)
		{
			Editor = new ReportLayoutEditor(connection, spreadsheetCallback);
			Text = Strings.ReportLayoutEditor_Caption;
			ShowOkCancelButton = true;
		}

		public IBookDefinition ReportBook
		{
			get
			{
				return Editor.Object.Value<IBookDefinition>();
			}
			set
			{
			    // This changes the caller's book before it is loaded, not a copy of it.
			    value.ReportLayoutMode = ReportLayoutMode.FromBook;
			    Editor.Load( EditorObjectFactory.Create(value), null );
			}
		}

		protected override HelpIDs HelpContext
		{
			get { return HelpIDs.ID_REPORTS_LAYOUT_EDITOR; }
		}

		private class ReportLayoutEditor : Editor
		{
			public ReportLayoutEditor(IApplicationConnection connection, ISpreadsheetCallback spreadsheetCallback)
				: base(connection.Parent, true, false)
			{
				// Both pages are created with the combined Definition and Report modes.
				AddPage(new LayoutSettingsControl(connection, spreadsheetCallback, ReportBookEditorMode.Definition | ReportBookEditorMode.Report));
				AddPage(new HeaderFooterControl(connection, ReportBookEditorMode.Definition | ReportBookEditorMode.Report));
			}

			protected override bool LoadInternal(IEditorObject editorObject)
			{
				// The lambda gives each BaseControl page the loaded IBookDefinition as its
				// ReportBook. Returning true reports that loading succeeded.
				AssignObject<IBookDefinition, BaseControl>(editorObject, (page, o) => page.ReportBook = o);
				return true;
			}

			protected override bool SaveInternal()
			{
				// no saving. result is stored in editor.Object
				return true;
			}

			protected override void ClearInternal()	
			{
				
			}

			protected override void DiscardInternal()
			{
			}
		}
	}
}
