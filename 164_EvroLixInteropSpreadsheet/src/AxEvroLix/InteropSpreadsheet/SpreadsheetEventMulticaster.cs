/*
 * Turns spreadsheet callbacks that arrive through the EvroLix.InteropSpreadsheet.IAdaptEvents
 * interface into .NET events raised on an AxSpreadsheet. Each callback packs its arguments into a
 * new argument object of one of the types declared here, or into a plain System.EventArgs when it
 * has none. It then calls the matching RaiseOn method on the parent, passing the parent itself as
 * the sender. Where the interface passes a parameter by ref, the field is read back after the
 * raise, so the value handlers leave in it is what the caller sees. The parent reference given to
 * the constructor is the only state, and every callback uses it.
 */
namespace AxEvroLix.InteropSpreadsheet
{
	//----------------------------------------------------------------
	// Event delegats and Event-Args

	public delegate void IAdaptEvents_ChangeReportEventHandler(object sender, IAdaptEvents_ChangeReportEvent e);
	/// <summary>
	/// Carries a change-report callback: strReport is for handlers to read only, while allow is
	/// copied back to the caller's ref parameter after handlers run.
	/// </summary>
	public class IAdaptEvents_ChangeReportEvent
	{
		public string strReport;
		
		/// <summary>
		/// Handlers write this field to accept or refuse the report; whatever it holds when
		/// RaiseOnChangeReport returns becomes the ref result.
		/// </summary>
		public bool allow;
		
		public IAdaptEvents_ChangeReportEvent(string strReport, bool allow)
		{
			this.strReport = strReport;
			this.allow = allow;
		}
	}

	public delegate void IAdaptEvents_OnChangeObjectNameEventHandler(object sender, IAdaptEvents_OnChangeObjectNameEvent e);
	/// <summary>
	/// Both names are one-way: ChangeObjectName never reads them back, so editing them in a handler
	/// has no effect on the caller.
	/// </summary>
	public class IAdaptEvents_OnChangeObjectNameEvent
	{
		public string newName;
		
		public string oldName;
		
		public IAdaptEvents_OnChangeObjectNameEvent(string newName, string oldName)
		{
			this.newName = newName;
			this.oldName = oldName;
		}
	}

	public delegate void IAdaptEvents_ObjectUndeleteEventHandler(object sender, IAdaptEvents_ObjectUndeleteEvent e);
	/// <summary>
	/// Pairs the kind of worksheet object with the DrawObject itself; the pasted, delete, create,
	/// copy, load and property-changed argument types have the same two fields, but each is a
	/// separate class so every event has its own handler signature.
	/// </summary>
	public class IAdaptEvents_ObjectUndeleteEvent
	{
		public EvroLix.InteropSpreadsheet.WorksheetObject objectType;
		
		public EvroLix.InteropSpreadsheet.DrawObject bObject;
		
		public IAdaptEvents_ObjectUndeleteEvent(EvroLix.InteropSpreadsheet.WorksheetObject objectType, EvroLix.InteropSpreadsheet.DrawObject bObject)
		{
			this.objectType = objectType;
			this.bObject = bObject;
		}
	}

	public delegate void IAdaptEvents_ObjectPastedEventHandler(object sender, IAdaptEvents_ObjectPastedEvent e);
	public class IAdaptEvents_ObjectPastedEvent
	{
		public EvroLix.InteropSpreadsheet.WorksheetObject objectType;
		
		public EvroLix.InteropSpreadsheet.DrawObject bObject;
		
		public IAdaptEvents_ObjectPastedEvent(EvroLix.InteropSpreadsheet.WorksheetObject objectType, EvroLix.InteropSpreadsheet.DrawObject bObject)
		{
			this.objectType = objectType;
			this.bObject = bObject;
		}
	}

	public delegate void IAdaptEvents_PrePageSetupEventHandler(object sender, IAdaptEvents_PrePageSetupEvent e);
	/// <summary>
	/// The only field is allow, which PrePageSetup copies back into its ref parameter after
	/// raising.
	/// </summary>
	public class IAdaptEvents_PrePageSetupEvent
	{
		public bool allow;
		
		public IAdaptEvents_PrePageSetupEvent(bool allow)
		{
			this.allow = allow;
		}
	}

	public delegate void IAdaptEvents_GridClickEventHandler(object sender, IAdaptEvents_GridClickEvent e);
	/// <summary>
	/// Column comes before row here, the reverse of OnScroll and the cell-edit argument types, so
	/// check the order when passing values between them.
	/// </summary>
	public class IAdaptEvents_GridClickEvent
	{
		public int column;
		
		public int row;
		
		public IAdaptEvents_GridClickEvent(int column, int row)
		{
			this.column = column;
			this.row = row;
		}
	}

	public delegate void IAdaptEvents_ListObjectSelectEventHandler(object sender, IAdaptEvents_ListObjectSelectEvent e);
	/// <summary>
	/// The object id string is passed through as given and not read back.
	/// </summary>
	public class IAdaptEvents_ListObjectSelectEvent
	{
		public string sObjectId;
		
		public IAdaptEvents_ListObjectSelectEvent(string sObjectId)
		{
			this.sObjectId = sObjectId;
		}
	}

	public delegate void IAdaptEvents_ListObjectDeSelectEventHandler(object sender, IAdaptEvents_ListObjectDeSelectEvent e);
	/// <summary>
	/// The int flag is one-way; ListObjectDeSelect does not return it, so changing it in a handler
	/// does not reach the caller.
	/// </summary>
	public class IAdaptEvents_ListObjectDeSelectEvent
	{
		public int pbDeselectObject;
		
