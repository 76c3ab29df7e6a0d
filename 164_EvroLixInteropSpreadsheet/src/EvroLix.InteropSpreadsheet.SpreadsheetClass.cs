/*
 * Exposes a COM spreadsheet control to .NET as a runtime-callable wrapper: SpreadsheetClass has no
 * managed code, and every event and method is extern, so the runtime forwards each call to the COM
 * object whose class GUID is given below. Callers create it with new, call methods through the
 * IAdapt and Spreadsheet interfaces it implements, and get notifications by subscribing to the
 * IAdaptEvents_Event events, which the runtime connects to the COM source interface IAdaptEvents.
 * Arguments cross the boundary as COM types: strings as BSTRs, object parameters as VARIANTs, and
 * results as typed interfaces or late-bound IDispatch references. No state is kept on the managed
 * side.
 */
namespace EvroLix.InteropSpreadsheet
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with ClassInterfaceType.None means no class interface is produced, so members are
    /// reached through the implemented interfaces. Constructing the class activates the coclass
    /// with this GUID and throws a COMException if it is not registered. The type-library flags
    /// mark it as creatable, licensed and a control, and a licensed coclass can refuse creation
    /// when no license is available. ComSourceInterfaces names IAdaptEvents as the outgoing
    /// interface that the events below are bound to.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl), Guid("5C2078FA-CCBC-4D75-8E9E-BC94F28F9EEA"), ComSourceInterfaces(typeof(IAdaptEvents))]
    public class SpreadsheetClass : IAdapt, Spreadsheet, IAdaptEvents_Event
    {
        /// <summary>
        /// Each event is a virtual extern whose add and remove accessors are supplied by the
        /// runtime. Adding a handler connects a sink to the control's IAdaptEvents connection
        /// point, and the COM object then decides when to raise it. The meaning of handler
        /// arguments comes from the delegate types, not from these declarations.
        /// </summary>
        public virtual extern event IAdaptEvents_RecalcObjectsEventHandler RecalcObjects;
        public virtual extern event IAdaptEvents_ChangeReportEventHandler ChangeReport;
        public virtual extern event IAdaptEvents_OnCalcErrorEventHandler OnCalcError;
        public virtual extern event IAdaptEvents_OnChangeObjectNameEventHandler OnChangeObjectName;
        public virtual extern event IAdaptEvents_ObjectUndeleteEventHandler ObjectUndelete;
        public virtual extern event IAdaptEvents_ObjectPastedEventHandler ObjectPasted;
        public virtual extern event IAdaptEvents_StartDrillDownEventHandler StartDrillDown;
        public virtual extern event IAdaptEvents_EndDrillDownEventHandler EndDrillDown;
        public virtual extern event IAdaptEvents_PrePageSetupEventHandler PrePageSetup;
        public virtual extern event IAdaptEvents_GridClickEventHandler GridClick;
        public virtual extern event IAdaptEvents_ListObjectSelectEventHandler ListObjectSelect;
        public virtual extern event IAdaptEvents_ListObjectDeSelectEventHandler ListObjectDeSelect;
        public virtual extern event IAdaptEvents_ActionExecutingEventHandler ActionExecuting;
        public virtual extern event IAdaptEvents_OnScrollEventHandler OnScroll;
        public virtual extern event IAdaptEvents_OnPickListSelectionChangeEventHandler OnPickListSelectionChange;
        public virtual extern event IAdaptEvents_ActionExecutedEventHandler ActionExecuted;
        public virtual extern event IAdaptEvents_PreWriteBackEventHandler PreWriteBack;
        public virtual extern event IAdaptEvents_PostWriteBackEventHandler PostWriteBack;
        public virtual extern event IAdaptEvents_GetHtmlExportEventHandler GetHtmlExport;
        public virtual extern event IAdaptEvents_BeforePrintEventHandler BeforePrint;
        public virtual extern event IAdaptEvents_OpenDialogEventHandler OpenDialog;
        public virtual extern event IAdaptEvents_CloseDialogEventHandler CloseDialog;
        public virtual extern event IAdaptEvents_PrepareOpenDialogEventHandler PrepareOpenDialog;
        public virtual extern event IAdaptEvents_ModfiedChangedEventHandler ModfiedChanged;
        public virtual extern event IAdaptEvents_GetPdfExportEventHandler GetPdfExport;
        public virtual extern event IAdaptEvents_JumpExecutingEventHandler JumpExecuting;
        public virtual extern event IAdaptEvents_SuspendScriptingEventHandler SuspendScripting;
        public virtual extern event IAdaptEvents_ClickEventHandler Click;
        public virtual extern event IAdaptEvents_DblClickEventHandler DblClick;
        public virtual extern event IAdaptEvents_KeyDownEventHandler KeyDown;
        public virtual extern event IAdaptEvents_KeyUpEventHandler KeyUp;
        public virtual extern event IAdaptEvents_MouseDownEventHandler MouseDown;
        public virtual extern event IAdaptEvents_MouseMoveEventHandler MouseMove;
        public virtual extern event IAdaptEvents_MouseUpEventHandler MouseUp;
        public virtual extern event IAdaptEvents_ReadyStateChangeEventHandler ReadyStateChange;
        public virtual extern event IAdaptEvents_CancelEditEventHandler CancelEdit;
        public virtual extern event IAdaptEvents_StartEditEventHandler StartEdit;
        public virtual extern event IAdaptEvents_EndEditEventHandler EndEdit;
        public virtual extern event IAdaptEvents_SelectionChangeEventHandler SelectionChange;
        public virtual extern event IAdaptEvents_StartRecalcEventHandler StartRecalc;
        public virtual extern event IAdaptEvents_EndRecalcEventHandler EndRecalc;
        public virtual extern event IAdaptEvents_DeleteEventHandler Delete;
        public virtual extern event IAdaptEvents_PreCellChangeFromEditEventHandler PreCellChangeFromEdit;
        public virtual extern event IAdaptEvents_PostCellChangeFromEditEventHandler PostCellChangeFromEdit;
        public virtual extern event IAdaptEvents_WorksheetActivatedEventHandler WorksheetActivated;
        public virtual extern event IAdaptEvents_WorksheetDeactivatedEventHandler WorksheetDeactivated;
        public virtual extern event IAdaptEvents_StatusChangeEventHandler StatusChange;
        public virtual extern event IAdaptEvents_ObjectDeleteEventHandler ObjectDelete;
        public virtual extern event IAdaptEvents_ObjectCreateEventHandler ObjectCreate;
        public virtual extern event IAdaptEvents_ObjectEventEventHandler ObjectEvent;
        public virtual extern event IAdaptEvents_ObjectCopyEventHandler ObjectCopy;
        public virtual extern event IAdaptEvents_ObjectLoadEventHandler ObjectLoad;
        public virtual extern event IAdaptEvents_ObjectPropertyChangedEventHandler ObjectPropertyChanged;
        public virtual extern event IAdaptEvents_StartPreviewEventHandler StartPreview;
        public virtual extern event IAdaptEvents_EndPreviewEventHandler EndPreview;

        /// <summary>
        /// DispIds identify members for late-bound IDispatch calls and must stay unique and match
        /// the control's type library, or calls reach a different COM member. FHidden only hides a
        /// member from type browsers; it can still be called. Item is a VARIANT that may be
        /// omitted, in which case C# passes Type.Missing, which marshals as a missing-parameter
        /// VARIANT. The result is late-bound IDispatch, so it is used through dynamic or a cast.
        /// </summary>
        [DispId(0x20005), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Worksheets([MarshalAs(UnmanagedType.Struct), Optional] object Item);
        /// <summary>
        /// Returns a typed COM interface. As with the other Dialog accessors, each call crosses
        /// into the COM object, and the reference it returns can be released with
        /// Marshal.ReleaseComObject when cleanup must be deterministic.
        /// </summary>
        [DispId(0x20006), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DialogZoom DialogZoom();
        /// <summary>
        /// The count is computed by the control on every call; nothing is cached in this wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x20007)]
        public virtual extern int GetPrintPageCount();
        [DispId(0x20008), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void ClosePrintPreview(int Action);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x20009)]
        public virtual extern void RemoveToolBarButtonGroups(bool bInsertVisible, bool bPagesVisible, bool bPageLayoutVisible, bool bPrintButtonVisible);
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x2000a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetSession(int lpSession, uint Id);
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2000b)]
        public virtual extern uint GetEngineID();
        [DispId(0x2000c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern byte GetPageID();
        /// <summary>
        /// The variable name and the result cross as BSTRs. A null name is marshalled as a null
        /// BSTR, and a null BSTR returned by the control arrives as null, so callers test for both
        /// null and empty.
        /// </summary>
        [DispId(0x2000d), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetReportVariableValue([MarshalAs(UnmanagedType.BStr)] string variableName);
        /// <summary>
        /// Takes the same variableName as GetReportVariableValue. Value is also a BSTR, so null and
        /// an empty string reach the control as different values.
        /// </summary>
        [DispId(0x2000e), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetReportVariableValue([MarshalAs(UnmanagedType.BStr)] string variableName, [MarshalAs(UnmanagedType.BStr)] string Value);
        /// <summary>
        /// DialogSheet through DialogDeleteContents follow one pattern: no arguments, a typed
        /// interface result, and DispIds numbered in sequence from 0x10001. Any new accessor needs
        /// an unused DispId that agrees with the type library.
        /// </summary>
        [DispId(0x10001), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DialogSheet DialogSheet();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10002)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DialogRows DialogRows();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10003), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DialogColumns DialogColumns();
        [DispId(0x10004), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DialogCells DialogCells();
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10005)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DialogInsertCells DialogInsertCells();
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10006), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DialogInsertFunction DialogInsertFunction();
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10007)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DialogInsertNote DialogInsertNote();
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10008), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DialogAutoFill DialogAutoFill();
        [DispId(0x10009), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DialogAutoFormat DialogAutoFormat();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1000a), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DialogDeleteCells DialogDeleteCells();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1000b), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DialogDeleteContents DialogDeleteContents();
        /// <summary>
        /// IndexOrName is a VARIANT, so an integer or a string passes through unchanged. Which
        /// kinds the control accepts, and how it handles an omitted argument, is decided by the
        /// control.
        /// </summary>
        [DispId(0x1000c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Styles Styles([Optional, MarshalAs(UnmanagedType.Struct)] object IndexOrName);
        /// <summary>
        /// Column comes before Row here and in GetCell, DoActionInCell and RenderSparklineToFile,
        /// so SetCell(3, 1, v) passes Column 3 and Row 1. Swapping them still compiles because both
        /// are int. The bool return is marshalled from a COM VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(7)]
        public virtual extern bool SetCell(int Column, int Row, [MarshalAs(UnmanagedType.BStr)] string Value);
        /// <summary>
        /// Returns the cell content as a string. A null BSTR from the control becomes null, so a
        /// non-null result is not guaranteed.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCell(int Column, int Row);
        [DispId(9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool SetColumnWidth(int Column, int Width);
        [DispId(10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool SetRowHeight(int Row, int Height);
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool SetRowTitle(int Row, [MarshalAs(UnmanagedType.BStr)] string Title);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(12), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern bool SetColumnTitle(int Column, [MarshalAs(UnmanagedType.BStr)] string Title);
        /// <summary>
        /// The bounds go in Left, Top, Right, Bottom order, which is not the Column, Row order of
        /// SetCell. GetRange(1, 2, 4, 10) passes Left 1, Top 2, Right 4 and Bottom 10. The result
        /// is late-bound IDispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(13)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object GetRange(int Left, int Top, int Right, int Bottom);
        /// <summary>
        /// FileFormat is a plain int passed straight through. The COM object opens the file itself,
        /// so path resolution and failures are handled by the control and surface here only as the
        /// bool result or a COMException. Load below works the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(14), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern bool Save([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);
        [DispId(15), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool Load([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AdaptOlap GetOlap();
        /// <summary>
        /// ShowFormatBar and the other Show methods each take one bool, marshalled as VARIANT_BOOL.
        /// </summary>
        [DispId(0x11), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void ShowFormatBar(bool Show);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x12), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void ShowEditBar(bool Show);
        [DispId(0x13), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool PrintPreview();
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(20), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void ShowDrawingBar(bool Show);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x15)]
        public virtual extern void ShowObjectBar(bool Show);
        /// <summary>
        /// Definition and DesignMode are required. bReturnOldFashionedDefinition is a VARIANT that
        /// can be omitted and then arrives as a missing parameter. The returned BSTR may be null.
        /// </summary>
        [DispId(0x16), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string PickListManager([MarshalAs(UnmanagedType.BStr)] string Definition, bool DesignMode, [Optional, MarshalAs(UnmanagedType.Struct)] object bReturnOldFashionedDefinition);
        [DispId(0x17), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool DoActionInCell(int Column, int Row);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x18)]
        public virtual extern void JumpToReport([MarshalAs(UnmanagedType.BStr)] string ReportName);
        /// <summary>
        /// Both flags are VARIANTs rather than bools, so each can be left out on its own; C# fills
        /// an omitted one with Type.Missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x19)]
        public virtual extern bool RecalcReport([Optional, MarshalAs(UnmanagedType.Struct)] object PreserveDrillState, [Optional, MarshalAs(UnmanagedType.Struct)] object RecalcListViews);
        [DispId(0x6a), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void EnableEditBar(bool fEnable);
        [DispId(0x6d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void ShowInfoMessagesFormatStore(int fShowMessage);
        /// <summary>
        /// Color is an OLE_COLOR laid out as 0x00BBGGRR for RGB values, so pure red is 0x000000FF
        /// and pure blue is 0x00FF0000. Under OLE_COLOR rules, a value with the high byte set is
        /// read as a system color index instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(110)]
        public virtual extern void SetColorTableColor(int Index, [ComAliasName("stdole.OLE_COLOR")] uint Color);
        /// <summary>
        /// Returns the entry at Index in the same OLE_COLOR layout. After a cast to int,
        /// ColorTranslator.FromOle converts it to a System.Drawing color.
        /// </summary>
        [DispId(0x6f), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: ComAliasName("stdole.OLE_COLOR")]
        public virtual extern uint GetColorTableColor(int Index);
        /// <summary>
        /// The control reads the file named by the BSTR, and only the bool result reports back.
        /// ExportColorTable below passes its file name the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x70)]
        public virtual extern bool ImportColorTable([MarshalAs(UnmanagedType.BStr)] string FileName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x71)]
        public virtual extern bool ExportColorTable([MarshalAs(UnmanagedType.BStr)] string FileName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x76), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void DestroyReport();
        /// <summary>
        /// newValues is passed as a VARIANT, so the control interprets whatever shape the caller
        /// supplies. The BSTR result may be null.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(120)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ExecuteWriteBack([MarshalAs(UnmanagedType.Struct)] object newValues);
        /// <summary>
        /// There are eight BSTR strings and then six ints, each in a fixed position. A swapped pair
        /// such as sDate and sTime, or iDigits and iCurrency, compiles and marshals without error
        /// and shows up only in how the control behaves. iClientTimeShift is a double.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x79), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void SetNewIntlSettings([MarshalAs(UnmanagedType.BStr)] string sDecimal, [MarshalAs(UnmanagedType.BStr)] string sDate, [MarshalAs(UnmanagedType.BStr)] string sTime, [MarshalAs(UnmanagedType.BStr)] string sList, [MarshalAs(UnmanagedType.BStr)] string sThousand, [MarshalAs(UnmanagedType.BStr)] string sShortDate, [MarshalAs(UnmanagedType.BStr)] string sLanguage, [MarshalAs(UnmanagedType.BStr)] string sCurrency, int bLzero, int bTLzero, int iDigits, int iCurrency, int iTime, int iMeasure, double iClientTimeShift);
        [DispId(0x7b), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetMainWnd(int hWnd);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x7e)]
        public virtual extern bool PrintFolder([MarshalAs(UnmanagedType.BStr)] string FolderGuid, bool ShowWizard);
        [DispId(0x81), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void RecalcReportAfterWriteback();
        [DispId(130), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void ShowSplasher();
        /// <summary>
        /// Returns a BSTR and also writes an int through piToken. ExecuteAction and FinishAction
        /// each take an int iToken, and the wrapper stores no token, so the caller must keep that
        /// value and pass it along.
        /// </summary>
        [DispId(0x83), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string StartAction([MarshalAs(UnmanagedType.BStr)] string strSourceObject, int lColumn, int lRow, int iTrigger, out int piToken);
        /// <summary>
        /// iToken and iIndex are passed unchanged as ints. The BSTR result may be null.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x84)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ExecuteAction(int iToken, int iIndex);
        /// <summary>
        /// sParams is sent as a BSTR together with the token, so null and empty reach the control
        /// as different values.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x85)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string FinishAction(int iToken, [MarshalAs(UnmanagedType.BStr)] string sParams);
        /// <summary>
        /// The arguments are the drag column, the row in second position, the drop column and the
        /// drop row. ExecuteDragDropAction(2, 3, 5, 7) passes column 2 and row 3 as the source and
        /// column 5 and row 7 as the target.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x86), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ExecuteDragDropAction(int lDragColumn, int lDrawRow, int lDropColumn, int lDropRow);
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x87)]
        public virtual extern void SelectReportObject([MarshalAs(UnmanagedType.BStr)] string sName);
        /// <summary>
        /// The exported data comes back through the out BSTR psOutputData, not through the return
        /// value, and it may be null. The bool result is returned separately.
        /// </summary>
        [DispId(0x88), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool ExportReport(int iFormat, [MarshalAs(UnmanagedType.BStr)] out string psOutputData);
        [DispId(0x89), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetOpenDialogParameters(int lActionParameters);
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x8a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool HandleCommand(int lCommand);
        /// <summary>
        /// Six values come back through out parameters, so the caller must declare all six
        /// variables even if it needs only one. pbCheck is an int rather than a bool, and psText is
        /// a BSTR that may be null.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x8b), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void UpdateCommand(int lCommand, out bool pbEnable, out int pbCheck, [MarshalAs(UnmanagedType.BStr)] out string psText, out bool pbEnable_changed, out bool pbCheck_changed, out bool pbText_changed);
        [DispId(0x8e), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void RenderSparklineToFile(int Column, int Row, [MarshalAs(UnmanagedType.BStr)] string FileName);
        /// <summary>
        /// Returns a VARIANT converted to object. Its runtime type depends on what the control puts
        /// in it, so check the type before casting.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x90)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetPickListMembers([MarshalAs(UnmanagedType.BStr)] string ListName);
        /// <summary>
        /// Members is a VARIANT for the control to interpret. The result is a signed byte, not a
        /// bool, so compare it as a number.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x91)]
        public virtual extern sbyte SetPickListMembers([MarshalAs(UnmanagedType.BStr)] string ListName, [MarshalAs(UnmanagedType.Struct)] object Members);
    }
}
