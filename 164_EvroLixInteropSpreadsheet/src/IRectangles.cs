/*
 * Declares the dispatch contract for a collection of rectangle objects in the COM server. Add and
 * Duplicate return a Rectangle, Item and NamedItem look one up by position or by name, and Group
 * returns a GroupObject. The other members take no index, so they name no single element. Several
 * DispIds here are also used in IRectangle, which is harmless because each interface is dispatched
 * on its own.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#endregion

namespace EvroLix.InteropSpreadsheet
{
  [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), Guid("779F9DD0-1D7F-4C65-B7CB-A71DDBE59365"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IRectangles
  {

    /// <summary>
    /// Left, Top, Width and Height are required ints sent by value. The created object comes back
    /// as a Rectangle interface pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(65555), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    Rectangle Add([In] int Left, [In] int Top, [In] int Width, [In] int Height);

    [DispId(65556), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void BringToFront();

    [DispId(65557), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void Cut();

    [DispId(65558), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void Delete();

    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(65559), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
    Rectangle Duplicate();

    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(65560), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
    GroupObject Group();

    /// <summary>
    /// Index is a plain int rather than a VARIANT like the Item members in IRange and IStyles, so a
    /// name cannot be passed here; NamedItem serves that case.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(65561), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    Rectangle Item([In] int Index);

    [DispId(65562), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
    void Select();

    [DispId(65563), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void SendToBack();

    [DispId(65564), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)] [In] object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)][In] object Format);

    [DispId(65565), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
    void Copy();

    /// <summary>
    /// ItemName is required and goes to the server as a BSTR.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(65566), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    Rectangle NamedItem([MarshalAs(UnmanagedType.BStr)] [In] string ItemName);
  }

}