		public IAdaptEvents_ListObjectDeSelectEvent(int pbDeselectObject)
		{
			this.pbDeselectObject = pbDeselectObject;
		}
	}

	public delegate void IAdaptEvents_ActionExecutingEventHandler(object sender, IAdaptEvents_ActionExecutingEvent e);
	/// <summary>
	/// Unlike the ref-based arguments, nothing here is copied back: the action and its column and
	/// row are for handlers to read only.
	/// </summary>
	public class IAdaptEvents_ActionExecutingEvent
	{
		public EvroLix.InteropSpreadsheet.Action currentAction;
		
		public int column;
		
		public int row;
		
		public IAdaptEvents_ActionExecutingEvent(EvroLix.InteropSpreadsheet.Action currentAction, int column, int row)
		{
			this.currentAction = currentAction;
			this.column = column;
			this.row = row;
		}
	}

	public delegate void IAdaptEvents_OnScrollEventHandler(object sender, IAdaptEvents_OnScrollEvent e);
	/// <summary>
	/// Row comes before col here, whereas GridClick uses column then row.
	/// </summary>
	public class IAdaptEvents_OnScrollEvent
	{
		public int row;
		
		public int col;
		
		public IAdaptEvents_OnScrollEvent(int row, int col)
		{
			this.row = row;
			this.col = col;
		}
	}

	public delegate void IAdaptEvents_OnPickListSelectionChangeEventHandler(object sender, IAdaptEvents_OnPickListSelectionChangeEvent e);
	/// <summary>
	/// The field is named with a verbatim identifier because object is a C# keyword; elements is an
	/// untyped object passed straight through from the callback.
	/// </summary>
	public class IAdaptEvents_OnPickListSelectionChangeEvent
	{
		public EvroLix.InteropSpreadsheet.DrawObject @object;
		
		public object elements;
		
		public IAdaptEvents_OnPickListSelectionChangeEvent(EvroLix.InteropSpreadsheet.DrawObject @object, object elements)
		{
			this.@object = @object;
			this.elements = elements;
		}
	}

	public delegate void IAdaptEvents_ActionExecutedEventHandler(object sender, IAdaptEvents_ActionExecutedEvent e);
	public class IAdaptEvents_ActionExecutedEvent
	{
		public EvroLix.InteropSpreadsheet.Action currentAction;
		
		public IAdaptEvents_ActionExecutedEvent(EvroLix.InteropSpreadsheet.Action currentAction)
		{
			this.currentAction = currentAction;
		}
	}

	public delegate void IAdaptEvents_PreWriteBackEventHandler(object sender, IAdaptEvents_PreWriteBackEvent e);
	/// <summary>
	/// newValues is round-tripped: PreWriteBack copies the field back into its ref parameter, so a
	/// handler can replace the values before they are written.
	/// </summary>
	public class IAdaptEvents_PreWriteBackEvent
	{
		public object newValues;
		
		public IAdaptEvents_PreWriteBackEvent(object newValues)
		{
			this.newValues = newValues;
		}
	}

	public delegate void IAdaptEvents_PostWriteBackEventHandler(object sender, IAdaptEvents_PostWriteBackEvent e);
	/// <summary>
	/// Unlike the pre-write-back argument, values is read-only in effect, because PostWriteBack
	/// never reads the field back.
	/// </summary>
	public class IAdaptEvents_PostWriteBackEvent
	{
		public object values;
		
		public IAdaptEvents_PostWriteBackEvent(object values)
		{
			this.values = values;
		}
	}

	public delegate void IAdaptEvents_GetHtmlExportEventHandler(object sender, IAdaptEvents_GetHtmlExportEvent e);
	/// <summary>
	/// html is copied back by GetHtmlExport, so a handler can supply or replace the export content
	/// through this field.
	/// </summary>
	public class IAdaptEvents_GetHtmlExportEvent
	{
		public object html;
		
		public IAdaptEvents_GetHtmlExportEvent(object html)
		{
			this.html = html;
		}
	}

	public delegate void IAdaptEvents_BeforePrintEventHandler(object sender, IAdaptEvents_BeforePrintEvent e);
	/// <summary>
	/// selections is copied back by BeforePrint after handlers run, so a handler can change what is
	/// passed on.
	/// </summary>
	public class IAdaptEvents_BeforePrintEvent
	{
		public object selections;
		
		public IAdaptEvents_BeforePrintEvent(object selections)
		{
			this.selections = selections;
		}
	}

	public delegate void IAdaptEvents_OpenDialogEventHandler(object sender, IAdaptEvents_OpenDialogEvent e);
	/// <summary>
	/// settings is input only; dialogOk is the field that OpenDialog returns through its ref
	/// parameter.
	/// </summary>
	public class IAdaptEvents_OpenDialogEvent
	{
		public int settings;
		
		public bool dialogOk;
		
		public IAdaptEvents_OpenDialogEvent(int settings, bool dialogOk)
		{
			this.settings = settings;
			this.dialogOk = dialogOk;
		}
	}

	public delegate void IAdaptEvents_CloseDialogEventHandler(object sender, IAdaptEvents_CloseDialogEvent e);
	/// <summary>
	/// dialogOk here is one-way, unlike the OpenDialog argument, whose dialogOk is copied back.
	/// </summary>
	public class IAdaptEvents_CloseDialogEvent
	{
		public bool dialogOk;
		
