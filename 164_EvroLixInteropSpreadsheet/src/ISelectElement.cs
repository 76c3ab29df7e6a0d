/*
 * Declares a dispatchable interface with one member, which returns the ActionParameter at a given
 * int index. Unlike the other interfaces in this set, it is not flagged hidden.
 */
#region Using Directives

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#endregion

namespace EvroLix.InteropSpreadsheet
{
  [ComImport, Guid("0C1F313C-E21C-4094-B625-7BA371FC123D"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface ISelectElement
  {

    [return: MarshalAs(UnmanagedType.Interface)]
    [DispId(65542), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    ActionParameter Parameter([In] int Index);
  }

}
