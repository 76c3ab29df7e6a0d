/*
 * Declares a hidden COM dispatch interface with one member, Parameter, which takes an integer
 * index and returns an ActionParameter bound through DispId 65542.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	[Guid("21B83D49-7BA7-422D-9A6F-F8F8860D949D")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IJump
	{
		[DispId(65542)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ActionParameter Parameter(int Index);
	}
}
