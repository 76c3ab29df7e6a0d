/*
 * Declares the dispatch contract for a single style object in the COM server: fetching one of its
 * borders, or deleting the style.
 */
#region Using Directives

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#endregion

namespace EvroLix.InteropSpreadsheet
{
  [ComImport, Guid("E91EC9CB-43F8-4D10-8FF9-7A70F937B97D"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IStyle
  {

    /// <summary>
    /// As in IRange.Borders, Index is required and goes as a VARIANT, so null arrives as empty
    /// rather than missing.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(19), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    Border Borders([MarshalAs(UnmanagedType.Struct)][In] object Index);
    [DispId(20), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void Delete();
  }


}
