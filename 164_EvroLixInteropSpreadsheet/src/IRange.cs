/*
 * Declares the late-bound contract through which managed code drives a spreadsheet range object
 * held by a COM server. The interface is IDispatch-based, so every call becomes IDispatch::Invoke
 * with the member's DispId. That number, not the C# name or the declaration order, decides which
 * server member runs, and arguments travel positionally as VARIANTs. Cells, Offset, Item, Rows,
 * Columns and SpecialCells hand back further Range objects, Areas returns Ranges and Borders
 * returns a Border, so calls can be chained before the properties at the end are read or written.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#endregion

namespace EvroLix.InteropSpreadsheet
{
  /// <summary>
  /// QueryInterface asks for this Guid when a COM object is cast to IRange. Changing it makes that
  /// cast fail even if every DispId still matches the server.
  /// </summary>
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("C321B7F7-339B-44CC-A49B-1A325D8B0E77"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
  public interface IRange
  {
    /// <summary>
    /// FHidden only marks a member as hidden for type library browsers; it stays callable.
    /// InternalCall means there is no managed body: the runtime's COM call stub performs the call.
    /// </summary>
    [DispId(34), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void Invalidate();

    [DispId(35), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void Copy();

    /// <summary>
    /// Paste and the other bool-returning members pass back the server's VARIANT_BOOL converted to
    /// bool. A false result is not turned into an exception, so callers must check it.
    /// </summary>
    [DispId(36), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    bool Paste();

    [DispId(37), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void Cut();

    [DispId(38), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
    bool Activate();

    /// <summary>
    /// Optional object parameters are marshalled as VARIANT (UnmanagedType.Struct). In C# an
    /// omitted argument is sent as Type.Missing, which the server sees as a missing parameter
    /// rather than as null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(39), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    Ranges Areas([Optional][MarshalAs(UnmanagedType.Struct)] [In] object Item);

    [DispId(40), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void AutoFit();

    /// <summary>
    /// Row and Column are both optional VARIANTs, so they carry whatever value type the caller
    /// passes. For example, Cells(2, 3) sends two VT_I4 values and receives a Range interface
    /// pointer back.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(41), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    Range Cells([Optional][MarshalAs(UnmanagedType.Struct)] [In] object Row, [Optional][MarshalAs(UnmanagedType.Struct)][In] object Column);

    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(42), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
    Range Columns();

    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(43), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
    Range Item([Optional][MarshalAs(UnmanagedType.Struct)] [In] object Index);

    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(44), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    Range Offset([Optional][MarshalAs(UnmanagedType.Struct)] [In] object RowOffset, [Optional][MarshalAs(UnmanagedType.Struct)][In] object ColumnOffset);

    /// <summary>
    /// Resize is declared void, so nothing comes back from it, unlike Offset, which returns a
    /// Range.
    /// </summary>
    [DispId(45), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void Resize([Optional][MarshalAs(UnmanagedType.Struct)] [In] object Rows, [Optional][MarshalAs(UnmanagedType.Struct)][In] object Columns);

    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(46), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
    Range Rows();

    [DispId(47), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void Select([Optional][MarshalAs(UnmanagedType.Struct)] [In] object Replace);

    [DispId(48), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void Show();

    /// <summary>
    /// Index is not marked Optional, so every caller must supply it. Passing null sends an empty
    /// VARIANT, not a missing one.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(49), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    Border Borders([MarshalAs(UnmanagedType.Struct)] [In] object Index);

    [DispId(50), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    bool Insert([Optional][MarshalAs(UnmanagedType.Struct)] [In] object Shift);

    [DispId(51), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
    bool CreateNames([Optional][MarshalAs(UnmanagedType.Struct)] [In] object Left, [Optional][MarshalAs(UnmanagedType.Struct)][In] object Top, [Optional][MarshalAs(UnmanagedType.Struct)][In] object Right, [Optional][MarshalAs(UnmanagedType.Struct)][In] object Bottom);

    [DispId(52), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
    bool AutoFill([Optional][MarshalAs(UnmanagedType.Struct)] [In] object Type, [Optional][MarshalAs(UnmanagedType.Struct)][In] object Direction, [Optional][MarshalAs(UnmanagedType.Struct)][In] object Increment, [Optional][MarshalAs(UnmanagedType.Struct)][In] object EndValue);

    [DispId(53), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
    void AutoFormat([MarshalAs(UnmanagedType.BStr)] [In] string Name, [Optional][MarshalAs(UnmanagedType.Struct)] [In] object NumberFormat, [Optional][MarshalAs(UnmanagedType.Struct)][In] object Font, [Optional][MarshalAs(UnmanagedType.Struct)][In] object Alignment, [Optional][MarshalAs(UnmanagedType.Struct)][In] object Border, [Optional][MarshalAs(UnmanagedType.Struct)][In] object Pattern, [Optional][MarshalAs(UnmanagedType.Struct)][In] object Width);

    [DispId(54), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void Delete([Optional][MarshalAs(UnmanagedType.Struct)] [In] object Shift);

    [DispId(55), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void Clear();

    [DispId(56), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void ClearContents();

    [DispId(57), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void ClearNotes();

    [DispId(58), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void ClearFormats();

    [DispId(59), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void ClearDrawingObjects();

    [DispId(60), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
    void AutoOutline([Optional][MarshalAs(UnmanagedType.Struct)] [In] object Type);

    [DispId(61), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
    void AutoSum();

    /// <summary>
    /// Type is a plain int sent as VT_I4 and must be supplied; only Value may be left out.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(62), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    Range SpecialCells([In] int Type, [Optional][MarshalAs(UnmanagedType.Struct)] [In] object Value);

    [DispId(63), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    bool PasteSpecial([In] int Flags);

    /// <summary>
    /// Both bounds are required ints passed by value, and the server's count arrives as the return
    /// value. GetVisibleColumnCount below follows the same shape.
    /// </summary>
    [DispId(64), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
    int GetVisibleRowCount([In] int start, [In] int stop);

    [DispId(65), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    int GetVisibleColumnCount([In] int start, [In] int stop);
    // The members the report editor (169) calls; the control is not here, so their DispIds only have to stay clear of the others.
    [DispId(66)]
    int Count { get; }
    /// <summary>
    /// Each property compiles to accessors that share one DispId. The runtime issues
    /// DISPATCH_PROPERTYGET for reads and DISPATCH_PROPERTYPUT for writes, so read-only ones such
    /// as Count, Text, Row and Column offer no setter.
    /// </summary>
    [DispId(67)]
    string Text { get; }
    /// <summary>
    /// Formula and NumberFormat are read/write strings carried as BSTR values, so assigning one
    /// issues a property put to the server.
    /// </summary>
    [DispId(68)]
    string Formula { get; set; }
    [DispId(69)]
    string NumberFormat { get; set; }
    /// <summary>
    /// Row and Column only report a position. Reaching another cell goes through Offset or Cells
    /// instead.
    /// </summary>
    [DispId(70)]
    int Row { get; }
    [DispId(71)]
    int Column { get; }
    /// <summary>
    /// Locked is the only bool property here and, like Formula, can be both read and written.
    /// </summary>
    [DispId(72)]
    bool Locked { get; set; }
  }

}