		public IAdaptEvents_CloseDialogEvent(bool dialogOk)
		{
			this.dialogOk = dialogOk;
		}
	}

	public delegate void IAdaptEvents_PrepareOpenDialogEventHandler(object sender, IAdaptEvents_PrepareOpenDialogEvent e);
	/// <summary>
	/// Only plEngineId is copied back by PrepareOpenDialog; pActionParameters is for handlers to
	/// read.
	/// </summary>
	public class IAdaptEvents_PrepareOpenDialogEvent
	{
		public int pActionParameters;
		
		public int plEngineId;
		
		public IAdaptEvents_PrepareOpenDialogEvent(int pActionParameters, int plEngineId)
		{
			this.pActionParameters = pActionParameters;
			this.plEngineId = plEngineId;
		}
	}

	public delegate void IAdaptEvents_ModfiedChangedEventHandler(object sender, IAdaptEvents_ModfiedChangedEvent e);
	/// <summary>
	/// The single flag is passed through as given and not read back by ModfiedChanged.
	/// </summary>
	public class IAdaptEvents_ModfiedChangedEvent
	{
		public bool new_state;
		
		public IAdaptEvents_ModfiedChangedEvent(bool new_state)
		{
			this.new_state = new_state;
		}
	}

	public delegate void IAdaptEvents_GetPdfExportEventHandler(object sender, IAdaptEvents_GetPdfExportEvent e);
	/// <summary>
	/// fileName is one-way, because GetPdfExport takes it by value, so a handler that changes it
	/// does not affect the caller.
	/// </summary>
	public class IAdaptEvents_GetPdfExportEvent
	{
		public string fileName;
		
		public IAdaptEvents_GetPdfExportEvent(string fileName)
		{
			this.fileName = fileName;
		}
	}

	public delegate void IAdaptEvents_JumpExecutingEventHandler(object sender, IAdaptEvents_JumpExecutingEvent e);
	public class IAdaptEvents_JumpExecutingEvent
	{
		public EvroLix.InteropSpreadsheet.Action currentAction;
		
		public IAdaptEvents_JumpExecutingEvent(EvroLix.InteropSpreadsheet.Action currentAction)
		{
			this.currentAction = currentAction;
		}
	}

	public delegate void IAdaptEvents_SuspendScriptingEventHandler(object sender, IAdaptEvents_SuspendScriptingEvent e);
	/// <summary>
	/// suspend is round-tripped, so a handler can flip it and SuspendScripting returns the new
	/// value through its ref parameter.
	/// </summary>
	public class IAdaptEvents_SuspendScriptingEvent
	{
		public bool suspend;
		
		public IAdaptEvents_SuspendScriptingEvent(bool suspend)
		{
			this.suspend = suspend;
		}
	}

	public delegate void IAdaptEvents_KeyDownEventHandler(object sender, IAdaptEvents_KeyDownEvent e);
	/// <summary>
	/// keyCode is copied back after raising, so a handler can replace or clear the key; shift is
	/// input only.
	/// </summary>
	public class IAdaptEvents_KeyDownEvent
	{
		public short keyCode;
		
		public EvroLix.InteropSpreadsheet.ModifierKey shift;
		
		public IAdaptEvents_KeyDownEvent(short keyCode, EvroLix.InteropSpreadsheet.ModifierKey shift)
		{
			this.keyCode = keyCode;
			this.shift = shift;
		}
	}

	public delegate void IAdaptEvents_KeyUpEventHandler(object sender, IAdaptEvents_KeyUpEvent e);
	public class IAdaptEvents_KeyUpEvent
	{
		public short keyCode;
		
		public EvroLix.InteropSpreadsheet.ModifierKey shift;
		
		public IAdaptEvents_KeyUpEvent(short keyCode, EvroLix.InteropSpreadsheet.ModifierKey shift)
		{
			this.keyCode = keyCode;
			this.shift = shift;
		}
	}

	public delegate void IAdaptEvents_MouseDownEventHandler(object sender, IAdaptEvents_MouseDownEvent e);
	/// <summary>
	/// The mouse argument types carry shift as a raw short, unlike the key argument types, which
	/// use ModifierKey; all four fields are one-way.
	/// </summary>
	public class IAdaptEvents_MouseDownEvent
	{
		public short button;
		
		public short shift;
		
		public int x;
		
		public int y;
		
		public IAdaptEvents_MouseDownEvent(short button, short shift, int x, int y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}

	public delegate void IAdaptEvents_MouseMoveEventHandler(object sender, IAdaptEvents_MouseMoveEvent e);
	public class IAdaptEvents_MouseMoveEvent
	{
		public short button;
		
		public short shift;
		
		public int x;
		
		public int y;
		
		public IAdaptEvents_MouseMoveEvent(short button, short shift, int x, int y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}

	public delegate void IAdaptEvents_MouseUpEventHandler(object sender, IAdaptEvents_MouseUpEvent e);
	public class IAdaptEvents_MouseUpEvent
	{
		public short button;
		
		public short shift;
		
		public int x;
		
		public int y;
		
		public IAdaptEvents_MouseUpEvent(short button, short shift, int x, int y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}

	public delegate void IAdaptEvents_ReadyStateChangeEventHandler(object sender, IAdaptEvents_ReadyStateChangeEvent e);
	/// <summary>
	/// The state number is passed through unchanged; ReadyStateChange does not read it back.
	/// </summary>
	public class IAdaptEvents_ReadyStateChangeEvent
	{
		public int state;
		
