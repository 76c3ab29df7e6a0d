/*
 * Declares the dispatch contract for the server's style collection, used to look up an existing
 * style or add a new one. Both members return a Style interface pointer.
 */
#region Using Directives

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#endregion

namespace EvroLix.InteropSpreadsheet
{
  [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("796DB7C7-9B69-4C8D-ADCD-47D56AC6A022")]
  public interface IStyles
  {

    /// <summary>
    /// IndexOrName is a VARIANT, so either an int position or a string name can be passed. Being
    /// Optional, it may also be left out.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    Style Item([Optional][MarshalAs(UnmanagedType.Struct)][In] object IndexOrName);
    /// <summary>
    /// Name is a required BSTR; BasedOn is an optional VARIANT and is sent as missing when omitted.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    Style Add([MarshalAs(UnmanagedType.BStr)][In] string Name, [Optional][MarshalAs(UnmanagedType.Struct)][In] object BasedOn);
  }


}
