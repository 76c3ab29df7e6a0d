/*
 * Exposes one IDispatch call, Show, on the IDialogCells object, so .NET code can open it
 * late-bound.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("E38D276B-8B7B-407C-A228-36A6A72A6630")]
	[ComImport]
	public interface IDialogCells
	{
		/// <summary>
		/// Dispatched as DispId 38, which must match the id the host reports.
		/// </summary>
		[DispId(38)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		bool Show();
	}
}
