/*
 * Shows one editor at a time for the object passed to SetSelection: a report, book, scheduled
 * task, task list, folder, catalog or book folder. The nested EditorFactory builds at most one
 * editor per object interface type on first request, adds it to this control hidden and
 * fill-docked, and keeps it for reuse. ActivateEditor hides and clears the previous editor before
 * loading the new one, and activeEditor is the state that every command, save prompt and view-mode
 * switch is routed through. Report-only commands such as search, goto and paste special go to the
 * report editor only while it is the active one. The application title tracks the active object's
 * name, with a trailing asterisk while it is dirty.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using EvroLix.Forms.ReportBooks;
using EvroLix.Forms.ScheduledTaskProperties;
using EvroLix.ObjectModel;
using RO=EltaNor.ObjectModel.bridaLor;
using RC=EltaNor.Common;
using QuateTo.Tools;
using QuateTo.Controls;
using EvroLix.Panes.Resources;
using EltaNor.Common;
using EvroLix.Utilities;
using EvroLix.Panes.ReportPane;
using AlnoLix.ObjectModel;
using Message = System.Windows.Forms.Message;
using ZalneZa.Common.Utils;

namespace EvroLix.Panes.ContentPane
{
	public sealed class ContentPane : Control
	{
		/// <summary>
		/// Win32 WM_KEYDOWN message identifier, matched against incoming messages in
		/// ProcessKeyPreview.
		/// </summary>
		private const uint WmKeydown=0x0100;

		/// <summary>
		/// Command identifier handed to the spreadsheet's UpdateCommand and HandleCommand for paste
		/// special.
		/// </summary>
		private const int PasteSpecialCommandId=57639;

		#region Fields and their accessors

		private OVPanes panes;

		internal OVPanes Panes
		{ get { return panes; } }

		/// <summary>
		/// Going through factory.ReportEditor creates the report editor on first access, hidden,
		/// even while another editor is shown; Pov, ScriptManager, DefaultEngine and DefaultContext
		/// have the same side effect.
		/// </summary>
		internal Spreadsheet Spreadsheet
		{ get { return factory.ReportEditor.Spreadsheet; } }

		internal PointOfView Pov
		{ get { return factory.ReportEditor.Pov; } }

		internal EvroLix.Panes.ContentPane.ScriptManager ScriptManager
		{ get { return factory.ReportEditor.ScriptManager; } }

		private ContentHistory history;

		internal ContentHistory History
		{ get { return history; } }

		private EditorFactory factory;

		/// <summary>
		/// The single editor currently shown, or null when the pane is empty; all command routing
		/// checks it first.
		/// </summary>
		private EvroLix.Forms.IEditor activeEditor;

		#endregion

		#region Constructors
		public ContentPane(OVPanes parent)
		{
			panes=parent;
			history=new ContentHistory();
			// The factory needs this pane because it adds each editor's control to this control's
			// Controls collection.
			factory=new EditorFactory(this);
		}
		#endregion

		#region Public members
		public bool HasFocus
		{
			get
			{
				// While the report editor is active, focus is judged by the report editor's
				// control tree; otherwise by this pane.
				return (activeEditor!=null) && (factory.IsActive<EltaNor.ObjectModel.bridaLor.IReportBase>() ? factory.ReportEditor.ContainsFocus : ContainsFocus);
			}
		}

		public EltaNor.ObjectModel.bridaLor.Engine.EngineID DefaultEngine
		{
			get
			{
				return factory.ReportEditor.Spreadsheet.Engine;
			}
		}

		public EltaNor.ObjectModel.bridaLor.Engine.EngineContextID DefaultContext
		{
			get
			{
				return factory.ReportEditor.Spreadsheet.Context;
			}
		}

		public bool PointOfViewsVisible
		{
			get
			{
				return Settings.Instance.PovsVisible;
			}
			set
			{
				// Acts only on a real change; the stored setting always updates, but the POV bar
				// is toggled and the layout redone only if a report is currently shown.
				if(Settings.Instance.PovsVisible!=value)
				{
					Settings.Instance.PovsVisible=value;
					if(factory.IsActive<EltaNor.ObjectModel.bridaLor.IReportBase>())
					{
						factory.ReportEditor.Pov.Visible=value;
						OnResize(EventArgs.Empty);
					}
				}
			}
		}

		public IntPtr SpreadsheetHandle
		{
			get
			{
				// Uses Has rather than IsActive, so the handle is returned whenever the report
				// editor exists, even if hidden, and IntPtr.Zero is returned without creating it.
				return factory.Has<EltaNor.ObjectModel.bridaLor.IReportBase>() ? factory.ReportEditor.Spreadsheet.Handle : IntPtr.Zero;
			}
		}

		public HyperBlockMode HyperBlockMode
		{
			get
			{
				return factory.Has<EltaNor.ObjectModel.bridaLor.IReportBase>() ? factory.ReportEditor.Spreadsheet.HyperBlockMode : HyperBlockMode.None;
			}
		}

		public RO.IReportBase OpenedReport
		{
			get
			{
				// Returns null unless the report editor is the active one; the IsActive check
				// guarantees Editor does not create anything here.
				return factory.IsActive<EltaNor.ObjectModel.bridaLor.IReportBase>() ? factory.Editor<EltaNor.ObjectModel.bridaLor.IReportBase>().Object.Value<EltaNor.ObjectModel.bridaLor.IReportBase>() : null;
			}
		}

		public RO.IBook OpenedBook
		{
			get
			{
				return factory.IsActive<RO.IBook>() ? factory.Editor<RO.IBook>().Object.Value<RO.IBook>() : null;
			}
		}

		public RO.IScheduledTask OpenedTask
		{
			get
			{
				return factory.IsActive<RO.IScheduledTask>() ? factory.Editor<RO.IScheduledTask>().Object.Value<RO.IScheduledTask>() : null;
			}
		}

		public bool IsDirty
		{
			get
			{
				return (activeEditor!=null) && activeEditor.IsDirty;
			}
		}

		/// <summary>
		/// Creates the report editor if needed, then hooks the script editor's Modified event so
		/// script edits refresh the title; Dispose removes this handler.
		/// </summary>
		public void SetScriptManager(IntPtr pUnknown)
		{
			factory.ReportEditor.SetScriptManager(pUnknown);
			if(EvroLix.ScriptingEditor.ScriptEditor.Instance!=null)
			{
				EvroLix.ScriptingEditor.ScriptEditor.Instance.Modified+=OnScriptModified;
			}
		}

		public void OnSetFocus()
		{
			if(factory.IsActive<EltaNor.ObjectModel.bridaLor.IReportBase>())
			{
				factory.ReportEditor.Spreadsheet.HasFocus=true;
			}
		}

		#endregion

		#region Overridden members
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// The script editor instance's event holds a reference to this pane, so the
				// handler is removed before the editors are disposed.
				if(EvroLix.ScriptingEditor.ScriptEditor.Instance!=null)
				{
					EvroLix.ScriptingEditor.ScriptEditor.Instance.Modified-=OnScriptModified;
				}
				factory.Dispose();
				factory=null;
			}
			base.Dispose(disposing);
		}

		protected override bool ProcessKeyPreview(ref Message m)
		{
			if(m.Msg==WmKeydown)
			{
				// Combines the virtual key code from WParam with the current modifier state, so
				// Shift+Tab reaches the focused control as Shift+Tab; the cast through long keeps
				// 64-bit WParam values intact.
				var key=(Keys)unchecked((int)(long)m.WParam)|ModifierKeys;
				if((key&Keys.KeyCode)==Keys.Tab)
				{
					// Tab is given to the focused descendant's protected ProcessDialogKey through
					// reflection, and its return value says whether the key was handled.
					return (bool)new Reflector<Control>(GetActiveControl()).CallMethod("ProcessDialogKey", key);
				}
			}
			return base.ProcessKeyPreview(ref m);
		}
		#endregion

		#region Private static members

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
		private class EditorFactory:IDisposable
		{
			private ContentPane pane;
			Dictionary<Type, EvroLix.Forms.IEditor> editors;

			public EditorFactory(ContentPane parent)
			{
				pane=parent;
				editors=new Dictionary<Type, EvroLix.Forms.IEditor>();
			}
				
			public bool Has<T>()
				where T:class
			{
				return editors.ContainsKey(typeof(T));
			}

			public bool IsActive<T>()
				where T:class
			{
				// True only when an editor for T already exists and is the same instance as the
				// pane's active editor; never creates one.
				return editors.ContainsKey(typeof(T)) ? object.ReferenceEquals(pane.activeEditor, editors[typeof(T)]) : false;
			}

			public EvroLix.Forms.IEditor Editor<T>()
				where T:class
			{
				EvroLix.Forms.IEditor editor;
				if(!editors.ContainsKey(typeof(T)))
				{
					// A new editor starts hidden and filling the pane; its GotDirty event
					// refreshes the title so the asterisk appears on the first edit.
					editor=Create<T>();
					editor.Control.Visible=false;
					editor.Control.Dock=DockStyle.Fill;
					editor.GotDirty+=(sender, args) => pane.UpdateApplicationTitle();
					editors.Add(typeof(T), editor);
					pane.Controls.Add(editor.Control);
				}
				else
				{
					editor=editors[typeof(T)];
				}
				return editor;
			}
				
			/// <summary>
			/// Disposes every cached editor control and empties the cache.
			/// </summary>
			public void Dispose()
			{
				foreach(var editor in editors.Values)
				{
					editor.Control.Dispose();
				}
				editors.Clear();
			}

			public ReportEditor ReportEditor
			{
				get
				{
					return Editor<RO.IReportBase>() as ReportEditor;
				}
			}

			private EvroLix.Forms.IEditor Create<T>()
				where T:class
			{
				if(typeof(T)==typeof(EltaNor.ObjectModel.bridaLor.IReportBase))
				{
					return new ReportEditor(pane);
				}
				if(typeof(T)==typeof(RO.IBook))
				{
					// The book and task editors take the report editor's spreadsheet callback, so
					// creating either also creates the report editor.
					return new ReportBookEditor(pane.panes.Session.Connection.Connection, ReportEditor.Spreadsheet.Callback, ReportBookEditorMode.Modal|ReportBookEditorMode.UseNoRefresh, true);
				}
				if(typeof(T)==typeof(RO.IScheduledTask))
				{
					return new ScheduledTaskEditor(pane.panes.Session.Connection.Connection, ReportEditor.Spreadsheet.Callback, (report, layout)=>EvroLix.Panes.ReportBookExecution.ExportAndPrintManager.GetReportLayout(pane.panes.Session, report, layout));
				}
				if(typeof(T)==typeof(RO.IScheduledTasks))
				{
					return new ScheduledTaskList(pane.panes.Session.Connection.Connection);
				}
				if(typeof(T)==typeof(RO.IFolder))
				{
					return new FolderEditor(pane);
				}
				// Catalogs and book folders use the same editor class, but because the cache is
				// keyed by T each gets its own instance.
				if(typeof(T)==typeof(RO.IReportCatalog) || typeof(T)==typeof(RO.IBookFolder))
				{
					return new ReportPaneTasks(pane.panes);
				}
				return null;
			}
		}

		/// <summary>
		/// Wraps a repository object in an IEditorObject that supplies the name, validity and typed
		/// value an editor loads.
		/// </summary>
		private class EditorObjectFactoryEx:EvroLix.Forms.EditorObjectFactory
		{
			public static EvroLix.Forms.IEditorObject Create<T>(T o, object initValue=null)
				where T:class
			{
				if(typeof(T)==typeof(RO.IReportCatalog))
				{
					return new ReportCatalogEditorObject(o as RO.IReportCatalog);
				}

				if(typeof(T)==typeof(RO.IFolder))
				{
					return new LocalizedObjectEditorObject(o as RO.IFolder);
				}

				if(typeof(T)==typeof(RO.IBookFolder))
				{
					return new LocalizedObjectEditorObject(o as RO.IBookFolder);
				}

				if(typeof(T)==typeof(RO.IReportBase))
				{
					return new LocalizedObjectEditorObject(o as RO.IReportBase);
				}

				if(typeof(T)==typeof(RO.IBook))
				{
					return new LocalizedObjectEditorObject(o as RO.IBook);
				}

				if(typeof(T)==typeof(RO.IScheduledTasks))
				{
					// The object itself is ignored; initValue must be a boxed
					// ReportPaneObjectType, and the unboxing cast throws for null or any other
					// type.
					return new ScheduledTasksEditorObject((ReportPaneObjectType)initValue);
				}

				if(typeof(T)==typeof(RO.IScheduledTask))
				{
					return new ScheduledTaskEditorObject(o as RO.IScheduledTask);
				}

				return null;
			}

			/// <summary>
			/// Named by the catalog's unique name and reported invalid once the catalog is deleted.
			/// </summary>
			private class ReportCatalogEditorObject:EvroLix.Forms.IEditorObject
			{
				private RO.IReportCatalog catalog;

				public ReportCatalogEditorObject(RO.IReportCatalog catalog)
				{
					this.catalog=catalog;
				}

				#region IEditorObject Members

				public string Name
				{
					get
					{
						return catalog.UniqueName;
					}
				}

				public bool IsValid
				{
					get
					{
						return !catalog.IsDeleted;
					}
				}

				public T Value<T>()
					 where T:class
				{
					return catalog as T;
				}

				#endregion
			}

			/// <summary>
			/// Always valid and always returns null from Value, so IsSelected never matches a task
			/// list.
			/// </summary>
			private class ScheduledTasksEditorObject:EvroLix.Forms.IEditorObject
			{
				private ReportPaneObjectType type;

				public ScheduledTasksEditorObject(ReportPaneObjectType type)
				{
					this.type=type;
				}

				#region IEditorObject Members

				public string Name
				{
					get
					{
						return EvroLix.Panes.ReportPane.Nodes.ScheduledTasks.GetScheduledTasksName(type);
					}
				}

				public bool IsValid
				{
					get
					{
						return true;
					}
				}

				public T Value<T>()
					where T:class
				{
					return null;
				}

				#endregion
			}
		}

		#endregion

		#region Internal members
		/// <summary>
		/// True means the selection may change. On logout, unsaved global scripts are handled
		/// first: Yes returns the script save result at once and skips the editor check, any other
		/// answer discards the script changes.
		/// </summary>
		internal bool CanDeselect(bool logout)
		{
			if(logout)
			{
				var editor=factory.ReportEditor;
				if(editor!=null && editor.ScriptManager.HasScriptChanges(ScriptManager.ScriptType.Global))
				{
					if(panes.Messages.Question(Strings.Question_SaveScripts)==QuestionResult.Yes)
					{
						return editor.ScriptManager.SaveScripts(ScriptManager.ScriptType.Global);
					}
					editor.ScriptManager.CancelScriptChanges(ScriptManager.ScriptType.Global);
				}
			}
			// An empty pane, or an editor with no loaded object, never blocks.
			if((activeEditor==null) || (activeEditor.Object==null))
			{
				return true;
			}
			// The object was deleted underneath the editor, so its state is cleared rather than
			// saved.
			if(!activeEditor.Object.IsValid)
			{
				activeEditor.Clear();
				return true;
			}
			if(activeEditor.IsDirty)
			{
				if(factory.IsActive<EltaNor.ObjectModel.bridaLor.IReportBase>())
				{
					// A dirty report is saved without a question here, and only an OK result lets
					// the selection move.
					return activeEditor.Save(false)==Application.ActionResult.OK;
				}
				var r=panes.Messages.Question(QuestionButtons.YesNoCancel, Strings.Question_SaveChanges);
				if(r==QuestionResult.Yes)
				{
					// Only an outright Failure blocks; other non-OK save results still allow the
					// change. Cancel blocks, and No drops the edits.
					if(activeEditor.Save(false)==Application.ActionResult.Failure)
					{
						return false;
					}
				}
				else if(r==QuestionResult.No)
				{
					activeEditor.Discard();
				}
				else
				{
					return false;
				}
			}
			return true;
		}

		internal void SetEmptySelection()
		{
			SetEmpty();
		}

		internal void SetSelection(RO.IReportCatalog catalog)
		{
			ActivateEditor(catalog);
		}

		internal void SetSelection(RO.IFolder folder)
		{
			ActivateEditor(folder);
		}

		internal void SetSelection(EltaNor.ObjectModel.bridaLor.IReportBase report)
		{
			// Only a successful load records the report as last used and adds it to history; a
			// failed load empties the pane and picks the error text by report type.
			if(ActivateEditor(report))
			{
				Settings.Instance.LastUsedReport=report.UniqueName;
				history.Record(report);
			}
			else
			{
				SetEmpty();
				if(report.Type==EltaNor.ObjectModel.bridaLor.ReportType.Link || report.Type==EltaNor.ObjectModel.bridaLor.ReportType.Query)
				{
					panes.Messages.Error(Strings.Error_LinkNotExist);
				}
				else
				{
					panes.Messages.Error(Strings.Error_LoadReport);
				}
			}
		}

		internal void SetSelection(RO.IBookFolder folder)
		{
			ActivateEditor(folder);
		}

		internal void SetSelection(RO.IBook book)
		{
			ActivateEditor(book);
		}

		internal void SetSelection(RO.IScheduledTasks tasks, EvroLix.Panes.ReportPane.ReportPaneObjectType type)
		{
			// The plain ScheduledTasks type shows an empty pane; other types open the task list
			// with the type passed as initValue.
			if(type==ReportPaneObjectType.ScheduledTasks)
			{
				SetEmpty();
			}
			else
			{
				ActivateEditor(tasks, type);
			}
		}

		internal void SetSelection(RO.IScheduledTask task)
		{
			ActivateEditor(task);
		}

		/// <summary>
		/// Hides the editor without calling Clear, so its state remains until the next
		/// ActivateEditor on another editor.
		/// </summary>
		private void SetEmpty()
		{
			if(activeEditor!=null)
			{
				activeEditor.Control.Visible=false;
			}
			activeEditor=null;
			UpdateApplicationTitle();
		}

		private bool ActivateEditor<T>(T o, object initValue=null) where T:class
		{
			// Fetched outside the try, so an error while building the editor is not caught here.
			EvroLix.Forms.IEditor editor=factory.Editor<T>();
			bool result=false;
			try
			{
				UIHelper.WithWaitCursor(()=>
										{
											// When switching editors, the old one is hidden and
											// cleared first; reselecting with the same editor
											// reloads it without Clear.
											if(activeEditor!=null && activeEditor!=editor)
											{
												activeEditor.Control.Visible=false;
												activeEditor.Clear();
												activeEditor=null;
											}
											activeEditor=editor;
											activeEditor.Control.Visible=true;
											result=activeEditor.Load(EditorObjectFactoryEx.Create<T>(o, initValue), initValue);
											UpdateApplicationTitle();
										});
			}
			catch(Exception ex)
			{
				// Any load failure is logged and reported, and result stays false, so the caller
				// sees an unsuccessful activation.
				panes.Session.Application.Context.Messages.Stack.Add(ex);
				panes.Session.Application.Context.Messages.Error(Strings.Error_OpenObject);
			}
			return result;
		}

		internal bool IsSelected(object o)
		{
			// Compares the unwrapped object by reference, not by name or equality.
			return (activeEditor!=null) && (activeEditor.Object!=null) && object.ReferenceEquals(activeEditor.Object.Value<object>(), o);
		}

		internal void UpdateSelection()
		{
			UpdateApplicationTitle();
		}

		internal void OnSelectionEdited(string property, object value)
		{
			if(activeEditor!=null)
			{
				activeEditor.OnObjectPropertyChanged(property, value);
			}
		}

		internal bool ReadOnly
		{
			get
			{
				return (activeEditor!=null) ? activeEditor.ReadOnly : false;
			}
			set
			{
				if(activeEditor!=null)
				{
					activeEditor.ReadOnly=value;
				}
			}
		}

		/// <summary>
		/// Returns the mode actually applied, which may differ from the request; with no editor the
		/// request comes back unchanged.
		/// </summary>
		internal ViewMode SetMode(ViewMode newMode)
		{
			if(activeEditor==null)
			{
				return newMode;
			}
			try
			{
				if(factory.IsActive<EltaNor.ObjectModel.bridaLor.IReportBase>())
				{
					// The report editor may adjust newMode through ref; a false result empties the
					// pane.
					if(!factory.ReportEditor.SetMode(ref newMode))
					{
						SetEmpty();
					}
				}
				else if(factory.IsActive<RO.IBook>())
				{
					var report=activeEditor.Object.Value<RO.IBook>();
					// A book requested in definition view falls back to report view when another
					// user has it checked out or when checking it out fails; a successful checkout
					// refreshes the tree selection.
					if(newMode==ViewMode.DefinitionView)
					{
						if(report.CheckStatus==CheckStatus.CheckedInOther)
						{
							newMode=ViewMode.ReportView;
						}
						else if(report.CheckStatus==CheckStatus.NotCheckedIn)
						{
							if(panes.ReportPane.Document.CheckOut(report, true, true)!=Application.ActionResult.OK)
							{
								newMode = ViewMode.ReportView;
							}
							else
							{
								panes.ReportPane.RefreshSelection(false);
							}
						}
					}
					// Books stay read-only in every mode except definition view.
					activeEditor.ReadOnly=(newMode!=ViewMode.DefinitionView);
				}
				else if(factory.IsActive<RO.IScheduledTask>())
				{
					activeEditor.ReadOnly=false;
				}
			}
			catch(Exception ex)
			{
				panes.Session.Application.Context.Messages.Stack.Add(ex);
				// The error text depends on newMode at the moment of the failure, which may
				// already have been changed above.
				panes.Session.Application.Context.Messages.Error(newMode==ViewMode.DefinitionView ? Strings.Error_ObjectDesignMode : Strings.Error_OpenObject);
			}
			UpdateApplicationTitle();
			return newMode;
		}

		/// <summary>
		/// False only when the user cancels; Yes saves first, and No proceeds leaving the edits in
		/// place.
		/// </summary>
		internal bool CheckForSaving(IRepositoryObject ro)
		{
			if(IsSelected(ro) && IsDirty)
			{
				var result=panes.Session.Application.Context.Messages.Question(QuestionButtons.YesNoCancel, Strings.Question_SaveChangesBeforeAction);
				if(result==QuestionResult.Cancel)
				{
					return false;
				}
				if(result==QuestionResult.Yes)
				{
					Save();
				}
			}
			return true;
		}

		internal void Save()
		{
			var editor=factory.ReportEditor;
			// Global scripts are saved whenever they have changes, even if the active editor is
			// clean or absent.
			if(editor!=null && editor.ScriptManager.HasScriptChanges(ScriptManager.ScriptType.Global))
			{
				UIHelper.WithWaitCursor(()=>
										{
											editor.ScriptManager.SaveScripts(ScriptManager.ScriptType.Global);
										});
			}
			if(activeEditor==null || !activeEditor.IsDirty)
			{
				return;
			}
			UIHelper.WithWaitCursor(()=>
									{
										// Saves the active editor, then refreshes the title so the
										// asterisk goes away.
										activeEditor.Save(true);
										UpdateApplicationTitle();
									});
		}

		internal void UpdateCut(EvroLix.Forms.IUpdateCommandHandler handler)
		{
			if(activeEditor!=null)
			{
				activeEditor.UpdateCut(handler);
			}
			else
			{
				handler.SetEnable(false);
			}
		}

		internal void DoCut()
		{
			if(activeEditor!=null)
			{
				activeEditor.Cut();
			}
		}

		internal void UpdateCopy(EvroLix.Forms.IUpdateCommandHandler handler)
		{
			if(activeEditor!=null)
			{
				activeEditor.UpdateCopy(handler);
			}
			else
			{
				handler.SetEnable(false);
			}
		}

		internal void DoCopy()
		{
			if(activeEditor!=null)
			{
				activeEditor.Copy();
			}
		}

		internal void UpdatePaste(EvroLix.Forms.IUpdateCommandHandler handler, bool special)
		{
			if(special)
			{
				// Paste special is enabled only while a report is shown and its spreadsheet holds
				// focus; DoPaste does not check focus.
				if(factory.IsActive<EltaNor.ObjectModel.bridaLor.IReportBase>() && Spreadsheet.HasFocus)
				{
					Spreadsheet.UpdateCommand(PasteSpecialCommandId, handler);
				}
				else
				{
					handler.SetEnable(false);
				}
			}
			else
			{
				if(activeEditor!=null)
				{
					activeEditor.UpdatePaste(handler);
				}
				else
				{
					handler.SetEnable(false);
				}
			}
		}

		internal void DoPaste(bool special)
		{
			if(special)
			{
				if(factory.IsActive<EltaNor.ObjectModel.bridaLor.IReportBase>())
				{
					Spreadsheet.HandleCommand(PasteSpecialCommandId);
				}
			}
			else
			{
				if(activeEditor!=null)
				{
					activeEditor.Paste();
				}
			}
		}

		internal void UpdateUndo(EvroLix.Forms.IUpdateCommandHandler handler)
		{
			if(activeEditor!=null)
			{
				activeEditor.UpdateUndo(handler);
			}
			else
			{
				handler.SetEnable(false);
			}
		}

		internal void DoUndo()
		{
			if(activeEditor!=null)
			{
				activeEditor.Undo();
			}
		}

		internal void UpdateRedo(EvroLix.Forms.IUpdateCommandHandler handler)
		{
			if(activeEditor!=null)
			{
				activeEditor.UpdateRedo(handler);
			}
			else
			{
				handler.SetEnable(false);
			}
		}

		internal void DoRedo()
		{
			if(activeEditor!=null)
			{
				activeEditor.Redo();
			}
		}

		internal void UpdateSearch(EvroLix.Forms.IUpdateCommandHandler handler, bool replace)
		{
			// Search and goto exist only for reports; for any other editor they are disabled.
			if(factory.IsActive<EltaNor.ObjectModel.bridaLor.IReportBase>())
			{
				factory.ReportEditor.UpdateSearch(handler, replace);
			}
			else
			{
				handler.SetEnable(false);
			}
		}

		internal void DoSearch(bool replace)
		{
			if(factory.IsActive<EltaNor.ObjectModel.bridaLor.IReportBase>())
			{
				factory.ReportEditor.DoSearch(replace);
			}
		}

		internal void UpdateGoto(EvroLix.Forms.IUpdateCommandHandler handler)
		{
			if(factory.IsActive<EltaNor.ObjectModel.bridaLor.IReportBase>())
			{
				factory.ReportEditor.UpdateGoto(handler);
			}
			else
			{
				handler.SetEnable(false);
			}
		}

		internal void DoGoto()
		{
			if(factory.IsActive<EltaNor.ObjectModel.bridaLor.IReportBase>())
			{
				factory.ReportEditor.DoGoto();
			}
		}
		#endregion

		#region Private members
		private void OnScriptModified(object sender, EventArgs e)
		{
			// Script edits affect the title only while the report editor is shown.
			if(factory.IsActive<EltaNor.ObjectModel.bridaLor.IReportBase>())
			{
				UpdateApplicationTitle();
			}
		}

		private void UpdateApplicationTitle()
		{
			// Empty when nothing is loaded; for a dirty object named Sales the title becomes
			// Sales*.
			string name=string.Empty;
			if((activeEditor!=null) && (activeEditor.Object!=null))
			{
				name=activeEditor.Object.Name;
				if(activeEditor.IsDirty)
				{
					name+="*";
				}
			}
			Win32.SetApplicationTitle(panes.Session.Application.Context, name);
		}

		private Control GetActiveControl()
		{
			// Walks this pane's descendants for the first focused control that has a parent; null
			// if nothing inside has focus.
			return EvroLix.Forms.Extensions.GetControls<Control>(this).Where(x=>x.Focused && x.Parent!=null).FirstOrDefault();
		}
		#endregion
	}
}
