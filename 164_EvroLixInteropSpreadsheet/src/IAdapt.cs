/*
 * Declares a late-bound COM dispatch interface that lets managed code drive a spreadsheet
 * component. Through it, code reads and writes cells, sizes rows and columns, loads and saves
 * files, recalculates and exports reports, manages a color table and pick lists, and runs cell
 * actions. The runtime supplies every method body: each call becomes an IDispatch invocation keyed
 * by the member's DispId, and the COM object behind the interface does the work. Strings cross as
 * BSTRs, and object parameters marked Struct cross as VARIANTs. The action members share an
 * integer token that StartAction returns and ExecuteAction and FinishAction take back.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet;

/// <summary>
/// ComImport together with the Guid binds this declaration to an existing COM interface, so the
/// Guid must match the server's interface identifier or casting a COM object to IAdapt fails.
/// Because the interface is dispatch-only, the order of members here does not matter; only each
/// DispId does.
/// </summary>
[ComImport]
[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
[Guid("586587AE-33D2-4586-B5DB-9AE43131F3EC")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
public interface IAdapt
{
    /// <summary>
    /// Item is an optional VARIANT, and leaving it out sends a missing-argument VARIANT rather than
    /// null. The result is a bare IDispatch object, so its members are only resolved at run time.
    /// </summary>
    [DispId(131077)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Worksheets([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

    /// <summary>
    /// Returns a typed interface pointer rather than IDispatch, so calls on the result are checked
    /// at compile time. FHidden only hides the member from type library browsers and does not stop
    /// calls.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(131078)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DialogZoom DialogZoom();

    /// <summary>
    /// The page count comes straight back from the server as the call's int result, with no
    /// conversion on the managed side.
    /// </summary>
    [DispId(131079)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    int GetPrintPageCount();

    /// <summary>
    /// Action is passed through as a plain int, and no managed enum restricts which values may be
    /// sent.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(131080)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void ClosePrintPreview(int Action);

    /// <summary>
    /// Dispatch passes arguments by position, so swapping two of these four bools still compiles
    /// but toggles the wrong toolbar group.
    /// </summary>
    [DispId(131081)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void RemoveToolBarButtonGroups(bool bInsertVisible, bool bPagesVisible, bool bPageLayoutVisible, bool bPrintButtonVisible);

    /// <summary>
    /// Both values travel as plain integers, with lpSession sent as a 32-bit int and Id as an
    /// unsigned 32-bit value.
    /// </summary>
    [DispId(131082)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void SetSession(int lpSession, uint Id);

    /// <summary>
    /// Unsigned result; compare it as uint to avoid sign surprises when it exceeds int.MaxValue.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(131083)]
    uint GetEngineID();

    /// <summary>
    /// The result is a single byte, so its range is 0 to 255.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(131084)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    byte GetPageID();

    /// <summary>
    /// Reads a named report variable as a BSTR; pairs with SetReportVariableValue, which writes by
    /// the same name.
    /// </summary>
    [DispId(131085)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetReportVariableValue([MarshalAs(UnmanagedType.BStr)] string variableName);

    /// <summary>
    /// Both the name and the new value are sent as BSTRs, in that order.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(131086)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void SetReportVariableValue([MarshalAs(UnmanagedType.BStr)] string variableName, [MarshalAs(UnmanagedType.BStr)] string Value);

    /// <summary>
    /// This getter, like the other Dialog members below it, returns a typed interface, so a wrong
    /// member name on the result is caught at compile time, unlike with Worksheets.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(65537)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DialogSheet DialogSheet();

    /// <summary>
    /// Takes no arguments and returns the typed interface pointer for the rows dialog.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(65538)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DialogRows DialogRows();

    /// <summary>
    /// Takes no arguments and returns the typed interface pointer for the columns dialog.
    /// </summary>
    [DispId(65539)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DialogColumns DialogColumns();

    /// <summary>
    /// Takes no arguments and returns the typed interface pointer for the cells dialog.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(65540)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DialogCells DialogCells();

    /// <summary>
    /// Takes no arguments and returns the typed interface pointer for the insert-cells dialog.
    /// </summary>
    [DispId(65541)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DialogInsertCells DialogInsertCells();

    /// <summary>
    /// Takes no arguments and returns the typed interface pointer for the insert-function dialog.
    /// </summary>
    [DispId(65542)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DialogInsertFunction DialogInsertFunction();

    /// <summary>
    /// Takes no arguments and returns the typed interface pointer for the insert-note dialog.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(65543)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DialogInsertNote DialogInsertNote();

    /// <summary>
    /// Takes no arguments and returns the typed interface pointer for the auto-fill dialog.
    /// </summary>
    [DispId(65544)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DialogAutoFill DialogAutoFill();

    /// <summary>
    /// Takes no arguments and returns the typed interface pointer for the auto-format dialog.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(65545)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DialogAutoFormat DialogAutoFormat();

    /// <summary>
    /// Takes no arguments and returns the typed interface pointer for the delete-cells dialog.
    /// </summary>
    [DispId(65546)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DialogDeleteCells DialogDeleteCells();

    /// <summary>
    /// Takes no arguments and returns the typed interface pointer for the delete-contents dialog.
    /// </summary>
    [DispId(65547)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DialogDeleteContents DialogDeleteContents();

    /// <summary>
    /// Because IndexOrName is a VARIANT, it can carry either a number or a string. Omitting it
    /// sends a missing-argument VARIANT, and the server decides what that selects.
    /// </summary>
    [DispId(65548)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Interface)]
    Styles Styles([Optional][MarshalAs(UnmanagedType.Struct)] object IndexOrName);

    /// <summary>
    /// Column comes before Row, so setting the cell at column 3, row 5 is SetCell(3, 5, value).
    /// Success comes back as a bool rather than an exception.
    /// </summary>
    [DispId(7)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    bool SetCell(int Column, int Row, [MarshalAs(UnmanagedType.BStr)] string Value);

    /// <summary>
    /// Uses the same column-then-row order as SetCell, so reading back what SetCell(3, 5, v) wrote
    /// is GetCell(3, 5).
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(8)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetCell(int Column, int Row);

    /// <summary>
    /// Reports success as a bool, so callers must check the return value because a refused width
    /// does not throw.
    /// </summary>
    [DispId(9)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    bool SetColumnWidth(int Column, int Width);

    /// <summary>
    /// Like SetColumnWidth, a refused height is reported through the bool result rather than by
    /// throwing.
    /// </summary>
    [DispId(10)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    bool SetRowHeight(int Row, int Height);

    /// <summary>
    /// Row index first, then the title text as a BSTR; the result signals success.
    /// </summary>
    [DispId(11)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    bool SetRowTitle(int Row, [MarshalAs(UnmanagedType.BStr)] string Title);

    /// <summary>
    /// Column index first, then the title text as a BSTR; mirrors SetRowTitle.
    /// </summary>
    [DispId(12)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    bool SetColumnTitle(int Column, [MarshalAs(UnmanagedType.BStr)] string Title);

    /// <summary>
    /// The four bounds follow the same column-first convention: Left and Right are columns, and Top
    /// and Bottom are rows. The range comes back as a late-bound IDispatch object.
    /// </summary>
    [DispId(13)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object GetRange(int Left, int Top, int Right, int Bottom);

    /// <summary>
    /// FileFormat is a raw int passed through unchanged, and the outcome is only the bool result.
    /// </summary>
    [DispId(14)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    bool Save([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);

    /// <summary>
    /// Mirrors Save, taking the same file name and format arguments and returning a bool.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(15)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    bool Load([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);

    /// <summary>
    /// Returns a typed interface for the OLAP side of the component.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(16)]
    [return: MarshalAs(UnmanagedType.Interface)]
    AdaptOlap GetOlap();

    /// <summary>
    /// Each Show*Bar member takes one bool and returns nothing, so the caller gets no confirmation
    /// that the bar changed.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(17)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void ShowFormatBar(bool Show);

    /// <summary>
    /// Same pattern as ShowFormatBar: one bool in and no result back.
    /// </summary>
    [DispId(18)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void ShowEditBar(bool Show);

    /// <summary>
    /// Opens the preview and reports success as a bool; ClosePrintPreview and GetPrintPageCount are
    /// the related members above.
    /// </summary>
    [DispId(19)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    bool PrintPreview();

    /// <summary>
    /// Same pattern as ShowFormatBar: one bool in and no result back.
    /// </summary>
    [DispId(20)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void ShowDrawingBar(bool Show);

    /// <summary>
    /// Same pattern as ShowFormatBar: one bool in and no result back.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(21)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void ShowObjectBar(bool Show);

    /// <summary>
    /// Definition goes in and a BSTR comes back. The third argument is an optional VARIANT, and
    /// omitting it sends a missing-argument VARIANT.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.BStr)]
    [DispId(22)]
    string PickListManager([MarshalAs(UnmanagedType.BStr)] string Definition, bool DesignMode, [Optional][MarshalAs(UnmanagedType.Struct)] object bReturnOldFashionedDefinition);

    /// <summary>
    /// Takes a column-first cell position, as SetCell does, and reports success as a bool.
    /// </summary>
    [DispId(23)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    bool DoActionInCell(int Column, int Row);

    /// <summary>
    /// The report is chosen by its name as a BSTR, and the call returns nothing.
    /// </summary>
    [DispId(24)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void JumpToReport([MarshalAs(UnmanagedType.BStr)] string ReportName);

    /// <summary>
    /// Both flags are optional VARIANTs, so RecalcReport() with no arguments is valid and leaves
    /// each choice to the server.
    /// </summary>
    [DispId(25)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    bool RecalcReport([Optional][MarshalAs(UnmanagedType.Struct)] object PreserveDrillState, [Optional][MarshalAs(UnmanagedType.Struct)] object RecalcListViews);

    /// <summary>
    /// Takes a bool rather than the int flag that ShowInfoMessagesFormatStore uses.
    /// </summary>
    [DispId(106)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void EnableEditBar(bool fEnable);

    /// <summary>
    /// The flag is an int here, not a bool, so any integer value is passed through.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(109)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void ShowInfoMessagesFormatStore(int fShowMessage);

    /// <summary>
    /// The ComAliasName marks the uint as an OLE_COLOR. Index selects the table slot, and
    /// GetColorTableColor reads the same slot back.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(110)]
    void SetColorTableColor(int Index, [ComAliasName("stdole.OLE_COLOR")] uint Color);

    /// <summary>
    /// Returns the OLE_COLOR stored at Index as a uint.
    /// </summary>
    [DispId(111)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: ComAliasName("stdole.OLE_COLOR")]
    uint GetColorTableColor(int Index);

    /// <summary>
    /// Reads the color table from the named file and reports the outcome as a bool.
    /// </summary>
    [DispId(112)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    bool ImportColorTable([MarshalAs(UnmanagedType.BStr)] string FileName);

    /// <summary>
    /// Writes the color table to the named file and reports the outcome as a bool.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(113)]
    bool ExportColorTable([MarshalAs(UnmanagedType.BStr)] string FileName);

    /// <summary>
    /// Takes no arguments and returns nothing, so the caller gets no success signal.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(118)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void DestroyReport();

    /// <summary>
    /// newValues is marshalled as a single VARIANT, so whatever object is passed must be
    /// convertible to one. The result comes back as a BSTR.
    /// </summary>
    [DispId(120)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string ExecuteWriteBack([MarshalAs(UnmanagedType.Struct)] object newValues);

    /// <summary>
    /// All fifteen arguments are positional, so they must be supplied in exactly this order. The
    /// last one is a double while the others are strings or ints.
    /// </summary>
    [DispId(121)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    void SetNewIntlSettings([MarshalAs(UnmanagedType.BStr)] string sDecimal, [MarshalAs(UnmanagedType.BStr)] string sDate, [MarshalAs(UnmanagedType.BStr)] string sTime, [MarshalAs(UnmanagedType.BStr)] string sList, [MarshalAs(UnmanagedType.BStr)] string sThousand, [MarshalAs(UnmanagedType.BStr)] string sShortDate, [MarshalAs(UnmanagedType.BStr)] string sLanguage, [MarshalAs(UnmanagedType.BStr)] string sCurrency, int bLzero, int bTLzero, int iDigits, int iCurrency, int iTime, int iMeasure, double iClientTimeShift);

    /// <summary>
    /// The window handle is sent as a 32-bit int.
    /// </summary>
    [DispId(123)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void SetMainWnd(int hWnd);

    [DispId(126)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    bool PrintFolder([MarshalAs(UnmanagedType.BStr)] string FolderGuid, bool ShowWizard);

    /// <summary>
    /// Takes no arguments and returns nothing, so the caller gets no success signal.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(129)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void RecalcReportAfterWriteback();

    /// <summary>
    /// Takes no arguments and returns nothing.
    /// </summary>
    [DispId(130)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    void ShowSplasher();

    /// <summary>
    /// Besides its BSTR result, this writes an integer token into piToken. That token is the value
    /// ExecuteAction and FinishAction take as iToken.
    /// </summary>
    [DispId(131)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string StartAction([MarshalAs(UnmanagedType.BStr)] string strSourceObject, int lColumn, int lRow, int iTrigger, out int piToken);

    /// <summary>
    /// iToken is the value StartAction wrote to piToken, and iIndex is a plain int chosen by the
    /// caller.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(132)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string ExecuteAction(int iToken, int iIndex);

    /// <summary>
    /// Takes the same token as ExecuteAction plus a BSTR of parameters, and returns a BSTR.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(133)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string FinishAction(int iToken, [MarshalAs(UnmanagedType.BStr)] string sParams);

    /// <summary>
    /// Takes the dragged cell, then the drop cell, each given column first.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [DispId(134)]
    [return: MarshalAs(UnmanagedType.BStr)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    string ExecuteDragDropAction(int lDragColumn, int lDrawRow, int lDropColumn, int lDropRow);

    /// <summary>
    /// Selects the object by its name as a BSTR and returns nothing.
    /// </summary>
    [DispId(135)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void SelectReportObject([MarshalAs(UnmanagedType.BStr)] string sName);

    /// <summary>
    /// The exported data arrives through the out BSTR, and the bool reports whether the export
    /// succeeded.
    /// </summary>
    [DispId(136)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    bool ExportReport(int iFormat, [MarshalAs(UnmanagedType.BStr)] out string psOutputData);

    /// <summary>
    /// The parameters are sent as a single int, and the call returns nothing.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(137)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void SetOpenDialogParameters(int lActionParameters);

    /// <summary>
    /// Takes a command id as an int and reports through the bool whether the command was handled.
    /// </summary>
    [DispId(138)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    bool HandleCommand(int lCommand);

    /// <summary>
    /// Takes the same command id as HandleCommand. The server fills three state values and three
    /// matching changed flags through out parameters, returned in the order enable, check, text.
    /// </summary>
    [DispId(139)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void UpdateCommand(int lCommand, out bool pbEnable, out int pbCheck, [MarshalAs(UnmanagedType.BStr)] out string psText, out bool pbEnable_changed, out bool pbCheck_changed, out bool pbText_changed);

    /// <summary>
    /// Takes a column-first cell position and a target file name, and returns nothing.
    /// </summary>
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [DispId(142)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    void RenderSparklineToFile(int Column, int Row, [MarshalAs(UnmanagedType.BStr)] string FileName);

    /// <summary>
    /// The members come back as a VARIANT, so the caller must inspect the runtime type of the
    /// returned object.
    /// </summary>
    [DispId(144)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object GetPickListMembers([MarshalAs(UnmanagedType.BStr)] string ListName);

    /// <summary>
    /// Members is sent as a single VARIANT, and the result comes back as a signed byte.
    /// </summary>
    [DispId(145)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    sbyte SetPickListMembers([MarshalAs(UnmanagedType.BStr)] string ListName, [MarshalAs(UnmanagedType.Struct)] object Members);
}