		public IAdaptEvents_ReadyStateChangeEvent(int state)
		{
			this.state = state;
		}
	}

	public delegate void IAdaptEvents_StartRecalcEventHandler(object sender, IAdaptEvents_StartRecalcEvent e);
	/// <summary>
	/// isRecalc is one-way here and in the end-recalc argument type, since neither callback takes a
	/// ref parameter.
	/// </summary>
	public class IAdaptEvents_StartRecalcEvent
	{
		public bool isRecalc;
		
		public IAdaptEvents_StartRecalcEvent(bool isRecalc)
		{
			this.isRecalc = isRecalc;
		}
	}

	public delegate void IAdaptEvents_EndRecalcEventHandler(object sender, IAdaptEvents_EndRecalcEvent e);
	public class IAdaptEvents_EndRecalcEvent
	{
		public bool isRecalc;
		
		public IAdaptEvents_EndRecalcEvent(bool isRecalc)
		{
			this.isRecalc = isRecalc;
		}
	}

	public delegate void IAdaptEvents_DeleteEventHandler(object sender, IAdaptEvents_DeleteEvent e);
	/// <summary>
	/// allow is copied back by Delete, so handlers decide whether the delete proceeds as far as the
	/// caller honours the returned value.
	/// </summary>
	public class IAdaptEvents_DeleteEvent
	{
		public bool allow;
		
		public IAdaptEvents_DeleteEvent(bool allow)
		{
			this.allow = allow;
		}
	}

	public delegate void IAdaptEvents_PreCellChangeFromEditEventHandler(object sender, IAdaptEvents_PreCellChangeFromEditEvent e);
	/// <summary>
	/// contents is an untyped object that PreCellChangeFromEdit copies back, letting a handler
	/// rewrite the cell value before it is applied; row and column are input only.
	/// </summary>
	public class IAdaptEvents_PreCellChangeFromEditEvent
	{
		public int row;
		
		public int column;
		
		public object contents;
		
		public IAdaptEvents_PreCellChangeFromEditEvent(int row, int column, object contents)
		{
			this.row = row;
			this.column = column;
			this.contents = contents;
		}
	}

	public delegate void IAdaptEvents_PostCellChangeFromEditEventHandler(object sender, IAdaptEvents_PostCellChangeFromEditEvent e);
	/// <summary>
	/// After the edit, contents is a string rather than an object and is not read back.
	/// </summary>
	public class IAdaptEvents_PostCellChangeFromEditEvent
	{
		public int row;
		
		public int column;
		
		public string contents;
		
		public IAdaptEvents_PostCellChangeFromEditEvent(int row, int column, string contents)
		{
			this.row = row;
			this.column = column;
			this.contents = contents;
		}
	}

	public delegate void IAdaptEvents_WorksheetActivatedEventHandler(object sender, IAdaptEvents_WorksheetActivatedEvent e);
	/// <summary>
	/// The sheet index is a short, matching the interface callback, and is one-way.
	/// </summary>
	public class IAdaptEvents_WorksheetActivatedEvent
	{
		public short index;
		
		public IAdaptEvents_WorksheetActivatedEvent(short index)
		{
			this.index = index;
		}
	}

	public delegate void IAdaptEvents_WorksheetDeactivatedEventHandler(object sender, IAdaptEvents_WorksheetDeactivatedEvent e);
	public class IAdaptEvents_WorksheetDeactivatedEvent
	{
		public short index;
		
		public IAdaptEvents_WorksheetDeactivatedEvent(short index)
		{
			this.index = index;
		}
	}

	public delegate void IAdaptEvents_StatusChangeEventHandler(object sender, IAdaptEvents_StatusChangeEvent e);
	/// <summary>
	/// Both text and status are passed through as received and not returned to the caller.
	/// </summary>
	public class IAdaptEvents_StatusChangeEvent
	{
		public string text;
		
		public int status;
		
		public IAdaptEvents_StatusChangeEvent(string text, int status)
		{
			this.text = text;
			this.status = status;
		}
	}

	public delegate void IAdaptEvents_ObjectDeleteEventHandler(object sender, IAdaptEvents_ObjectDeleteEvent e);
	public class IAdaptEvents_ObjectDeleteEvent
	{
		public EvroLix.InteropSpreadsheet.WorksheetObject objectType;
		
		public EvroLix.InteropSpreadsheet.DrawObject bObject;
		
		public IAdaptEvents_ObjectDeleteEvent(EvroLix.InteropSpreadsheet.WorksheetObject objectType, EvroLix.InteropSpreadsheet.DrawObject bObject)
		{
			this.objectType = objectType;
			this.bObject = bObject;
		}
	}

	public delegate void IAdaptEvents_ObjectCreateEventHandler(object sender, IAdaptEvents_ObjectCreateEvent e);
	public class IAdaptEvents_ObjectCreateEvent
	{
		public EvroLix.InteropSpreadsheet.WorksheetObject objectType;
		
		public EvroLix.InteropSpreadsheet.DrawObject bObject;
		
		public IAdaptEvents_ObjectCreateEvent(EvroLix.InteropSpreadsheet.WorksheetObject objectType, EvroLix.InteropSpreadsheet.DrawObject bObject)
		{
			this.objectType = objectType;
			this.bObject = bObject;
		}
	}

	public delegate void IAdaptEvents_ObjectEventEventHandler(object sender, IAdaptEvents_ObjectEventEvent e);
	/// <summary>
	/// The generic object callback adds a numeric eventID and untyped arguments to the usual object
	/// kind and DrawObject pair; none of the four fields is read back.
	/// </summary>
	public class IAdaptEvents_ObjectEventEvent
	{
		public EvroLix.InteropSpreadsheet.WorksheetObject objectType;
		
