/*
 * Declares a dispatch-only COM interface for driving a worksheet object that a COM server hosts.
 * The runtime routes every call to IDispatch::Invoke using the member's DispId, so the numeric ids
 * decide which server routine runs, not the member names or their order. Members either hand back
 * further COM objects (typed Range, Pane and Actions, or untyped IDispatch collections), run
 * actions that answer with a bool, or exchange plain values such as counts, strings and
 * coordinates. Some members take ref or out parameters, through which the server writes results
 * back into the caller's variables. The interface holds no managed state, so each call goes
 * straight to the underlying COM object.
 */
using System;
using System.Runtime.CompilerServices;
namespace EvroLix.InteropSpreadsheet
{
    using System.Runtime.InteropServices;
    /// <summary>
    /// ComImport means the runtime supplies the implementation, and InterfaceIsIDispatch makes
    /// every member bind by DispId at call time. The Guid is the interface id the runtime asks the
    /// COM object for when it is cast to this type, so it must match the server's. FHidden keeps
    /// the type out of type browsers, and FDispatchable marks it as callable through IDispatch.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [Guid("210A8649-7F55-4EE4-B1B4-D5384C9B2C47")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWorksheet
    {
        /// <summary>
        /// Both arguments travel as VARIANTs. A C# caller that leaves one out passes Type.Missing,
        /// which reaches the server as an absent argument, so Range(a) and Range(a, b) are both
        /// valid calls.
        /// </summary>
        [DispId(0x10006)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range Range([Optional] [MarshalAs(UnmanagedType.Struct)] object Param1,
            [Optional] [MarshalAs(UnmanagedType.Struct)] object Param2);

        /// <summary>
        /// Index is optional, so the same call works with or without it. The server alone decides
        /// what comes back in each case.
        /// </summary>
        [DispId(0x10007)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range Rows([Optional] [MarshalAs(UnmanagedType.Struct)] object Index);

        [DispId(0x10008)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range Columns([Optional] [MarshalAs(UnmanagedType.Struct)] object Index);

        /// <summary>
        /// Unlike Rows and Columns, this member takes no argument, so no index can be passed.
        /// </summary>
        [DispId(0x10009)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range Cells();

        /// <summary>
        /// The bool result is the only outcome the signature reports, so callers should check it
        /// rather than assume the call succeeded.
        /// </summary>
        [DispId(0x20019)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Activate();

        /// <summary>
        /// This and the other collection accessors below return a bare IDispatch object, not a
        /// typed interface. Callers need late binding or a cast to a matching interface. Item is
        /// forwarded as a VARIANT and becomes Type.Missing when left out.
        /// </summary>
        [DispId(0x2001a)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Arcs([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        /// <summary>
        /// Returns void, so it offers no success flag like Activate and Copy do.
        /// </summary>
        [DispId(0x2001b)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Delete();

        [DispId(0x2001c)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object DrawingObjects([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        [DispId(0x2001d)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Drawings([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        [DispId(0x2001e)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GroupObjects([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        [DispId(0x2001f)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Lines([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        [DispId(0x20020)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object OLEObjects([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        [DispId(0x20021)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Ovals([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        /// <summary>
        /// Item is optional here too. Omitting it sends Type.Missing, and the bool reports the
        /// server's answer.
        /// </summary>
        [DispId(0x20022)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Copy([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        [DispId(0x20023)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Pictures([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        [DispId(0x20024)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool PrintPreview();

        [DispId(0x20025)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Rectangles([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        /// <summary>
        /// Replace is an optional VARIANT. Calling Select() with no argument sends Type.Missing in
        /// its place.
        /// </summary>
        [DispId(0x20026)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Select([Optional][MarshalAs(UnmanagedType.Struct)] object Replace);

        [DispId(0x20027)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object TextBoxes([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        [DispId(0x20028)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Panes([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        /// <summary>
        /// Unlike its neighbours, Item carries no [Optional] attribute, so C# callers must always
        /// supply it. To send an absent argument, pass Type.Missing explicitly.
        /// </summary>
        [DispId(0x20029)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Move([MarshalAs(UnmanagedType.Struct)] object Item);

        /// <summary>
        /// Position is a required 32-bit int and Fix is an optional VARIANT. The four Split members
        /// share this exact shape and differ only in DispId, so calling the wrong one still
        /// compiles.
        /// </summary>
        [DispId(0x2002a)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SplitRow(int Position,
            [Optional] [MarshalAs(UnmanagedType.Struct)] object Fix);

        [DispId(0x2002b)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SplitVertical(int Position,
            [Optional] [MarshalAs(UnmanagedType.Struct)] object Fix);

        [DispId(0x2002c)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SplitHorizontal(int Position,
            [Optional] [MarshalAs(UnmanagedType.Struct)] object Fix);

        [DispId(0x2002d)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SplitColumn(int Position,
            [Optional] [MarshalAs(UnmanagedType.Struct)] object Fix);

        /// <summary>
        /// Both coordinates are required ints. The result crosses as an interface pointer and is
        /// typed as Pane.
        /// </summary>
        [DispId(0x2002e)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Pane Pane(int Horizontal,
            int Vertical);

        /// <summary>
        /// Takes no arguments and returns a typed interface rather than a bare IDispatch.
        /// </summary>
        [DispId(0x2002f)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DialogDrawingObjects DialogDrawingObjects();

        [DispId(0x20030)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ActiveXControls([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        /// <summary>
        /// The result is marshaled as I4, a signed 32-bit count. The vertical counterpart below
        /// works the same way.
        /// </summary>
        [DispId(0x20031)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.I4)]
        int GetHorizontalPrintPageCount();

        [DispId(0x20032)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.I4)]
        int GetVerticalPrintPageCount();

        [DispId(0x20033)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ChartObjects([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        [DispId(0x20034)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Polygons([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        [DispId(0x20035)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ListViews([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        [DispId(0x20036)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Buttons([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        [DispId(0x20037)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object HyperBlocks([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        /// <summary>
        /// Returns an int, not the bool most other action members use. Don't read its result as a
        /// true/false flag.
        /// </summary>
        [DispId(0x20038)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int Print();

        [DispId(0x20039)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool TestPrintPreview();

        [DispId(0x2003a)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ManagedControls([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        [DispId(0x2003b)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object MapCharts([Optional][MarshalAs(UnmanagedType.Struct)] object Item);

        /// <summary>
        /// From here on, DispIds use small values, 22 through 0x2b (22 to 43), instead of the
        /// 0x10000 and 0x20000 ranges above. The mixed notation, such as 38 and 40 written decimal
        /// beside 0x27 and 0x29, still forms one unbroken run.
        /// </summary>
        [DispId(22)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool NeedsRecalc();

        /// <summary>
        /// Both flags are marshaled as VARIANT_BOOL, so true travels as -1 and false as 0.
        /// </summary>
        [DispId(23)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Recalc([In] [MarshalAs(UnmanagedType.VariantBool)] bool JustActiveSheet,
            [In] [MarshalAs(UnmanagedType.VariantBool)] bool FireEvent);

        [DispId(24)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int ObjectHandler();

        /// <summary>
        /// pStream crosses as a raw IUnknown pointer, so any COM object can be passed in.
        /// renderRegion is converted to a BSTR.
        /// </summary>
        [DispId(25)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool StreamGrid([MarshalAs(UnmanagedType.IUnknown), In] object pStream,
            [MarshalAs(UnmanagedType.BStr), In] string renderRegion);

        /// <summary>
        /// FileName goes across as a BSTR and Quality as a plain 32-bit int. The bool reports the
        /// server's result.
        /// </summary>
        [DispId(26)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool SavePicture([MarshalAs(UnmanagedType.BStr), In] string FileName, [In] int Quality);

        /// <summary>
        /// All four edges are passed by reference, so the server may overwrite them. Read the
        /// variables again after the call instead of reusing the values sent in.
        /// </summary>
        [DispId(0x1b)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void InitializeForHTML(ref int Left, ref int Top, ref int Right, ref int Bottom);

        /// <summary>
        /// Takes row first, whereas DrillDown and GetActions take column first. For row 5, column 2
        /// you call GetCellForHTML(5, 2) but DrillDown(2, 5), and mixing them up silently addresses
        /// another cell.
        /// </summary>
        [DispId(0x1c)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetCellForHTML([In] int Row, [In] int Col);

        /// <summary>
        /// Horizontal crosses as VARIANT_BOOL, and the result is a typed Range.
        /// </summary>
        [DispId(0x1d)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range GetFixingRange([In] [MarshalAs(UnmanagedType.VariantBool)] bool Horizontal);

        /// <summary>
        /// Edges come in Left, Top, Right, Bottom order. Type is a 16-bit short, so only values
        /// from -32768 to 32767 fit.
        /// </summary>
        [DispId(0x1e)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range AddFixingRange(int Left, int Top, int Right, int Bottom, short Type);

        /// <summary>
        /// FixRange crosses as an interface pointer. HorFix and VertFix are optional VARIANTs, sent
        /// as Type.Missing when omitted.
        /// </summary>
        [DispId(0x1f)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool RemoveFixingRange([MarshalAs(UnmanagedType.Interface), In] Range FixRange,
            [Optional] [MarshalAs(UnmanagedType.Struct)] object HorFix,
            [Optional] [MarshalAs(UnmanagedType.Struct)] object VertFix);

        /// <summary>
        /// Column comes before Row. The server's BSTR result arrives as a managed string.
        /// </summary>
        [DispId(0x20)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string DrillDown(int Column, int Row);

        [DispId(0x21)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool RecalcFormulas();

        /// <summary>
        /// Mode is required, and the five VARIANTs after it are optional and positional. To set
        /// only OpenInBrowser, either pass Type.Missing for the four before it or use a named
        /// argument such as OpenInBrowser: true.
        /// </summary>
        [DispId(0x22)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool ExportReport(short Mode,
            [Optional] [MarshalAs(UnmanagedType.Struct)] object FileName,
            [Optional] [MarshalAs(UnmanagedType.Struct)] object ExportFormat,
            [Optional] [MarshalAs(UnmanagedType.Struct)] object ExportGraphics,
            [Optional] [MarshalAs(UnmanagedType.Struct)] object ExportObjects,
            [Optional] [MarshalAs(UnmanagedType.Struct)] object OpenInBrowser);

        /// <summary>
        /// The file name is sent as a BSTR and both flags as VARIANT_BOOL. All three arguments are
        /// required.
        /// </summary>
        [DispId(0x23)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool XmlImport([MarshalAs(UnmanagedType.BStr), In] string szFileName,
            [In] [MarshalAs(UnmanagedType.VariantBool)] bool bCalledFromMenu,
            [In] [MarshalAs(UnmanagedType.VariantBool)] bool bReportWasCleared);

        /// <summary>
        /// lFormat is a plain 32-bit int passed alongside the BSTR file name.
        /// </summary>
        [DispId(0x24)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool XmlExport([MarshalAs(UnmanagedType.BStr), In] string szFileName, [In] int lFormat);

        /// <summary>
        /// All eight arguments are required. FontSize is a 16-bit short, RGBColor packs the colour
        /// into one int, and the two flags cross as VARIANT_BOOL.
        /// </summary>
        [DispId(0x25)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool SetReportWatermark([MarshalAs(UnmanagedType.BStr), In] string Text,
            [MarshalAs(UnmanagedType.BStr), In] string FontName, [In] short FontSize, [In] int RGBColor, [In] int X,
            [In] int Y,
            [In] [MarshalAs(UnmanagedType.VariantBool)] bool PrintOnly,
            [In] [MarshalAs(UnmanagedType.VariantBool)] bool EveryPage);

        /// <summary>
        /// Column comes first, matching DrillDown but not GetCellForHTML.
        /// </summary>
        [DispId(38)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Actions GetActions(int Column, int Row);

        /// <summary>
        /// The result is a raw VARIANT surfaced as object, so callers must inspect its runtime type
        /// before using it.
        /// </summary>
        [DispId(0x27)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetReportXml();

        /// <summary>
        /// Returns a typed Range, which can be read alongside SetVisibleArea below.
        /// </summary>
        [DispId(40)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range GetVisibleArea();

        /// <summary>
        /// Takes Bottom before Right. This is the reverse of the Left, Top, Right, Bottom order
        /// that AddFixingRange and InitializeForHTML use.
        /// </summary>
        [DispId(0x29)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool SetVisibleArea(int Bottom, int Right);

        /// <summary>
        /// psResult is an out BSTR that the server fills and the runtime converts to a managed
        /// string. The bool result is reported separately from it.
        /// </summary>
        [DispId(0x2a)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool GetDefaultReportExport([MarshalAs(UnmanagedType.BStr), Out] out string psResult);

        /// <summary>
        /// Width and Height are passed by reference, so the server writes the area back into the
        /// caller's variables.
        /// </summary>
        [DispId(0x2b)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void GetDevReportArea(ref int Width, ref int Height);

        // The members the report editor (169) calls; the control is not here, so their DispIds only have to stay clear of the others.
        [DispId(0x2003c)]
        Range Selection { get; }
        /// <summary>
        /// Read-only, so reading it performs a property-get Invoke with this DispId.
        /// </summary>
        [DispId(0x2003d)]
        bool IsEditActive { get; }
        /// <summary>
        /// Reading performs a property-get and assigning performs a property-put, both through
        /// Invoke with the same DispId.
        /// </summary>
        [DispId(0x2003e)]
        bool AllowEdit { get; set; }
        /// <summary>
        /// Readable and writable like AllowEdit, and it has its own DispId in the same 0x2003x run.
        /// </summary>
        [DispId(0x2003f)]
        bool AllowDragDrop { get; set; }
    }
}
