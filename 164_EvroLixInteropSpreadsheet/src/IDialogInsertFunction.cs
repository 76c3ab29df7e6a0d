/*
 * Exposes one IDispatch call, Show, on the IDialogInsertFunction object, so .NET code can open it
 * late-bound.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("DE51B1B6-F190-475A-98FA-0EF4C0791B66")]
	[ComImport]
	public interface IDialogInsertFunction
	{
		/// <summary>
		/// Dispatched as DispId 3, which must match the id the host reports.
		/// </summary>
		[DispId(3)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		bool Show();
	}
}