		public EvroLix.InteropSpreadsheet.DrawObject bObject;
		
		public int eventID;
		
		public object arguments;
		
		public IAdaptEvents_ObjectEventEvent(EvroLix.InteropSpreadsheet.WorksheetObject objectType, EvroLix.InteropSpreadsheet.DrawObject bObject, int eventID, object arguments)
		{
			this.objectType = objectType;
			this.bObject = bObject;
			this.eventID = eventID;
			this.arguments = arguments;
		}
	}

	public delegate void IAdaptEvents_ObjectCopyEventHandler(object sender, IAdaptEvents_ObjectCopyEvent e);
	public class IAdaptEvents_ObjectCopyEvent
	{
		public EvroLix.InteropSpreadsheet.WorksheetObject objectType;
		
		public EvroLix.InteropSpreadsheet.DrawObject bObject;
		
		public IAdaptEvents_ObjectCopyEvent(EvroLix.InteropSpreadsheet.WorksheetObject objectType, EvroLix.InteropSpreadsheet.DrawObject bObject)
		{
			this.objectType = objectType;
			this.bObject = bObject;
		}
	}

	public delegate void IAdaptEvents_ObjectLoadEventHandler(object sender, IAdaptEvents_ObjectLoadEvent e);
	public class IAdaptEvents_ObjectLoadEvent
	{
		public EvroLix.InteropSpreadsheet.WorksheetObject objectType;
		
		public EvroLix.InteropSpreadsheet.DrawObject bObject;
		
		public IAdaptEvents_ObjectLoadEvent(EvroLix.InteropSpreadsheet.WorksheetObject objectType, EvroLix.InteropSpreadsheet.DrawObject bObject)
		{
			this.objectType = objectType;
			this.bObject = bObject;
		}
	}

	public delegate void IAdaptEvents_ObjectPropertyChangedEventHandler(object sender, IAdaptEvents_ObjectPropertyChangedEvent e);
	public class IAdaptEvents_ObjectPropertyChangedEvent
	{
		public EvroLix.InteropSpreadsheet.WorksheetObject objectType;
		
		public EvroLix.InteropSpreadsheet.DrawObject bObject;
		
		public IAdaptEvents_ObjectPropertyChangedEvent(EvroLix.InteropSpreadsheet.WorksheetObject objectType, EvroLix.InteropSpreadsheet.DrawObject bObject)
		{
			this.objectType = objectType;
			this.bObject = bObject;
		}
	}

