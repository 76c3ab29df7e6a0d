/*
 * Receives callbacks through the IAdaptEvents interface and passes each one to a matching public
 * delegate field, with one field for each method here. Each method checks its own field. When a
 * handler is stored, it is invoked with the same arguments; when none is stored, the call returns
 * without doing anything. Outside code wires handlers by assigning these fields after the internal
 * constructor has cleared them all, so the order is construct, assign, then receive calls.
 * By-reference arguments stay by reference, so whatever a handler writes goes back to the original
 * caller.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32; 
namespace EvroLix.InteropSpreadsheet
{
	/// <summary>
	/// ClassInterfaceType.None stops COM from building a class interface, so COM clients reach this
	/// object only through the interfaces it implements, such as IAdaptEvents. FHidden marks the
	/// type as hidden in type-library browsers, and sealed means the forwarding defined here is the
	/// whole behavior.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None),TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class IAdaptEvents_SinkHelper: IAdaptEvents
	{
		/// <summary>
		/// Integer state kept alongside the handlers. It starts at zero from the constructor and,
		/// being public, can be written and read by code outside this class.
		/// </summary>
		public int	m_dwCookie;

		/// <summary>
		/// Each field holds the handler for the method of the same name below. These are plain
		/// delegate fields, not events, so assigning with = replaces whatever is stored. Using +=
		/// combines handlers, which then run in the order they were added, and any code holding the
		/// object can invoke or clear them.
		/// </summary>
		public IAdaptEvents_RecalcObjectsEventHandler m_RecalcObjectsDelegate;
		public IAdaptEvents_ChangeReportEventHandler m_ChangeReportDelegate;
		public IAdaptEvents_OnCalcErrorEventHandler m_OnCalcErrorDelegate;
		public IAdaptEvents_OnChangeObjectNameEventHandler m_OnChangeObjectNameDelegate;
		public IAdaptEvents_ObjectUndeleteEventHandler m_ObjectUndeleteDelegate;
		public IAdaptEvents_ObjectPastedEventHandler m_ObjectPastedDelegate;
		public IAdaptEvents_StartDrillDownEventHandler m_StartDrillDownDelegate;
		public IAdaptEvents_EndDrillDownEventHandler m_EndDrillDownDelegate;
		public IAdaptEvents_PrePageSetupEventHandler m_PrePageSetupDelegate;
		public IAdaptEvents_GridClickEventHandler m_GridClickDelegate;
		public IAdaptEvents_ListObjectSelectEventHandler m_ListObjectSelectDelegate;
		public IAdaptEvents_ListObjectDeSelectEventHandler m_ListObjectDeSelectDelegate;
		public IAdaptEvents_ActionExecutingEventHandler m_ActionExecutingDelegate;
		public IAdaptEvents_OnScrollEventHandler m_OnScrollDelegate;
		public IAdaptEvents_OnPickListSelectionChangeEventHandler m_OnPickListSelectionChangeDelegate;
		public IAdaptEvents_ActionExecutedEventHandler m_ActionExecutedDelegate;
		public IAdaptEvents_PreWriteBackEventHandler m_PreWriteBackDelegate;
		public IAdaptEvents_PostWriteBackEventHandler m_PostWriteBackDelegate;
		public IAdaptEvents_GetHtmlExportEventHandler m_GetHtmlExportDelegate;
		public IAdaptEvents_BeforePrintEventHandler m_BeforePrintDelegate;
		public IAdaptEvents_OpenDialogEventHandler m_OpenDialogDelegate;
		public IAdaptEvents_CloseDialogEventHandler m_CloseDialogDelegate;
		public IAdaptEvents_PrepareOpenDialogEventHandler m_PrepareOpenDialogDelegate;
		public IAdaptEvents_ModfiedChangedEventHandler m_ModfiedChangedDelegate;
		public IAdaptEvents_GetPdfExportEventHandler m_GetPdfExportDelegate;
		public IAdaptEvents_JumpExecutingEventHandler m_JumpExecutingDelegate;
		public IAdaptEvents_SuspendScriptingEventHandler m_SuspendScriptingDelegate;
		public IAdaptEvents_ClickEventHandler m_ClickDelegate;
		public IAdaptEvents_DblClickEventHandler m_DblClickDelegate;
		public IAdaptEvents_KeyDownEventHandler m_KeyDownDelegate;
		public IAdaptEvents_KeyUpEventHandler m_KeyUpDelegate;
		public IAdaptEvents_MouseDownEventHandler m_MouseDownDelegate;
		public IAdaptEvents_MouseMoveEventHandler m_MouseMoveDelegate;
		public IAdaptEvents_MouseUpEventHandler m_MouseUpDelegate;
		public IAdaptEvents_ReadyStateChangeEventHandler m_ReadyStateChangeDelegate;
		public IAdaptEvents_CancelEditEventHandler m_CancelEditDelegate;
		public IAdaptEvents_StartEditEventHandler m_StartEditDelegate;
		public IAdaptEvents_EndEditEventHandler m_EndEditDelegate;
		public IAdaptEvents_SelectionChangeEventHandler m_SelectionChangeDelegate;
		public IAdaptEvents_StartRecalcEventHandler m_StartRecalcDelegate;
		public IAdaptEvents_EndRecalcEventHandler m_EndRecalcDelegate;
		public IAdaptEvents_DeleteEventHandler m_DeleteDelegate;
		public IAdaptEvents_PreCellChangeFromEditEventHandler m_PreCellChangeFromEditDelegate;
		public IAdaptEvents_PostCellChangeFromEditEventHandler m_PostCellChangeFromEditDelegate;
		public IAdaptEvents_WorksheetActivatedEventHandler m_WorksheetActivatedDelegate;
		public IAdaptEvents_WorksheetDeactivatedEventHandler m_WorksheetDeactivatedDelegate;
		public IAdaptEvents_StatusChangeEventHandler m_StatusChangeDelegate;
		public IAdaptEvents_ObjectDeleteEventHandler m_ObjectDeleteDelegate;
		public IAdaptEvents_ObjectCreateEventHandler m_ObjectCreateDelegate;
		public IAdaptEvents_ObjectEventEventHandler m_ObjectEventDelegate;
		public IAdaptEvents_ObjectCopyEventHandler m_ObjectCopyDelegate;
		public IAdaptEvents_ObjectLoadEventHandler m_ObjectLoadDelegate;
		public IAdaptEvents_ObjectPropertyChangedEventHandler m_ObjectPropertyChangedDelegate;
		public IAdaptEvents_StartPreviewEventHandler m_StartPreviewDelegate;
		public IAdaptEvents_EndPreviewEventHandler m_EndPreviewDelegate;

		/// <summary>
		/// Every forwarding method follows this shape. A null field means there is no subscriber,
		/// so the call is ignored. Otherwise the delegate runs synchronously on the calling thread,
		/// and any exception it throws reaches the caller of this method.
		/// </summary>
		public void RecalcObjects()
		{
			if(m_RecalcObjectsDelegate != null)
			{
				m_RecalcObjectsDelegate();
				return;
			}
		}

		/// <summary>
		/// param1 is passed by reference, so a value the handler assigns is visible to the caller
		/// when this returns; with no handler it stays what the caller passed. With combined
		/// handlers, each sees the value left by the previous one. For example, if false is passed
		/// in and the first handler sets true, the second handler reads true and the caller ends
		/// with whatever the last handler left.
		/// </summary>
		public void ChangeReport(string param0, ref bool param1)
		{
			if(m_ChangeReportDelegate != null)
			{
				m_ChangeReportDelegate(param0, ref param1);
				return;
			}
		}

		public void OnCalcError()
		{
			if(m_OnCalcErrorDelegate != null)
			{
				m_OnCalcErrorDelegate();
				return;
			}
		}

		public void OnChangeObjectName(string param0, string param1)
		{
			if(m_OnChangeObjectNameDelegate != null)
			{
				m_OnChangeObjectNameDelegate(param0, param1);
				return;
			}
		}

		public void ObjectUndelete(WorksheetObject param0, DrawObject param1)
		{
			if(m_ObjectUndeleteDelegate != null)
			{
				m_ObjectUndeleteDelegate(param0, param1);
				return;
			}
		}

		public void ObjectPasted(WorksheetObject param0, DrawObject param1)
		{
			if(m_ObjectPastedDelegate != null)
			{
				m_ObjectPastedDelegate(param0, param1);
				return;
			}
		}

		public void StartDrillDown()
		{
			if(m_StartDrillDownDelegate != null)
			{
				m_StartDrillDownDelegate();
				return;
			}
		}

		public void EndDrillDown()
		{
			if(m_EndDrillDownDelegate != null)
			{
				m_EndDrillDownDelegate();
				return;
			}
		}

		/// <summary>
		/// Follows the same by-reference rule as ChangeReport. The caller sees the handler's final
		/// value for param0, or its own value if nothing is assigned.
		/// </summary>
		public void PrePageSetup(ref bool param0)
		{
			if(m_PrePageSetupDelegate != null)
			{
				m_PrePageSetupDelegate(ref param0);
				return;
			}
		}

		public void GridClick(int param0, int param1)
		{
			if(m_GridClickDelegate != null)
			{
				m_GridClickDelegate(param0, param1);
				return;
			}
		}

		public void ListObjectSelect(string param0)
		{
			if(m_ListObjectSelectDelegate != null)
			{
				m_ListObjectSelectDelegate(param0);
				return;
			}
		}

		public void ListObjectDeSelect(int param0)
		{
			if(m_ListObjectDeSelectDelegate != null)
			{
				m_ListObjectDeSelectDelegate(param0);
				return;
			}
		}

		public void ActionExecuting(Action param0, int param1, int param2)
		{
			if(m_ActionExecutingDelegate != null)
			{
				m_ActionExecutingDelegate(param0, param1, param2);
				return;
			}
		}

		public void OnScroll(int param0, int param1)
		{
			if(m_OnScrollDelegate != null)
			{
				m_OnScrollDelegate(param0, param1);
				return;
			}
		}

		public void OnPickListSelectionChange(DrawObject param0, object param1)
		{
			if(m_OnPickListSelectionChangeDelegate != null)
			{
				m_OnPickListSelectionChangeDelegate(param0, param1);
				return;
			}
		}

		public void ActionExecuted(Action param0)
		{
			if(m_ActionExecutedDelegate != null)
			{
				m_ActionExecutedDelegate(param0);
				return;
			}
		}

		/// <summary>
		/// param0 is an object passed by reference, so a handler can swap in a different object, or
		/// null. The caller then receives that replacement, not just changes made inside the
		/// original object.
		/// </summary>
		public void PreWriteBack(ref object param0)
		{
			if(m_PreWriteBackDelegate != null)
			{
				m_PreWriteBackDelegate(ref param0);
				return;
			}
		}

		public void PostWriteBack(object param0)
		{
			if(m_PostWriteBackDelegate != null)
			{
				m_PostWriteBackDelegate(param0);
				return;
			}
		}

		/// <summary>
		/// Follows the same replace-the-object rule as PreWriteBack; BeforePrint below does the
		/// same.
		/// </summary>
		public void GetHtmlExport(ref object param0)
		{
			if(m_GetHtmlExportDelegate != null)
			{
				m_GetHtmlExportDelegate(ref param0);
				return;
			}
		}

		public void BeforePrint(ref object param0)
		{
			if(m_BeforePrintDelegate != null)
			{
				m_BeforePrintDelegate(ref param0);
				return;
			}
		}

		/// <summary>
		/// Only param1 flows back. param0 is a copy, so changing it inside a handler has no effect
		/// on the caller.
		/// </summary>
		public void OpenDialog(int param0, ref bool param1)
		{
			if(m_OpenDialogDelegate != null)
			{
				m_OpenDialogDelegate(param0, ref param1);
				return;
			}
		}

		public void CloseDialog(bool param0)
		{
			if(m_CloseDialogDelegate != null)
			{
				m_CloseDialogDelegate(param0);
				return;
			}
		}

		/// <summary>
		/// param1 is an int passed by reference. If the caller passes 3 and the handler writes 5,
		/// the caller reads 5 after this returns; without a handler it reads 3.
		/// </summary>
		public void PrepareOpenDialog(int param0, ref int param1)
		{
			if(m_PrepareOpenDialogDelegate != null)
			{
				m_PrepareOpenDialogDelegate(param0, ref param1);
				return;
			}
		}

		public void ModfiedChanged(bool param0)
		{
			if(m_ModfiedChangedDelegate != null)
			{
				m_ModfiedChangedDelegate(param0);
				return;
			}
		}

		/// <summary>
		/// Unlike GetHtmlExport, this passes its argument as a string by value, so a handler cannot
		/// send a value back through it.
		/// </summary>
		public void GetPdfExport(string param0)
		{
			if(m_GetPdfExportDelegate != null)
			{
				m_GetPdfExportDelegate(param0);
				return;
			}
		}

		public void JumpExecuting(Action param0)
		{
			if(m_JumpExecutingDelegate != null)
			{
				m_JumpExecutingDelegate(param0);
				return;
			}
		}

		/// <summary>
		/// The caller receives the handler's assignment to param0, or its own value unchanged when
		/// no handler is stored.
		/// </summary>
		public void SuspendScripting(ref bool param0)
		{
			if(m_SuspendScriptingDelegate != null)
			{
				m_SuspendScriptingDelegate(ref param0);
				return;
			}
		}

		public void Click()
		{
			if(m_ClickDelegate != null)
			{
				m_ClickDelegate();
				return;
			}
		}

		public void DblClick()
		{
			if(m_DblClickDelegate != null)
			{
				m_DblClickDelegate();
				return;
			}
		}

		/// <summary>
		/// param0 is a short passed by reference, so a handler may rewrite it before the caller
		/// uses it; param1 is passed by value. KeyUp below treats its arguments the same way.
		/// </summary>
		public void KeyDown(ref short param0, ModifierKey param1)
		{
			if(m_KeyDownDelegate != null)
			{
				m_KeyDownDelegate(ref param0, param1);
				return;
			}
		}

		public void KeyUp(ref short param0, ModifierKey param1)
		{
			if(m_KeyUpDelegate != null)
			{
				m_KeyUpDelegate(ref param0, param1);
				return;
			}
		}

		/// <summary>
		/// All four arguments are passed by value, so nothing a handler does to them reaches the
		/// caller. MouseMove and MouseUp share this signature and behavior.
		/// </summary>
		public void MouseDown(short param0, short param1, int param2, int param3)
		{
			if(m_MouseDownDelegate != null)
			{
				m_MouseDownDelegate(param0, param1, param2, param3);
				return;
			}
		}

		public void MouseMove(short param0, short param1, int param2, int param3)
		{
			if(m_MouseMoveDelegate != null)
			{
				m_MouseMoveDelegate(param0, param1, param2, param3);
				return;
			}
		}

		public void MouseUp(short param0, short param1, int param2, int param3)
		{
			if(m_MouseUpDelegate != null)
			{
				m_MouseUpDelegate(param0, param1, param2, param3);
				return;
			}
		}

		public void ReadyStateChange(int param0)
		{
			if(m_ReadyStateChangeDelegate != null)
			{
				m_ReadyStateChangeDelegate(param0);
				return;
			}
		}

		public void CancelEdit()
		{
			if(m_CancelEditDelegate != null)
			{
				m_CancelEditDelegate();
				return;
			}
		}

		public void StartEdit()
		{
			if(m_StartEditDelegate != null)
			{
				m_StartEditDelegate();
				return;
			}
		}

		public void EndEdit()
		{
			if(m_EndEditDelegate != null)
			{
				m_EndEditDelegate();
				return;
			}
		}

		public void SelectionChange()
		{
			if(m_SelectionChangeDelegate != null)
			{
				m_SelectionChangeDelegate();
				return;
			}
		}

		public void StartRecalc(bool param0)
		{
			if(m_StartRecalcDelegate != null)
			{
				m_StartRecalcDelegate(param0);
				return;
			}
		}

		public void EndRecalc(bool param0)
		{
			if(m_EndRecalcDelegate != null)
			{
				m_EndRecalcDelegate(param0);
				return;
			}
		}

		/// <summary>
		/// When no handler is stored, param0 is left exactly as the caller passed it, so the
		/// caller's starting value is also the result.
		/// </summary>
		public void Delete(ref bool param0)
		{
			if(m_DeleteDelegate != null)
			{
				m_DeleteDelegate(ref param0);
				return;
			}
		}

		/// <summary>
		/// param0 and param1 are passed by value while param2 is an object passed by reference, so
		/// only param2 can be replaced by a handler. PostCellChangeFromEdit below receives its
		/// third argument as a string, by value.
		/// </summary>
		public void PreCellChangeFromEdit(int param0, int param1, ref object param2)
		{
			if(m_PreCellChangeFromEditDelegate != null)
			{
				m_PreCellChangeFromEditDelegate(param0, param1, ref param2);
				return;
			}
		}

		public void PostCellChangeFromEdit(int param0, int param1, string param2)
		{
			if(m_PostCellChangeFromEditDelegate != null)
			{
				m_PostCellChangeFromEditDelegate(param0, param1, param2);
				return;
			}
		}

		public void WorksheetActivated(short param0)
		{
			if(m_WorksheetActivatedDelegate != null)
			{
				m_WorksheetActivatedDelegate(param0);
				return;
			}
		}

		public void WorksheetDeactivated(short param0)
		{
			if(m_WorksheetDeactivatedDelegate != null)
			{
				m_WorksheetDeactivatedDelegate(param0);
				return;
			}
		}

		public void StatusChange(string param0, int param1)
		{
			if(m_StatusChangeDelegate != null)
			{
				m_StatusChangeDelegate(param0, param1);
				return;
			}
		}

		public void ObjectDelete(WorksheetObject param0, DrawObject param1)
		{
			if(m_ObjectDeleteDelegate != null)
			{
				m_ObjectDeleteDelegate(param0, param1);
				return;
			}
		}

		public void ObjectCreate(WorksheetObject param0, DrawObject param1)
		{
			if(m_ObjectCreateDelegate != null)
			{
				m_ObjectCreateDelegate(param0, param1);
				return;
			}
		}

		/// <summary>
		/// The widest forwarding signature here: four arguments, all passed by value and handed on
		/// in the same order.
		/// </summary>
		public void ObjectEvent(WorksheetObject param0, DrawObject param1, int param2, object param3)
		{
			if(m_ObjectEventDelegate != null)
			{
				m_ObjectEventDelegate(param0, param1, param2, param3);
				return;
			}
		}

		public void ObjectCopy(WorksheetObject param0, DrawObject param1)
		{
			if(m_ObjectCopyDelegate != null)
			{
				m_ObjectCopyDelegate(param0, param1);
				return;
			}
		}

		public void ObjectLoad(WorksheetObject param0, DrawObject param1)
		{
			if(m_ObjectLoadDelegate != null)
			{
				m_ObjectLoadDelegate(param0, param1);
				return;
			}
		}

		public void ObjectPropertyChanged(WorksheetObject param0, DrawObject param1)
		{
			if(m_ObjectPropertyChangedDelegate != null)
			{
				m_ObjectPropertyChangedDelegate(param0, param1);
				return;
			}
		}

		/// <summary>
		/// Parameterless forwards like this one carry no data, so the handler learns only that the
		/// call happened. EndPreview below works the same way.
		/// </summary>
		public void StartPreview()
		{
			if(m_StartPreviewDelegate != null)
			{
				m_StartPreviewDelegate();
				return;
			}
		}

		public void EndPreview()
		{
			if(m_EndPreviewDelegate != null)
			{
				m_EndPreviewDelegate();
				return;
			}
		}

		/// <summary>
		/// Internal, so only code in this assembly can create the sink. It starts with every
		/// handler empty, which means every incoming call is ignored until a field is assigned.
		/// </summary>
		internal IAdaptEvents_SinkHelper()
		{
			// Zero is the value the cookie keeps until outside code writes another.
			m_dwCookie = 0;
			m_RecalcObjectsDelegate = null;
			m_ChangeReportDelegate = null;
			m_OnCalcErrorDelegate = null;
			m_OnChangeObjectNameDelegate = null;
			m_ObjectUndeleteDelegate = null;
			m_ObjectPastedDelegate = null;
			m_StartDrillDownDelegate = null;
			m_EndDrillDownDelegate = null;
			m_PrePageSetupDelegate = null;
			m_GridClickDelegate = null;
			m_ListObjectSelectDelegate = null;
			m_ListObjectDeSelectDelegate = null;
			m_ActionExecutingDelegate = null;
			m_OnScrollDelegate = null;
			m_OnPickListSelectionChangeDelegate = null;
			m_ActionExecutedDelegate = null;
			m_PreWriteBackDelegate = null;
			m_PostWriteBackDelegate = null;
			m_GetHtmlExportDelegate = null;
			m_BeforePrintDelegate = null;
			m_OpenDialogDelegate = null;
			m_CloseDialogDelegate = null;
			m_PrepareOpenDialogDelegate = null;
			m_ModfiedChangedDelegate = null;
			m_GetPdfExportDelegate = null;
			m_JumpExecutingDelegate = null;
			m_SuspendScriptingDelegate = null;
			m_ClickDelegate = null;
			m_DblClickDelegate = null;
			m_KeyDownDelegate = null;
			m_KeyUpDelegate = null;
			m_MouseDownDelegate = null;
			m_MouseMoveDelegate = null;
			m_MouseUpDelegate = null;
			m_ReadyStateChangeDelegate = null;
			m_CancelEditDelegate = null;
			m_StartEditDelegate = null;
			m_EndEditDelegate = null;
			m_SelectionChangeDelegate = null;
			m_StartRecalcDelegate = null;
			m_EndRecalcDelegate = null;
			m_DeleteDelegate = null;
			m_PreCellChangeFromEditDelegate = null;
			m_PostCellChangeFromEditDelegate = null;
			m_WorksheetActivatedDelegate = null;
			m_WorksheetDeactivatedDelegate = null;
			m_StatusChangeDelegate = null;
			m_ObjectDeleteDelegate = null;
			m_ObjectCreateDelegate = null;
			m_ObjectEventDelegate = null;
			m_ObjectCopyDelegate = null;
			m_ObjectLoadDelegate = null;
			m_ObjectPropertyChangedDelegate = null;
			m_StartPreviewDelegate = null;
			m_EndPreviewDelegate = null;
		}
	}
}
