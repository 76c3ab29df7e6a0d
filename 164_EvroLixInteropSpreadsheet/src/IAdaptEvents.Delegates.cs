using System;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	/// <summary>
	/// Reports a selection change.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_OnPickListSelectionChangeEventHandler([MarshalAs(UnmanagedType.Interface)] DrawObject Object, [MarshalAs(UnmanagedType.Struct)] object Elements );
	/// <summary>
	/// Raised when the range is scrolled.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_OnScrollEventHandler(int Row, int Col );
	/// <summary>
	/// Reports that the object specified is about to open a dialog.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_OpenDialogEventHandler(int settings, ref bool dialogOk );
	/// <summary>
	/// Reports that the cell contents were changed from an editor.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_PostCellChangeFromEditEventHandler(int Row, int Column, [MarshalAs(UnmanagedType.BStr)] string Contents );
	/// <summary>
	/// Reports write back is ended.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_PostWriteBackEventHandler([MarshalAs(UnmanagedType.Struct)] object Values );
	/// <summary>
	/// Reports the cell contents are going to be changed from an editor.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_PreCellChangeFromEditEventHandler(int Row, int Column, [MarshalAs(UnmanagedType.Struct)] ref object Contents );
	/// <summary>
	/// Passing Allow by ref lets the handler write back into the caller's flag; the shown code
	/// gives no default, so assign it on every path.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_PrePageSetupEventHandler(ref bool Allow );
	/// <summary>
	/// Reports write back is started.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_PreWriteBackEventHandler([MarshalAs(UnmanagedType.Struct)] ref object newValues );
	/// <summary>
	/// Both values are ints; plEngineId is passed by ref, so a value the handler stores in it is
	/// returned to the raiser.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_PrepareOpenDialogEventHandler(int pActionParameters, ref int plEngineId );
	/// <summary>
	/// Proxy that reports ready state progress.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_ReadyStateChangeEventHandler(int state );
	/// <summary>
	/// Takes no arguments, so a handler must query the sheet itself to find which objects were
	/// recalculated.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_RecalcObjectsEventHandler();
	[ComVisible(false)]
	public delegate void IAdaptEvents_SelectionChangeEventHandler();
	[ComVisible(false)]
	public delegate void IAdaptEvents_StartDrillDownEventHandler();
	[ComVisible(false)]
	public delegate void IAdaptEvents_StartEditEventHandler();
	[ComVisible(false)]
	public delegate void IAdaptEvents_StartPreviewEventHandler();
	/// <summary>
	/// IsRecalc is the only argument, so a handler cannot tell from this signature which cells or
	/// objects are being recalculated.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_StartRecalcEventHandler(bool IsRecalc );
	/// <summary>
	/// Reports change in status of an activity.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_StatusChangeEventHandler([MarshalAs(UnmanagedType.BStr)] string Text, int Status );
	/// <summary>
	/// Suspend is passed by ref, so the handler's assignment is what the raiser reads back after
	/// the call.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_SuspendScriptingEventHandler(ref bool Suspend );
	/// <summary>
	/// Index is a short, so sheet positions stored as int must be narrowed before comparing them
	/// with this value.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_WorksheetActivatedEventHandler(short Index );
	/// <summary>
	/// Takes the same short Index as the activation handler, so one method can be wired to both
	/// events.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_WorksheetDeactivatedEventHandler(short Index );
	/// <summary>
	/// Arguments is marshaled as a VARIANT, so its runtime type can differ from one EventID to
	/// another; check it before casting.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_ObjectEventEventHandler(WorksheetObject ObjectType, [MarshalAs(UnmanagedType.Interface)] DrawObject BObject, int EventID, [MarshalAs(UnmanagedType.Struct)] object Arguments );
	[ComVisible(false)]
	public delegate void IAdaptEvents_ObjectLoadEventHandler(WorksheetObject ObjectType, [MarshalAs(UnmanagedType.Interface)] DrawObject BObject );
	[ComVisible(false)]
	public delegate void IAdaptEvents_ObjectPastedEventHandler(WorksheetObject ObjectType, [MarshalAs(UnmanagedType.Interface)] DrawObject BObject );
	[ComVisible(false)]
	public delegate void IAdaptEvents_ObjectPropertyChangedEventHandler(WorksheetObject ObjectType, [MarshalAs(UnmanagedType.Interface)] DrawObject BObject );
	/// <summary>
	/// Raised when a object is undelete.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_ObjectUndeleteEventHandler(WorksheetObject ObjectType, [MarshalAs(UnmanagedType.Interface)] DrawObject BObject );
	/// <summary>
	/// Takes no arguments, so the failing cell or formula cannot be read from the call itself.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_OnCalcErrorEventHandler();
	/// <summary>
	/// Raised when the name of an object was changed.
	/// </summary>
	[ComVisible(false)]
	public delegate void IAdaptEvents_OnChangeObjectNameEventHandler( [MarshalAs(UnmanagedType.BStr)] string NewName, [MarshalAs(UnmanagedType.BStr)] string OldName );
}