	//----------------------------------------------------------------
	// Class AxSpreadsheetEventMulticaster
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class AxSpreadsheetEventMulticaster : EvroLix.InteropSpreadsheet.IAdaptEvents 
	{
		/// <summary>
		/// Target of every RaiseOn call and also the sender handed to handlers, so handlers see the
		/// AxSpreadsheet rather than this multicaster.
		/// </summary>
		private AxEvroLix.InteropSpreadsheet.AxSpreadsheet parent;
		
		/// <summary>
		/// The parent is stored without a null check; a null parent makes every later callback fail
		/// when it calls a RaiseOn method.
		/// </summary>
		public AxSpreadsheetEventMulticaster(AxEvroLix.InteropSpreadsheet.AxSpreadsheet parent)
		{
			this.parent = parent;
		}

		/// <summary>
		/// Callbacks without arguments allocate a new System.EventArgs on each call rather than
		/// sharing one instance.
		/// </summary>
		public virtual void RecalcObjects()
		{
			System.EventArgs e = new System.EventArgs();
			
			parent.RaiseOnRecalcObjects(parent, e);
		}

		/// <summary>
		/// Example trace: allow arrives true, the argument object is built with true, a handler
		/// sets e.allow to false, and the caller's allow ends as false; if handlers leave the field
		/// alone, true passes back unchanged.
		/// </summary>
		public virtual void ChangeReport(string strReport, ref bool allow)
		{
			IAdaptEvents_ChangeReportEvent e = new IAdaptEvents_ChangeReportEvent(strReport, allow);
			
			parent.RaiseOnChangeReport(parent, e);
			
			// The copy-back must come after the raise; moving it earlier would return the incoming
			// value and discard handler decisions.
			allow = e.allow;
		}

		public virtual void OnCalcError()
		{
			System.EventArgs e = new System.EventArgs();
			
			parent.RaiseOnOnCalcError(parent, e);
		}

		public virtual void OnChangeObjectName(string newName, string oldName)
		{
			IAdaptEvents_OnChangeObjectNameEvent e = new IAdaptEvents_OnChangeObjectNameEvent(newName, oldName);
			
			parent.RaiseOnOnChangeObjectName(parent, e);
		}

		public virtual void ObjectUndelete(EvroLix.InteropSpreadsheet.WorksheetObject objectType, EvroLix.InteropSpreadsheet.DrawObject bObject)
		{
			IAdaptEvents_ObjectUndeleteEvent e = new IAdaptEvents_ObjectUndeleteEvent(objectType, bObject);
			
			parent.RaiseOnObjectUndelete(parent, e);
		}

		public virtual void ObjectPasted(EvroLix.InteropSpreadsheet.WorksheetObject objectType, EvroLix.InteropSpreadsheet.DrawObject bObject)
		{
			IAdaptEvents_ObjectPastedEvent e = new IAdaptEvents_ObjectPastedEvent(objectType, bObject);
			
			parent.RaiseOnObjectPasted(parent, e);
		}

		public virtual void StartDrillDown()
		{
			System.EventArgs e = new System.EventArgs();
			
			parent.RaiseOnStartDrillDown(parent, e);
		}

		public virtual void EndDrillDown()
		{
			System.EventArgs e = new System.EventArgs();
			
			parent.RaiseOnEndDrillDown(parent, e);
		}

		/// <summary>
		/// Same round-trip as ChangeReport: allow goes into the argument object, handlers may
		/// change it, and it is written back after RaiseOnPrePageSetup returns.
		/// </summary>
		public virtual void PrePageSetup(ref bool allow)
		{
			IAdaptEvents_PrePageSetupEvent e = new IAdaptEvents_PrePageSetupEvent(allow);
			
			parent.RaiseOnPrePageSetup(parent, e);
			
			allow = e.allow;
		}

		public virtual void GridClick(int column, int row)
		{
			IAdaptEvents_GridClickEvent e = new IAdaptEvents_GridClickEvent(column, row);
			
			parent.RaiseOnGridClick(parent, e);
		}

		public virtual void ListObjectSelect(string sObjectId)
		{
			IAdaptEvents_ListObjectSelectEvent e = new IAdaptEvents_ListObjectSelectEvent(sObjectId);
			
			parent.RaiseOnListObjectSelect(parent, e);
		}

		public virtual void ListObjectDeSelect(int pbDeselectObject)
		{
			IAdaptEvents_ListObjectDeSelectEvent e = new IAdaptEvents_ListObjectDeSelectEvent(pbDeselectObject);
			
			parent.RaiseOnListObjectDeSelect(parent, e);
		}

		/// <summary>
		/// Only a by-value callback: the action, column and row are handed to handlers, and nothing
		/// flows back to the caller.
		/// </summary>
		public virtual void ActionExecuting(EvroLix.InteropSpreadsheet.Action currentAction, int column, int row)
		{
			IAdaptEvents_ActionExecutingEvent e = new IAdaptEvents_ActionExecutingEvent(currentAction, column, row);
			
			parent.RaiseOnActionExecuting(parent, e);
		}

		public virtual void OnScroll(int row, int col)
		{
			IAdaptEvents_OnScrollEvent e = new IAdaptEvents_OnScrollEvent(row, col);
			
			parent.RaiseOnOnScroll(parent, e);
		}

		/// <summary>
		/// The keyword-escaped parameter is forwarded to the argument type's field of the same
		/// name, and elements is passed without inspection.
		/// </summary>
		public virtual void OnPickListSelectionChange(EvroLix.InteropSpreadsheet.DrawObject @object, object elements)
		{
			IAdaptEvents_OnPickListSelectionChangeEvent e = new IAdaptEvents_OnPickListSelectionChangeEvent(@object, elements);
			
			parent.RaiseOnOnPickListSelectionChange(parent, e);
		}

		public virtual void ActionExecuted(EvroLix.InteropSpreadsheet.Action currentAction)
		{
			IAdaptEvents_ActionExecutedEvent e = new IAdaptEvents_ActionExecutedEvent(currentAction);
			
			parent.RaiseOnActionExecuted(parent, e);
		}

		/// <summary>
		/// newValues is replaced by whatever object the handlers leave in e.newValues, which may be
		/// a different object from the one passed in.
		/// </summary>
		public virtual void PreWriteBack(ref object newValues)
		{
			IAdaptEvents_PreWriteBackEvent e = new IAdaptEvents_PreWriteBackEvent(newValues);
			
			parent.RaiseOnPreWriteBack(parent, e);
			
			newValues = e.newValues;
		}

		public virtual void PostWriteBack(object values)
		{
			IAdaptEvents_PostWriteBackEvent e = new IAdaptEvents_PostWriteBackEvent(values);
			
			parent.RaiseOnPostWriteBack(parent, e);
		}

		/// <summary>
		/// The caller's html reference is overwritten with e.html after the raise, so a handler
		/// assigning null there returns null.
		/// </summary>
		public virtual void GetHtmlExport(ref object html)
		{
			IAdaptEvents_GetHtmlExportEvent e = new IAdaptEvents_GetHtmlExportEvent(html);
			
			parent.RaiseOnGetHtmlExport(parent, e);
			
			html = e.html;
		}

		/// <summary>
		/// selections follows the same pattern: copy in, raise, copy out.
		/// </summary>
		public virtual void BeforePrint(ref object selections)
		{
			IAdaptEvents_BeforePrintEvent e = new IAdaptEvents_BeforePrintEvent(selections);
			
			parent.RaiseOnBeforePrint(parent, e);
			
			selections = e.selections;
		}

		/// <summary>
		/// settings is only copied in; dialogOk alone is written back after RaiseOnOpenDialog.
		/// </summary>
		public virtual void OpenDialog(int settings, ref bool dialogOk)
		{
			IAdaptEvents_OpenDialogEvent e = new IAdaptEvents_OpenDialogEvent(settings, dialogOk);
			
			parent.RaiseOnOpenDialog(parent, e);
			
			dialogOk = e.dialogOk;
		}

		public virtual void CloseDialog(bool dialogOk)
		{
			IAdaptEvents_CloseDialogEvent e = new IAdaptEvents_CloseDialogEvent(dialogOk);
			
			parent.RaiseOnCloseDialog(parent, e);
		}

		/// <summary>
		/// Example trace: plEngineId arrives as 3, a handler sets e.plEngineId to 7, and the caller
		/// receives 7; pActionParameters is never copied back, even if a handler changes it.
		/// </summary>
		public virtual void PrepareOpenDialog(int pActionParameters, ref int plEngineId)
		{
			IAdaptEvents_PrepareOpenDialogEvent e = new IAdaptEvents_PrepareOpenDialogEvent(pActionParameters, plEngineId);
			
			parent.RaiseOnPrepareOpenDialog(parent, e);
			
			plEngineId = e.plEngineId;
		}

		public virtual void ModfiedChanged(bool new_state)
		{
			IAdaptEvents_ModfiedChangedEvent e = new IAdaptEvents_ModfiedChangedEvent(new_state);
			
			parent.RaiseOnModfiedChanged(parent, e);
		}

		public virtual void GetPdfExport(string fileName)
		{
			IAdaptEvents_GetPdfExportEvent e = new IAdaptEvents_GetPdfExportEvent(fileName);
			
			parent.RaiseOnGetPdfExport(parent, e);
		}

		public virtual void JumpExecuting(EvroLix.InteropSpreadsheet.Action currentAction)
		{
			IAdaptEvents_JumpExecutingEvent e = new IAdaptEvents_JumpExecutingEvent(currentAction);
			
			parent.RaiseOnJumpExecuting(parent, e);
		}

		/// <summary>
		/// The caller's suspend flag takes whatever value handlers leave in e.suspend after
		/// RaiseOnSuspendScripting returns.
		/// </summary>
		public virtual void SuspendScripting(ref bool suspend)
		{
			IAdaptEvents_SuspendScriptingEvent e = new IAdaptEvents_SuspendScriptingEvent(suspend);
			
			parent.RaiseOnSuspendScripting(parent, e);
			
			suspend = e.suspend;
		}

		/// <summary>
		/// Raised through RaiseOnClickEvent, a name that differs from the callback name, as it does
		/// for the key and mouse callbacks.
		/// </summary>
		public virtual void Click()
		{
			System.EventArgs e = new System.EventArgs();
			
			parent.RaiseOnClickEvent(parent, e);
		}

		public virtual void DblClick()
		{
			System.EventArgs e = new System.EventArgs();
			
			parent.RaiseOnDblClick(parent, e);
		}

		/// <summary>
		/// Example trace: keyCode arrives as 65, a handler sets e.keyCode to 0, and the caller's
		/// keyCode becomes 0; shift is passed in only and cannot be changed by handlers.
		/// </summary>
		public virtual void KeyDown(ref short keyCode, EvroLix.InteropSpreadsheet.ModifierKey shift)
		{
			IAdaptEvents_KeyDownEvent e = new IAdaptEvents_KeyDownEvent(keyCode, shift);
			
			parent.RaiseOnKeyDownEvent(parent, e);
			
			keyCode = e.keyCode;
		}

		/// <summary>
		/// Mirrors KeyDown: keyCode is round-tripped through the argument object and shift is input
		/// only.
		/// </summary>
		public virtual void KeyUp(ref short keyCode, EvroLix.InteropSpreadsheet.ModifierKey shift)
		{
			IAdaptEvents_KeyUpEvent e = new IAdaptEvents_KeyUpEvent(keyCode, shift);
			
			parent.RaiseOnKeyUpEvent(parent, e);
			
			keyCode = e.keyCode;
		}

		/// <summary>
		/// The mouse callbacks take every parameter by value, so they only notify and return
		/// nothing to the caller.
		/// </summary>
		public virtual void MouseDown(short button, short shift, int x, int y)
		{
			IAdaptEvents_MouseDownEvent e = new IAdaptEvents_MouseDownEvent(button, shift, x, y);
			
			parent.RaiseOnMouseDownEvent(parent, e);
		}

		public virtual void MouseMove(short button, short shift, int x, int y)
		{
			IAdaptEvents_MouseMoveEvent e = new IAdaptEvents_MouseMoveEvent(button, shift, x, y);
			
			parent.RaiseOnMouseMoveEvent(parent, e);
		}

		public virtual void MouseUp(short button, short shift, int x, int y)
		{
			IAdaptEvents_MouseUpEvent e = new IAdaptEvents_MouseUpEvent(button, shift, x, y);
			
			parent.RaiseOnMouseUpEvent(parent, e);
		}

		public virtual void ReadyStateChange(int state)
		{
			IAdaptEvents_ReadyStateChangeEvent e = new IAdaptEvents_ReadyStateChangeEvent(state);
			
			parent.RaiseOnReadyStateChange(parent, e);
		}

		public virtual void CancelEdit()
		{
			System.EventArgs e = new System.EventArgs();
			
			parent.RaiseOnCancelEdit(parent, e);
		}

		public virtual void StartEdit()
		{
			System.EventArgs e = new System.EventArgs();
			
			parent.RaiseOnStartEdit(parent, e);
		}

		public virtual void EndEdit()
		{
			System.EventArgs e = new System.EventArgs();
			
			parent.RaiseOnEndEdit(parent, e);
		}

		public virtual void SelectionChange()
		{
			System.EventArgs e = new System.EventArgs();
			
			parent.RaiseOnSelectionChange(parent, e);
		}

		/// <summary>
		/// Start and end recalc each forward their isRecalc flag one-way to separate events on the
		/// parent.
		/// </summary>
		public virtual void StartRecalc(bool isRecalc)
		{
			IAdaptEvents_StartRecalcEvent e = new IAdaptEvents_StartRecalcEvent(isRecalc);
			
			parent.RaiseOnStartRecalc(parent, e);
		}

		public virtual void EndRecalc(bool isRecalc)
		{
			IAdaptEvents_EndRecalcEvent e = new IAdaptEvents_EndRecalcEvent(isRecalc);
			
			parent.RaiseOnEndRecalc(parent, e);
		}

		/// <summary>
		/// allow is round-tripped through e.allow, as in ChangeReport and PrePageSetup.
		/// </summary>
		public virtual void Delete(ref bool allow)
		{
			IAdaptEvents_DeleteEvent e = new IAdaptEvents_DeleteEvent(allow);
			
			parent.RaiseOnDelete(parent, e);
			
			allow = e.allow;
		}

		/// <summary>
		/// contents is written back after RaiseOnPreCellChangeFromEdit, so the object a handler
		/// puts in e.contents reaches the caller in place of the original.
		/// </summary>
		public virtual void PreCellChangeFromEdit(int row, int column, ref object contents)
		{
			IAdaptEvents_PreCellChangeFromEditEvent e = new IAdaptEvents_PreCellChangeFromEditEvent(row, column, contents);
			
			parent.RaiseOnPreCellChangeFromEdit(parent, e);
			
			contents = e.contents;
		}

		/// <summary>
		/// Unlike the pre-edit callback, contents is a by-value string here and nothing is copied
		/// back.
		/// </summary>
		public virtual void PostCellChangeFromEdit(int row, int column, string contents)
		{
			IAdaptEvents_PostCellChangeFromEditEvent e = new IAdaptEvents_PostCellChangeFromEditEvent(row, column, contents);
			
			parent.RaiseOnPostCellChangeFromEdit(parent, e);
		}

		public virtual void WorksheetActivated(short index)
		{
			IAdaptEvents_WorksheetActivatedEvent e = new IAdaptEvents_WorksheetActivatedEvent(index);
			
			parent.RaiseOnWorksheetActivated(parent, e);
		}

		public virtual void WorksheetDeactivated(short index)
		{
			IAdaptEvents_WorksheetDeactivatedEvent e = new IAdaptEvents_WorksheetDeactivatedEvent(index);
			
			parent.RaiseOnWorksheetDeactivated(parent, e);
		}

		public virtual void StatusChange(string text, int status)
		{
			IAdaptEvents_StatusChangeEvent e = new IAdaptEvents_StatusChangeEvent(text, status);
			
			parent.RaiseOnStatusChange(parent, e);
		}

		public virtual void ObjectDelete(EvroLix.InteropSpreadsheet.WorksheetObject objectType, EvroLix.InteropSpreadsheet.DrawObject bObject)
		{
			IAdaptEvents_ObjectDeleteEvent e = new IAdaptEvents_ObjectDeleteEvent(objectType, bObject);
			
			parent.RaiseOnObjectDelete(parent, e);
		}

		public virtual void ObjectCreate(EvroLix.InteropSpreadsheet.WorksheetObject objectType, EvroLix.InteropSpreadsheet.DrawObject bObject)
		{
			IAdaptEvents_ObjectCreateEvent e = new IAdaptEvents_ObjectCreateEvent(objectType, bObject);
			
			parent.RaiseOnObjectCreate(parent, e);
		}

		/// <summary>
		/// All four values are forwarded as received, including the untyped arguments object, with
		/// no interpretation of eventID.
		/// </summary>
		public virtual void ObjectEvent(EvroLix.InteropSpreadsheet.WorksheetObject objectType, EvroLix.InteropSpreadsheet.DrawObject bObject, int eventID, object arguments)
		{
			IAdaptEvents_ObjectEventEvent e = new IAdaptEvents_ObjectEventEvent(objectType, bObject, eventID, arguments);
			
			parent.RaiseOnObjectEvent(parent, e);
		}

		public virtual void ObjectCopy(EvroLix.InteropSpreadsheet.WorksheetObject objectType, EvroLix.InteropSpreadsheet.DrawObject bObject)
		{
			IAdaptEvents_ObjectCopyEvent e = new IAdaptEvents_ObjectCopyEvent(objectType, bObject);
			
			parent.RaiseOnObjectCopy(parent, e);
		}

		public virtual void ObjectLoad(EvroLix.InteropSpreadsheet.WorksheetObject objectType, EvroLix.InteropSpreadsheet.DrawObject bObject)
		{
			IAdaptEvents_ObjectLoadEvent e = new IAdaptEvents_ObjectLoadEvent(objectType, bObject);
			
			parent.RaiseOnObjectLoad(parent, e);
		}

		public virtual void ObjectPropertyChanged(EvroLix.InteropSpreadsheet.WorksheetObject objectType, EvroLix.InteropSpreadsheet.DrawObject bObject)
		{
			IAdaptEvents_ObjectPropertyChangedEvent e = new IAdaptEvents_ObjectPropertyChangedEvent(objectType, bObject);
			
			parent.RaiseOnObjectPropertyChanged(parent, e);
		}

		/// <summary>
		/// StartPreview and EndPreview raise separate parameterless events, each with a fresh
		/// System.EventArgs.
		/// </summary>
		public virtual void StartPreview()
		{
			System.EventArgs e = new System.EventArgs();
			
			parent.RaiseOnStartPreview(parent, e);
		}

		public virtual void EndPreview()
		{
			System.EventArgs e = new System.EventArgs();
			
			parent.RaiseOnEndPreview(parent, e);
		}
	}
}
